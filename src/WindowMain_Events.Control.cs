/*
 * Builds the main window's whole visual tree in code and handles its developer, sound, buzzer and
 * daemon controls. InitializeComponent binds the window commands, creates every named control,
 * hooks its handlers and bindings, and sets a two-row root grid as Content, so every handler below
 * assumes it has already run. Clicks either go to the daemon manager through
 * SendEventToDaemonManager, switch raw input capture through HidRawHooking_Renewal, or write to
 * the console and to two log windows that are created lazily on the dispatcher. Raw input is
 * matched against the devices in DaemonVariableControl, and the beep, identify and monitor-info
 * handlers read the shared DaemonSystemProp settings and the BuzzerControl instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using System.Windows.Threading;


namespace Main_App
{
    public partial class WindowMain : System.Windows.Window, ICustomWindowChromeTitleBar, INotifyPropertyChanged
    {
        public static readonly bool HOOKING_ENABLE_IS_KEYBOARD = false;
        /// <summary>
        /// Read once when the type is initialized, before any window exists, so the
        /// DaemonSettingFile instance created for each window always uses this account.
        /// </summary>
        public static readonly UserAccount USER_ACCOUNT = UserAccountDef.getCurrAccount();

        #region Layout

        /// <summary>
        /// These layout fields are assigned only in InitializeComponent and stay null until it
        /// runs.
        /// </summary>
        internal System.Windows.Controls.Grid _grid_WinChromeTitleBar;
        internal System.Windows.Controls.Image _img_MainTitleBarImage;
        internal System.Windows.Controls.Image _img_MainTitleBarImage_ForDORTALOR;
        internal System.Windows.Controls.Button _btn_WinChromeRestore;
        internal System.Windows.Controls.Button _btn_WinChromeMaximize;
        internal System.Windows.Controls.Grid _grid_WindowPresentationContent;
        internal System.Windows.Controls.ColumnDefinition _colDef_DevConnPan;
        /// <summary>
        /// Added as the content grid's second column, so the right-hand panel (devices, download,
        /// develop section and docking area) lives in it.
        /// </summary>
        internal GridMgmt_ColumnDefinitionExtended _ext_Col_Ctrl;
        internal MenuItem_main_top _menuMainWindow;
        internal System.Windows.Controls.Button _btn_SimpleLogWindowCtrl;
        internal System.Windows.Controls.Button _btn_HookingEnable;
        internal System.Windows.Controls.Button _btn_MonitorSyncRun;
        internal System.Windows.Controls.Button _btn_ForceMonitorSync;
        internal System.Windows.Controls.Button _btn_MonitorDebugging;
        internal System.Windows.Controls.CheckBox _chkBox_MonitorLogRepeatEnable;
        internal System.Windows.Controls.Button _soundBtn_Asterisk;
        internal System.Windows.Controls.Button _soundBtn_Beep;
        internal System.Windows.Controls.Button _soundBtn_Exclamation;
        internal System.Windows.Controls.Button _soundBtn_Hand;
        internal System.Windows.Controls.Button _soundBtn_Question;
        internal System.Windows.Controls.Button _btn_DeamonCentral;
        internal System.Windows.Controls.Primitives.ToggleButton _developViewCtrl;
        internal System.Windows.Controls.Button _btn_TestMessageSend;
        internal System.Windows.Controls.TabControl _tabDaemonCtrlPanel;
        /// <summary>
        /// The four tab fields keep the same Name strings they are created with and are added to
        /// _tabDaemonCtrlPanel in the order Device, Sound, Monitor, About.
        /// </summary>
        internal System.Windows.Controls.TabItem Device;
        internal System.Windows.Controls.CheckBox _chkBox_Identify;
        internal System.Windows.Controls.Button _btn_DevListManagementOpen;
        internal System.Windows.Controls.Button _btn_MainCommunicator_Refresh;
        internal System.Windows.Controls.Button _btn_MainCommunicator_TestPoint;
        internal System.Windows.Controls.ListBox _listBox_DevList;
        internal System.Windows.Controls.TabItem Sound;
        internal System.Windows.Controls.CheckBox _chkBox_BeepActivate;
        internal System.Windows.Controls.Grid _groupBox_BeepType;
        internal System.Windows.Controls.CheckBox _chkBox_BeepTypeBuzzer;
        internal System.Windows.Controls.CheckBox _chkBox_BeepTypeSound;
        internal System.Windows.Controls.StackPanel _panel_BuzzSetup;
        internal System.Windows.Controls.Slider _slider_BuzzFreq;
        internal System.Windows.Controls.TextBox _txtBox_BuzzFreq;
        internal System.Windows.Controls.Slider _slider_BuzzDuration;
        internal System.Windows.Controls.TextBox _txtBox_BuzzDuration;
        internal UC_CustomSlider _cusSlider_Buzz_Freq;
        internal UC_CustomSlider _cusSlider_Buzz_Duration;
        internal System.Windows.Controls.Button _btn_BeepTmpPlay;
        internal System.Windows.Controls.Button _btn_SoundTmpPlay;
        internal System.Windows.Controls.GroupBox _groupBox_BuzzerTest;
        internal System.Windows.Controls.Button _btn_BeepOpen;
        internal System.Windows.Controls.Button _btn_BeepOn;
        internal System.Windows.Controls.Button _btn_BuzzerPlay;
        internal System.Windows.Controls.Button _btn_BuzzerForcePlay;
        internal System.Windows.Controls.TabItem Monitor;
        internal System.Windows.Controls.Button _btn_TouchInputMonitorMapping;
        internal System.Windows.Controls.TabItem About;
        internal System.Windows.Controls.Image _img_TouchStudio_About_Icon;
        internal System.Windows.Controls.Image _img_TouchStudio_About_Icon_ForDORTALOR;
        internal System.Windows.Controls.TextBlock _txtBlk_ProgramName;
        internal System.Windows.Controls.TextBlock _txtBlk_ProgramVersion;
        internal System.Windows.Controls.Label _label_OsVerHeader;
        internal System.Windows.Controls.TextBlock _txtBlk_OS_VerInfo;
        internal System.Windows.Controls.WrapPanel _stkPanel_ConnectedDev;
        internal System.Windows.Controls.Grid SimpleIconViewer;
        internal System.Windows.Controls.Border _brd_SimpleDevIcon;
        internal System.Windows.Controls.TextBlock _txtBlk_DevSpellingStr;
        internal System.Windows.Controls.TextBlock _txtBlk_DevIdStr;
        internal System.Windows.Controls.TextBlock _txtBlk_AdminSimpleModelName;
        internal System.Windows.Controls.TextBlock _txtBlk_SimpleIconSummaryInfo;
        internal System.Windows.Controls.Button _btn_DownloadPanelVisibleControl;
        internal System.Windows.Controls.DockPanel _dockPan_Download;
        internal System.Windows.Controls.Grid _groupBox_SelectedDevControl;
        internal System.Windows.Controls.DockPanel _dockPan_SelectDev;
        internal System.Windows.Controls.Button _btn_SimpleDownloadVisibleCtrl;
        internal System.Windows.Controls.Image _img_SimpleDownloadVisible;
        internal System.Windows.Controls.DockPanel _panel_SimpleDownload;
        internal System.Windows.Controls.Grid _grid_SelectionDevControlButton;
        internal System.Windows.Controls.Button _btn_DaemonParamDeviceCancel;
        internal System.Windows.Controls.Button _btn_DaemonParamStore;
        internal System.Windows.Controls.Grid _mGrid_DevelopSection;
        internal System.Windows.Shapes.Ellipse _ellipse_Write;
        /// <summary>
        /// Each of the two ellipse brushes holds exactly one gradient stop, and these fields are
        /// the only reference the window keeps to those stops.
        /// </summary>
        internal System.Windows.Media.GradientStop _grStopSel_Ell_Wr;
        internal System.Windows.Shapes.Ellipse _ellipse_Read;
        internal System.Windows.Media.GradientStop _grStopSel_Ell_Rd;
        internal System.Windows.Controls.Button _newDevlopItem_Add;
        internal System.Windows.Controls.Button _devItemLayout_Open;
        internal System.Windows.Controls.Button _devItemLayout_SaveAs;
        internal System.Windows.Controls.Button _btn_ContentItemZeroPosition;
        internal System.Windows.Controls.Button _btnTestSeq_A1;
        internal System.Windows.Controls.Button _btnTestSeq_B1;
        internal System.Windows.Controls.Button _btnTestSeq_C1;
        internal System.Windows.Controls.TextBlock _txtBlk_downloadWorkingIndicate;
        internal System.Windows.Controls.CheckBox _chkBox_DebugCheck;
        internal Xceed.Wpf.AvalonDock.DockingManager _dockWinManager;
        internal Xceed.Wpf.AvalonDock.Layout.LayoutRoot _dockLayoutRoot;

        /// <summary>
        /// Steps run in this order: command bindings for the custom title bar; the title bar grid;
        /// the two-column content grid; the left panel with menu, tool rows and tab control; the
        /// right panel docking the top stack and letting the docking manager fill the rest; and
        /// finally a root grid with an auto-height title row. The minimize and close buttons are
        /// not kept as fields. Bindings use this window as Source, so they do not depend on
        /// DataContext. Handlers that read DaemonSystemProp only run on Loaded or later.
        /// </summary>
        public void InitializeComponent()
        {
            this.KeyDown += Window_KeyDown;
            this.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, CustomWindowCommandHandler_Close, WindowCommandBinding_CanExecute));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, CustomWindowCommandHandler_Maximize, WindowCommandBinding_CanExecute));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, CustomWindowCommandHandler_Minimize, WindowCommandBinding_CanExecute));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, CustomWindowCommandHandler_Restore, WindowCommandBinding_CanExecute));

            // Title bar
            this._grid_WinChromeTitleBar = new Grid() { Name = "_grid_WinChromeTitleBar" };
            this._img_MainTitleBarImage = new System.Windows.Controls.Image() { Name = "_img_MainTitleBarImage" };
            this._img_MainTitleBarImage_ForDORTALOR = new System.Windows.Controls.Image() { Name = "_img_MainTitleBarImage_ForDORTALOR" };
            this._btn_WinChromeRestore = new Button() { Name = "_btn_WinChromeRestore", Content = "Restore", Command = SystemCommands.RestoreWindowCommand };
            this._btn_WinChromeMaximize = new Button() { Name = "_btn_WinChromeMaximize", Content = "Maximize", Command = SystemCommands.MaximizeWindowCommand };

            StackPanel titleBarImages = new StackPanel()
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left
            };
            titleBarImages.Children.Add(this._img_MainTitleBarImage);
            titleBarImages.Children.Add(this._img_MainTitleBarImage_ForDORTALOR);

            StackPanel titleBarButtons = new StackPanel()
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right
            };
            titleBarButtons.Children.Add(new Button() { Content = "Minimize", Command = SystemCommands.MinimizeWindowCommand });
            titleBarButtons.Children.Add(this._btn_WinChromeRestore);
            titleBarButtons.Children.Add(this._btn_WinChromeMaximize);
            titleBarButtons.Children.Add(new Button() { Content = "Close", Command = SystemCommands.CloseWindowCommand });

            this._grid_WinChromeTitleBar.Children.Add(titleBarImages);
            this._grid_WinChromeTitleBar.Children.Add(titleBarButtons);

            // Presentation content
            this._grid_WindowPresentationContent = new Grid() { Name = "_grid_WindowPresentationContent" };
            this._colDef_DevConnPan = new ColumnDefinition() { Name = "_colDef_DevConnPan" };
            this._ext_Col_Ctrl = new GridMgmt_ColumnDefinitionExtended() { Name = "_ext_Col_Ctrl" };
            this._grid_WindowPresentationContent.ColumnDefinitions.Add(this._colDef_DevConnPan);
            this._grid_WindowPresentationContent.ColumnDefinitions.Add(this._ext_Col_Ctrl);

            // Left side : menu, developer tools and control tabs
            this._menuMainWindow = new MenuItem_main_top() { Name = "_menuMainWindow" };

            this._btn_SimpleLogWindowCtrl = new Button() { Name = "_btn_SimpleLogWindowCtrl", Content = "Log Window" };
            this._btn_SimpleLogWindowCtrl.Click += _btn_SimpleLogWindowCtrl_Click;
            this._btn_HookingEnable = new Button() { Name = "_btn_HookingEnable", Content = "Hook-X" };
            this._btn_HookingEnable.Click += _btn_HookingEnable_Click;
            this._btn_MonitorSyncRun = new Button() { Name = "_btn_MonitorSyncRun", Content = "Monitor Sync" };
            this._btn_MonitorSyncRun.Click += _btn_MonitorSyncRun_Click;
            this._btn_ForceMonitorSync = new Button() { Name = "_btn_ForceMonitorSync", Content = "Force Monitor Sync" };
            this._btn_ForceMonitorSync.Click += _btn_ForceMonitorSync_Click;
            this._btn_MonitorDebugging = new Button() { Name = "_btn_MonitorDebugging", Content = "Monitor Debugging" };
            this._btn_MonitorDebugging.Click += _btn_MonitorDebugging_Click;
            this._chkBox_MonitorLogRepeatEnable = new CheckBox() { Name = "_chkBox_MonitorLogRepeatEnable", Content = "Monitor Log Repeat" };
            this._chkBox_MonitorLogRepeatEnable.SetBinding(CheckBox.IsCheckedProperty, new System.Windows.Data.Binding("MonitorUpdateRepeatLogEnable") { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });

            this._soundBtn_Asterisk = new Button() { Name = "_soundBtn_Asterisk", Content = "Asterisk" };
            this._soundBtn_Asterisk.Click += _soundBtn_Click;
            this._soundBtn_Beep = new Button() { Name = "_soundBtn_Beep", Content = "Beep" };
            this._soundBtn_Beep.Click += _soundBtn_Click;
            this._soundBtn_Exclamation = new Button() { Name = "_soundBtn_Exclamation", Content = "Exclamation" };
            this._soundBtn_Exclamation.Click += _soundBtn_Click;
            this._soundBtn_Hand = new Button() { Name = "_soundBtn_Hand", Content = "Hand" };
            this._soundBtn_Hand.Click += _soundBtn_Click;
            this._soundBtn_Question = new Button() { Name = "_soundBtn_Question", Content = "Question" };
            this._soundBtn_Question.Click += _soundBtn_Click;

            this._btn_DeamonCentral = new Button() { Name = "_btn_DeamonCentral", Content = "Daemon Central" };
            this._btn_DeamonCentral.Click += _btn_DeamonCentral_Click;
            this._developViewCtrl = new ToggleButton() { Name = "_developViewCtrl", Content = "Develop" };
            this._developViewCtrl.Click += DevelopModeView_Click;
            this._btn_TestMessageSend = new Button() { Name = "_btn_TestMessageSend", Content = "Test Message" };
            this._btn_TestMessageSend.Click += _btn_TestMessageSend_Click;

            WrapPanel toolButtons = new WrapPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            toolButtons.Children.Add(this._btn_SimpleLogWindowCtrl);
            toolButtons.Children.Add(this._btn_HookingEnable);
            toolButtons.Children.Add(this._btn_MonitorSyncRun);
            toolButtons.Children.Add(this._btn_ForceMonitorSync);
            toolButtons.Children.Add(this._btn_MonitorDebugging);
            toolButtons.Children.Add(this._chkBox_MonitorLogRepeatEnable);

            WrapPanel soundButtons = new WrapPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            soundButtons.Children.Add(this._soundBtn_Asterisk);
            soundButtons.Children.Add(this._soundBtn_Beep);
            soundButtons.Children.Add(this._soundBtn_Exclamation);
            soundButtons.Children.Add(this._soundBtn_Hand);
            soundButtons.Children.Add(this._soundBtn_Question);

            WrapPanel daemonButtons = new WrapPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            daemonButtons.Children.Add(this._btn_DeamonCentral);
            daemonButtons.Children.Add(this._developViewCtrl);
            daemonButtons.Children.Add(this._btn_TestMessageSend);

            this._tabDaemonCtrlPanel = new TabControl() { Name = "_tabDaemonCtrlPanel" };
            this._tabDaemonCtrlPanel.Loaded += _tabDaemonCtrlPanel_Loaded;

            // Device tab
            this._chkBox_Identify = new CheckBox() { Name = "_chkBox_Identify", Content = "Identify" };
            this._chkBox_Identify.Checked += _chkBox_Identify_Checked;
            this._chkBox_Identify.Unchecked += _chkBox_Identify_Checked;
            this._btn_DevListManagementOpen = new Button() { Name = "_btn_DevListManagementOpen", Content = "Device List" };
            this._btn_DevListManagementOpen.Click += _btn_DevListManagementOpen_Click;
            this._btn_MainCommunicator_Refresh = new Button() { Name = "_btn_MainCommunicator_Refresh", Content = "Refresh" };
            this._btn_MainCommunicator_Refresh.Click += _btn_MainCommunicator_Refresh_Click;
            this._btn_MainCommunicator_TestPoint = new Button() { Name = "_btn_MainCommunicator_TestPoint", Content = "Test Point" };
            this._btn_MainCommunicator_TestPoint.Click += _btn_MainCommunicator_TestPoint_Click;
            this._listBox_DevList = new ListBox() { Name = "_listBox_DevList" };
            this._listBox_DevList.MouseDoubleClick += _listBox_DevList_MouseDoubleClick;
            // A device shows its ID, and a mark while it is identified.
            FrameworkElementFactory devItemRow = new FrameworkElementFactory(typeof(StackPanel));
            devItemRow.SetValue(StackPanel.OrientationProperty, System.Windows.Controls.Orientation.Horizontal);
            FrameworkElementFactory devItemId = new FrameworkElementFactory(typeof(TextBlock));
            devItemId.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("ID_ViewString"));
            FrameworkElementFactory devItemMark = new FrameworkElementFactory(typeof(TextBlock));
            devItemMark.SetValue(TextBlock.TextProperty, " <");
            devItemMark.SetBinding(UIElement.VisibilityProperty, new System.Windows.Data.Binding("IdentifyMarkVisibility"));
            devItemRow.AppendChild(devItemId);
            devItemRow.AppendChild(devItemMark);
            this._listBox_DevList.ItemTemplate = new DataTemplate() { VisualTree = devItemRow };

            WrapPanel deviceButtons = new WrapPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            deviceButtons.Children.Add(this._chkBox_Identify);
            deviceButtons.Children.Add(this._btn_DevListManagementOpen);
            deviceButtons.Children.Add(this._btn_MainCommunicator_Refresh);
            deviceButtons.Children.Add(this._btn_MainCommunicator_TestPoint);

            StackPanel deviceTabContent = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Vertical };
            deviceTabContent.Children.Add(deviceButtons);
            deviceTabContent.Children.Add(this._listBox_DevList);
            this.Device = new TabItem() { Name = "Device", Header = "Device", Content = deviceTabContent };

            // Sound tab
            this._chkBox_BeepActivate = new CheckBox() { Name = "_chkBox_BeepActivate", Content = "Beep Activate" };
            this._chkBox_BeepActivate.Checked += _chkBox_BeepActivate_Checked;
            this._chkBox_BeepActivate.Unchecked += _chkBox_BeepActivate_Checked;

            this._groupBox_BeepType = new Grid() { Name = "_groupBox_BeepType" };
            this._chkBox_BeepTypeBuzzer = new CheckBox() { Name = "_chkBox_BeepTypeBuzzer", Content = "Buzzer" };
            this._chkBox_BeepTypeBuzzer.Checked += _chkBox_BeepType_Checked;
            this._chkBox_BeepTypeBuzzer.Unchecked += _chkBox_BeepType_Checked;
            this._chkBox_BeepTypeSound = new CheckBox() { Name = "_chkBox_BeepTypeSound", Content = "Sound" };
            this._chkBox_BeepTypeSound.Checked += _chkBox_BeepType_Checked;
            this._chkBox_BeepTypeSound.Unchecked += _chkBox_BeepType_Checked;
            StackPanel beepTypePanel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            beepTypePanel.Children.Add(this._chkBox_BeepTypeBuzzer);
            beepTypePanel.Children.Add(this._chkBox_BeepTypeSound);
            this._groupBox_BeepType.Children.Add(beepTypePanel);

            this._panel_BuzzSetup = new StackPanel() { Name = "_panel_BuzzSetup", Orientation = System.Windows.Controls.Orientation.Vertical };
            this._slider_BuzzFreq = new Slider() { Name = "_slider_BuzzFreq" };
            this._slider_BuzzFreq.ValueChanged += _slider_BuzzProp_ValueChanged;
            this._txtBox_BuzzFreq = new TextBox() { Name = "_txtBox_BuzzFreq" };
            this._slider_BuzzDuration = new Slider() { Name = "_slider_BuzzDuration" };
            this._slider_BuzzDuration.ValueChanged += _slider_BuzzProp_ValueChanged;
            this._txtBox_BuzzDuration = new TextBox() { Name = "_txtBox_BuzzDuration" };
            this._cusSlider_Buzz_Freq = new UC_CustomSlider() { Name = "_cusSlider_Buzz_Freq" };
            this._cusSlider_Buzz_Duration = new UC_CustomSlider() { Name = "_cusSlider_Buzz_Duration" };
            this._cusSlider_Buzz_Freq.SliderValueChanged += UC_CustomSlider_SliderValueChanged;
            this._cusSlider_Buzz_Duration.SliderValueChanged += UC_CustomSlider_SliderValueChanged;
            this._btn_BeepTmpPlay = new Button() { Name = "_btn_BeepTmpPlay", Content = "Beep Play" };
            this._btn_BeepTmpPlay.Click += _btn_BeepTmpPlay_Click;
            this._btn_SoundTmpPlay = new Button() { Name = "_btn_SoundTmpPlay", Content = "Sound Play" };
            this._btn_SoundTmpPlay.Click += _btn_SoundTmpPlay_Click;
            this._panel_BuzzSetup.Children.Add(this._slider_BuzzFreq);
            this._panel_BuzzSetup.Children.Add(this._txtBox_BuzzFreq);
            this._panel_BuzzSetup.Children.Add(this._slider_BuzzDuration);
            this._panel_BuzzSetup.Children.Add(this._txtBox_BuzzDuration);
            this._panel_BuzzSetup.Children.Add(this._cusSlider_Buzz_Freq);
            this._panel_BuzzSetup.Children.Add(this._cusSlider_Buzz_Duration);
            this._panel_BuzzSetup.Children.Add(this._btn_BeepTmpPlay);
            this._panel_BuzzSetup.Children.Add(this._btn_SoundTmpPlay);

            this._btn_BeepOpen = new Button() { Name = "_btn_BeepOpen", Content = "Beep Open" };
            this._btn_BeepOpen.Click += _btn_BeepOpen_Click;
            this._btn_BeepOn = new Button() { Name = "_btn_BeepOn", Content = "Beep On" };
            this._btn_BeepOn.Click += _btn_BeepOn_Click;
            this._btn_BuzzerPlay = new Button() { Name = "_btn_BuzzerPlay", Content = "Buzzer Play" };
            this._btn_BuzzerPlay.Click += _btn_BuzzerPlay_Click;
            this._btn_BuzzerForcePlay = new Button() { Name = "_btn_BuzzerForcePlay", Content = "Buzzer Force Play" };
            this._btn_BuzzerForcePlay.Click += _btn_BuzzerForcePlay_Click;
            WrapPanel buzzerTestButtons = new WrapPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            buzzerTestButtons.Children.Add(this._btn_BeepOpen);
            buzzerTestButtons.Children.Add(this._btn_BeepOn);
            buzzerTestButtons.Children.Add(this._btn_BuzzerPlay);
            buzzerTestButtons.Children.Add(this._btn_BuzzerForcePlay);
            this._groupBox_BuzzerTest = new GroupBox() { Name = "_groupBox_BuzzerTest", Header = "Buzzer Test", Content = buzzerTestButtons };

            StackPanel soundTabContent = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Vertical };
            soundTabContent.Children.Add(this._chkBox_BeepActivate);
            soundTabContent.Children.Add(this._groupBox_BeepType);
            soundTabContent.Children.Add(this._panel_BuzzSetup);
            soundTabContent.Children.Add(this._groupBox_BuzzerTest);
            this.Sound = new TabItem() { Name = "Sound", Header = "Sound", Content = soundTabContent };

            // Monitor tab
            this._btn_TouchInputMonitorMapping = new Button() { Name = "_btn_TouchInputMonitorMapping", Content = "Monitor Mapping" };
            this._btn_TouchInputMonitorMapping.Click += _btn_TouchInputMonitorMapping_Click;
            this.Monitor = new TabItem() { Name = "Monitor", Header = "Monitor", Content = this._btn_TouchInputMonitorMapping };

            // About tab
            this._img_TouchStudio_About_Icon = new System.Windows.Controls.Image() { Name = "_img_TouchStudio_About_Icon" };
            this._img_TouchStudio_About_Icon_ForDORTALOR = new System.Windows.Controls.Image() { Name = "_img_TouchStudio_About_Icon_ForDORTALOR" };
            this._txtBlk_ProgramName = new TextBlock() { Name = "_txtBlk_ProgramName" };
            this._txtBlk_ProgramVersion = new TextBlock() { Name = "_txtBlk_ProgramVersion" };
            this._label_OsVerHeader = new System.Windows.Controls.Label() { Name = "_label_OsVerHeader", Content = "OS" };
            this._label_OsVerHeader.MouseDoubleClick += _label_OsVerHeader_MouseDoubleClick;
            this._txtBlk_OS_VerInfo = new TextBlock() { Name = "_txtBlk_OS_VerInfo" };

            StackPanel aboutTabContent = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Vertical };
            aboutTabContent.Children.Add(this._img_TouchStudio_About_Icon);
            aboutTabContent.Children.Add(this._img_TouchStudio_About_Icon_ForDORTALOR);
            aboutTabContent.Children.Add(this._txtBlk_ProgramName);
            aboutTabContent.Children.Add(this._txtBlk_ProgramVersion);
            aboutTabContent.Children.Add(this._label_OsVerHeader);
            aboutTabContent.Children.Add(this._txtBlk_OS_VerInfo);
            this.About = new TabItem() { Name = "About", Header = "About", Content = aboutTabContent };

            this._tabDaemonCtrlPanel.Items.Add(this.Device);
            this._tabDaemonCtrlPanel.Items.Add(this.Sound);
            this._tabDaemonCtrlPanel.Items.Add(this.Monitor);
            this._tabDaemonCtrlPanel.Items.Add(this.About);

            StackPanel leftPanel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Vertical };
            leftPanel.Children.Add(this._menuMainWindow);
            leftPanel.Children.Add(toolButtons);
            leftPanel.Children.Add(soundButtons);
            leftPanel.Children.Add(daemonButtons);
            leftPanel.Children.Add(this._tabDaemonCtrlPanel);

            // Right side : connected devices, download, selected device and develop section
            this._stkPanel_ConnectedDev = new WrapPanel() { Name = "_stkPanel_ConnectedDev", Orientation = System.Windows.Controls.Orientation.Horizontal };
            this.SimpleIconViewer = new Grid() { Name = "SimpleIconViewer" };
            this._txtBlk_DevSpellingStr = new TextBlock() { Name = "_txtBlk_DevSpellingStr" };
            this._txtBlk_DevIdStr = new TextBlock() { Name = "_txtBlk_DevIdStr" };
            this._txtBlk_AdminSimpleModelName = new TextBlock() { Name = "_txtBlk_AdminSimpleModelName" };
            this._txtBlk_SimpleIconSummaryInfo = new TextBlock() { Name = "_txtBlk_SimpleIconSummaryInfo" };
            StackPanel simpleIconTexts = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Vertical };
            simpleIconTexts.Children.Add(this._txtBlk_DevSpellingStr);
            simpleIconTexts.Children.Add(this._txtBlk_DevIdStr);
            simpleIconTexts.Children.Add(this._txtBlk_AdminSimpleModelName);
            simpleIconTexts.Children.Add(this._txtBlk_SimpleIconSummaryInfo);
            this._brd_SimpleDevIcon = new Border() { Name = "_brd_SimpleDevIcon", Child = simpleIconTexts };
            this.SimpleIconViewer.Children.Add(this._brd_SimpleDevIcon);
            this._stkPanel_ConnectedDev.Children.Add(this.SimpleIconViewer);

            // The simple icon, the model name and the OS text show the window's notifying properties.
            Action<FrameworkElement, DependencyProperty, string> bindToWindow =
                (element, property, path) => element.SetBinding(property, new System.Windows.Data.Binding(path) { Source = this });
            bindToWindow(this.SimpleIconViewer, UIElement.VisibilityProperty, "SimpleIconVisibleControl");
            bindToWindow(this._txtBlk_DevSpellingStr, TextBlock.TextProperty, "SimpleIcon_Spelling");
            bindToWindow(this._txtBlk_DevIdStr, TextBlock.TextProperty, "SimpleIcon_IdStr");
            bindToWindow(this._txtBlk_SimpleIconSummaryInfo, TextBlock.TextProperty, "SimpleIcon_SummaryProductInfo");
            bindToWindow(this._brd_SimpleDevIcon, TextElement.ForegroundProperty, "SimpleIcon_Foreground");
            bindToWindow(this._brd_SimpleDevIcon, Border.BackgroundProperty, "SimpleIcon_Background");
            bindToWindow(this._txtBlk_AdminSimpleModelName, TextBlock.TextProperty, "SimpleIcon_DevModelName");
            bindToWindow(this._txtBlk_AdminSimpleModelName, UIElement.VisibilityProperty, "SimpleIconDevModelNameVisibleControl");
            bindToWindow(this._txtBlk_AdminSimpleModelName, TextBlock.ForegroundProperty, "SimpleIconDevModelName_Foreground");
            bindToWindow(this._txtBlk_AdminSimpleModelName, TextBlock.BackgroundProperty, "SimpleIconDevModelName_Background");
            bindToWindow(this._txtBlk_OS_VerInfo, TextBlock.TextProperty, "OS_VersionInfoString");

            this._btn_DownloadPanelVisibleControl = new Button() { Name = "_btn_DownloadPanelVisibleControl", Content = "Download" };
            this._btn_DownloadPanelVisibleControl.Click += _btn_DownloadPanelVisibleControl_Click;
            this._dockPan_Download = new DockPanel() { Name = "_dockPan_Download" };
            this._dockPan_Download.Loaded += _ucDownloadPanel_Loaded;

            this._groupBox_SelectedDevControl = new Grid() { Name = "_groupBox_SelectedDevControl" };
            this._dockPan_SelectDev = new DockPanel() { Name = "_dockPan_SelectDev" };
            this._img_SimpleDownloadVisible = new System.Windows.Controls.Image() { Name = "_img_SimpleDownloadVisible" };
            this._btn_SimpleDownloadVisibleCtrl = new Button() { Name = "_btn_SimpleDownloadVisibleCtrl", Content = this._img_SimpleDownloadVisible };
            this._btn_SimpleDownloadVisibleCtrl.Click += _btn_VisibilityControl_Click;
            this._panel_SimpleDownload = new DockPanel() { Name = "_panel_SimpleDownload" };
            this._grid_SelectionDevControlButton = new Grid() { Name = "_grid_SelectionDevControlButton" };
            this._btn_DaemonParamDeviceCancel = new Button() { Name = "_btn_DaemonParamDeviceCancel", Content = "Cancel" };
            this._btn_DaemonParamDeviceCancel.Click += _btn_DaemonParamDeviceCancel_Click;
            this._btn_DaemonParamStore = new Button() { Name = "_btn_DaemonParamStore", Content = "Store" };
            this._btn_DaemonParamStore.Click += _btn_DaemonParamStore_Click;
            StackPanel selectionButtons = new StackPanel()
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right
            };
            selectionButtons.Children.Add(this._btn_DaemonParamDeviceCancel);
            selectionButtons.Children.Add(this._btn_DaemonParamStore);
            this._grid_SelectionDevControlButton.Children.Add(selectionButtons);

            StackPanel selectedDevPanel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Vertical };
            selectedDevPanel.Children.Add(this._dockPan_SelectDev);
            selectedDevPanel.Children.Add(this._btn_SimpleDownloadVisibleCtrl);
            selectedDevPanel.Children.Add(this._panel_SimpleDownload);
            selectedDevPanel.Children.Add(this._grid_SelectionDevControlButton);
            this._groupBox_SelectedDevControl.Children.Add(selectedDevPanel);

            // Develop section
            this._mGrid_DevelopSection = new Grid() { Name = "_mGrid_DevelopSection" };
            this._grStopSel_Ell_Wr = new GradientStop();
            this._ellipse_Write = new Ellipse() { Name = "_ellipse_Write", Width = 12, Height = 12 };
            RadialGradientBrush writeBrush = new RadialGradientBrush();
            writeBrush.GradientStops.Add(this._grStopSel_Ell_Wr);
            this._ellipse_Write.Fill = writeBrush;
            this._grStopSel_Ell_Rd = new GradientStop();
            this._ellipse_Read = new Ellipse() { Name = "_ellipse_Read", Width = 12, Height = 12 };
            RadialGradientBrush readBrush = new RadialGradientBrush();
            readBrush.GradientStops.Add(this._grStopSel_Ell_Rd);
            this._ellipse_Read.Fill = readBrush;
            WrapPanel communicationIndicator = new WrapPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            communicationIndicator.Loaded += _grid_Communication_Indicator_Loaded;
            communicationIndicator.Children.Add(this._ellipse_Write);
            communicationIndicator.Children.Add(this._ellipse_Read);

            this._newDevlopItem_Add = new Button() { Name = "_newDevlopItem_Add", Content = "Add Item" };
            this._newDevlopItem_Add.Click += NewDevelopItemAdd_Click;
            this._devItemLayout_Open = new Button() { Name = "_devItemLayout_Open", Content = "Open Layout" };
            this._devItemLayout_Open.Click += _devItemLayout_Open_Click;
            this._devItemLayout_SaveAs = new Button() { Name = "_devItemLayout_SaveAs", Content = "Save Layout As" };
            this._devItemLayout_SaveAs.Click += _devItemLayout_SaveAs_Click;
            this._btn_ContentItemZeroPosition = new Button() { Name = "_btn_ContentItemZeroPosition", Content = "Zero Position" };
            this._btn_ContentItemZeroPosition.Click += _btn_ContentItemZeroPosition_Click;
            this._btnTestSeq_A1 = new Button() { Name = "_btnTestSeq_A1", Content = "A1" };
            this._btnTestSeq_A1.Click += _tempTest_btn_Click;
            this._btnTestSeq_B1 = new Button() { Name = "_btnTestSeq_B1", Content = "B1" };
            this._btnTestSeq_B1.Click += _tempTest_btn_Click;
            this._btnTestSeq_C1 = new Button() { Name = "_btnTestSeq_C1", Content = "C1" };
            this._btnTestSeq_C1.Click += _tempTest_btn_Click;
            this._txtBlk_downloadWorkingIndicate = new TextBlock() { Name = "_txtBlk_downloadWorkingIndicate" };
            this._chkBox_DebugCheck = new CheckBox() { Name = "_chkBox_DebugCheck", Content = "Debug" };
            this._chkBox_DebugCheck.Checked += _chkBox_DebugCheck_Checked;
            this._chkBox_DebugCheck.Unchecked += _chkBox_DebugCheck_Checked;

            WrapPanel developButtons = new WrapPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            developButtons.Children.Add(communicationIndicator);
            developButtons.Children.Add(this._newDevlopItem_Add);
            developButtons.Children.Add(this._devItemLayout_Open);
            developButtons.Children.Add(this._devItemLayout_SaveAs);
            developButtons.Children.Add(this._btn_ContentItemZeroPosition);
            developButtons.Children.Add(this._btnTestSeq_A1);
            developButtons.Children.Add(this._btnTestSeq_B1);
            developButtons.Children.Add(this._btnTestSeq_C1);
            developButtons.Children.Add(this._txtBlk_downloadWorkingIndicate);
            developButtons.Children.Add(this._chkBox_DebugCheck);
            this._mGrid_DevelopSection.Children.Add(developButtons);

            this._dockLayoutRoot = new Xceed.Wpf.AvalonDock.Layout.LayoutRoot();
            this._dockLayoutRoot.PropertyChanged += OnLayoutRootPropertyChanged;
            this._dockLayoutRoot.ElementRemoved += LayoutRoot_ElementRemoved;
            this._dockWinManager = new Xceed.Wpf.AvalonDock.DockingManager() { Name = "_dockWinManager" };
            this._dockWinManager.Layout = this._dockLayoutRoot;

            StackPanel rightTopPanel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Vertical };
            rightTopPanel.Children.Add(this._stkPanel_ConnectedDev);
            rightTopPanel.Children.Add(this._btn_DownloadPanelVisibleControl);
            rightTopPanel.Children.Add(this._dockPan_Download);
            rightTopPanel.Children.Add(this._groupBox_SelectedDevControl);
            rightTopPanel.Children.Add(this._mGrid_DevelopSection);

            DockPanel rightPanel = new DockPanel() { LastChildFill = true };
            DockPanel.SetDock(rightTopPanel, Dock.Top);
            rightPanel.Children.Add(rightTopPanel);
            rightPanel.Children.Add(this._dockWinManager);

            Grid.SetColumn(leftPanel, 0);
            Grid.SetColumn(rightPanel, 1);
            this._grid_WindowPresentationContent.Children.Add(leftPanel);
            this._grid_WindowPresentationContent.Children.Add(rightPanel);

            Grid rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(this._grid_WinChromeTitleBar, 0);
            Grid.SetRow(this._grid_WindowPresentationContent, 1);
            rootGrid.Children.Add(this._grid_WinChromeTitleBar);
            rootGrid.Children.Add(this._grid_WindowPresentationContent);

            this.Content = rootGrid;
        }

        #endregion Layout

        private void WindowsVersionInfo_DetailPopUp()
        {
            // The helper is only created if missing here; the rows below come from
            // Global_WindowsVersionInfos.PopupInfos, not from this helper.
            if (this.CustomWindowVersionInfo == null) { this.CustomWindowVersionInfo = new WindowsVersionHelper(); }
            StackPanel sp = new StackPanel()
            {
                Orientation = System.Windows.Controls.Orientation.Vertical,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left
            };
            sp.Children.Clear();


            // Each key/value pair becomes one row, a bold black header label followed by an italic
            // value label, and a black separator after it; if the collection is empty, the window
            // opens blank.
            foreach (var item in Global_WindowsVersionInfos.PopupInfos)
            {
                System.Windows.Controls.Label label_header = new System.Windows.Controls.Label()
                {
                    Content = item.Key,
                    Foreground = System.Windows.Media.Brushes.Black,
                    FontWeight = System.Windows.FontWeights.UltraBold,
                };
                System.Windows.Controls.Label label_contents = new System.Windows.Controls.Label()
                {
                    Content = item.Value,
                    Foreground = System.Windows.Media.Brushes.Black,
                    FontStyle = System.Windows.FontStyles.Italic,
                };
                WrapPanel wp = new WrapPanel()
                {
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left
                };
                wp.Children.Clear();
                wp.Children.Add(label_header);
                wp.Children.Add(label_contents);

                sp.Children.Add(wp);
                sp.Children.Add(new Separator()
                {
                    Background = System.Windows.Media.Brushes.Black,
                });

            }
            // A new modeless 300 by 300 window with no owner is shown on every call, so each
            // double-click opens another copy.
            new Window()
            {
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                Width = 300,
                Height = 300,
                Content = sp
            }.Show();
        }
        /// <summary>
        /// Raised by double-clicking the "OS" label on the About tab.
        /// </summary>
        private void _label_OsVerHeader_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            WindowsVersionInfo_DetailPopUp();
        }

        /// <summary>
        /// Monitor Update Log의 반복 유무 Flag 속성 BindingData
        /// </summary>
        public bool MonitorUpdateRepeatLogEnable
        {
            get { return this._monitorUpdateRepeatLogEnable; }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the value is
                // unchanged. The Monitor Log Repeat checkbox is bound to it two-way, and
                // DaemonDevItem_ExtendedCommandCtrl reads it to decide whether every report is
                // logged.
                this._monitorUpdateRepeatLogEnable = value;
                OnPropertyChanged("MonitorUpdateRepeatLogEnable");
            }
        }

        private void _btn_TestMessageSend_Click(object sender, RoutedEventArgs e)
        {
            // Sends the total renewal request with both parameters set to zero.
            this.SendEventToDaemonManager(Main_App.SendCommand.TOTAL_PROP_RENEWAL_REQ,
                        0x0, 0x0);
        }

        #region DaemonManager First Exe
        /// <summary>
        /// Starts the daemon manager and logs the result in the daemon manager log window, which
        /// opens with its first entry; the rest of this handler has no visible effect.
        /// </summary>
        private void _btn_SimpleLogWindowCtrl_Click(object sender, RoutedEventArgs e)
        {
            // The daemon manager is started before anything is logged. The message is only shown
            // if the log button itself is visible, which SimpleLogWindow_LoggingSend checks.
            SimpleLogWindow_LoggingSend("Daemon Manager Run : " + DaemonManagerExecuteControl.DaemonManagerRun());
            if (ITouch_Comm != null)
            {
                var coeff_dev = ITouch_Comm.CurrentSel_Dev;
            }
            Console.WriteLine("");
        }

        private void SimpleLogWindow_LoggingSend(object param)
        {
            // Invoke runs synchronously on the UI thread, so this can be called from any thread
            // and returns only after the message has been handed over.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
            {
                // If the log button is hidden, the message is dropped and no window is created.
                if (this._btn_SimpleLogWindowCtrl.Visibility == Visibility.Visible)
                {
                    if (this.InnerDaemonManagerLogWindow == null)
                    {
                        this.InnerDaemonManagerLogWindow = new UCM_DaemonManagerLogWindow();
                        // This uses the same cancel-on-close handler as the monitor sync window,
                        // so once created, this window also stays open and the field never needs
                        // to be reset to null.
                        this.InnerDaemonManagerLogWindow.Closing += InnerDaemonMonitorSyncLogWindow_Closing;
                        this.InnerDaemonManagerLogWindow.Show();
                    }
                    this.InnerDaemonManagerLogWindow.SendLogging(param);
                }
            }));
        }
        #endregion

        private void _btn_HookingEnable_Click(object sender, RoutedEventArgs e)
        {
            // The state starts at UserAccountDef.InnerHookingEnable, and each click flips it and
            // then opens or closes the receiver to match.
            this.HookingEnableState = !this.HookingEnableState;
            HidRawHooking_Renewal(this.HookingEnableState);

            // Click already runs on the UI thread, so this Invoke runs immediately. The label
            // shows Hook-O while hooking is on.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
            {
                this._btn_HookingEnable.Content = (this.HookingEnableState) ? "Hook-O" : "Hook-X";
            }));
        }

        private void _btn_MonitorSyncRun_Click(object sender, RoutedEventArgs e)
        {
            // Picks the first non-null entry of hid_dev_list; it stays null if the list has no
            // entries or all of them are null.
            Management_HID.USBDeviceInfo dev_info_daemon = null;
            // A default DevOprSetup passed as the device's current setup, with another fresh one
            // as the requested setup.
            DevOprSetup target_stru_set = new DevOprSetup();

            foreach (var info in this.hid_dev_list)
            {
                if (info != null)
                {
                    dev_info_daemon = info; break;
                }
            }

            // The download and daemon busy flags are only printed below; the sync call at the end
            // runs whatever their values are.
            bool daemon_busy = false;
            bool download_busy = false;
            if (this._ucDownloadControl != null &&
                (this._ucDownloadControl is UC_DownloadView) == true)
            {
                var download_view_itf = (this._ucDownloadControl as UC_DownloadView);
                download_busy = download_view_itf.getDownloadWorkerRunningState();
            }

            if (this._ucDaemonDevControl != null &&
                (this._ucDaemonDevControl is UC_DeviceSettingIPanel) == true)
            {
                var daemon_control_view_itf = (this._ucDaemonDevControl as UC_DeviceSettingIPanel);
                daemon_busy = daemon_control_view_itf.getDevSettingWorkerRunningState();
            }

            bool f_tc_exist = false;
            if (this.ITouch_Comm != null)
            {
                f_tc_exist = true;
            }

            Console.WriteLine("----------------------------------------------");
            Console.WriteLine("[Monitor Sync Prepare Check !! ]");
            Console.WriteLine("Device Communicator is " + ((f_tc_exist) ? "[Exist]" : "[Not exist]") + "");
            Console.WriteLine("Download worker is " + ((download_busy) ? "[Busy]" : "[None]") + "");
            Console.WriteLine("Daemon Working is " + ((daemon_busy) ? "[Busy]" : "[None]") + "");
            Console.WriteLine("----------------------------------------------");

            // The sync only runs when the device-setting panel exists and a device was found.
            if (this._ucDaemonDevControl != null && dev_info_daemon != null &&
                this._ucDaemonDevControl is UC_DeviceSettingIPanel)
            {
                var daemon_control_view_itf = (this._ucDaemonDevControl as UC_DeviceSettingIPanel);

                daemon_control_view_itf.ParameterMonitorSyncRun(dev_info_daemon.DevPath(), target_stru_set, new DevOprSetup());
            }
        }
        /// <summary>
        /// Cancels every close request, so the sync and daemon manager log windows stay open for
        /// the app's lifetime and the cached references keep pointing at live windows.
        /// </summary>
        private void InnerDaemonMonitorSyncLogWindow_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }
        /// <summary>
        /// Unlike SimpleLogWindow_LoggingSend, there is no visibility check, so the first message
        /// always creates and shows the monitor sync window.
        /// </summary>
        private void DaemonMonitorSyncLogWindowUpload(object content)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
            {
                if (this.InnerDaemonMonitorSyncLogWindow == null)
                {
                    this.InnerDaemonMonitorSyncLogWindow = new UCM_DaemonManagerLogWindow();
                    this.InnerDaemonMonitorSyncLogWindow.Closing += InnerDaemonMonitorSyncLogWindow_Closing;
                    this.InnerDaemonMonitorSyncLogWindow.Show();
                }

                this.InnerDaemonMonitorSyncLogWindow.SendLogging(content);
            }));
        }

        private void _btn_ForceMonitorSync_Click(object sender, RoutedEventArgs e)
        {
            // The string is passed to ScreenInfoRenewal as the reason for the renewal.
            DaemonDestScreenInfos.ScreenInfoRenewal("Force Renewal -> WM_DISPLAYCHANGE");
        }

        private void _btn_MonitorDebugging_Click(object sender, RoutedEventArgs e)
        {
            // The loop enumerates a copy of AllScreens, so a change to the source during printing
            // does not break the enumeration.
            Dictionary<int, ModifiedScreenInfo> Screens =
                      new Dictionary<int, ModifiedScreenInfo>(ModifiedScreens.AllScreens);

            Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            Console.WriteLine("-----------------------");
            foreach (var screen in Screens)
            {
                Console.WriteLine("Monitor-Index [" + screen.Key.ToString() + "]");
                Console.WriteLine(screen.Value.ToString());
            }
            Console.WriteLine("-----------------------");


            Console.WriteLine("Cal-Monitor");
            // Prints one summary line per entry of the current destination screen variables.
            foreach (var item in DaemonDestScreenInfos.CurrentScreenVariables)
            {
                Console.WriteLine(DaemonDestScreenInfos.GetDestScreenItem_DescSummary(item.Key, item.Value));
            }
            Console.WriteLine("-----------------------");
            // Prints the header, device path and description of the last touch sync recorded in
            // DaemonUtility.
            Console.WriteLine("[Touch-Sync::" + DaemonUtility.PreviousHeaderString + "] > " +
                               DaemonUtility.PreviousDevPathString + " < " + DaemonUtility.PreviousDescString);

            Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        }

        private void _btn_MainCommunicator_TestPoint_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            string tc_state = "";
            // Only reports whether ITouch_Comm is null; nothing is called on it.
            if (ITouch_Comm == null)
            {
                tc_state = "NULL";
            }
            else
            {
                tc_state = "Something...";

            }
            Console.WriteLine("[TestPointButton Click] Touch Communicator is (" + tc_state + ")");

            Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        }

        #region Recovery_And_Scan

        /// <summary>
        /// Carries a single flag that is set only through the constructor.
        /// </summary>
        public class mEvtArg_RecoveryScanComplete : EventArgs
        {
            public bool Complete { get; private set; }
            public mEvtArg_RecoveryScanComplete(bool complete)
            {
                this.Complete = complete;
            }
        }
        #endregion

        /// <summary>
        /// A new instance starts as invalid with position 0, 0 until its properties are set.
        /// </summary>
        public class WindowPositionValidResult
        {
            public bool IsValid { get; set; }
            public double Left { get; set; }
            public double Top { get; set; }
            public WindowPositionValidResult()
            {
                this.IsValid = false;
                this.Left = 0;
                this.Top = 0;
            }
        }

        /// <summary>
        /// The explicit values give ExtendedGroupVisibleToggle the value 0 and GoToSleep the value
        /// 1.
        /// </summary>
        private enum KeyShortCutCommand : int
        {
            ExtendedGroupVisibleToggle = 0,
            GoToSleep = 1,
        }

        #region 진동테스트

        /// <summary>
        /// All five sound buttons share this handler. The sender is identified by comparing its
        /// Name with each field's Name; the first match plays its system sound and returns. A
        /// sender that is not a Button, or whose name matches none of them, does nothing.
        /// </summary>
        private void _soundBtn_Click(object sender, RoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.Button)
            {
                var btn = sender as System.Windows.Controls.Button;

                if (btn.Name.Equals(this._soundBtn_Asterisk.Name)) { System.Media.SystemSounds.Asterisk.Play(); return; }
                if (btn.Name.Equals(this._soundBtn_Beep.Name)) { System.Media.SystemSounds.Beep.Play(); return; }
                if (btn.Name.Equals(this._soundBtn_Exclamation.Name)) { System.Media.SystemSounds.Exclamation.Play(); return; }
                if (btn.Name.Equals(this._soundBtn_Hand.Name)) { System.Media.SystemSounds.Hand.Play(); return; }
                if (btn.Name.Equals(this._soundBtn_Question.Name)) { System.Media.SystemSounds.Question.Play(); return; }
            }
        }

        #endregion

        #region Daemon side

        /// <summary>
        /// HidRawInputReceiver_Input calls GetDevList on this without a null check, so it must be
        /// set before hooking is turned on.
        /// </summary>
        internal DaemonVariableControl DaemonVariableControl;
        /// <summary>
        /// Shared settings read by the tab load, beep, buzzer test and raw input handlers, all
        /// without null checks.
        /// </summary>
        internal DaemonSettingItems DaemonSystemProp;
        /// <summary>
        /// Created with the window, using the account read at type initialization.
        /// </summary>
        private DaemonSettingFileManagement DaemonSettingFile = new DaemonSettingFileManagement(USER_ACCOUNT);
        /// <summary>
        /// When this is null there is no buzzer: DaemonDevItem_BeepActive falls back through
        /// BuzzerInvalidStateProc, and the test buttons other than Open do nothing. Each Beep Open
        /// replaces it.
        /// </summary>
        private IOControl_Buzzer BuzzerControl;
        internal UC_DeviceSettingIPanel _ucDaemonDevControl;
        /// <summary>
        /// The daemon manager log and the monitor sync log are two separate windows. Each is
        /// created on its first message and kept open by cancelling its Closing event.
        /// </summary>
        private UCM_DaemonManagerLogWindow InnerDaemonManagerLogWindow;
        private UCM_DaemonManagerLogWindow InnerDaemonMonitorSyncLogWindow;
        /// <summary>
        /// Backing field for MonitorUpdateRepeatLogEnable; it starts as false, so by default only
        /// differing monitor reports are logged.
        /// </summary>
        private bool _monitorUpdateRepeatLogEnable = false;
        private bool HookingEnableState = UserAccountDef.InnerHookingEnable;
        /// <summary>
        /// Non-null only between an enabling and a disabling call of HidRawHooking_Renewal.
        /// </summary>
        private RawInputReceiverWindow HidRawInputReceiver;

        /// <summary>
        /// Saves the settings to system.settings and system_settings.ini, then asks the daemon
        /// manager to take them up.
        /// </summary>
        private void DaemonSystemSetting_Update(DaemonSettingItems items)
        {
            // The settings file is written before the update request is sent, so the daemon
            // manager is only asked to update after SaveFile returns.
            DaemonSettingFile.SaveFile(items);
            SendEventToDaemonManager(SendCommand.PROP_UPDATE_REQ);
        }

        /// <summary>
        /// Broadcasts cmd with its two 12-bit parameters as the registered "DaemonManager" message.
        /// </summary>
        private void SendEventToDaemonManager(SendCommand cmd, uint param_msb = 0, uint param_lsb = 0)
        {
            // The window's handle is read on its own thread; the hot-plug and recovery threads send too.
            IntPtr ownHandle = (IntPtr)this.Dispatcher.Invoke(new Func<IntPtr>(() => new System.Windows.Interop.WindowInteropHelper(this).Handle));
            // The value from MessageParsing packs the command and both parameters. The window
            // handle read above is passed with it; it is IntPtr.Zero if the window has no native
            // handle yet.
            CommWinAPI.RegWinMessageSend(ownHandle, MessageParsing.GetSendMessageValue(cmd, param_msb, param_lsb));
        }

        /// <summary>
        /// Opens (true) or closes (false) the hidden window that receives the raw touch-screen and
        /// mouse input.
        /// </summary>
        private void HidRawHooking_Renewal(bool enable)
        {
            // A receiver is created only when enabling and none exists, so repeated enables do not
            // register twice, and disabling with no receiver does nothing. InputSink delivers
            // touch-screen and mouse input even when the window is not in the foreground.
            if (enable && HidRawInputReceiver == null)
            {
                HidRawInputReceiver = new RawInputReceiverWindow();
                HidRawInputReceiver.Input += HidRawInputReceiver_Input;
                Linearstar.Windows.RawInput.RawInputDevice.RegisterDevice(Linearstar.Windows.RawInput.HidUsageAndPage.TouchScreen,
                    Linearstar.Windows.RawInput.RawInputDeviceFlags.InputSink, HidRawInputReceiver.Handle);
                Linearstar.Windows.RawInput.RawInputDevice.RegisterDevice(Linearstar.Windows.RawInput.HidUsageAndPage.Mouse,
                    Linearstar.Windows.RawInput.RawInputDeviceFlags.InputSink, HidRawInputReceiver.Handle);
            }
            else if (!enable && HidRawInputReceiver != null)
            {
                Linearstar.Windows.RawInput.RawInputDevice.UnregisterDevice(Linearstar.Windows.RawInput.HidUsageAndPage.TouchScreen);
                Linearstar.Windows.RawInput.RawInputDevice.UnregisterDevice(Linearstar.Windows.RawInput.HidUsageAndPage.Mouse);
                // The handler is detached before the handle is destroyed, and the field is cleared
                // so the next enable builds a fresh receiver.
                HidRawInputReceiver.Input -= HidRawInputReceiver_Input;
                HidRawInputReceiver.DestroyHandle();
                HidRawInputReceiver = null;
            }
        }

        /// <summary>
        /// Hands the input to the connected device it came from (the same instance part of the
        /// device path, DaemonUtility.getDevEqual): beep, identify, monitor info and touch to mouse.
        /// </summary>
        private void HidRawInputReceiver_Input(object sender, RawInputEventArgs e)
        {
            // Input with no data or no source device is ignored.
            if (e.Data?.Device == null)
                return;

            // Every listed device whose path matches receives the input, together with the current
            // settings, so two entries that share the same instance part both get it.
            foreach (DevItemInfo item in DaemonVariableControl.GetDevList())
            {
                if (DaemonUtility.getDevEqual(item.DevPath, e.Data.Device.DevicePath))
                {
                    item.RawInputEventProp(e.Data, DaemonSystemProp);
                }
            }
        }

        /// <summary>
        /// A touch on a device: the buzzer at the set frequency and duration, or the Windows beep.
        /// A buzzer that does not play switches the type to Sound.
        /// </summary>
        private void DaemonDevItem_BeepActive(object sender, EventArgs e)
        {
            // Any type other than Buzzer, including Sound, plays the Windows beep. A missing
            // controller and a failed BeepPlayModify call are both handled the same way.
            if (DaemonSystemProp.BeepInfo.Type == BeepType.Buzzer)
            {
                if (BuzzerControl == null || !BuzzerControl.BeepPlayModify(DaemonSystemProp.BeepInfo.BuzzerFreq, DaemonSystemProp.BeepInfo.BuzzerDuration))
                {
                    BuzzerInvalidStateProc();
                }
            }
            else
            {
                System.Media.SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// A device's identify mark was shown or hidden: the device list is drawn again.
        /// </summary>
        private void DaemonDevItem_IdentifyActive(object sender, EventArgs e)
        {
            // Triggered for both showing and hiding the identify mark.
            DevListBox_SourceUpdate();
        }

        /// <summary>
        /// A device reported the monitor mapping it runs with. It goes to the monitor-sync log
        /// window when it differs from the device's profile, or every time with Monitor Log Repeat,
        /// and to the daemon panel's monitor sync.
        /// </summary>
        private void DaemonDevItem_ExtendedCommandCtrl(object sender, EventArgs e)
        {
            // Only monitor-info sync requests that come from a DevItemInfo are handled; any other
            // argument or sender is ignored.
            if (e is DaemonExtendedControl_MonitorInfoSyncRequest req && sender is DevItemInfo dev)
            {
                // Example: if the device's profile equals the requested setup and repeat is off,
                // nothing is logged, but the sync below still runs.
                if (MonitorUpdateRepeatLogEnable || !dev.DevOprSetupItems.SetupEquals(req.RequestItem))
                {
                    DaemonMonitorSyncLogWindowUpload("Device " + dev.ID_ViewString + " : "
                        + DaemonDestScreenInfos.GetDestScreenItem_DescSummary(req.RequestItem.MouseGenMonitor_Idx, req.RequestItem.DestScreenInfo));
                }
                if (_ucDaemonDevControl != null)
                {
                    // The device's current setup and the setup it asked for are both passed, for
                    // the request's device path.
                    _ucDaemonDevControl.ParameterMonitorSyncRun(req.DevPath, dev.DevOprSetupItems, req.RequestItem);
                }
            }
        }

        /// <summary>
        /// Shows the loaded daemon settings on the Device and Sound tabs. Checking a beep type runs
        /// its handler, which opens the buzzer for Buzzer.
        /// </summary>
        private void _tabDaemonCtrlPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // The beep type boxes are set before Beep Activate. BeepActivation_Update is called
            // directly because setting IsChecked to false on a box that is already unchecked
            // raises no Unchecked event.
            _chkBox_Identify.IsChecked = DaemonSystemProp.IdentifyEnable;
            _chkBox_BeepTypeBuzzer.IsChecked = DaemonSystemProp.BeepInfo.Type == BeepType.Buzzer;
            _chkBox_BeepTypeSound.IsChecked = DaemonSystemProp.BeepInfo.Type == BeepType.Sound;
            _chkBox_BeepActivate.IsChecked = DaemonSystemProp.BeepInfo.IsActivate;
            BeepActivation_Update(DaemonSystemProp.BeepInfo.IsActivate);
            // Only the text boxes are filled here; the sliders and the custom sliders are not set
            // from the settings.
            _txtBox_BuzzFreq.Text = DaemonSystemProp.BeepInfo.BuzzerFreq.ToString();
            _txtBox_BuzzDuration.Text = DaemonSystemProp.BeepInfo.BuzzerDuration.ToString();
        }

        private void _btn_BeepTmpPlay_Click(object sender, RoutedEventArgs e)
        {
            // Plays with the saved frequency and duration and ignores the result, so unlike
            // DaemonDevItem_BeepActive there is no fallback to the Windows sound.
            if (BuzzerControl != null)
            {
                BuzzerControl.BeepPlayModify(DaemonSystemProp.BeepInfo.BuzzerFreq, DaemonSystemProp.BeepInfo.BuzzerDuration);
            }
        }

        private void _btn_SoundTmpPlay_Click(object sender, RoutedEventArgs e)
        {
            // Plays the Windows beep whatever beep type is selected.
            System.Media.SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Buzzer test: opens the beep driver with a fresh controller; On, Play and Force Play then
        /// act on it.
        /// </summary>
        private void _btn_BeepOpen_Click(object sender, RoutedEventArgs e)
        {
            // Replaces any earlier controller, then prints the HandleMake result and the init type
            // it reports.
            BuzzerControl = new IOControl_Buzzer() { CtrlResult = new BeepCtrlResult() };
            Console.WriteLine("[Buzzer Test] Open : " + BuzzerControl.HandleMake() + " (" + BuzzerControl.CtrlResult.InitType + ")");
        }

        private void _btn_BeepOn_Click(object sender, RoutedEventArgs e)
        {
            if (BuzzerControl != null)
            {
                // Prints the result of BeepOn; it does nothing before Beep Open has been clicked.
                Console.WriteLine("[Buzzer Test] On : " + BuzzerControl.BeepOn());
            }
        }

        private void _btn_BuzzerPlay_Click(object sender, RoutedEventArgs e)
        {
            if (BuzzerControl != null)
            {
                // Same call as the temporary Beep Play button, but its result is printed.
                Console.WriteLine("[Buzzer Test] Play : " + BuzzerControl.BeepPlayModify(DaemonSystemProp.BeepInfo.BuzzerFreq, DaemonSystemProp.BeepInfo.BuzzerDuration));
            }
        }

        private void _btn_BuzzerForcePlay_Click(object sender, RoutedEventArgs e)
        {
            if (BuzzerControl != null)
            {
                // Calls the forced play with the saved frequency and duration; its result is not
                // printed.
                BuzzerControl.BeepForcePlay(DaemonSystemProp.BeepInfo.BuzzerFreq, DaemonSystemProp.BeepInfo.BuzzerDuration);
            }
        }

        /// <summary>
        /// Nothing in the program says what "Daemon Central" does.
        /// </summary>
        private void _btn_DeamonCentral_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion
    }
}
