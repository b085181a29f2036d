/*
 * Gathers Windows version details into the shared Global_WindowsVersionInfos store, and defines
 * pressable WPF controls, the workers of a main sequence, a hidden raw-input window, and
 * serializable document and content settings. Workers talk to the device through a request/answer
 * handshake. Read or Write raises OnWorkerRequest, then blocks on an AutoResetEvent until
 * SetResult delivers the matching answer or five seconds pass. Each concrete worker's Do reports
 * its outcome through OnWorkerComplete. UiContentItemV4 keeps ByteLength in step with Length and
 * Unit, and its constructor gives most options a default.
 */
using Linearstar.Windows.RawInput;
using Main_App;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Main_App
{
    /// <summary>
    /// Fills the static Global_WindowsVersionInfos as a side effect of construction; the instance
    /// itself holds no state.
    /// </summary>
    public class WindowsVersionHelper
    {
        public WindowsVersionHelper()
        {

            // Any exception in this block, even from a late step, goes to
            // VersionInfo_UnknownDefaultSet. Values filled before the throw are then replaced by
            // zeros, false and an empty table rather than left half set.
            try
            {
                Global_WindowsVersionInfos.WinVer_Major = OSVersionExtension.OSVersion.GetOSVersion().Version.Major;
                Global_WindowsVersionInfos.WinVer_Minor = OSVersionExtension.OSVersion.GetOSVersion().Version.Minor;
                Global_WindowsVersionInfos.WinVer_Build = OSVersionExtension.OSVersion.GetOSVersion().Version.Build;
                Global_WindowsVersionInfos.OS_Type = OSVersionExtension.OSVersion.GetOperatingSystem();

                // Enum.GetName gives the member name of the detected OS, or null when the value
                // matches no member of OSVersionExtension.OperatingSystem.
                Global_WindowsVersionInfos.OS_TypeString = Enum.GetName(typeof(OSVersionExtension.OperatingSystem), Global_WindowsVersionInfos.OS_Type);
                Global_WindowsVersionInfos.IsWorkstation = OSVersionExtension.OSVersion.IsWorkstation;
                Global_WindowsVersionInfos.IsServer = OSVersionExtension.OSVersion.IsServer;
                Global_WindowsVersionInfos.Is64BitOperatingSystem = OSVersionExtension.OSVersion.Is64BitOperatingSystem;
                // The Windows 10 properties are only queried when the major version is 10 or more;
                // older systems get null, which the check further down relies on to skip the extra
                // popup rows.
                if (Global_WindowsVersionInfos.WinVer_Major >= 10)
                {
                    Global_WindowsVersionInfos.Windows10_VersionProp = OSVersionExtension.OSVersion.MajorVersion10Properties();
                }
                else
                {
                    Global_WindowsVersionInfos.Windows10_VersionProp = null;
                }

                // PopupInfos is rebuilt on every construction; keys are display labels and values
                // the text beside them. For example, major 10, minor 0 and build 19045 give
                // "10.0.19045". Dictionary.Add throws on a duplicate key, and such a throw would
                // land in the catch.
                Global_WindowsVersionInfos.PopupInfos = new Dictionary<string, string>();
                Global_WindowsVersionInfos.PopupInfos.Clear();
                Global_WindowsVersionInfos.PopupInfos.Add("Windows version : ", $"{Global_WindowsVersionInfos.WinVer_Major}." + $"{Global_WindowsVersionInfos.WinVer_Minor}." + $"{Global_WindowsVersionInfos.WinVer_Build}");
                Global_WindowsVersionInfos.PopupInfos.Add("OS Type : ", Global_WindowsVersionInfos.OS_TypeString);
                // bool.ToString gives "True" or "False", upper-cased here to "TRUE" or "FALSE".
                Global_WindowsVersionInfos.PopupInfos.Add("is WorkStation : ", Global_WindowsVersionInfos.IsWorkstation.ToString().ToUpper());
                Global_WindowsVersionInfos.PopupInfos.Add("is Server : ", Global_WindowsVersionInfos.IsServer.ToString().ToUpper());
                Global_WindowsVersionInfos.PopupInfos.Add("is 64-Bit OS : ", Global_WindowsVersionInfos.Is64BitOperatingSystem.ToString().ToUpper());
                if (Global_WindowsVersionInfos.WinVer_Major >= 10)
                {
                    // Both the version check and the null check must pass before the three Windows
                    // 10 rows are added; otherwise the table ends with five entries.
                    if (Global_WindowsVersionInfos.Windows10_VersionProp != null)
                    {
                        Global_WindowsVersionInfos.PopupInfos.Add("Windows Release ID : ", Global_WindowsVersionInfos.Windows10_VersionProp.ReleaseId);
                        Global_WindowsVersionInfos.PopupInfos.Add("Windows Display Version : ", Global_WindowsVersionInfos.Windows10_VersionProp.DisplayVersion);
                        Global_WindowsVersionInfos.PopupInfos.Add("Windows Update Build Revision : ", Global_WindowsVersionInfos.Windows10_VersionProp.UBR);
                    }
                }
            }
            catch
            {
                VersionInfo_UnknownDefaultSet();
            }

        }
        /// <summary>
        /// Fallback state used when detection throws. Numeric fields become zero, flags false and
        /// OS_TypeString empty. PopupInfos becomes an empty dictionary rather than null, so readers
        /// can enumerate it without a null test.
        /// </summary>
        void VersionInfo_UnknownDefaultSet()
        {
            Global_WindowsVersionInfos.WinVer_Major = 0;
            Global_WindowsVersionInfos.WinVer_Minor = 0;
            Global_WindowsVersionInfos.WinVer_Build = 0;
            Global_WindowsVersionInfos.OS_Type = 0;
            Global_WindowsVersionInfos.OS_TypeString = "";
            Global_WindowsVersionInfos.IsWorkstation = false;
            Global_WindowsVersionInfos.IsServer = false;
            Global_WindowsVersionInfos.Is64BitOperatingSystem = false;
            Global_WindowsVersionInfos.Windows10_VersionProp = null;
            Global_WindowsVersionInfos.PopupInfos = new Dictionary<string, string>();
            Global_WindowsVersionInfos.PopupInfos.Clear();
        }
    }

    /// <summary>
    /// TextBlock that exposes whether the mouse is held down on it through IsPressed, a dependency
    /// property that styles, triggers and bindings can observe.
    /// </summary>
    public class CustomTabItemHeaderTextBlock : TextBlock
    {
        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        /// <summary>
        /// Registered with default false, so a new header reports not pressed until its first
        /// mouse-down.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof(bool), typeof(CustomTabItemHeaderTextBlock), new PropertyMetadata(false));



        /// <summary>
        /// The base handler runs first, then the flag is raised; a later mouse-up or leave clears
        /// it.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            IsPressed = true;

        }
        /// <summary>
        /// Leaving while the button is still down clears IsPressed, and moving back in does not set
        /// it again until another mouse-down.
        /// </summary>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            IsPressed = false;
        }
        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            IsPressed = false;
        }

    }
    /// <summary>
    /// Image counterpart of CustomTabItemHeaderTextBlock with the same IsPressed rules: true on
    /// mouse-down, false on mouse-up or leave.
    /// </summary>
    public class CustomPressableImage : Image
    {

        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof(bool), typeof(CustomPressableImage), new PropertyMetadata(false));



        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            IsPressed = true;

        }
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            IsPressed = false;
        }
        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            IsPressed = false;
        }
    }

    /// <summary>
    /// Worker that reads four bytes of device state from DeviceInformation.STATE_INFO_ADDRESS and
    /// reports them through OnWorkerComplete.
    /// </summary>
    public class WorkerMainFlashRunModeState : CustomWorker_Base
    {
        /// <summary>
        /// Kept on the instance, so failed reads add up over successive calls to Do.
        /// </summary>
        private int RetryCommunication = 0;

        public override event EventHandler OnWorkerComplete;

        public WorkerMainFlashRunModeState()
        {

        }
        public override void Do()
        {
            // The check below uses greater-than, so FAIL is first reported on the eleventh failed
            // read.
            int retryMaxCount = 10;

            Console.WriteLine("-----------------------------------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine(" Main Worker :: " + this.GetType().Name + " :: Do !!");
            // Blocks until the answer arrives or the 5000 ms wait inside CustomWorker_Base.Read
            // ends.
            WorkerResult commResult = this.Read(DeviceInformation.STATE_INFO_ADDRESS, 4);
            if (commResult.IsSuccess == Touch_Comm_result.SUCCESS)
            {
                // A successful read reports SUCCESS together with the data that was read, so the
                // subscriber receives the state bytes under a SUCCESS status.
                if (OnWorkerComplete != null)
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, commResult.resultData));
                return;
            }
            else
            {
                // When the read fails and the limit is not yet passed, Do sleeps 100 ms and
                // returns without raising OnWorkerComplete. Trace: failures 1 through 10 each log
                // and sleep; failure 11 makes RetryCommunication 11, which is greater than 10, and
                // FAIL is reported with null data.
                RetryCommunication++;
                Console.WriteLine(" Main Worker :: " + this.GetType().Name + " :: [ R E T R Y ] Communication Fail (Retry Count : " + RetryCommunication.ToString() + ")");
                Console.WriteLine(" ");
                Console.WriteLine("-----------------------------------------------------------------------");
                if (RetryCommunication > retryMaxCount)
                {
                    if (OnWorkerComplete != null)
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    return;
                }
                else
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }
    }

    /// <summary>
    /// Worker with no device traffic: it blocks the calling thread for 200 ms, then reports SUCCESS
    /// with no data.
    /// </summary>
    public class WorkerProcessPrepareWorkWithDelay : CustomWorker_Base
    {
        public WorkerProcessPrepareWorkWithDelay()
        {
            SetProgressValue(0, double.NaN, "EMPTY");
        }
        public override void Do()
        {
            System.Threading.Thread.Sleep(200);
            if (OnWorkerComplete != null)
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
        }

        public override event EventHandler OnWorkerComplete;
    }
    /// <summary>
    /// Same as WorkerProcessPrepareWorkWithDelay but reports SUCCESS at once, without sleeping.
    /// </summary>
    public class WorkerProcessPrepareWorkWithoutDelay : CustomWorker_Base
    {
        public WorkerProcessPrepareWorkWithoutDelay()
        {
            SetProgressValue(0, double.NaN, "EMPTY");
        }
        public override void Do()
        {
            if (OnWorkerComplete != null)
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
        }

        public override event EventHandler OnWorkerComplete;
    }


    /// <summary>
    /// Base of the sequence workers. Read and Write turn a call into a RequestCommunicationItem
    /// raised through OnWorkerRequest. They then block the calling thread until SetResult receives
    /// the answer to that same request or 5000 ms pass. Only one request is tracked at a time, in
    /// request and result.
    /// </summary>
    public abstract class CustomWorker_Base : IMainSeqWorker
    {
        /// <summary>
        /// Starts unsignaled; it is reset before each request and signaled by SetResult or
        /// Set_AutoResetEvent.
        /// </summary>
        private AutoResetEvent wait = new AutoResetEvent(false);


        public abstract void Do();

        /// <summary>
        /// The request currently awaited; SetResult compares incoming answers against it.
        /// </summary>
        private RequestCommunicationItem request = null;
        /// <summary>
        /// Last answer accepted by SetResult. It stays set after the call returns, which is why
        /// Read and Write also check that it belongs to the current request.
        /// </summary>
        private ResultCommCompleteEventArgs result = null;

        public bool PrepareWorkRun
        {
            get; set;
        }
        public bool FinishWorkRun
        {
            get; set;
        }
        public abstract event EventHandler OnWorkerComplete;

        /// <summary>
        /// Set by RequestStop; derived workers can read it.
        /// </summary>
        protected bool isStop = false;
        int resetState = 0;
        protected Devices TargetDevice = Devices.SAPPHIRE;
        protected DataParserClass DataParser = new DataParserClass();
        /// <summary>
        /// The address is cast to UInt32 and the length to int, then sent as a READ request with no
        /// payload. Returns FAIL at once when no handler is attached to OnWorkerRequest, since no
        /// answer could then arrive.
        /// </summary>
        protected WorkerResult Read(long address, long length)
        {
            // Clears any signal left from an earlier request so the wait below ends only for this
            // one.
            wait.Reset();
            UInt32 addr = (UInt32)address;
            int len = (int)length;
            ReqType type = ReqType.READ;
            request = new RequestCommunicationItem(this, addr, type, (int)len, null,null);
            if (OnWorkerRequest != null)
            {
                // If the handler calls SetResult before it returns, the event is already signaled
                // and WaitOne below returns at once; otherwise the wait lasts up to 5000 ms.
                OnWorkerRequest(this, request);
            }
            else
            {
                Console.WriteLine("Class [" + this.GetType().Name + "]>> " + Enum.GetName(typeof(ReqType), type) + "-> (Request is Null) Fail");
                return new WorkerResult(Touch_Comm_result.FAIL, null);
            }

            // If Set_AutoResetEvent signals the event without a result for this request, FAIL is
            // returned instead of a missing or earlier answer.
            if (wait.WaitOne(5000) && result != null && request.Equals(result.requestedItem.extendInfo as RequestCommunicationItem))
            {
                // On a match the status comes from the answer itself, so a FAIL answer also
                // returns here, with the answer's Value turned into a byte array.
                return new WorkerResult(result.isSuccess, (byte[])result.Value.ToArray());
            }
            else
            {
                // A message is logged only when some result is stored but the wait or the match
                // failed; a plain timeout with no result ever stored returns FAIL without logging.
                if (result != null)
                {
                    Console.WriteLine("Class [" + this.GetType().Name + "]>> " + Enum.GetName(typeof(ReqType), type) + "-> isSuccess : Fail (Result Wait Timeout)");
                }
                return new WorkerResult(Touch_Comm_result.FAIL, null);
            }
        }

        /// <summary>
        /// Mirrors Read with a WRITE request whose length is data.Count and whose payload is the
        /// list itself; success returns no data. A null list throws on data.Count before any
        /// request is raised.
        /// </summary>
        protected WorkerResult Write(long address, List<byte> data)
        {
            wait.Reset();
            UInt32 addr = (UInt32)address;
            ReqType type = ReqType.WRITE;
            request = new RequestCommunicationItem(this, addr, type, (int)data.Count,data, null);
            if (OnWorkerRequest != null)
            {
                OnWorkerRequest(this, request);
            }
            else
            {
                Console.WriteLine("Class ["+this.GetType().Name+"]>> "+ Enum.GetName(typeof(ReqType), type) + "-> (Request is Null) Fail");
                return new WorkerResult(Touch_Comm_result.FAIL, null);
            }

            if (wait.WaitOne(5000) && result != null && request.Equals(result.requestedItem.extendInfo as RequestCommunicationItem))
            {
                return new WorkerResult(result.isSuccess, null);
            }
            else
            {
                if (result != null)
                {
                    Console.WriteLine("Class [" + this.GetType().Name + "]>> " + Enum.GetName(typeof(ReqType), type) + "-> isSuccess : Fail (Result Wait Timeout)");
                }
                return new WorkerResult(Touch_Comm_result.FAIL, null);
            }
        }

        /// <summary>
        /// The answer is stored, and the waiting Read or Write released, only when its
        /// requestedItem.extendInfo equals the current request. Answers to other or earlier
        /// requests are dropped, and nothing happens while request is still null.
        /// </summary>
        public void SetResult(ResultCommCompleteEventArgs arg)
        {
            if (request != null && request.Equals(arg.requestedItem.extendInfo as RequestCommunicationItem))
            {
                result = arg;
                wait.Set();
            }
        }

        /// <summary>
        /// Releases a waiting Read or Write without storing a result; unless result already holds
        /// an answer to the current request, that call returns FAIL.
        /// </summary>
        public void Set_AutoResetEvent()
        {
            wait.Set();
        }

        public event EventHandler evt_MainCommandRequest;

        /// <summary>
        /// Replaces the SAPPHIRE default used as the target of later work.
        /// </summary>
        public void SetDevice(Devices device)
        {
            TargetDevice = device;
        }
        protected void SetProgressValue(double Value, double Max, object Msg)
        {
        }

        public void SetProgressBar(ProgressBar bar)
        {
        }

        ITouch_Communicator basedown_tcInterface;
        public void SetTouch_Interface(ITouch_Communicator TcInterface)
        {
            basedown_tcInterface = TcInterface;
        }

        public event EventHandler OnWorkerRequest;

        /// <summary>
        /// Only raises the flag; a Read or Write already waiting keeps waiting until its answer or
        /// the timeout.
        /// </summary>
        public void RequestStop()
        {
            isStop = true;
        }
    }

    /// <summary>
    /// Carries one RawInputData parsed from a WM_INPUT message.
    /// </summary>
    class RawInputEventArgs : EventArgs
    {
        public RawInputEventArgs(RawInputData data)
        {
            Data = data;
        }

        public RawInputData Data { get; }
    }

    /// <summary>
    /// Native window created without WS_VISIBLE, at zero position and size, whose WndProc turns
    /// WM_INPUT messages into Input events.
    /// </summary>
    class RawInputReceiverWindow : System.Windows.Forms.NativeWindow
    {
        private const int WM_INPUT = 0x00FF;

        public event EventHandler<RawInputEventArgs> Input;

        public RawInputReceiverWindow()
        {
            CreateHandle(new System.Windows.Forms.CreateParams
            {
                X = 0,
                Y = 0,
                Width = 0,
                Height = 0,
                Style = 0x800000 // WS_BORDER
            });
        }

        /// <summary>
        /// Each WM_INPUT is read from its LParam handle into RawInputData and raised as Input.
        /// Every message, WM_INPUT included, still goes to base.WndProc for default handling.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_INPUT)
            {
                var data = RawInputData.FromHandle(m.LParam);
                Input?.Invoke(this, new RawInputEventArgs(data));
            }

            base.WndProc(ref m);
        }
    }

    /// <summary>
    /// Serializable holder for a list of strings tied to a document type; the selected entry starts
    /// as an empty string.
    /// </summary>
    [Serializable]
    public class PropertyGridStringList
    {
        public DocFileType Cmd { get; set; }
        public List<string> StrListItems { get; set; } = new List<string>();
        public string SelectedString { get; set; } = "";
    }

    [Serializable]
    public static class DocFileInfoMethod
    {
        /// <summary>
        /// Default record for a document type: empty folder, empty file list and no selected name.
        /// </summary>
        public static DefaultDocFileInformation GetDefault(DocFileType cmd = DocFileType.UNKNOWN)
        {
            return new DefaultDocFileInformation(cmd, "", new List<string>(), "");
        }
        /// <summary>
        /// Only UNKNOWN and CMD_MAXIMUM return false; any other DocFileType returns true.
        /// </summary>
        public static bool GetFileInfoValidState(DocFileType cmd)
        {
            if (cmd == DocFileType.UNKNOWN || cmd == DocFileType.CMD_MAXIMUM)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
    }

    [Serializable]
    public struct DefaultDocFileInformation
    {
        //document type info
        public DocFileType DefDocType;
        public string DefFolderPath;
        public List<string> DefDocFileList;
        public string LastSelectedName;

        /// <summary>
        /// The file list is copied into a new List, so later changes to the caller's list do not
        /// show here; a null list throws ArgumentNullException.
        /// </summary>
        public DefaultDocFileInformation(DocFileType cmd, string folderPath, List<string> file_names, string sel_fileName)
        {
            this.DefDocType = cmd;
            this.DefFolderPath = folderPath;
            this.DefDocFileList = new List<string>(file_names);
            this.LastSelectedName = sel_fileName;

        }
    }

    [Serializable]
    public class DefaultDocManager
    {
        /// <summary>
        /// The initial value comes from DEFAULT_DOC_FEATURE_UTIL each time an instance is created.
        /// </summary>
        public bool DefaultDocFileEnabled { get; set; } = DEFAULT_DOC_FEATURE_UTIL.GetDefaultDocEnableInitValue();
        public DefaultDocFileInformation FileInfos;
        public bool ValidCheck { get; set; }

        /// <summary>
        /// Starts with the empty default record for the given type; ValidCheck is left false.
        /// </summary>
        public DefaultDocManager(DocFileType cmd = DocFileType.UNKNOWN)
        {
            this.FileInfos = DocFileInfoMethod.GetDefault(cmd);

        }
    }

    /// <summary>
    /// Serializable settings for one content item: address and size, display, graph, node and
    /// register options, and file references.
    /// </summary>
    [Serializable]
    public class UiContentItemV4 : WindowSizeRegister
    {
        /// <summary>
        /// The Length and Unit setters both recompute ByteLength as Length times the numeric value
        /// of Unit. For example, Length 4 with a Unit whose value is 2 gives ByteLength 8. A ushort
        /// length times a small unit value fits in int.
        /// </summary>
        ushort length;
        public ushort Length
        {
            get { return length; }
            set { length = value; ByteLength = length * (int)Unit; }
        }
        NumberOfBytes unit;
        public NumberOfBytes Unit
        {
            get { return unit; }
            set { unit = value; ByteLength = length * (int)Unit; }
        }
        public int ByteLength { get; private set; }

        #region MainWindow Visualization Section

        /// <summary>
        /// A stored value below 2 reads as 9, and the getter writes the 9 back, so an item whose
        /// fontSize was never set (0) shows 9. The setter stores 2 for any value below 2; setting 1
        /// reads back 2.
        /// </summary>
        int fontSize;
        public int FontSize
        {
            get
            {
                if (fontSize < 2)
                    fontSize = 9;

                return fontSize;
            }
            set
            {
                if (value < 2)
                {
                    fontSize = 2;
                }
                else
                {
                    fontSize = value;
                }
            }
        }

        #endregion

        #region Basic Props for Content Generaration (1/2)
        public bool reOpenWindow { get; set; }
        public uint Address { get; set; }
        public string Name { get; set; }
        public ContentType fcType { get; set; }
        public ContentVisibility contentVisibility { get; set; }
        public DevOprMode Op { get; set; }                  //Default:Simple
        public bool IsEnable { get; set; }                  //Default:true
        #endregion

        #region Node Options

        public double Update_Interval { get; set; }

        public int Node_Row { get; set; }
        public int Node_Column { get; set; }
        public int Screen_ResolutionX { get; set; }
        public int Screen_ResolutionY { get; set; }
        public string Screen_Skin { get; set; }
        public bool Screen_KeyInfo { get; set; }
        public ScreenActionType Screen_Mode { get; set; }

        public CoordinateIndexer Screen_Indexer { get; set; }
        public DisplayActionType DisplayOptionsDrawingMode { get; set; }
        public bool DisplayOptionsAutoClear { get; set; }
        public int DisplayOptionsSizeOfNib { get; set; }
        public bool DisplayOptionsShowingCoordinates { get; set; }
        public bool DisplayOptionsShowingGuidelines { get; set; }
        public bool DisplayOptionsShowingKeys { get; set; }
        public int DisplayOptionsResolutionX { get; set; }
        public int DisplayOptionsResolutionY { get; set; }
        public string DisplayOptionsCustomSkins { get; set; }
        public TouchCoordinateParser DisplayCoordinateParser { get; set; }
        public bool DisplayIntBased { get; set; }
        public uint DisplayIntAddress { get; set; }
        

        public RangeInfoV2 Graph_Range { get; set; }
        public RangeInfoV2 Node_ColorRange { get; set; }
        public GraphPrioty Graph_Type { get; set; }
        public TurnOfExpression NodeExp { get; set; }
        public int Graph_numberOfDataForTime { get; set; }
        public bool Graph_View3D { get; set; }
        public Visifire.Charts.RenderAs_MultiSeries Graph_KindOfGraph { get; set; }
        public bool Graph_IsShowLabel { get; set; }

        public RegisterVariables Register_List { get; set; }
        public Dictionary<string, Visibility> RegItemVisibilitys { get; set; }
        public ParameterVariables Parameter_List { get; set; }

        public PanelTestType PanelTest_Type { get; set; }
        public PanelTestParameterVariables PanelTestParameter_List { get; set; }
        

        public string Register_FileName { get; set; }
        public string Parameter_FileName { get; set; }
        public string PanelTestParameter_FileName { get; set; }
        public Sign Graph_sign { get; set; }

        public Sign Node_sign { get; set; }
        public NumberBase Node_numberBase { get; set; }

        public Sign Simple_sign { get; set; }
        public NumberBase Simple_numberBase { get; set; }
        public double Simple_NameWidth { get; set; }
        public bool Simple_NameOption { get; set; }
        
        public bool NodeData_Enable { get; set; }
        public bool NodeOverlap_GroupArea { get; set; }
        public bool NodeOverlap_GroupMaxSignal { get; set; }
        public bool Node_Overlap_DrawView { get; set; }
        public PartialNodeViewInfo PartialNodeView_Info { get; set; }
        #endregion

        #region User Variable
        public bool AutoRunning { get; set; }
        public UserAccount UserAccount { get; set; }
        Dictionary<int, string> extraInfo;
        #endregion

        #region File Management Section
        public ContentItemFileManagement ContentSetFileMgmt { get; set; }
        #endregion

        /// <summary>
        /// Created on first read when null, so the getter never returns null, even after null was
        /// assigned.
        /// </summary>
        public Dictionary<int, string> ExtraInfo
        {
            get
            {
                if (extraInfo == null)
                {
                    extraInfo = new Dictionary<int, string>();
                }

                return extraInfo;
            }
            set { extraInfo = value; }
        }

        public Communication_Priorty priorty { get; set; }

        public bool IsDownloadProp_EraseButtonEnable { get; set; }

        /// <summary>
        /// Builds a two-line summary. REGISTER items show the register file name. Other items show
        /// the length, the unit, a byte count when Unit is not BYTE, and the start address as eight
        /// hex digits. Example: Name "A", Op SIMPLE, Length 4, Unit HWORD and Address 0x1234 give
        /// "A for SIMPLE   \n4 HWORD (n BYTE) from 0x00001234.", where n is ByteLength.
        /// </summary>
        public string description
        {
            get
            {
                    if (this.Op == DevOprMode.REGISTER)
                    {
                      return string.Format("{0:s} for {1:s}\n{2:s}", Name, Op.ToString(), Register_FileName);
                    }
                    else
                    {
                        string ExtraReport = "";
                        if (this.Unit != NumberOfBytes.BYTE)
                        {
                            ExtraReport = string.Format("({0:G} BYTE) ", ByteLength);
                        }
                        return string.Format("{0:s} for {1:s}   \n{2:G} {3:s} {4:s}from 0x{5:X8}.", Name, Op.ToString(), Length, this.Unit.ToString(), ExtraReport, Address);
                    }
            }
        }

        /// <summary>
        /// Returns false only while Name is still the literal "NULL" assigned by the constructor,
        /// so true means some other name was set.
        /// </summary>
        public bool getCustomName()
        {
            if (Name == "NULL")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #region Zigzag

        public bool Graph_ZigZag_Enable { get; set; }
        public string Graph_ZigzagAxisName_Prefix { get; set; }
        public string Graph_ZigzagAxisName_Suffix { get; set; }
        #endregion
        /// <summary>
        /// Length is set before Unit, and both setters recompute ByteLength, so it starts at 0
        /// either way. FontSize goes through its setter. Screen resolution defaults to 32767 on
        /// both axes and display resolution to 1920 by 1080.
        /// </summary>
        public UiContentItemV4()
        {
            Address = 0;
            Name = "NULL";
            Op = DevOprMode.SIMPLE;
            IsEnable = true;
            Length = 0;
            Unit = NumberOfBytes.HWORD;
            fcType = ContentType.IS_DEFAULT;
            contentVisibility = ContentVisibility.VISIBLE;
            Node_Row = 46;
            Node_Column = 80;
            Node_sign = Sign.Signed;
            Node_numberBase = NumberBase.Decimal;
            NodeExp = TurnOfExpression.NUMBERS;
            Node_ColorRange = new RangeInfoV2(false, 0, 255);
            NodeData_Enable = true;
            NodeOverlap_GroupArea = false;
            NodeOverlap_GroupMaxSignal = false;
            Node_Overlap_DrawView = false;
            PartialNodeView_Info = new PartialNodeViewInfo();
            DisplayOptionsResolutionX = 1920;
            DisplayOptionsResolutionY = 1080;
            DisplayOptionsAutoClear = true;
            DisplayOptionsCustomSkins = "Default";
            DisplayOptionsDrawingMode = DisplayActionType.DotDraw;
            DisplayOptionsShowingCoordinates = true;
            DisplayOptionsShowingGuidelines = true;
            DisplayOptionsShowingKeys = true;
            DisplayOptionsSizeOfNib = 3;
            DisplayCoordinateParser = new TouchCoordinateParser();
            Screen_ResolutionX = 32767;
            Screen_ResolutionY = 32767;
            Screen_Skin = "Default";
            Screen_Indexer = new CoordinateIndexer();
            Graph_Range = new RangeInfoV2(true, 0, 255);
            Graph_Type = GraphPrioty.SERIES_GRAPH;
            Graph_numberOfDataForTime = 10;
            Graph_KindOfGraph = Visifire.Charts.RenderAs_MultiSeries.Line;
            Graph_IsShowLabel = true;
            Graph_View3D = false;
            Graph_sign = Sign.Unsigned;
            Register_List = new RegisterVariables();
            RegItemVisibilitys = new Dictionary<string, Visibility>();
            Parameter_List = new ParameterVariables();
            PanelTest_Type = PanelTestType.Reference_Gathering;
            PanelTestParameter_List = new PanelTestParameterVariables();
            Register_FileName = "";
            Parameter_FileName = "";
            PanelTestParameter_FileName = "";
            Simple_sign = Sign.Unsigned;
            Simple_numberBase = NumberBase.Decimal;
            Update_Interval = 5;
            priorty = Communication_Priorty.NORMAL;
            FontSize = 9;
            IsDownloadProp_EraseButtonEnable = false;
            this.UserAccount = UserAccount.ADMIN;
            AutoRunning = false;
            ContentSetFileMgmt = new ContentItemFileManagement();
            Graph_ZigZag_Enable = false;
            Graph_ZigzagAxisName_Prefix = "";
            Graph_ZigzagAxisName_Suffix = "kHz";
        }
    }

}
