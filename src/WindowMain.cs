/*
 * Builds and runs the main window. The constructor prepares the title, the view dictionary, the
 * item map, the daemon settings, HID device management and the tray icon; the Loaded handler then
 * prepares the folders and builds the docked layout. Make_NewCustomControl creates a view for each
 * UiContentItemV6, Make_NewLayoutContent wraps it in a LayoutDocument, and Add_Layout_ContentItem
 * places it in the AvalonDock layout. mCustomControl_Contents pairs each item with its view, and
 * mContentItemInfo is rebuilt from it whenever a view closes or changes. View communication
 * requests are queued on ITouch_Comm and results return to the sender; ProgramClosingProcess stops
 * everything once before shutdown.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Xceed.Wpf.AvalonDock.Layout;
using System.Windows.Shell;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Main_App
{
    /// <summary>
    /// WindowMain.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WindowMain : Window, ICustomWindowChromeTitleBar, INotifyPropertyChanged
    {
        #region ########## [MEMBER_VARIABLE BLOCK] ##########

        // Dll 연결 인터페이스(Form과 Dll연결을 지원)
        private ITouch_Communicator ITouch_Comm;

        // Layout 적재용 Content Item 구조체
        private UiContentItemMapV6 mContentItemInfo;

        //> multi_monitor_002 - Xaml Content_Control delivery serviceTarget
        // Dock_Manager의 generationLayout 의 성능향 향상을 위한 wait_thread
        private volatile bool dockDeserializeWaitThreadCancel = false;
        /// <summary>
        /// Started by Do_DockDeserializeWaitThread only while this is null, and set back to null by
        /// Stop_DockDeserializeWaitThread after Join, so at most one wait thread is tracked at a
        /// time.
        /// </summary>
        private Thread dockDeserializeWaitThread = null;
        /// <summary>
        /// Stored from the scanInterval argument each time DockDeserializeWaitThread_Control is
        /// called with true; it stays 0 until then.
        /// </summary>
        private int deserializable_wait_interval = 0;
        /// <summary>
        /// Stored from the repeatCount argument together with the interval; it also starts at 0.
        /// </summary>
        private int deserializable_wait_maxCnt = 0;
        //< multi_monitor_002 - Xaml Content_Control delivery serviceTarget

        // Manual Download Content의 전달 Item
        private UiContentItemV6 ManualDownloadContentItem = null;

        // FW_Manual Download Content Control
        private ICustomContent_Control _ucDownloadControl = null;
        // Simple Download Content Control
        private ICustomContent_Control _ucSimpleDownloadControl = null;


        // Dock Window에 연결된 Xaml Control Content Dictionary
        Dictionary<UiContentItemV6, ICustomContent_Control> mCustomControl_Contents;

        /// <summary>
        /// Replaced by a fresh copy of LoadedCheckResultInit() on every enable of the wait thread,
        /// so no check results carry over between layout loads.
        /// </summary>
        private Dictionary<string, bool> SearchDic;
        /// <summary>
        /// Reset to an empty string on every enable of the wait thread, alongside SearchDic.
        /// </summary>
        private string CheckName;
        // 튜닝 파라미터 시트 버전
        private TuningParamSheetVersion TunnigParamInfo = null;

        private DataParserClass DataParser = new DataParserClass();
        private MainInfo_LoadedState mLoadedState = new MainInfo_LoadedState();
        private LoadingSplashWindow mSplashWindow = null;
        private WindowsVersionHelper CustomWindowVersionInfo = null;
        private double prev_DebugWindow_Size = 0;

        // HID device management: the connectable-device file, the scanned devices and the selection
        private Management_HID hid_communicator;
        /// <summary>
        /// Created in the constructor from DevListFileProp. After the HID manager has settled its
        /// connectable items, each of those items is passed back to it through DevUpdate.
        /// </summary>
        private DevInitFileManagement IniDeviceList;
        private List<Management_HID.USBDeviceInfo> hid_dev_list = new List<Management_HID.USBDeviceInfo>();
        private Management_HID.USBDeviceInfo prev_Selected_USBDevice = null;
        private List<Management_HID.USBDeviceInfo> m_BootScanDev_list = new List<Management_HID.USBDeviceInfo>();
        private bool NewDeviceAttachActionRun = false;

        // Recovery scan thread
        private Thread RecoveryScanThread = null;
        /// <summary>
        /// Declared volatile so that a read on another thread always sees the latest write, without
        /// a lock.
        /// </summary>
        private volatile bool recoveryScanThreadCancel = false;
        private Management_HID.USBDeviceInfo RecoveryInfo = null;
        private bool AfterProcessEnable = false;
        private int RecoveryScanMaxCount = 0;
        private int recoveryScanThreadInterval_ms = 0;
        public event EventHandler mEvent_AdditionalFeature;

        // Workspace folders and the layout / contents files of the current account
        private readonly string LayoutFileExtensionName = ".layout";
        private readonly string ContentsFileExtensionName = ".contents";
        private string MainStd_FolderPath;
        private string PropertiesFolderPath;
        private string PropFolderPath_GUI;
        private string TempCopyFolderPath;
        private string OlderFileFolderPath;
        private string mUiLayoutMap_FilePath;
        private string mUiContentsItem_FilePath;
        /// <summary>
        /// Raised by EvtHandler_LayoutContentConfigUpdate only after Update_LayoutContent has
        /// rebuilt mContentItemInfo, so handlers see the renewed map.
        /// </summary>
        private event EventHandler Event_UiLayoutMapChanged;
        private List<string> seqLoad_AlreadyContents = new List<string>();
        private List<UiContentItemV6> syncContentAddItem = new List<UiContentItemV6>();
        private List<string> syncContentCloseItem = new List<string>();
        private readonly double FloatingZeroStartPos_Top = 0;
        private readonly double FloatingZeroStartPos_Left = 0;

        // Tray icon
        private System.Windows.Forms.NotifyIcon ni = new System.Windows.Forms.NotifyIcon();
        private const string TrayMenuName_Exit = "Exit";
        private const string TrayMenuName_Beep = "Beep";
        private const string TrayMenuName_Open = "Open";

        // Communication lamps
        private const double COMM_INDICATOR_OPACITY_END = 0.2;
        private const double COMM_INDICATOR_FADING_DURATION_SEC = 0.5;
        private System.Windows.Media.Animation.DoubleAnimation FadingAnimation_CommEllipse = null;
        private System.Windows.Media.LinearGradientBrush wr_fill_info, wrd_fill_info, rd_fill_info, rdd_fill_info;

        // Backing fields of the notifying properties
        private Visibility _simpleIconVisibleControl = Visibility.Collapsed;
        /// <summary>
        /// The text backing fields start as "-" and the visibility fields start as Collapsed until
        /// the properties are first assigned.
        /// </summary>
        private string _simpleIcon_Spelling = "-";
        private string _simpleIcon_IdStr = "-";
        private string _simpleIcon_SummaryProductInfo = "-";
        private System.Windows.Media.SolidColorBrush _simpleIcon_Foreground = DevIconColor.Unknown_Foreground;
        private System.Windows.Media.SolidColorBrush _simpleIcon_Background = DevIconColor.Unknown_Background;
        private string _simpleIcon_DevModelName = "-";
        private Visibility _simpleIconDevModelNameVisibleControl = Visibility.Collapsed;
        private System.Windows.Media.SolidColorBrush _simpleIconDevModelName_Foreground;
        private System.Windows.Media.SolidColorBrush _simpleIconDevModelName_Background;
        private string _oS_VersionInfoString = "";
        
        #endregion ########## [MEMBER_VARIABLE BLOCK] ##########





        #region ########## [MEMBER_METHOD BLOCK] ##########


        #region ::::: [MainWindow] :::::

        /// <summary>
        /// The start sequence follows TimeStampType: the visual tree, the device management, the
        /// raw-input hook, the tray icon; the folders and the layout follow when the window is loaded.
        /// </summary>
        public WindowMain()
        {
            // The time stamps bracket InitializeComponent, so the gap between the two entries is
            // the time taken to build the visual tree.
            CusTimeStamp.TimeStampInfoInsert(TimeStampType.BEFORE_COMPONENT_INIT, "Before InitializeComponent", true, null);
            InitializeComponent();
            CusTimeStamp.TimeStampInfoInsert(TimeStampType.COMPONENT_INIT_COMPLETE, "InitializeComponent Complete", true, null);

            // Must follow InitializeComponent, because it writes to the XAML text blocks, which
            // are only created there.
            this.TitleInformationUpdate();
            // Starts empty. Each view added by Create_LayoutContent is stored under its layout
            // item, and the item map is always rebuilt from this dictionary.
            this.mCustomControl_Contents = new Dictionary<UiContentItemV6, ICustomContent_Control>();
            // Created for the current account. Make_NewCustomControl creates it again only if it
            // has become null when a download view is built.
            this.mContentItemInfo = new UiContentItemMapV6(USER_ACCOUNT);
            this._menuMainWindow._menuItem_PressBtn_Sender += _menuItem_PressBtn_Recipient;

            // Daemon side: its settings, the message to the daemon manager and the monitors
            this.DaemonSystemProp = DaemonSettingFile.LoadFile();
            // Initialised before the daemon screen information is renewed, and before the device
            // handlers that can raise daemon events are connected.
            CommWinAPI.RegisterWindowMessage_Init();
            DaemonDestScreenInfos.ScreenInfoRenewal("Initialize");

            // Device management: the connectable devices of DeviceList.ini (the defaults when there
            // is no file yet) are handed to the HID manager and written back to the file.
            this.hid_communicator = new Management_HID();
            // The device list file is opened with the dictionary and file name from
            // DevListFileProp before any device item is read.
            this.IniDeviceList = new DevInitFileManagement(DevListFileProp.Dictionary, DevListFileProp.FileName);
            // Starts as the default list. For example, if IsNewGenSuccess is false, these defaults
            // are handed to the HID manager unchanged.
            List<DeviceConnectInfo> addItems = new List<DeviceConnectInfo>(DevListControl.getDefaultInitInfo());
            if (IniDeviceList.IsNewGenSuccess)
            {
                // When IsNewGenSuccess is true, the valid items of every section are flattened
                // into one list that replaces the defaults. For example, sections A with two items
                // and B with one give three items, A's first.
                addItems = IniDeviceList.GetSections().SelectMany(section => IniDeviceList.GetValidDevItemVariable(section)).ToList();
            }
            // Set_HidenItemRecovery is applied to the list before the manager receives it.
            // DefaultCheck then runs on what the manager holds.
            this.hid_communicator.DevConnItems_Addition(DevListControl.Set_HidenItemRecovery(addItems));
            this.hid_communicator.DevConnItems_DefaultCheck();
            // Each item the manager holds after DefaultCheck is passed to DevUpdate, so the file
            // follows any change made by the check.
            foreach (DeviceConnectInfo item in this.hid_communicator.DevConnItems_Get())
            {
                IniDeviceList.DevUpdate(item);
            }
            // The daemon variables are created for the same account, and their beep, identify and
            // extended-command events are routed to this window.
            this.DaemonVariableControl = new DaemonVariableControl(USER_ACCOUNT);
            this.DaemonVariableControl.Evt_BeepActiveFromDevItem += DaemonDevItem_BeepActive;
            this.DaemonVariableControl.Evt_IdentifyActive += DaemonDevItem_IdentifyActive;
            this.DaemonVariableControl.Evt_ExtendedCommandCtrlFromDevItem += DaemonDevItem_ExtendedCommandCtrl;
            // Both list handlers are connected before the hot-plug thread is enabled, so changes
            // found by its first scans already have a receiver.
            this.hid_communicator.HidDeviceListChanged += Hid_DeviceListChanged;
            this.hid_communicator.HidBootScanChanged += Additional_HidBootScanChanged;
            this.hid_communicator.HotPlugThread_Control(new RequestHotPlugThreadEnable(true, true));
            CusTimeStamp.TimeStampInfoInsert(TimeStampType.DEV_MGMT_INIT_COMPLETE, "Device Management Complete", true, null);

            // Hooking follows HookingEnableState at start. ProgramClosingProcess later calls the
            // same method with false to remove it.
            HidRawHooking_Renewal(this.HookingEnableState);
            CusTimeStamp.TimeStampInfoInsert(TimeStampType.HOOKING_INIT_COMPLETE, "Hooking Initialize Complete", true, null);

            // The tray icon starts with the beep state stored in the daemon settings.
            TrayIcon_Initialize(DaemonSystemProp.BeepInfo.IsActivate);

            // The folder, version, indicator and layout steps wait for Loaded, so they run only
            // after the window's tree has been loaded.
            this.Loaded += WindowMain_Loaded;
            // Every close of the window ends in ProgramClosingProcess, including closes that do
            // not come from the title-bar command.
            this.Closed += (s, e) => ProgramClosingProcess();
        }

        /// <summary>
        /// The steps run in a fixed order: the layout is built last, after the folder paths, the
        /// version information and the indicator animation are ready.
        /// </summary>
        private void WindowMain_Loaded(object sender, RoutedEventArgs e)
        {
            PropertiesFilePathGenerator();
            ExcelParsingDefaultDocumentFolderGenerator();
            WindowsVersionInfo_Setup();
            Comm_Indicator_Animation_Init();
            UiLayoutContentBuild_Initialize();
        }

        /// <summary>
        /// The exit path (tray Exit, title-bar Close, and any other close of the window): the window
        /// size and the layout are saved, the threads the window started are stopped and the tray
        /// icon is removed before the application shuts down. It runs once.
        /// </summary>
        private void ProgramClosingProcess()
        {
            // ni is set to null at the end of this method, so a second call returns here. For
            // example, the Close command runs this method and calls Shutdown, which can close the
            // window and raise Closed, but the repeat does nothing.
            if (ni == null)
                return;

            // The current window geometry is stored into the map's size register first, and the
            // properties file is then saved.
            Save_WindowSize(mContentItemInfo.getMainWindowSizeRegister(), this);
            Save_PropertiesFile();

            // The loop walks over a copy of the values, so it does not enumerate the live
            // dictionary while each view stops its work.
            foreach (ICustomContent_Control content in new List<ICustomContent_Control>(mCustomControl_Contents.Values))
            {
                content.ContentItem_WorkStop();
            }
            // The threads are stopped before hooking and hot-plug scanning are turned off.
            // ITouch_Comm is closed only when a communicator exists.
            DockDeserializeWaitThread_Control(false);
            RecoveryScanThread_Control(false);
            HidRawHooking_Renewal(false);
            hid_communicator.HotPlugThread_Control(new RequestHotPlugThreadEnable(false));
            if (ITouch_Comm != null)
            {
                ITouch_Comm.Communicator_Close();
            }

            // The icon is hidden before Dispose so it leaves the notification area at once.
            // Setting ni to null then arms the guard at the top.
            ni.Visible = false;
            ni.Dispose();
            ni = null;
            Application.Current.Shutdown();
        }

        /// <summary>
        /// The window title and the two header text blocks are all taken from TitleNameGen for the
        /// current account.
        /// </summary>
        private void TitleInformationUpdate()
        {
            this.Title = TitleNameGen.getProgramName(USER_ACCOUNT);
            this._txtBlk_ProgramName.Text = TitleNameGen.getProgramInfoElementName(USER_ACCOUNT);
            this._txtBlk_ProgramVersion.Text = TitleNameGen.getProgramVersionString(USER_ACCOUNT);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers, the null-conditional call does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every custom title-bar command is always enabled.
        /// </summary>
        public void WindowCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Close goes through ProgramClosingProcess rather than only closing the window, so the
        /// save, the thread stops, the tray removal and Shutdown all run.
        /// </summary>
        public void CustomWindowCommandHandler_Close(object sender, ExecutedRoutedEventArgs e)
        {
            ProgramClosingProcess();
        }

        public void CustomWindowCommandHandler_Maximize(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MaximizeWindow(this);
        }

        public void CustomWindowCommandHandler_Minimize(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(this);
        }

        public void CustomWindowCommandHandler_Restore(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.RestoreWindow(this);
        }

        /// <summary>
        /// The combinations of KEY_COMB_TYPE. Only Ctrl+Alt+H (FW_ERASE_VISIBILITY: the erase button
        /// of the download view) has an action in this window.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // When Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
            // Ctrl+Alt+H arrives here as SystemKey H.
            Key key = (e.Key == Key.System) ? e.SystemKey : e.Key;
            // The modifiers must equal exactly Ctrl+Alt, so Ctrl+Alt+Shift+H does not match. Both
            // the download item and the download control must already exist.
            if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt) && key == Key.H && ManualDownloadContentItem != null && _ucDownloadControl != null)
            {
                Console.WriteLine("[KEY  C O M B I N A T I O N ] >> " + Enum.GetName(typeof(KEY_COMB_TYPE), KEY_COMB_TYPE.FW_ERASE_VISIBILITY));
                // In the code shown, ManualDownloadContentItem is only set in the FW_DOWNLOAD
                // branch of Update_LayoutContent, so the call below refreshes the download views
                // with the toggled erase flag.
                ManualDownloadContentItem.IsDownloadProp_EraseButtonEnable = !ManualDownloadContentItem.IsDownloadProp_EraseButtonEnable;
                Update_LayoutContent(ManualDownloadContentItem);
                // Marking the event handled stops the key press from routing further.
                e.Handled = true;
            }
        }


        /// <summary>
        /// Fits a saved window rectangle to the first screen whose working area getPosValidState
        /// accepts for the saved left and top. The size is clamped to that area and the window is
        /// shifted back inside it. The register is stored and saved only if something changed. If
        /// no screen accepts the position, the method returns false and changes nothing.
        /// </summary>
        private bool setWindowSizeVerify(WindowSizeRegister windowInfo)
        {
            bool resizeFlag = false;

            // 0. Screen Area: primary + left + top +  right +  bottom
            // 1. primary: 0,0 ~ Width, Height
            // 2. left: Left(-), Top, Width, Height(-)

            foreach (KeyValuePair<int, ModifiedScreenInfo> scr in ModifiedScreens.AllScreens)
            {
                // The loop ends at the first screen for which this check reports the position as
                // valid.
                var validState = getPosValidState(scr.Value.WorkingArea, windowInfo._windowLeft, windowInfo._windowTop);

                if (validState.IsValid == true)
                {
                    // 어떤 화면에 위치해 있다는 것까지 확인...
                    // 해당 모니터 화면 크기보다 Window 크기가 클 경우
                    if (windowInfo._windowHeight > scr.Value.WorkingArea.Height)
                    {
                        // Lowering MinHeight first lets the clamped height be smaller than the
                        // form's usual minimum on a short screen.
                        resizeFlag = true;

                        // 모니터에 작업화면 크기가 Form의 최소높이보다 낮은 경우
                        // MinHeight값을 모니터 화면의 높이로 변경..
                        if (this.MinHeight > scr.Value.WorkingArea.Height)
                        {
                            this.MinHeight = scr.Value.WorkingArea.Height;
                        }

                        // Form의 Height값을 모니터 화면 크기로 설정
                        windowInfo._windowHeight = scr.Value.WorkingArea.Height;
                    }

                    // 모니터 화면 크기보다 Window 크기가 클 경우
                    if (windowInfo._windowWidth > scr.Value.WorkingArea.Width)
                    {
                        resizeFlag = true;

                        // 모니터에 작업화면 크기가 Form의 최소너비보다 낮은 경우
                        // MinWidth값을 모니터 화면의 너비로 변경..
                        if (this.MinWidth > scr.Value.WorkingArea.Width)
                        {
                            this.MinWidth = scr.Value.WorkingArea.Width;
                        }

                        // Form의 Width값을 모니터 화면 크기로 설정
                        windowInfo._windowWidth = scr.Value.WorkingArea.Width;
                    }

                    // Example: area top 0, height 1040, window top 300, height 900. topGap is 300
                    // and 1200 exceeds 1040, so bottomGap is 160 and the new top is 140, which
                    // puts the window's bottom at 1040.
                    double topGap = Math.Abs(scr.Value.WorkingArea.Top - windowInfo._windowTop);
                    double bottomGap;
                    if (topGap + windowInfo._windowHeight > scr.Value.WorkingArea.Height)
                    {
                        resizeFlag = true;
                        bottomGap = topGap + windowInfo._windowHeight - scr.Value.WorkingArea.Height;
                        // The shift is capped at topGap, so the window is never moved above the
                        // top of the working area.
                        if (bottomGap > topGap)
                        {
                            bottomGap = topGap;
                        }
                        // Diff Amount offset
                        windowInfo._windowTop = windowInfo._windowTop - bottomGap;
                    }

                    // The same correction is made horizontally. For example, area left 0, width
                    // 1920, window left 1500, width 600: the overflow of 180 moves the left edge
                    // to 1320.
                    double leftGap = Math.Abs(scr.Value.WorkingArea.Left - windowInfo._windowLeft);
                    double rightGap;
                    if (leftGap + windowInfo._windowWidth > scr.Value.WorkingArea.Width)
                    {
                        resizeFlag = true;
                        rightGap = leftGap + windowInfo._windowWidth - scr.Value.WorkingArea.Width;
                        if (rightGap > leftGap)
                        {
                            rightGap = leftGap;
                        }
                        // Diff Amount offset
                        windowInfo._windowLeft = windowInfo._windowLeft - rightGap;
                    }

                    // Only a changed rectangle is written into the map and saved, so an unchanged
                    // start does not rewrite the contents file.
                    if (resizeFlag == true)
                    {
                        mContentItemInfo.setMainWindowSizeRegister(windowInfo);
                        Save_UiContentsItem(null);
                    }

                    // 어떤 모니터인지 확실시 Loop 종료
                    break;
                }
            }

            return resizeFlag;
        }


        #endregion ::::: [MainWindow] :::::

        #region ::::: [AvalonDock Control Methods] :::::


        /// <summary>
        /// Dispatcher.Invoke at Send priority runs the body on the UI thread and waits for it, so
        /// worker threads can call this method. Each call assigns a new TaskbarItemInfo.
        /// </summary>
        private void TaskBarProgressControl(bool enable)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Send,
                new Action(() =>
                {
                    // -------- TaskBar Progress Bar -> StateOn
                    TaskbarItemInfo = new TaskbarItemInfo();
                    TaskbarItemInfo.ProgressState = enable ? TaskbarItemProgressState.Indeterminate : TaskbarItemProgressState.None;
                })
           );  
        }

        /// <summary>
        /// While protection is on, the device list box is disabled, so the selection cannot change
        /// during an edit.
        /// </summary>
        private void ProtectionFeatureControl(bool isProtectProc)
        {
            // ListBox_Selected => 편집중 보호조치가 필요
            this.Dispatcher.Invoke(DispatcherPriority.Send,
                new Action(() =>
                {
                    // ProtectionFeature Control <- ListBox_Selected
                    _listBox_DevList.IsEnabled = isProtectProc ? false : true;
                })
            );
        }

        /// <summary>
        /// Returns a snapshot list, so callers can close or retitle contents while they loop
        /// without changing the sequence being walked.
        /// </summary>
        private List<LayoutContent> get_layout_Item_all_list()
        {
            return _dockWinManager.Layout.Descendents().OfType<LayoutContent>().ToList();
        }
        /// <summary>
        /// The match is by reference to the given view. Each layout content holding that view is
        /// closed, which raises the Closing and Closed handlers attached in Add_Layout_ContentItem.
        /// </summary>
        private void content_itemClose_by_contentControl(ICustomContent_Control selected_Content)
        {
            List<LayoutContent> avalon_docs = get_layout_Item_all_list();
            foreach (LayoutContent conts in avalon_docs)
            {
                if (conts.Content is ICustomContent_Control && (conts.Content as ICustomContent_Control) == selected_Content)
                {
                    conts.Close();
                }
            }
        }

        // UiContentItemV6 user settings - contentItem Name rename
        private void content_item_rename(string oldName, string newName)
        {
            // Matches views by their item's current Name. For each match, the item is renamed and
            // handed back to the view, the tab title changes, and the map entry is renamed, so two
            // views with the same old name are both renamed.
            List<LayoutContent> avalon_docs = get_layout_Item_all_list();
            foreach (LayoutContent conts in avalon_docs)
            {
                if (conts.Content is ICustomContent_Control)
                {
                    ICustomContent_Control contentControl = conts.Content as ICustomContent_Control;
                    if (contentControl.GetUiContentItemDelegator().Name == oldName)
                    {
                        UiContentItemV6 item = contentControl.GetUiContentItemDelegator();
                        item.Name = newName;
                        contentControl.SetUiLayoutDelegator(item);

                        conts.Title = newName;
                        mContentItemInfo.RenameItem(oldName, newName);
                    }
                }
            }
        }

        // rename title of the selected custom control
        private void content_item_select_title_rename(ICustomContent_Control selected_Content, string rename_str)
        {
            // Only the tab title changes here. The view's item and the map are left as they are.
            List<LayoutContent> avalon_docs = get_layout_Item_all_list();
            foreach (LayoutContent conts in avalon_docs)
            {
                if (conts.Content is ICustomContent_Control && (conts.Content as ICustomContent_Control) == selected_Content)
                {
                    conts.Title = rename_str;
                }
            }
        }


        /// <summary>
        ///      [For Insertion], Layout Document Pane : 추가 모드       
        ///         콘텐츠에 create 된 layout document 를 넣는 역활
        /// </summary>
        /// <param name="cont_item"> UI 대상 구성을 위한 Conents Item </param>
        private void Add_Layout_DocumentPane(LayoutDocument cont_item)
        {
            // The first LayoutDocumentPane found among the layout's descendants receives the
            // document. With no pane, nothing is added and only an error is written to the
            // console.
            Console.WriteLine("\t\t\t\t\t" + "[LayoutContent : Document] Addition");

            LayoutDocumentPane layoutDocPane = Xceed.Wpf.AvalonDock.Layout.Extensions.Descendents(_dockWinManager.Layout).OfType<LayoutDocumentPane>().FirstOrDefault();

            if (layoutDocPane == null)
            {
                Console.WriteLine("\t\t\t" + "-----------------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("\t\t\t\t\t\t" + "[ E R R O R ]" + "[DocumentPane] LayoutDocumentPane is Null");
                Console.WriteLine("");
                Console.WriteLine("\t\t\t" + "-----------------------------------------------");
            }
            else
            {
                Console.WriteLine("\t\t\t\t\t\t" + "[DocumentPane] New Children Add");
                layoutDocPane.Children.Add(cont_item);
            }
        }

        /// <summary>
        /// The title comparison is exact and stops at the first document with the same title. Only
        /// the result is written to the console.
        /// </summary>
        private void Insert_Layout_DocumentPane(LayoutDocument cont_item)
        {
            Console.WriteLine("\t\t\t\t\t" + "[LayoutContent : Document] [ I N S E R T ]");

            List<LayoutDocument> oriDocList = _dockWinManager.Layout.Descendents().OfType<LayoutDocument>().ToList();

            LayoutDocument[] currDocList = _dockWinManager.Layout.Descendents().OfType<LayoutDocument>().ToArray();

            List<LayoutDocument> checkDocList = new List<LayoutDocument>(oriDocList);

            bool foundFlag = false;
            for (int i = 0; i < checkDocList.Count; i++)
            {
                if (cont_item.Title == currDocList[i].Title)
                {
                    currDocList[i] = cont_item;
                    foundFlag = true;
                    break;
                }
            }

            // The console line reports whether a document with the same title was found.
            Console.WriteLine("\t\t\t\t\t" + "[LayoutContent : Document] Insert Result : [" + foundFlag.ToString() + "]");
        }


        /// <summary>
        ///      [For Insertion], Layout AnchorPane 우측 Side 추가 모드 
        /// </summary>
        /// <param name="cont_item"> UI 대상 구성을 위한 Conents Item </param>
        private void Add_Layout_AnchorPane_RightSide(LayoutAnchorable cont_item)
        {
            // The first group on the right side is reused, or a new one is created. Its earlier
            // children are cleared, so the group holds only this anchorable after the call.
            Console.WriteLine("\t\t\t\t\t" + "[LayoutContent : Anchorable] Addition");
            // 1. right side grouping exists?? else => make new group
            LayoutAnchorGroup anchorGroupRight = _dockWinManager.Layout.RightSide.Children.FirstOrDefault();

            // 그룹이 존재하지 않을 경우, 새로운 그룹 생성 해줄것
            if (anchorGroupRight == null)
            {
                Console.WriteLine("\t\t\t\t\t\t" + "[Anchorable] New RightSide Group(LayoutAnchorGroup) Generator");
                anchorGroupRight = new LayoutAnchorGroup();
                _dockWinManager.Layout.RightSide.Children.Add(anchorGroupRight);
            }

            Console.WriteLine(string.Format("\t\t\t\t\t\t" + "[Anchorable] Previous Children Count : {0}", anchorGroupRight.Children.Count()));
            // 2. Clear anchorGroupRight, if component exist, and add cont_item content
            if (anchorGroupRight.Children.Count() >= 1)
            {
                Console.WriteLine("\t\t\t\t\t\t" + "[Anchorable] Clear Anchorable");
                anchorGroupRight.Children.Clear();
            }
            Console.WriteLine("\t\t\t\t\t\t" + "[Anchorable] Children Add");
            anchorGroupRight.Children.Add(cont_item);

            // hidden -> show      // visible -> active       // nonvisible -> add to layout
            if (cont_item.IsHidden == true)
            {
                // The anchorable is shown again if hidden, activated if already visible, and
                // otherwise added to the layout on the right.
                cont_item.Show();
            }
            else if (cont_item.IsVisible == true)
            {
                cont_item.IsActive = true;
            }
            else
            {
                cont_item.AddToLayout(this._dockWinManager, AnchorableShowStrategy.Right);
            }

            Console.WriteLine("\t\t\t\t\t\t" + "[Anchorable] Addition Finish Worker Complete");
        }


        /// <summary>
        /// Writes a console banner when the right-side group's children change. It does nothing
        /// else.
        /// </summary>
        private void Layout_RightSideGroup_ChildrenCollectionChanged(object sender, EventArgs e)
        {
            Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
            Console.WriteLine("");
            Console.WriteLine("\t\t " + "[LayoutContentEvent : Anchorable] >> ChildrenCollectionChanged");
            Console.WriteLine("");
            Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
        }


        /// <summary>
        ///      Xaml layout Content Contol에 UI 구성을 위한 Workspace content contorl을 설정하는 과정
        /// </summary>
        /// <param name="cont_item"> UI 대상 구성을 위한 Conents Item </param>
        private bool Add_Layout_ContentItem(LayoutContent cont_item)
        {
            // Returns true for a document or an anchorable and false for any other content.
            // Make_NewLayoutContent always creates a LayoutDocument, so Create_LayoutContent takes
            // the document branch.
            if (cont_item is LayoutDocument)
            {
                // Cast layout content item
                LayoutDocument casted_LayoutDocument = cont_item as LayoutDocument;

                // Register Func Handler 
                casted_LayoutDocument.Closing += LayoutContentEvt_Closing;
                // The Closing and Closed handlers are attached before the content enters the
                // layout, so a close at any later point reaches them.
                casted_LayoutDocument.Closed += LayoutContentEvt_Closed;


                // Assign content item at specific layout document pane
                Add_Layout_DocumentPane(casted_LayoutDocument);

                // Activation its child
                casted_LayoutDocument.IsActive = true;

                return true;
            }
            else if (cont_item is LayoutAnchorable)
            {
                // Cast layout content item
                LayoutAnchorable casted_LayoutAnchorItem = cont_item as LayoutAnchorable;

                // Register Func Handler 
                casted_LayoutAnchorItem.Closing += LayoutContentEvt_Closing;
                casted_LayoutAnchorItem.Closed += LayoutContentEvt_Closed;

                // An auto-hidden anchorable opens 350 units wide.
                casted_LayoutAnchorItem.AutoHideWidth = 350.0;

                Add_Layout_AnchorPane_RightSide(casted_LayoutAnchorItem);

                // Activation its child
                casted_LayoutAnchorItem.IsActive = true;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Stops the view's work, drops it from the dictionary, rebuilds the map from the views
        /// that remain, and saves. The map order therefore follows the dictionary's enumeration.
        /// </summary>
        private void Closing_LayoutContent(ICustomContent_Control ContentControl)
        {
            // 1. customControlWorkDelegator remove
            // 2. customControlDictionary remove

            // 지정 삭제
            ContentControl.ContentItem_WorkStop();

            // The entry is found only if the view's current item equals the key
            // Create_LayoutContent stored for it.
            mCustomControl_Contents.Remove(ContentControl.GetUiContentItemDelegator());

            // And Clear mContentItemInfo && re_serializable Layout Item File
            mContentItemInfo.Clear();

            foreach (KeyValuePair<UiContentItemV6, ICustomContent_Control> entry in mCustomControl_Contents)
            {
                mContentItemInfo.AddItem(entry.Key);
            }

            Save_PropertiesFile();
        }

        #endregion ::::: [AvalonDock Control Methods] :::::



        #region ::::: [MiddleWare Control Methods] :::::

        /// <summary>
        ///      Update Layout Contents Control
        /// </summary>
        /// <param name="item"> UI 대상 구성을 위한 Conents Item </param>
        private void Update_LayoutContent(UiContentItemV6 item)
        {
            // A download item is remembered and refreshed on the download views without changing
            // the map. A daemon item does nothing. Any other item refreshes its own view and tab
            // title, and then the map is rebuilt.
            if (item.Op == DevOprMode.FW_DOWNLOAD)
            {
                // _ucDownloadControl is used without a null check, so this branch requires the
                // download view to exist. The simple download view is optional.
                ManualDownloadContentItem = item;

                // download Custom Control - update
                this._ucDownloadControl.ContentItem_Refresh(item, true);

                // simpleDownload Custom Control - update
                if (this._ucSimpleDownloadControl != null)
                {
                    this._ucSimpleDownloadControl.ContentItem_Refresh(item, true);
                }

            }
            else if (item.Op == DevOprMode.DAEMON_DEV)
            {
                // daemon update
            }
            else
            {
                // check null safe... only update content
                ICustomContent_Control casted_Content = null;

                // An item with no registered view is skipped here, but the map below is still
                // rebuilt.
                if (mCustomControl_Contents.TryGetValue(item, out casted_Content) == true && casted_Content != null)
                {
                    casted_Content.ContentItem_Refresh(item, true);
                    // A custom name is used as the title, and otherwise the operation name is. For
                    // example, a GRAPH item without a custom name gets the title "GRAPH".
                    this.content_item_select_title_rename(casted_Content, (item.getCustomName()) ? item.Name : Enum.GetName(typeof(DevOprMode), item.Op));
                }

                // And Clear mContentItemInfo && re_serializable Layout Item File
                this.mContentItemInfo.Clear();

                // The map is rebuilt from every registered view, so it mirrors the dictionary
                // after the refresh.
                foreach (KeyValuePair<UiContentItemV6, ICustomContent_Control> entry in this.mCustomControl_Contents)
                {
                    this.mContentItemInfo.AddItem(entry.Key);
                }
            }
        }

        /// <summary>
        /// A view changed its layout item: the view and the item map are renewed and the map is
        /// saved through Event_UiLayoutMapChanged.
        /// </summary>
        private void EvtHandler_LayoutContentConfigUpdate(object sender, EventArgs e)
        {
            // Senders that are not content views are ignored. The update comes before the event so
            // that handlers see the rebuilt map.
            if (sender is ICustomContent_Control)
            {
                Update_LayoutContent((sender as ICustomContent_Control).GetUiContentItemDelegator());
                Event_UiLayoutMapChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A view's or worker's request is queued on the selected device's communicator. With no
        /// device selected it is answered at once with FAIL and empty data.
        /// </summary>
        private void EvtHandler_CommRequestCommunicator(object sender, EventArgs e)
        {
            // Event arguments of any other type are ignored.
            if (e is RequestCommunicationEventArgs)
            {
                RequestCommunicationEventArgs request = e as RequestCommunicationEventArgs;
                // A selected device's communicator queues the request. The result arrives later
                // through its completion path.
                if (ITouch_Comm != null)
                {
                    ITouch_Comm.CommWorker_AddRequest(request);
                }
                else
                {
                    // With no communicator, the request is answered at once on the caller's
                    // thread, with FAIL and an empty byte list, through the same completion path
                    // as a real answer.
                    EvtHandler_CommRequestComplete(null, new ResultCommCompleteEventArgs(Touch_Comm_result.FAIL, new List<byte>(), request.item));
                }
            }
        }

        /// <summary>
        /// The communicator's result goes back to the view or the window's own worker that sent the
        /// request, and the lamp of its direction flashes.
        /// </summary>
        private void EvtHandler_CommRequestComplete(object sender, EventArgs e)
        {
            // Results of any other type are ignored. For a sender that is neither a view nor a
            // worker, only the lamp is renewed.
            if (e is ResultCommCompleteEventArgs)
            {
                ResultCommCompleteEventArgs result = e as ResultCommCompleteEventArgs;
                // The lamp is picked by the request's rw value before the result is handed back.
                Comm_Indicator_Renewal(result.requestedItem.rw);
                if (result.requestedItem.sender is ICustomContent_Control)
                {
                    (result.requestedItem.sender as ICustomContent_Control).SetResultOfCommunication(result);
                }
                else if (result.requestedItem.sender is CustomWorker_Base)
                {
                    (result.requestedItem.sender as CustomWorker_Base).SetResult(result);
                }
            }
        }

        #endregion ::::: [MiddleWare Control Methods] :::::



        #region ::::: [HELP INFO ADD] -------- [DEVELOP EDIT] --------

        /// <summary>
        /// Opens the add dialog near the cursor. When it is accepted, a docked view is created for
        /// the returned item, the item is added to the map, and the properties file is saved.
        /// </summary>
        private void NewDevelopItem_Add_Process()
        {
            //    Default version number is initial when SERVER not connected.
            string tun_ver_file = "initial";

            // The tuning sheet version is created on first use and shared with the parameter view
            // built in Make_NewCustomControl.
            if (TunnigParamInfo == null)
            {
                TunnigParamInfo = new TuningParamSheetVersion();
            }

            tun_ver_file = TunnigParamInfo.TuningParamVer;

            DevTabAddition_Settings dlg = new DevTabAddition_Settings(null, tun_ver_file);

            // 화면으로 부터의 mouse Position
            Point scr_curs_Pos = System.Windows.Input.Mouse.GetPosition(this);
            // The cursor is relative to the window, so adding Left and Top moves it into the
            // window's screen frame. For example, a window at (100, 50) with the cursor at (20,
            // 30) gives (120, 80) before the dialog is aligned.
            Point align_cursorPos = LocationMethod.ContentValidPositionInfo_RightSide(new Point(this.Left + scr_curs_Pos.X, this.Top + scr_curs_Pos.Y), dlg.Width, dlg.Height);
            dlg.Left = align_cursorPos.X;
            dlg.Top = align_cursorPos.Y;

            // ShowDialog returns true only when the dialog is accepted. A cancel leaves the layout
            // and the map untouched.
            if (dlg.ShowDialog() == true)
            {
                UiContentItemV6 customizeItemLocation = dlg.get_UiLayoutData();
                // 새로운 item 생성함
                Create_LayoutContent(customizeItemLocation, new FloatContentInfo(false, default(Rect)));
                // The item is added to the map and saved whatever Create_LayoutContent returns.
                mContentItemInfo.AddItem(customizeItemLocation);
                Save_PropertiesFile();
            }
        }

        /// <summary>
        /// Returns true only if the view and its layout content were both created and added. The
        /// time taken is measured around the whole build.
        /// </summary>
        private bool Create_LayoutContent(UiContentItemV6 layout_item, FloatContentInfo float_info)
        {
            bool result = false;
            ICustomContent_Control srh_ContentControl = null;

            //[ExecutionTime_Inspection]
            ExecutionTime_Look exe_look = new ExecutionTime_Look("");
            exe_look.ExecutionTimeWatch_init();
            exe_look.ExecutionTimeWatch_Start("Contents [" + layout_item.Name + "] Create Time", "[Create_LayoutContent]");

            srh_ContentControl = Make_NewCustomControl(layout_item);

            if (srh_ContentControl != null)
            {

                // Layout_Content 을 껍대기를 씌우는 역활
                LayoutContent srh_LContent = this.Make_NewLayoutContent(layout_item, srh_ContentControl);

                // The view is registered only after its layout content has been added
                // successfully.
                if (srh_LContent != null && Add_Layout_ContentItem(srh_LContent) == true)
                {
                    result = true;

                    // Dictionary Val insert -> if finding Item is exist ContentControl Update
                    ICustomContent_Control out_casted;

                    // A key that is already present gets the new view in place of the old one, so
                    // each item maps to a single view.
                    if (mCustomControl_Contents.TryGetValue(layout_item, out out_casted) != true)
                    {
                        mCustomControl_Contents.Add(layout_item, srh_ContentControl);
                    }
                    else
                    {
                        mCustomControl_Contents[layout_item] = srh_ContentControl;
                    }

                    // For a floating view, the size and position are set before Float is called,
                    // so the floating window opens at that rectangle.
                    if (float_info.IsFloatContent)
                    {
                        srh_LContent.FloatingTop = float_info.Location.Top;
                        srh_LContent.FloatingLeft = float_info.Location.Left;
                        srh_LContent.FloatingWidth = float_info.Location.Width;
                        srh_LContent.FloatingHeight = float_info.Location.Height;
                        srh_LContent.Float();
                    }
                }
            }

            //[ExecutionTime_Inspection]
            exe_look.ExecutionTimeWatch_Stop();

            return result;
        }

        /// <summary>
        ///      Xaml layout Document Pane에 UI 구성을 위한 사용자 생성 Xaml UserControl contents를 반환하는 함수
        /// </summary>
        /// <param name="layout_item"> 생성하고자 하는 사용자 컨트롤의 참조정보 </param>
        /// <returns> custom control(xaml user component, 사용 UI control)</returns>
        private ICustomContent_Control Make_NewCustomControl(UiContentItemV6 layout_item, bool completeName = false)
        {
            // Names the item before the view is built: a name that is not custom becomes the
            // operation name, and getAvailableContentTitleName checks it against every current tab
            // title. The item's Name is changed in place, so the caller's object carries the
            // result.
            ICustomContent_Control srh_ContentControl = null;

            List<LayoutContent> avalon_docs = this.get_layout_Item_all_list();
            string safeContentItemNameCompare = "";

            if (layout_item.getCustomName() == false)
            {
                layout_item.Name = Enum.GetName(typeof(DevOprMode), layout_item.Op);
            }
            safeContentItemNameCompare = layout_item.Name;

            List<string> avalon_doc_strs = new List<string>();
            avalon_doc_strs.Clear();
            foreach (LayoutContent conts in avalon_docs)
            {
                avalon_doc_strs.Add(conts.Title);
            }
            // The candidate name is compared with the titles of all layout contents present at
            // this moment.
            var safeTitle = UtilityMethod.getAvailableContentTitleName(avalon_doc_strs, safeContentItemNameCompare);

            layout_item.Name = safeTitle;
            // With completeName set, the name from before the title check is kept, even if a tab
            // already uses it.
            if(completeName == true)
            {
                layout_item.Name = safeContentItemNameCompare;
            }


            // DevMode select Control
            switch (layout_item.Op)
            {
                // Each supported operation builds its own view type. Any other operation leaves
                // the view null, and the method returns null without any setup.
                case DevOprMode.NODE:               // Node View
                    srh_ContentControl = new UC_Nodeview(layout_item);
                    break;

                case DevOprMode.REGISTER:           // REGISTERView ok
                    srh_ContentControl = new UC_RegisterView(layout_item);
                    break;

                case DevOprMode.GRAPH:              // Graph View ok
                    srh_ContentControl = new UC_Graphview(layout_item);
                    break;

                case DevOprMode.PARAMETER:          // Parameter Control
                    if (TunnigParamInfo == null)
                    {
                        TunnigParamInfo = new TuningParamSheetVersion();
                    }

                    // The parameter view receives the version of the same shared sheet that
                    // NewDevelopItem_Add_Process reads.
                    srh_ContentControl = new UC_ParameterControl(layout_item, TunnigParamInfo.TuningParamVer);
                    break;

                case DevOprMode.PANEL_TEST:
                    srh_ContentControl = new UC_PanelTestControl(layout_item);
                    break;

                case DevOprMode.SIMPLE:              // BasicView ok
                    srh_ContentControl = new UC_BasicView(layout_item);
                    break;

                case DevOprMode.SCREEN:              // Screen View ok
                    srh_ContentControl = new UC_Screenview(layout_item);
                    break;

                case DevOprMode.FW_DOWNLOAD:
                    // The download view needs the map's writer register, so the map is created
                    // again if it is null.
                    if (this.mContentItemInfo == null)
                    {
                        this.mContentItemInfo = new UiContentItemMapV6(USER_ACCOUNT);
                    }
                    srh_ContentControl = new UC_DownloadView(this.mContentItemInfo.getWriterRegister(), layout_item, ITouch_Comm);
                    break;

                default:
                    break;
            }

            // shared
            if (srh_ContentControl != null)
            {
                // The tag holds the operation's enum name, whatever the item is called.
                srh_ContentControl.DevelopModeTag = Enum.GetName(typeof(DevOprMode), layout_item.Op);

                // fist initial Parameter must be delivered
                srh_ContentControl.SetITouchDelegator(ITouch_Comm);
                // The view receives the final item, including the name chosen above.
                srh_ContentControl.SetUiLayoutDelegator(layout_item);

                // start first time init content item Register Func Handler
                srh_ContentControl.Evt_ContentItem_ConfigUpdate += this.EvtHandler_LayoutContentConfigUpdate;
                // A new view is connected to this window's config, communication and
                // additional-request handlers once, at creation.
                srh_ContentControl.Evt_ContentItem_CommunicationRequest += this.EvtHandler_CommRequestCommunicator;

                // DLL additional Function REQ-RES
                srh_ContentControl.Evt_MainComm_AdditionalRequest += this.Additional_EventHandler_Process;
            }

            // Returns null for any operation the switch does not build.
            return srh_ContentControl;
        }


        /// <summary>
        ///      Document Pane Xaml UI 구성을 만드는 함수 
        /// </summary>
        /// <param name="layoutReg"> 생성하고자 하는 사용자 컨트롤의 참조정보 </param>
        /// <param name="customControl"> 생성된 사용자 컨트롤 </param>
        /// <returns> Document Pane Xaml(폼의 패널 UI, 사용자 컨트롤이 적용됨)</returns>
        private LayoutContent Make_NewLayoutContent(UiContentItemV6 layoutReg, ICustomContent_Control customControl)
        {
            // Always a LayoutDocument. Title takes the item's name and ContentId takes the
            // operation name, so two views of the same operation share a ContentId.
            LayoutContent new_cont_item = null;
            new_cont_item = new LayoutDocument();

            if (new_cont_item != null)
            {
                new_cont_item.Title = layoutReg.Name;
                new_cont_item.ContentId = Enum.GetName(typeof(DevOprMode), layoutReg.Op);

                new_cont_item.Content = customControl;

                // create custom control, create icon setting
                string iconTitleName = this.getTitleImagePath(layoutReg);
                // An empty path means the operation has no icon, and the tab keeps none.
                if (iconTitleName != "")
                {
                    try
                    {
                        // The icon is loaded from a relative resource URI.
                        new_cont_item.IconSource = new BitmapImage(new Uri(iconTitleName, UriKind.Relative));
                    }
                    catch (Exception fail_ex)
                    {
                        // If creating the icon throws, a message box appears only for the
                        // USER_DRIVER and BEGIN_CUSTOMER accounts. Any other account gets the
                        // document with no icon.
                        if (USER_ACCOUNT == UserAccount.USER_DRIVER || USER_ACCOUNT == UserAccount.BEGIN_CUSTOMER)
                        {
                            System.Windows.MessageBox.Show(fail_ex.ToString(), "TapError", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        }
                    }
                }

            }

            return new_cont_item;
        }

        // create custom control, create icon setting
        private string getTitleImagePath(UiContentItemV6 layoutReg)
        {
            // Each operation chooses one of three names by fcType: fixed spec, fixed customer
            // spec, or anything else. For example, GRAPH with IS_FIXED_CONTENT_SPEC gives
            // "/Resource/02_Button_Icon/Rev_00/06_ToolTip_fix_GraphView.png".
            string image_Path = "/Resource/02_Button_Icon/" + "Rev_00" + "/";

            // icon 이름 추출하기
            string image_NameOnly = "";
            switch (layoutReg.Op)
            {
                case DevOprMode.SIMPLE:     //< Basic View
                    if(layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC)
                    {
                        image_NameOnly = "06_ToolTip_fix_BasicView";
                    }
                    else if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER)
                    {
                        image_NameOnly = "06_ToolTip_fix_Customer_BasicView";
                    }
                    else
                    {
                        image_NameOnly = "06_ToolTip_BasicView";
                    }
                    break;
                case DevOprMode.NODE:       //<  NODE View
                    if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC)
                    {
                        image_NameOnly = "06_ToolTip_fix_NodeView";
                    }
                    else if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER)
                    {
                        image_NameOnly = "06_ToolTip_fix_Customer_NodeView";
                    }
                    else
                    {
                        image_NameOnly = "06_ToolTip_NodeView";
                    }
                    break;
                case DevOprMode.REGISTER:   //<  Register View
                    if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC)
                    {
                        image_NameOnly = "06_ToolTip_fix_RegisterView";
                    }
                    else if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER)
                    {
                        image_NameOnly = "06_ToolTip_fix_Customer_RegisterView";
                    }
                    else
                    {
                        image_NameOnly = "06_ToolTip_RegisterView";
                    }
                    break;
                case DevOprMode.SCREEN:     //<  Screen View
                    if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC)
                    {
                        image_NameOnly = "06_ToolTip_fix_ScreenView";
                    }
                    else if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER)
                    {
                        image_NameOnly = "06_ToolTip_fix_Customer_ScreenView";
                    }
                    else
                    {
                        image_NameOnly = "06_ToolTip_ScreenView";
                    }
                    break;
                case DevOprMode.GRAPH:      //<  Graph View
                    if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC)
                    {
                        image_NameOnly = "06_ToolTip_fix_GraphView";
                    }
                    else if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER)
                    {
                        image_NameOnly = "06_ToolTip_fix_Customer_GraphView";
                    }
                    else
                    {
                        image_NameOnly = "06_ToolTip_GraphView";
                    }
                    break;
                case DevOprMode.PARAMETER:  //<  Parameter Control
                    if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC)
                    {
                        image_NameOnly = "06_ToolTip_fix_ParameterControl";
                    }
                    else if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER)
                    {
                        image_NameOnly = "06_ToolTip_fix_Customer_ParameterControl";
                    }
                    else
                    {
                        image_NameOnly = "06_ToolTip_ParameterControl";
                    }
                    break;
                case DevOprMode.PANEL_TEST:  //<  Panel Test
                    if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC)
                    {
                        image_NameOnly = "06_ToolTip_fix_PanelTest";
                    }
                    else if (layoutReg.fcType == ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER)
                    {
                        image_NameOnly = "06_ToolTip_fix_Customer_PanelTest";
                    }
                    else
                    {
                        image_NameOnly = "06_ToolTip_PanelTest";
                    }
                    break;
                // Operations without a case, such as FW_DOWNLOAD, get no icon name.
                default:
                    image_NameOnly = "";
                    break;
            }

            if (image_NameOnly != "")
            {
                image_NameOnly = image_NameOnly + ".png";
                image_Path = image_Path + image_NameOnly;
            }
            else
            {
                // An empty name turns the whole path into "", which Make_NewLayoutContent treats
                // as no icon.
                image_Path = "";
            }

            return image_Path;
        }

        #endregion ::::: [HELP INFO ADD] CHECK_POINT -------- [DEVELOP EDIT] --------



        #region ::::: [multi_monitor_002 - Xaml Content_Control delivery serviceTarget] :::::

        /// <summary>
        /// Only starts a thread when none is tracked. The cancel flag is cleared before Start, so
        /// the new thread cannot see an earlier stop request.
        /// </summary>
        private void Do_DockDeserializeWaitThread()
        {
            if(dockDeserializeWaitThread == null)
            {
                this.Set_DockDeserializeWaitThreadEnable(true);

                dockDeserializeWaitThread = new Thread(new ThreadStart(this.DockDeserializeWaitThread_Run));
                dockDeserializeWaitThread.Start();
            }
        }

        /// <summary>
        /// Sets the cancel flag, and Join then blocks the caller until the thread's run method
        /// returns. Clearing the field afterwards lets a later enable start a new thread.
        /// </summary>
        private void Stop_DockDeserializeWaitThread()
        {
            if(dockDeserializeWaitThread != null)
            {
                this.Set_DockDeserializeWaitThreadEnable(false);

                dockDeserializeWaitThread.Join();
                dockDeserializeWaitThread = null;
            }
        }


        /// <summary>
        /// The flag is the inverse of the argument: true clears the cancel request and false sets
        /// it.
        /// </summary>
        private void Set_DockDeserializeWaitThreadEnable(bool enable)
        {
            if (enable == true)
            {
                dockDeserializeWaitThreadCancel = false;
            }
            else
            {
                dockDeserializeWaitThreadCancel = true;
            }
        }

        /// <summary>
        ///      DockingManager의 generationLayout 의 성능향 향상을 위한 wait-thread Control
        /// </summary>
        /// <param name="Enable"> Dock Item Serailize Check wait Thread Start/Stop </param>
        public void DockDeserializeWaitThread_Control(bool Enable, int scanInterval = 0, int repeatCount = 0)
        {
            // Enabling always stores the interval and count, renews SearchDic and CheckName, and
            // marks the layout busy. A new thread starts only if none is tracked yet.
            if (Enable == true)
            {
                this.deserializable_wait_interval = scanInterval;
                this.deserializable_wait_maxCnt = repeatCount;


                // 초기 서치 값 Item layout 별 - 값 초기화 시 진행을 위한 것
                SearchDic = new Dictionary<string, bool>(LoadedCheckResultInit());
                CheckName = "";

                // Control loop 진입전 setting
                this.setLayoutLoadingBusy(true);

                // Started only after the search state and the busy flag are set, so the thread
                // begins with them in place.
                this.Do_DockDeserializeWaitThread();
            }
            else
            {
                // Disabling waits for a running thread to end. With no thread tracked, it does
                // nothing.
                this.Stop_DockDeserializeWaitThread();
            }
        }

        #endregion ::::: [multi_monitor_002 - Xaml Content_Control delivery serviceTarget] :::::

        #endregion ########## [MEMBER_METHOD BLOCK] ##########
    }
}
