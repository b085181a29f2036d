/*
 * Drives a device auto-tuning run from a WPF window that binds to its own properties, and shows
 * the device's progress. Channel counts and info addresses are read first; the chosen command word
 * is then written and a background thread polls the command/status and progress words. Each poll
 * is decoded into status flags, which switch the result views, the guidance text, the frequency
 * graph and the finger-movement hints. All device access goes through WaitWork_Read and
 * WaitWork_Write, which raise CommunicationManager and block until CommResponse signals a shared
 * AutoResetEvent, so only one request can be outstanding at a time. A cancel flag ends the poll
 * loop and starts a reset sequence chosen by interface mode.
 */
using Main_App.Enum_Define;
using Main_App.Local_Class;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace Main_App
{
    /// <summary>
    /// AutoTuningProcessWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AutoTuningProcessWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The request now awaiting an answer; CommResponse compares each completion against it to
        /// decide whether that completion belongs to this window.
        /// </summary>
        private RequestCommunicationItem InnerReqItem;
        /// <summary>
        /// Filled by CommResponse just before AutoKick is set, and read by the waiting WaitWork
        /// method once WaitOne returns true.
        /// </summary>
        private EventArgs InnerWaitWorkResult;

        #region [For Property]

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this with no
        /// argument; the handler is copied to a local so that an unsubscribe between the null check
        /// and the call cannot null it.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        #endregion ['For Property]

        #region [COMMUNICATION EVENT]

        /// <summary>
        /// Result handed back to the polling code: a success code plus, for reads, the bytes
        /// received.
        /// </summary>
        public class WaitWorkerResult : EventArgs
        {
            public Touch_Comm_result IsSuccess { get; private set; }
            public byte[] resultData { get; private set; }

            /// <summary>
            /// When data is null, resultData stays null, so callers must check IsSuccess before
            /// touching the bytes.
            /// </summary>
            public WaitWorkerResult(Touch_Comm_result isSuccess, byte[] data = null)
            {
                this.IsSuccess = isSuccess;
                if (data != null)
                {
                    this.resultData = data;
                }
            }
        }

        /// <summary>
        /// Raised with a RequestCommunicationEventArgs for every read or write; whoever handles it
        /// must route the answer back through CommResponse.
        /// </summary>
        public event EventHandler CommunicationManager;
        /// <summary>
        /// Starts unsignalled; each WaitWork call resets it, and CommResponse sets it once the
        /// matching answer is stored.
        /// </summary>
        private AutoResetEvent AutoKick = new AutoResetEvent(false);

        private const bool WAIT_WORK_COMMUNICATION_LOG = false;
        #endregion [COMMUNICATION EVENT]

        #region [Param]

        int _drivingCount = 0;  // 0 for Init
        int _sensingCount = 0;   // 0 for Init
        uint _infoAddr = 0;  // 0 for Init
        uint _freqAddr = 0;   // 0 for Init
        uint _commandSetAddr = 0;
        bool _hexCommand_Is_Editable = false;

        System.Windows.Visibility _autoTuningBtn_Run_Visibility = System.Windows.Visibility.Visible;

        bool _autoTuneStatusBit_Is_IDLE = false;
        bool _autoTuneStatusBit_Is_Channel_Checking = false;
        bool _autoTuneStatusBit_Is_Frequency_Selection = false;
        bool _autoTuneStatusBit_Is_Analog_Settings = false;
        bool _autoTuneStatusBit_Is_Channel_Ordering_1st = false;
        bool _autoTuneStatusBit_Is_Channel_Ordering_2nd = false;
        bool _autoTuneStatusBit_Is_Threshold_Determination = false;
        bool _autoTuneStatusBit_Is_Waiting = false;

        double _autoTuneProgressBarValue = 0;

        double _innerElapsedTimeRaw = 0;
        double _elapsedTime_MS = 0;
        double _elapsedTime_SEC = 0;
        double _innerWaitingTimeRaw = 0;
        double _waitingTime_MS = 0;
        double _waitingTime_SEC = 0;
        double _innerRemainTimeRaw = 0;
        double _remainTime_MS = 0;
        double _remainTime_SEC = 0;

        #endregion [Param]

        #region [FOR GLOBAL CLASS LIFETIME UPDATING]

        /// <summary>
        /// previousState and currentState are compared on every poll, so each phase's first poll
        /// shows a "begin" message and later polls show an "in progress" message.
        /// </summary>
        public AutoTuneStatusBit previousState;
        public AutoTuneStatusBit currentState;

        private string _chSetInfoAddrViewString = string.Format("0x{0:X8}", 0);
        private string _chSetFreqAddrViewString = string.Format("0x{0:X8}", 0);
        private string _commandSetAddrViewString = string.Format("0x{0:X8}", 0);
        System.Windows.Visibility _autoTuningBtn_Cancel_Visibility = System.Windows.Visibility.Collapsed;
        private string _commandStatusViewStringInDetail = "";

        private string _autoTuneStatusBit_SimpleStatusString = "";
        private string _autoTuneStatusBit_SummaryStateString = "";
        /// <summary>
        /// The latest decoded status map, replaced as a whole on each upload rather than edited in
        /// place.
        /// </summary>
        public Dictionary<AutoTuneStatusBit, bool> InnerAutoTuneStatusBitResult = new Dictionary<AutoTuneStatusBit, bool>();
        /// <summary>
        /// Only the flags whose value was true in the latest upload, in the order the parser's
        /// dictionary returned them; this list feeds the status text lookup.
        /// </summary>
        public List<AutoTuneStatusBit> CurrentAutoTuneFlags = new List<AutoTuneStatusBit>();
        #endregion [FOR GLOBAL CLASS LIFETIME UPDATING]
        #region [FOR RESULT VIEW VISIBILITY]
        System.Windows.Visibility _resultViewVisibility_CommonSplash = System.Windows.Visibility.Collapsed;
        System.Windows.Visibility _resultViewVisibility_FreqGraph = System.Windows.Visibility.Collapsed;
        System.Windows.Visibility _resultViewVisibility_Ordering = System.Windows.Visibility.Collapsed;
        System.Windows.Visibility _resultViewVisibility_ReadyComment = System.Windows.Visibility.Collapsed;

        #endregion [FOR RESULT VIEW VISIBILITY]

        private System.Windows.Visibility _autoTuneProgressBarVisibility = System.Windows.Visibility.Collapsed;
        private string _autoTuningResultComment = "";

        /// <summary>
        /// InitializeComponent has to run before Default_Initialize, because initialization reads
        /// and sets named XAML controls such as ChkboxCmdDefault.
        /// </summary>
        public AutoTuningProcessWindow()
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this window's own properties, which is why
            // every setter raises PropertyChanged.
            this.DataContext = this;
            Default_Initialize();
        }

        /// <summary>
        /// Puts the window into its ready state: zero channel data, the default command address, an
        /// editable hex box, ready texts, the Default option checked, both states Idle, and the
        /// splash and ready-comment views shown.
        /// </summary>
        private void Default_Initialize()
        {
            // Going through ChannelCount_Set, rather than the fields, also refreshes both hex
            // address strings to "0x00000000".
            this.ChannelCount_Set(0, 0, 0, 0);

            this.ChSetInfoAddrViewString = string.Format("0x{0:X8}", 0);
            this.ChSetFreqAddrViewString = string.Format("0x{0:X8}", 0);

            // The CommandSetAddr setter also rebuilds CommandSetAddrViewString, so the displayed
            // address follows.
            this.CommandSetAddr = AUTO_TUNING_INFO.COMMAND_ADDRESS;
            this.HexCommand_Is_Editable = true;
            // Clears progress, status bits and times, and sets the "Ready AutoTuning" texts.
            AutoTuneElementFinish(AT_Result.AT_INIT);


            // Checking Default fires ChkboxCmdDefault_CheckedChanged, which unchecks the four
            // option boxes.
            this.ChkboxCmdDefault.IsChecked = true;


            this.previousState = AutoTuneStatusBit.Idle;
            this.currentState = AutoTuneStatusBit.Idle;

            // Result View Init
            ResultViewVisibilityControl_Init();
        }

        /// <summary>
        /// Sends a read request and blocks the calling thread for up to 5000 ms. Call it from a
        /// worker thread, never from the UI thread. A missing handler, a timeout, a failure report
        /// or an unknown argument type each yield a FAIL result with null data.
        /// </summary>
        public WaitWorkerResult WaitWork_Read(uint address, int length, Communication_Priorty priorty = Communication_Priorty.HIGHEST)
        {
            // Resetting first discards any leftover signal from an earlier request, so a stale Set
            // cannot release this wait.
            this.AutoKick.Reset();
            ReqType reqType = ReqType.READ;
            // This item becomes the matching key in CommResponse; overwriting it means a late
            // answer to an earlier request no longer matches.
            this.InnerReqItem = new RequestCommunicationItem(this, address, reqType, length, null, null);
            // With no subscriber, nothing is sent, but the method still waits the full timeout
            // before returning FAIL.
            if (this.CommunicationManager != null)
            {
                CommunicationManager(this, new RequestCommunicationEventArgs(this.InnerReqItem, priorty));
            }
            else
            {
                Console.WriteLine($"\t\t\t Communication Request Fail (Event Handler is NULL)");
            }

            // True only if CommResponse called AutoKick.Set within 5 seconds.
            if (this.AutoKick.WaitOne(5000))
            {
                if (this.InnerWaitWorkResult is ResultCommCompleteEventArgs)
                {
                    ResultCommCompleteEventArgs res = this.InnerWaitWorkResult as ResultCommCompleteEventArgs;

                    // Data is copied out only on SUCCESS with a non-null Value; a SUCCESS with no
                    // Value returns a result whose resultData is null.
                    if (Touch_Comm_result.SUCCESS == res.isSuccess && res.Value != null)
                    {
                        return new WaitWorkerResult(res.isSuccess, res.Value.ToArray());
                    }
                    else
                    {
                        return new WaitWorkerResult(res.isSuccess);
                    }
                }
                else if (this.InnerWaitWorkResult is CommunicationRequestFailInformation)
                {
                    // The failure reason is logged by its AutoTuneCommFailReason name; the caller
                    // only sees FAIL.
                    CommunicationRequestFailInformation fail_info = this.InnerWaitWorkResult as CommunicationRequestFailInformation;
                    Console.WriteLine($"------------------------------------------------------");
                    Console.WriteLine($"");
                    Console.WriteLine($"\t\t\t Communication Result Fail, Reason : " + Enum.GetName(typeof(AutoTuneCommFailReason), fail_info.Reason).ToUpper());
                    Console.WriteLine($"");
                    Console.WriteLine($"------------------------------------------------------");
                    return new WaitWorkerResult(Touch_Comm_result.FAIL);
                }
                else
                {
                    Console.WriteLine($"------------------------------------------------------");
                    Console.WriteLine($"");
                    Console.WriteLine($"\t\t\t Unknown Arguments type");
                    Console.WriteLine($"");
                    Console.WriteLine($"------------------------------------------------------");
                    return new WaitWorkerResult(Touch_Comm_result.FAIL);
                }
            }
            else
            {
                // On timeout InnerReqItem still refers to this request, so an answer that arrives
                // later can still set AutoKick; the next call's Reset clears that signal.
                Console.WriteLine($"------------------------------------------------------");
                Console.WriteLine($"");
                Console.WriteLine($"\t\t\t WaitWorker (Read)Timeout Occur");
                Console.WriteLine($"");
                Console.WriteLine($"------------------------------------------------------");

                return new WaitWorkerResult(Touch_Comm_result.FAIL);
            }
        }

        /// <summary>
        /// Write counterpart of WaitWork_Read with the same reset, raise, wait and 5000 ms timeout.
        /// The request length is data.Count, so an empty list sends a zero-length write.
        /// </summary>
        public WaitWorkerResult WaitWork_Write(uint address, List<byte> data, Communication_Priorty priorty = Communication_Priorty.HIGHEST)
        {
            this.AutoKick.Reset();
            ReqType reqType = ReqType.WRITE;
            // The data list is passed as given, so the caller must not change it while the request
            // is pending.
            this.InnerReqItem = new RequestCommunicationItem(this, address, reqType, data.Count, data, null);
            if (this.CommunicationManager != null)
            {
                CommunicationManager(this, new RequestCommunicationEventArgs(this.InnerReqItem, priorty));
            }
            else
            {
                Console.WriteLine($"\t\t\t Communication Request Fail (Event Handler is NULL)");
            }

            // The timeout log text says "(Read)" on this path as well; callers still see only
            // FAIL.
            if (this.AutoKick.WaitOne(5000))
            {
                if (this.InnerWaitWorkResult is ResultCommCompleteEventArgs)
                {
                    // A completed write returns just the status code, and resultData stays null.
                    return new WaitWorkerResult((this.InnerWaitWorkResult as ResultCommCompleteEventArgs).isSuccess);

                }
                else if (this.InnerWaitWorkResult is CommunicationRequestFailInformation)
                {
                    CommunicationRequestFailInformation fail_info = this.InnerWaitWorkResult as CommunicationRequestFailInformation;
                    Console.WriteLine($"------------------------------------------------------");
                    Console.WriteLine($"");
                    Console.WriteLine($"\t\t\t Communication Result Fail, Reason : " + Enum.GetName(typeof(AutoTuneCommFailReason), fail_info.Reason).ToUpper());
                    Console.WriteLine($"");
                    Console.WriteLine($"------------------------------------------------------");
                    return new WaitWorkerResult(Touch_Comm_result.FAIL);
                }
                else
                {
                    Console.WriteLine($"------------------------------------------------------");
                    Console.WriteLine($"");
                    Console.WriteLine($"\t\t\t Unknown Arguments type");
                    Console.WriteLine($"");
                    Console.WriteLine($"------------------------------------------------------");
                    return new WaitWorkerResult(Touch_Comm_result.FAIL);
                }
            }
            else
            {
                Console.WriteLine($"------------------------------------------------------");
                Console.WriteLine($"");
                Console.WriteLine($"\t\t\t WaitWorker (Read)Timeout Occur");
                Console.WriteLine($"");
                Console.WriteLine($"------------------------------------------------------");

                return new WaitWorkerResult(Touch_Comm_result.FAIL);
            }
        }

        /// <summary>
        /// Entry point for answers from the communication side, usually called off the UI thread.
        /// It stores the answer and wakes the blocked WaitWork call. Completions are matched to the
        /// pending request, while failure reports are accepted whenever any request has been made.
        /// </summary>
        public void CommResponse(EventArgs arg)
        {
            if (arg is ResultCommCompleteEventArgs)
            {
                ResultCommCompleteEventArgs args = arg as ResultCommCompleteEventArgs;

                // The completion's extendInfo must be the same item this window sent; answers
                // meant for other requesters are ignored, and the waiter keeps blocking.
                if (this.InnerReqItem != null && this.InnerReqItem.Equals(args.requestedItem.extendInfo as RequestCommunicationItem))
                {

                    this.InnerWaitWorkResult = args;
                    AutoKick.Set();
                }
            }
            else if (arg is CommunicationRequestFailInformation)
            {
                CommunicationRequestFailInformation args = arg as CommunicationRequestFailInformation;

                // No identity check on this branch: any failure report wakes the current waiter
                // with a FAIL.
                if (this.InnerReqItem != null)
                {
                    this.InnerWaitWorkResult = args;
                    AutoKick.Set();
                }
            }
        }

        #region [AutoTuning INFO => Channel Count]

        public int DrivingCount
        {
            get => this._drivingCount;
            set
            {
                this._drivingCount = value;
                OnPropertyChanged();
            }
        }
        public int SensingCount
        {
            get => this._sensingCount;
            set
            {
                this._sensingCount = value;
                OnPropertyChanged();
            }
        }


        public string ChSetInfoAddrViewString
        {
            get => this._chSetInfoAddrViewString;
            set
            {
                this._chSetInfoAddrViewString = value;
                OnPropertyChanged();
            }
        }

        public string ChSetFreqAddrViewString
        {
            get => this._chSetFreqAddrViewString;
            set
            {
                this._chSetFreqAddrViewString = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting the address also rebuilds its eight-digit hex display string; for example 0x1234
        /// shows as "0x00001234".
        /// </summary>
        public uint InfoAddr
        {
            get => this._infoAddr;
            set
            {
                this._infoAddr = value;
                this.ChSetInfoAddrViewString = string.Format("0x{0:X8}", this._infoAddr);
                OnPropertyChanged();
            }
        }
        public uint FreqAddr
        {
            get => this._freqAddr;
            set
            {
                this._freqAddr = value;
                this.ChSetFreqAddrViewString = string.Format("0x{0:X8}", this._freqAddr);
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Sets both counts and both addresses in one call, each through its notifying property.
        /// OrderingProcess refuses to run while either count is 0.
        /// </summary>
        public void ChannelCount_Set(int drv, int sens, uint infoAddr, uint freqAddr)
        {
            this.DrivingCount = drv;
            this.SensingCount = sens;
            this.InfoAddr = infoAddr;
            this.FreqAddr = freqAddr;
        }

        private void _btn_ChannelGet_Click(object sender, RoutedEventArgs e)
        {
            Get_ChannelInformation();
        }

        /// <summary>
        /// Reads the channel information block on a new thread, so the UI is not blocked during the
        /// read of up to 5 seconds. On success it stores the counts and addresses and resizes both
        /// ordering grids. Failures are silent and leave earlier values in place.
        /// </summary>
        public void Get_ChannelInformation()
        {
            Thread temp = new Thread(new ThreadStart(delegate ()
            {
                WaitWorkerResult res = WaitWork_Read(AUTO_TUNING_INFO.CHANNEL_INFO_ADDRESS, AUTO_TUNING_INFO.CHANNEL_INFO_READ_LENGTH);
                if (Touch_Comm_result.SUCCESS == res.IsSuccess)
                {
                    ChannelInfoBuff buff = new ChannelInfoBuff();

                    // Values are applied only if ChannelInfoBuff accepts the bytes; a rejected
                    // buffer leaves the earlier counts and addresses untouched.
                    if (true == buff.update_Channel_Info(res.resultData))
                    {
                        this.ChannelCount_Set(buff.DrivingCount, buff.SensingCount, buff.AutoTuneInfo, buff.AutoTuneFreq);

                        // The grids are UI elements, so they are resized through the Dispatcher;
                        // the bound properties before this point are set from the worker thread.
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate ()
                        {

                            // Assigning 0 first means that OrderGridCount really changes, even
                            // when the new count equals the old one.
                            this.InnerSensOrderingGridView.OrderGridCount = 0;
                            this.InnerSensOrderingGridView.OrderGridCount = buff.SensingCount;

                            this.InnerDrvOrderingGridView.OrderGridCount = 0;
                            this.InnerDrvOrderingGridView.OrderGridCount = buff.DrivingCount;
                        });
                    }
                }
            }));
            temp.Start();
        }

        #endregion

        #region [Uint32 CommandSet] - Direct Set

        /// <summary>
        /// Unlike most setters here, this one raises no notification of its own; the UI learns of
        /// changes only through CommandSetAddrViewString.
        /// </summary>
        public uint CommandSetAddr
        {
            get => this._commandSetAddr;
            set
            {
                this._commandSetAddr = value;
                CommandSetAddrViewString = string.Format("0x{0:X8}", this._commandSetAddr);
            }
        }
        public string CommandSetAddrViewString
        {
            get => this._commandSetAddrViewString;
            set
            {
                this._commandSetAddrViewString = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Kept in step with the hex text box by its TextChanged handler; this is the word
        /// CommandSend_Status_Lookup writes to the device.
        /// </summary>
        public uint InnerCommandHexValue
        {
            get;
            set;
        }

        public bool HexCommand_Is_Editable
        {
            get => this._hexCommand_Is_Editable;
            set
            {
                this._hexCommand_Is_Editable = value;
                OnPropertyChanged();
            }
        }


        public System.Windows.Visibility AutoTuningBtn_Run_Visibility
        {
            get => this._autoTuningBtn_Run_Visibility;
            set
            {
                this._autoTuningBtn_Run_Visibility = value;
                OnPropertyChanged();
            }
        }
        public System.Windows.Visibility AutoTuningBtn_Cancel_Visibility
        {
            get => this._autoTuningBtn_Cancel_Visibility;
            set
            {
                this._autoTuningBtn_Cancel_Visibility = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Switches the run and cancel buttons. A running state also clears the cancel flag and
        /// re-enables the cancel button captured on the last cancel click. RUNNING_STATE values
        /// that have no case leave the buttons unchanged.
        /// </summary>
        public void AutoTuningCommandButton_Control(RUNNING_STATE at_state)
        {
            switch (at_state)
            {
                case RUNNING_STATE.AT_RUNNING:
                    AutoTuningBtn_Run_Visibility = System.Windows.Visibility.Collapsed;
                    AutoTuningBtn_Cancel_Visibility = System.Windows.Visibility.Visible;
                    // Clearing the flag here keeps a cancel from an earlier run from stopping the
                    // new poll loop at its first pass.
                    this.isOperationCanceled = false;
                    // cancelButton stays null until the cancel button has been clicked once, so
                    // the first run skips this.
                    if (this.cancelButton != null)
                    {
                        this.cancelButton.IsEnabled = true;
                    }
                    break;
                // Both READY and SUCCESS lead to the same idle button layout.
                case RUNNING_STATE.AT_READY:
                case RUNNING_STATE.AT_SUCCESS:
                    AutoTuningBtn_Run_Visibility = System.Windows.Visibility.Visible;
                    AutoTuningBtn_Cancel_Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
        }

        public string CommandStatusViewStringInDetail
        {
            get => this._commandStatusViewStringInDetail;
            set
            {
                this._commandStatusViewStringInDetail = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region [Uint32 StatusSet] - AutoTuingStatus Bit
        #region [Current State Checker]
        public bool AutoTuneStatusBit_Is_IDLE
        {
            get => this._autoTuneStatusBit_Is_IDLE;
            set
            {
                this._autoTuneStatusBit_Is_IDLE = value;
                OnPropertyChanged();
            }
        }
        public bool AutoTuneStatusBit_Is_Channel_Checking
        {
            get => this._autoTuneStatusBit_Is_Channel_Checking;
            set
            {
                this._autoTuneStatusBit_Is_Channel_Checking = value;
                OnPropertyChanged();
            }
        }
        public bool AutoTuneStatusBit_Is_Frequency_Selection
        {
            get => this._autoTuneStatusBit_Is_Frequency_Selection;
            set
            {
                this._autoTuneStatusBit_Is_Frequency_Selection = value;
                OnPropertyChanged();
            }
        }
        public bool AutoTuneStatusBit_Is_Analog_Settings
        {
            get => this._autoTuneStatusBit_Is_Analog_Settings;
            set
            {
                this._autoTuneStatusBit_Is_Analog_Settings = value;
                OnPropertyChanged();
            }
        }
        public bool AutoTuneStatusBit_Is_Channel_Ordering_1st
        {
            get => this._autoTuneStatusBit_Is_Channel_Ordering_1st;
            set
            {
                this._autoTuneStatusBit_Is_Channel_Ordering_1st = value;
                OnPropertyChanged();
            }
        }
        public bool AutoTuneStatusBit_Is_Channel_Ordering_2nd
        {
            get => this._autoTuneStatusBit_Is_Channel_Ordering_2nd;
            set
            {
                this._autoTuneStatusBit_Is_Channel_Ordering_2nd = value;
                OnPropertyChanged();
            }
        }
        public bool AutoTuneStatusBit_Is_Threshold_Determination
        {
            get => this._autoTuneStatusBit_Is_Threshold_Determination;
            set
            {
                this._autoTuneStatusBit_Is_Threshold_Determination = value;
                OnPropertyChanged();
            }
        }
        public bool AutoTuneStatusBit_Is_Waiting
        {
            get => this._autoTuneStatusBit_Is_Waiting;
            set
            {
                this._autoTuneStatusBit_Is_Waiting = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region [BOTTOM LEFT SUMMARY TEXT STRING - Common Splash]
        public string InnerCommonSplashStatusString
        {
            get => this._autoTuneStatusBit_SimpleStatusString;
            set
            {
                this._autoTuneStatusBit_SimpleStatusString = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region [Top LEFT STATUS VIEW Control]

        public string AutoTuningStatusTitleViewString
        {
            get => this._autoTuneStatusBit_SummaryStateString;
            set
            {
                this._autoTuneStatusBit_SummaryStateString = value;
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Decodes a raw status word and pushes the result into the eight bound flag properties,
        /// the flag list and the two status strings. It returns a copy of the map, so the caller
        /// can change it without touching InnerAutoTuneStatusBitResult.
        /// </summary>
        private Dictionary<AutoTuneStatusBit, bool> AutoTuningStatusBit_Upload(uint rawVal)
        {
            // 각 제어에 사용하는 bit 에 대한 parsing 결과를 처리하도록 합니다.

            this.AutoTuneStatusBit_Is_IDLE = false;
            // All flags are cleared first, so a bit the parser leaves out of its map reads as
            // false rather than keeping its old value.
            this.AutoTuneStatusBit_Is_Channel_Checking = false;
            this.AutoTuneStatusBit_Is_Frequency_Selection = false;
            this.AutoTuneStatusBit_Is_Analog_Settings = false;
            this.AutoTuneStatusBit_Is_Channel_Ordering_1st = false;
            this.AutoTuneStatusBit_Is_Channel_Ordering_2nd = false;
            this.AutoTuneStatusBit_Is_Threshold_Determination = false;
            this.AutoTuneStatusBit_Is_Waiting = false;

            // Copying BitParser's dictionary keeps later changes to the parser's own object out of
            // this window's state.
            this.InnerAutoTuneStatusBitResult = new Dictionary<AutoTuneStatusBit, bool>(BitParser.GetAutoTuneStatusBit(rawVal));
            CurrentAutoTuneFlags = new List<AutoTuneStatusBit>();
            // A single pass both collects the true flags and sets the matching bound property for
            // each key.
            foreach (KeyValuePair<AutoTuneStatusBit, bool> currValue in this.InnerAutoTuneStatusBitResult)
            {
                if (true == currValue.Value)
                {
                    CurrentAutoTuneFlags.Add(currValue.Key);
                }

                switch (currValue.Key)
                {
                    case AutoTuneStatusBit.Idle:
                        this.AutoTuneStatusBit_Is_IDLE = currValue.Value;
                        break;
                    case AutoTuneStatusBit.Channel_Checking:
                        this.AutoTuneStatusBit_Is_Channel_Checking = currValue.Value;
                        break;
                    case AutoTuneStatusBit.AutoFrequencySearch:
                        this.AutoTuneStatusBit_Is_Frequency_Selection = currValue.Value;
                        break;
                    case AutoTuneStatusBit.Analog_Settings:
                        this.AutoTuneStatusBit_Is_Analog_Settings = currValue.Value;
                        break;
                    case AutoTuneStatusBit.Channel_Ordering_1st:
                        this.AutoTuneStatusBit_Is_Channel_Ordering_1st = currValue.Value;
                        break;
                    case AutoTuneStatusBit.Channel_Ordering_2nd:
                        this.AutoTuneStatusBit_Is_Channel_Ordering_2nd = currValue.Value;
                        break;
                    case AutoTuneStatusBit.Threshold_Determination:
                        this.AutoTuneStatusBit_Is_Threshold_Determination = currValue.Value;
                        break;
                    // PrepareSensing is shown through the Is_Waiting property, and
                    // AutoFrequencySearch through Is_Frequency_Selection; keys with no case change
                    // only CurrentAutoTuneFlags.
                    case AutoTuneStatusBit.PrepareSensing:
                        this.AutoTuneStatusBit_Is_Waiting = currValue.Value;
                        break;
                    default:
                        break;
                }
            }


            // Title and splash texts come from the list of true flags only, so they follow the
            // same upload that set the flags above.
            STATUS_TEXT_VIEW_STREAM result = AT_StatusMethod.GetCurrentStatusInfoStrings(CurrentAutoTuneFlags);
            this.AutoTuningStatusTitleViewString = result.TitleView;
            this.InnerCommonSplashStatusString = result.CommonSplash;
            /* AutoTuneStatusBit 처리 */
            return new Dictionary<AutoTuneStatusBit, bool>(InnerAutoTuneStatusBitResult);
        }




        #endregion

        #region [Ordering & Frequency Graph & Common Splash & Ready Comment - View Result - Visibility Controller]

        public System.Windows.Visibility ResultViewVisibility_CommonSplash
        {
            get => this._resultViewVisibility_CommonSplash;
            set
            {
                this._resultViewVisibility_CommonSplash = value;
                OnPropertyChanged();
            }
        }
        public System.Windows.Visibility ResultViewVisibility_FreqGraph
        {
            get => this._resultViewVisibility_FreqGraph;
            set
            {
                this._resultViewVisibility_FreqGraph = value;
                OnPropertyChanged();
            }
        }
        public System.Windows.Visibility ResultViewVisibility_Ordering
        {
            get => this._resultViewVisibility_Ordering;
            set
            {
                this._resultViewVisibility_Ordering = value;
                OnPropertyChanged();
            }
        }
        public System.Windows.Visibility ResultViewVisibility_ReadyComment
        {
            get => this._resultViewVisibility_ReadyComment;
            set
            {
                this._resultViewVisibility_ReadyComment = value;
                OnPropertyChanged();
            }
        }


        public void ResultViewVisibilityControl_Init()
        {
            ResultViewVisibility_CommonSplash = System.Windows.Visibility.Visible;
            ResultViewVisibility_FreqGraph = System.Windows.Visibility.Collapsed;
            ResultViewVisibility_Ordering = System.Windows.Visibility.Collapsed;
            ResultViewVisibility_ReadyComment = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Chooses one result view from the decoded flags, with priority Ordering, then FreqGraph,
        /// then CommonSplash. A missing key counts as false. For example, Channel_Ordering_1st and
        /// AutoFrequencySearch both true shows only the Ordering view. The ready comment is hidden
        /// on every call.
        /// </summary>
        public void ResultViewVisibilityControl_Update(Dictionary<AutoTuneStatusBit, bool> currAutoTuneStatusInfos)
        {
            bool ROWEA_Visibility_FreqGraph = false;
            bool ROWEA_Visibility_Ordering = false;

            /*
                Ordering View 표시 제어 Condition
                - Channel_Ordering_1st, Channel_Ordering_2nd

                FreqGraph View 표시 제어 Condition
                - AutoFrequencySearch

                Common View ~ Orderingg View 설정에 해당하지 않는 AT State 값이 Upload(True)되는경우 Common Splash View 표시하는 조건으로 사용합니다.
                Ex) Channel_Checking
            */

            if (true == currAutoTuneStatusInfos.ContainsKey(AutoTuneStatusBit.Channel_Ordering_1st) && true == currAutoTuneStatusInfos[AutoTuneStatusBit.Channel_Ordering_1st])
            {
                ROWEA_Visibility_Ordering = true;
            }

            if (true == currAutoTuneStatusInfos.ContainsKey(AutoTuneStatusBit.Channel_Ordering_2nd) && true == currAutoTuneStatusInfos[AutoTuneStatusBit.Channel_Ordering_2nd])
            {
                ROWEA_Visibility_Ordering = true;
            }

            if (true == currAutoTuneStatusInfos.ContainsKey(AutoTuneStatusBit.AutoFrequencySearch) && true == currAutoTuneStatusInfos[AutoTuneStatusBit.AutoFrequencySearch])
            {
                ROWEA_Visibility_FreqGraph = true;
            }


            // All four views are collapsed before one is made visible, so exactly one result view
            // remains shown after each update.
            ResultViewVisibility_ReadyComment = System.Windows.Visibility.Collapsed;
            ResultViewVisibility_CommonSplash = System.Windows.Visibility.Collapsed;
            ResultViewVisibility_FreqGraph = System.Windows.Visibility.Collapsed;
            ResultViewVisibility_Ordering = System.Windows.Visibility.Collapsed;
            if (true == ROWEA_Visibility_Ordering)
            {
                ResultViewVisibility_Ordering = System.Windows.Visibility.Visible; // Ordering
            }
            else if (true == ROWEA_Visibility_FreqGraph)
            {
                ResultViewVisibility_FreqGraph = System.Windows.Visibility.Visible; // FreqGraph
            }
            else
            {
                ResultViewVisibility_CommonSplash = System.Windows.Visibility.Visible; // Common Splash
            }
        }
        #endregion

        #region [CurrStatus ProgressBar]
        public double AutoTuneProgressBarValue
        {
            get => this._autoTuneProgressBarValue;
            set
            {
                this._autoTuneProgressBarValue = value;
                OnPropertyChanged();
            }
        }

        public System.Windows.Visibility AutoTuneProgressBarVisibility
        {
            get => this._autoTuneProgressBarVisibility;
            set
            {
                this._autoTuneProgressBarVisibility = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Shows the progress value. Unless force_visible is set, a value of 0 hides the bar: 35
        /// shows it at 35, while 0 collapses it. The ordering phases pass true, so the bar stays
        /// visible even at 0.
        /// </summary>
        private void ProgressBarUpload(uint value, bool force_visible = false)
        {
            double CheckedValue = value;
            this.AutoTuneProgressBarValue = CheckedValue;

            if (true == force_visible)
            {
                AutoTuneProgressBarVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                AutoTuneProgressBarVisibility = (this.AutoTuneProgressBarValue > 0) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        #endregion

        #region [Time Info - Elapsed, Waiting, Remain]
        /// <summary>
        /// Setting the raw value raises its own change and then fans it out to the millisecond and
        /// second properties, so the views bound to each unit update together.
        /// </summary>
        public double InnerElapsedTimeRaw
        {
            get => this._innerElapsedTimeRaw;
            set
            {
                this._innerElapsedTimeRaw = value;
                OnPropertyChanged();

                // The raw value is taken as milliseconds here, and the seconds figure is derived
                // from it through AT_TimeInfoMethod.MillisecondToSecond.
                this.ElapsedTime_MS = value;
                this.ElapsedTime_SEC = AT_TimeInfoMethod.MillisecondToSecond(ElapsedTime_MS);
            }
        }

        public double ElapsedTime_MS
        {
            get => this._elapsedTime_MS;
            set
            {
                this._elapsedTime_MS = value;
                OnPropertyChanged();
            }
        }
        public double ElapsedTime_SEC
        {
            get => this._elapsedTime_SEC;
            set
            {
                this._elapsedTime_SEC = value;
                OnPropertyChanged();
            }
        }

        public double InnerWaitingTimeRaw
        {
            get => this._innerWaitingTimeRaw;
            set
            {
                this._innerWaitingTimeRaw = value;
                OnPropertyChanged();

                this.WaitingTime_MS = value;
                this.WaitingTime_SEC = AT_TimeInfoMethod.MillisecondToSecond(WaitingTime_MS);
            }
        }
        public double WaitingTime_MS
        {
            get => this._waitingTime_MS;
            set
            {
                this._waitingTime_MS = value;
                OnPropertyChanged();
            }
        }
        public double WaitingTime_SEC
        {
            get => this._waitingTime_SEC;
            set
            {
                this._waitingTime_SEC = value;
                OnPropertyChanged();
            }
        }

        public double InnerRemainTimeRaw
        {
            get => this._innerRemainTimeRaw;
            set
            {
                this._innerRemainTimeRaw = value;
                OnPropertyChanged();

                this.RemainTime_MS = value;
                this.RemainTime_SEC = AT_TimeInfoMethod.MillisecondToSecond(RemainTime_MS);
            }
        }
        public double RemainTime_MS
        {
            get => this._remainTime_MS;
            set
            {
                this._remainTime_MS = value;
                OnPropertyChanged();
            }
        }
        public double RemainTime_SEC
        {
            get => this._remainTime_SEC;
            set
            {
                this._remainTime_SEC = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Takes the three time values the ordering phases read from the device and pushes each
        /// through its raw setter, which updates the derived ms and second properties.
        /// </summary>
        private void AutoTuningTimeInfo_Upload(uint elapsed, uint waiting, uint remain)
        {
            this.InnerElapsedTimeRaw = elapsed;
            this.InnerWaitingTimeRaw = waiting;
            this.InnerRemainTimeRaw = remain;


        }

        /// <summary>
        /// Forwards a change raised by an AT_TimeInfo object as a change of the "InnerAT_TimeInfo"
        /// property; changes from other sender types are ignored.
        /// </summary>
        private void InnerAT_TimeInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is AT_TimeInfo)
            {
                OnPropertyChanged("InnerAT_TimeInfo");
            }
        }
        #endregion

        #region [Left Bottom View Status Bar]
        public string AutoTuningResultComment
        {
            get => this._autoTuningResultComment;
            set
            {
                this._autoTuningResultComment = value;
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Returns the window to a finished or ready layout for the given outcome. It zeroes and
        /// hides progress, re-decodes status from 0, zeroes the times, shows the ready comment,
        /// sets the two result texts, shows the run button and starts a fresh ordering record. The
        /// poll loop calls it on success, failure and cancel, and it also runs before every new
        /// run.
        /// </summary>
        private void AutoTuneElementFinish(AT_Result res)
        {
            // Passing 0 without force_visible collapses the progress bar.
            this.ProgressBarUpload(0);
            this.AutoTuningStatusBit_Upload(0);
            this.AutoTuningTimeInfo_Upload(0, 0, 0);
            // The ready comment is shown here directly; the other result views keep whatever
            // ResultViewVisibilityControl_Update last chose.
            this.ResultViewVisibility_ReadyComment = System.Windows.Visibility.Visible;

            this.CommandStatusViewStringInDetail = "";

            // An AT_Result with no case leaves the detail string empty and AutoTuningResultComment
            // unchanged.
            switch (res)
            {
                case AT_Result.AT_INIT:
                    this.CommandStatusViewStringInDetail = "Waiting AutoTuningCommand.";
                    this.AutoTuningResultComment = $"Ready AutoTuning";
                    break;
                case AT_Result.AT_SUCCESS:
                    this.CommandStatusViewStringInDetail = "Auto Tuning is finished.";
                    this.AutoTuningResultComment = $"AutoTuning Complete";
                    break;
                case AT_Result.AT_CANCEL:
                    this.CommandStatusViewStringInDetail = "Auto Tuning is cancelled.";
                    this.AutoTuningResultComment = $"AutoTuning Cancel";
                    break;
                case AT_Result.AT_FAIL:
                    this.CommandStatusViewStringInDetail = "Auto Tuning fail.";
                    this.AutoTuningResultComment = $"AutoTuning Fail";
                    break;
                default:
                    break;
            }


            // Puts the run button back and hides cancel, whatever the outcome.
            this.AutoTuningCommandButton_Control(RUNNING_STATE.AT_READY);

            // OrderingCompleteInfos init
            this.OrdCompleteInfos = new OrderingCompleteInfo();
        }

        #region [Finger Moving Effect Method]

        /// <summary>
        /// Sets the initial finger direction from whichever of the three init buttons was clicked,
        /// matched by control name; any other sender leaves the direction unchanged.
        /// </summary>
        private void _btn_OrderInit_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button temp = sender as Button;

                if (temp.Name.Equals(this._btn_OrderInit_Both.Name))
                {
                    this.InnerFingerInitialMoveDir = FingerMoveDir.Both;
                }
                else if (temp.Name.Equals(this._btn_OrderInit_Horizontal.Name))
                {
                    this.InnerFingerInitialMoveDir = FingerMoveDir.Horizontal;
                }
                else if (temp.Name.Equals(this._btn_OrderInit_Vertical.Name))
                {
                    this.InnerFingerInitialMoveDir = FingerMoveDir.Vertical;
                }
            }
        }

        /// <summary>
        /// Maps the five first-row percent buttons to 0, 30, 50, 80 or 100 and shows horizontal
        /// ordering at that percent. An unrecognised button returns without changing anything.
        /// </summary>
        private void _btn_PercentSet_First_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button temp = sender as Button;
                int percent = 0;
                if (temp.Name.Equals(this._btn_PercentSet_First_000.Name))
                {
                    percent = 0;
                }
                else if (temp.Name.Equals(this._btn_PercentSet_First_030.Name))
                {
                    percent = 30;
                }
                else if (temp.Name.Equals(this._btn_PercentSet_First_050.Name))
                {
                    percent = 50;
                }
                else if (temp.Name.Equals(this._btn_PercentSet_First_080.Name))
                {
                    percent = 80;
                }
                else if (temp.Name.Equals(this._btn_PercentSet_First_100.Name))
                {
                    percent = 100;
                }
                else
                {
                    return;
                }

                // Horizontal ordering also resets the vertical info to a fresh object, so only one
                // axis shows a value.
                this.FingerMovingContent_Ordering(FingerMoveDir.Horizontal, percent);
            }
        }

        /// <summary>
        /// Second-row counterpart of the first-row handler, driving the vertical axis with the same
        /// five percent values.
        /// </summary>
        private void _btn_PercentSet_Second_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button temp = sender as Button;
                int percent = 0;
                if (temp.Name.Equals(this._btn_PercentSet_Second_000.Name))
                {
                    percent = 0;
                }
                else if (temp.Name.Equals(this._btn_PercentSet_Second_030.Name))
                {
                    percent = 30;
                }
                else if (temp.Name.Equals(this._btn_PercentSet_Second_050.Name))
                {
                    percent = 50;
                }
                else if (temp.Name.Equals(this._btn_PercentSet_Second_080.Name))
                {
                    percent = 80;
                }
                else if (temp.Name.Equals(this._btn_PercentSet_Second_100.Name))
                {
                    percent = 100;
                }
                else
                {
                    return;
                }

                this.FingerMovingContent_Ordering(FingerMoveDir.Vertical, percent);
            }
        }


        #region [DP for FingerMoveViewContent Property]
        public OrderingProgressInfo InnerFingerMoveHorizontalInfos
        {
            get => this._innerFingerMoveHorizontalInfos;
            set
            {
                this._innerFingerMoveHorizontalInfos = value;
                OnPropertyChanged();
            }
        }

        public OrderingProgressInfo InnerFingerMoveVerticalInfos
        {
            get => this._innerFingerMoveVerticalInfos;
            set
            {
                this._innerFingerMoveVerticalInfos = value;
                OnPropertyChanged();
            }
        }

        public FingerMoveDir InnerFingerInitialMoveDir
        {
            get => this._innerFingerInitialMoveDir;
            set
            {
                this._innerFingerInitialMoveDir = value;
                OnPropertyChanged();
            }
        }
        #endregion [DP for FingerMoveViewContent Property]

        OrderingProgressInfo _innerFingerMoveHorizontalInfos = new OrderingProgressInfo();
        OrderingProgressInfo _innerFingerMoveVerticalInfos = new OrderingProgressInfo();
        FingerMoveDir _innerFingerInitialMoveDir = FingerMoveDir.Unknown;


        /// <summary>
        /// Clears the initial direction to Unknown and marks both axes complete at 0 percent.
        /// OrderingProcess uses it whenever the current state is not one of the two ordering
        /// phases.
        /// </summary>
        public void FingerMovingContent_AllClear()
        {
            this.FingerMovingContent_Init(FingerMoveDir.Unknown);
            this.FingerMovingContent_Horizontal_Complete();
            this.FingerMovingContent_Vertical_Complete();
        }

        public void FingerMovingContent_Init(FingerMoveDir moveDir)
        {
            this.InnerFingerInitialMoveDir = moveDir;
        }

        /// <summary>
        /// Builds an ordering-status info at the given percent and assigns it to the selected axis.
        /// Horizontal and Vertical give the other axis a fresh, default info; Both gives both axes
        /// the same instance; any other direction changes nothing.
        /// </summary>
        public void FingerMovingContent_Ordering(FingerMoveDir moveDir, double percent)
        {
            OrderingProgressInfo temp = new OrderingProgressInfo();
            temp.OrderDirInfo = MoveStatus.MS_ORDERING;
            temp.PercentValue = percent;

            // Because each call replaces the other axis with a new info, two calls in a row leave
            // only the second call's axis showing progress.
            if (FingerMoveDir.Horizontal == moveDir)
            {
                this.InnerFingerMoveHorizontalInfos = temp;
                this.InnerFingerMoveVerticalInfos = new OrderingProgressInfo();
            }
            else if (FingerMoveDir.Vertical == moveDir)
            {
                this.InnerFingerMoveHorizontalInfos = new OrderingProgressInfo();
                this.InnerFingerMoveVerticalInfos = temp;
            }
            else if (FingerMoveDir.Both == moveDir)
            {
                // Both axes receive the same instance, so a later change to that object's fields
                // would show on both.
                this.InnerFingerMoveHorizontalInfos = temp;
                this.InnerFingerMoveVerticalInfos = temp;
            }
        }

        /// <summary>
        /// Marks the horizontal axis complete with 0 percent and leaves the vertical axis as it is.
        /// </summary>
        public void FingerMovingContent_Horizontal_Complete()
        {
            OrderingProgressInfo temp = new OrderingProgressInfo();
            temp.OrderDirInfo = MoveStatus.MS_COMPLETE;
            temp.PercentValue = 0;

            this.InnerFingerMoveHorizontalInfos = temp;
        }
        public void FingerMovingContent_Vertical_Complete()
        {
            OrderingProgressInfo temp = new OrderingProgressInfo();
            temp.OrderDirInfo = MoveStatus.MS_COMPLETE;
            temp.PercentValue = 0;

            this.InnerFingerMoveVerticalInfos = temp;
        }
        #endregion [Finger Moving Effect Method]

        #region [Command Set using Options]

        #region [Common - ChkboxCmdControl]

        /// <summary>
        /// Keeps Default and the four specific options mutually exclusive: any checked option
        /// unchecks Default, and unchecking the last option checks Default again. So one of the
        /// five is checked after every change.
        /// </summary>
        private void ChkboxCmdOthers_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (true == this.ChkboxCmdFrequencySelection.IsChecked ||
                true == this.ChkboxCmdThresholdDetermination.IsChecked ||
                true == this.ChkboxCmdAnalogSet.IsChecked ||
                true == this.ChkboxCmdChannelOrder.IsChecked)
            {
                // Unchecking Default does not call back into this handler's logic; its own handler
                // acts only when Default becomes checked.
                this.ChkboxCmdDefault.IsChecked = false;
            }

            if (false == this.ChkboxCmdFrequencySelection.IsChecked &&
                false == this.ChkboxCmdThresholdDetermination.IsChecked &&
                false == this.ChkboxCmdAnalogSet.IsChecked &&
                false == this.ChkboxCmdChannelOrder.IsChecked)
            {
                this.ChkboxCmdDefault.IsChecked = true;
            }
        }
        /// <summary>
        /// Checking Default clears all four options. Each uncheck fires the handler above, which
        /// finds no option checked and sets Default to true again; Default is already true, so no
        /// further change follows.
        /// </summary>
        private void ChkboxCmdDefault_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (true == this.ChkboxCmdDefault.IsChecked)
            {
                this.ChkboxCmdFrequencySelection.IsChecked = false;
                this.ChkboxCmdThresholdDetermination.IsChecked = false;
                this.ChkboxCmdAnalogSet.IsChecked = false;
                this.ChkboxCmdChannelOrder.IsChecked = false;
            }
        }

        #endregion [Common - ChkboxCmdControl]

        public uint InnerCurrentCommandSet
        {
            get; set;
        }

        /// <summary>
        /// Builds the command word from the checkboxes: Default gives 0x1; otherwise Frequency sets
        /// 0x2, Analog 0x4, Channel Order 0x8 and Threshold 0x20. For example, Analog plus
        /// Threshold gives 0x24, shown as "00000024". The result goes into InnerCurrentCommandSet
        /// and the hex box.
        /// </summary>
        private void _btn_SetOptions_Click(object sender, RoutedEventArgs e)
        {
            uint temp = 0;
            if (true == this.ChkboxCmdDefault.IsChecked)
            {
                temp = 0x1;
            }
            else
            {
                if (true == this.ChkboxCmdAnalogSet.IsChecked)
                {
                    temp |= 0x1 << 2;
                }
                if (true == this.ChkboxCmdChannelOrder.IsChecked)
                {
                    temp |= 0x1 << 3;
                }
                if (true == this.ChkboxCmdFrequencySelection.IsChecked)
                {
                    temp |= 0x1 << 1;
                }
                if (true == this.ChkboxCmdThresholdDetermination.IsChecked)
                {
                    temp |= 0x1 << 5;
                }
            }

            // If nothing produced a bit, 1 is used, the same word as Default.
            if (0 == temp)
            {
                temp = 1;
            }

            this.InnerCurrentCommandSet = temp;
            // Setting the box's Text raises its TextChanged handler, which parses the text into
            // InnerCommandHexValue, the word the poll thread writes. So this line also sets the
            // value that gets sent.
            this._txtBox_HexTextEditor.Text = String.Format("{0:X8}", this.InnerCurrentCommandSet);
        }

        /// <summary>
        /// Starts a run from the checkbox options: builds the command word and hex text, resets to
        /// ready, switches to the running layout, records the command for the firmware-invoked
        /// checks, then polls on a new thread.
        /// </summary>
        private void _btn_DirectSet_Click(object sender, RoutedEventArgs e)
        {
            // Must run before the poll thread starts, since it sets both InnerCurrentCommandSet
            // and, through the text box, InnerCommandHexValue.
            this._btn_SetOptions_Click(sender, e);

            this.AutoTuneElementFinish(AT_Result.AT_INIT);
            this.AutoTuningCommandButton_Control(RUNNING_STATE.AT_RUNNING);

            // originalCommand is only used later to mask phase bits when deciding whether to
            // append " Invoked by F/W". The value written to the device comes from
            // InnerCommandHexValue.
            this.originalCommand = (int)this.InnerCurrentCommandSet;
            // A command of 1 is recorded as 46 for those masks; the word sent to the device is not
            // changed.
            if (originalCommand == 1)
                originalCommand = 46;   // default

            Thread temp = new Thread(new ThreadStart(CommandSend_Status_Lookup));
            temp.Start();
        }

        /// <summary>
        /// Starts a run from the hex text as typed. It resets to ready, parses the text as base-16
        /// into originalCommand, clears the cancel flag and polls on a new thread. An empty box
        /// starts nothing.
        /// </summary>
        private void _btn_CommandSet_Click(object sender, RoutedEventArgs e)
        {
            this.AutoTuneElementFinish(AT_Result.AT_INIT);
            if ("" != this._txtBox_HexTextEditor.Text)
            {
                // originalCommand, parsed here, is used only for the " Invoked by F/W" masks; the
                // word sent to the device is InnerCommandHexValue, kept by the TextChanged
                // handler.
                this.originalCommand = Convert.ToInt32(this._txtBox_HexTextEditor.Text, 16);
                if (originalCommand == 1)
                    originalCommand = 46;   // default

                // The cancel flag is cleared here because this path does not go through
                // AutoTuningCommandButton_Control(AT_RUNNING), which would otherwise do it.
                this.isOperationCanceled = false;
                Thread temp = new Thread(new ThreadStart(CommandSend_Status_Lookup));
                temp.Start();
            }
        }

        #endregion [Command Set using Options]

        #region [Running Cancel Button]
        /// <summary>
        /// Set by the cancel button on the UI thread and read by the poll thread after each pass;
        /// when true, the loop finishes with AT_CANCEL and the reset sequence runs.
        /// </summary>
        public bool isOperationCanceled = false;
        public int originalCommand = 0;
        /// <summary>
        /// The last clicked cancel button, kept so the next run can re-enable the button that the
        /// click disabled.
        /// </summary>
        private Button cancelButton = null;

        /// <summary>
        /// Requests a cancel by disabling the clicked button and raising the flag. The poll loop
        /// sees the flag only at the end of a pass, so a pass with pending reads finishes first.
        /// </summary>
        private void _btn_AutoTuningCancel_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                this.cancelButton = sender as Button;
                (sender as Button).IsEnabled = false;
                this.isOperationCanceled = true;
            }
        }

        /// <summary>
        /// Read only after a cancelled run, to choose the reset sequence by interface mode.
        /// </summary>
        ITouch_Communicator basedown_tcInterface = null;

        /// <summary>
        /// Must be called before a cancelled run reaches its reset step, because that step reads
        /// the interface mode from this object.
        /// </summary>
        public void SetTouch_Interface(ITouch_Communicator TcInterface)
        {
            this.basedown_tcInterface = TcInterface;
        }
        #endregion [Running Cancel Button]


        #region [CommandSet & State Check]

        /// <summary>
        /// Register addresses and the reset bit used only by the non-USB cancel reset sequence
        /// below.
        /// </summary>
        private const uint SYSTEM_CONTROL_ADDR = 0x400DB030;
        private const uint BOOT_TIMER_ADDR = 0x400DB00C;
        private const uint SYSTEM_CONTROL_HW_RST = 0x2;

        /// <summary>
        /// Keeps per-axis ordering data between polls, so each read can be compared against the
        /// previous one; it is replaced at the start of each run.
        /// </summary>
        public OrderingVariables InnerOrderingVariables = new OrderingVariables();
        /// <summary>
        /// Holds latched completion state per axis across polls; AutoTuneElementFinish replaces it,
        /// so every run starts from a fresh record.
        /// </summary>
        private OrderingCompleteInfo OrdCompleteInfos = new OrderingCompleteInfo();

        /// <summary>
        /// Worker-thread body of a run. It writes the command word, then loops: read the status
        /// word and progress, decode the flags, update views, run ordering work in the ordering
        /// phases, and set guidance text from the first true flag. The loop ends on a read failure,
        /// a status word of 0 (success), an ordering failure or a cancel. The hex box is locked for
        /// the whole run and unlocked on exit.
        /// </summary>
        private void CommandSend_Status_Lookup()
        {
            // Locks the hex box for the run; every return path below sets it back to true.
            this.HexCommand_Is_Editable = false;

            uint countForFreq = 0;

            DataParserClass parser = new DataParserClass();
            // InnerCommandHexValue is converted to a 4-byte word and written to CommandSetAddr,
            // which Default_Initialize sets to AUTO_TUNING_INFO.COMMAND_ADDRESS.
            List<byte> set_temp = parser.ParsingUint32ToByte(this.InnerCommandHexValue, NumberOfBytes.WORD);
            WaitWorkerResult command_set_response = WaitWork_Write(this.CommandSetAddr, set_temp);
            // If the write fails, the method returns without calling AutoTuneElementFinish, so the
            // buttons stay in whatever layout the start handler chose.
            if (Touch_Comm_result.SUCCESS != command_set_response.IsSuccess)
            {
                this.HexCommand_Is_Editable = true;
                return;
            }

            // Fresh ordering variables keep diff checks from comparing against the previous run's
            // data.
            this.InnerOrderingVariables = new OrderingVariables();

            Console.WriteLine("AutoTuning Command Set Okay");
            bool run_flag = true;
            // Each pass makes at least two blocking reads, so with a 5-second timeout per read,
            // one pass can take up to about 10 seconds before any failure is acted on.
            while (run_flag)
            {
                // The command address is read back as the status word; its bits drive the phase
                // decoding, and a value of 0 marks the end of the run.
                WaitWorkerResult read_result = WaitWork_Read(AUTO_TUNING_INFO.COMMAND_ADDRESS, AUTO_TUNING_INFO.COMMAND_BYTE_LEN);
                if (Touch_Comm_result.SUCCESS != read_result.IsSuccess)
                {
                    this.AutoTuneElementFinish(AT_Result.AT_FAIL);
                    run_flag = false;
                    break;
                }
                uint cmdSetResult = parser.ParsingByteToUint32(read_result.resultData, NumberOfBytes.WORD);

                // The progress word is shown by the progress bar and, in the ordering phases, also
                // passed to OrderingProcess as the percent.
                WaitWorkerResult read_progress = WaitWork_Read(AUTO_TUNING_INFO.PROGRESS_ADDRESS, AUTO_TUNING_INFO.PROGRESS_BYTE_LEN);
                if (Touch_Comm_result.SUCCESS != read_progress.IsSuccess)
                {
                    this.AutoTuneElementFinish(AT_Result.AT_FAIL);
                    run_flag = false;
                    break;
                }
                uint progressResult = parser.ParsingByteToUint32(read_progress.resultData, NumberOfBytes.WORD);

                // Decoding first updates the bound Is_* properties; the phase chain below reads
                // those properties rather than the returned map.
                Dictionary<AutoTuneStatusBit, bool> CurrAT_StateFlags = AutoTuningStatusBit_Upload(cmdSetResult);
                ResultViewVisibilityControl_Update(new Dictionary<AutoTuneStatusBit, bool>(CurrAT_StateFlags));
                // currentState has not been updated yet on this pass, so this check uses the phase
                // found on the previous pass; a phase's first pass shows progress unforced and
                // skips the ordering read.
                if (this.currentState == AutoTuneStatusBit.PrepareSensing ||
                    this.currentState == AutoTuneStatusBit.Channel_Ordering_1st ||
                    this.currentState == AutoTuneStatusBit.Channel_Ordering_2nd ||
                    this.currentState == AutoTuneStatusBit.Threshold_Determination)
                {
                    this.ProgressBarUpload(progressResult, true);

                    // Six bytes at InfoAddr are read as three half-words: elapsed, waiting and
                    // remaining time, in the order OrderingProcess takes them.
                    uint AutoTuneInfoAddr = this.InfoAddr;
                    WaitWorkerResult getInfos = WaitWork_Read(AutoTuneInfoAddr, 6);
                    if (Touch_Comm_result.SUCCESS != getInfos.IsSuccess)
                    {
                        this.AutoTuneElementFinish(AT_Result.AT_FAIL);
                        run_flag = false;
                        break;
                    }
                    // The bytes are parsed as 2-byte units, so a full 6-byte answer yields three
                    // values.
                    List<uint> ordering_infos = parser.ParsingBytesToUnits_U32(getInfos.resultData, NumberOfBytes.HWORD);
                    // Any other count stops the loop without AutoTuneElementFinish, so the last
                    // progress and status stay on screen.
                    if (3 != ordering_infos.Count())
                    {
                        run_flag = false;
                        break;
                    }

                    // A false return, for a failed ordering read or missing channel counts, ends
                    // the loop the same way, without a finish call.
                    if (false == this.OrderingProcess(this.currentState, progressResult, ordering_infos[0], ordering_infos[1], ordering_infos[2]))
                    {
                        run_flag = false;
                        break;
                    }
                }
                else
                {
                    // Outside the tracked phases, the bar shows only when the progress word is
                    // above 0.
                    this.ProgressBarUpload(progressResult);
                }

                // Only the first true flag in this chain sets the phase, so if the device reports
                // several bits at once, the earlier check wins, such as Channel_Checking over
                // AutoFrequencySearch.
                if (AutoTuneStatusBit_Is_Channel_Checking)
                {
                    this.currentState = AutoTuneStatusBit.Channel_Checking;
                    // The only difference between first entry and later passes is the wording:
                    // "begin." versus "in progress.".
                    if (this.currentState != this.previousState)
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.Channel_Checking.ToString() + " begin.";
                    }
                    else
                    {
                        this.CommandStatusViewStringInDetail = "Default Command " + AutoTuneStatusBit.Channel_Checking.ToString() + " in progress.";
                    }
                }
                else if (AutoTuneStatusBit_Is_Frequency_Selection)
                {
                    // On entering frequency search, the point count is read once from FreqAddr;
                    // later passes read the graph data that follows it.
                    this.currentState = AutoTuneStatusBit.AutoFrequencySearch;
                    if (this.currentState != this.previousState)
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.AutoFrequencySearch.ToString() + " begin.";

                        // Freq 정보 Read
                        countForFreq = 0;

                        // Four bytes at FreqAddr hold the point count; countForFreq is declared
                        // outside the loop, so the value carries over into later passes.
                        uint AutoTuneFreqAddr = this.FreqAddr;
                        WaitWorkerResult read_freq = WaitWork_Read(AutoTuneFreqAddr, 4);
                        if (Touch_Comm_result.SUCCESS != read_freq.IsSuccess)
                        {
                            this.AutoTuneElementFinish(AT_Result.AT_FAIL);
                            run_flag = false;
                            break;
                        }
                        countForFreq = parser.ParsingByteToUint32(read_freq.resultData, NumberOfBytes.WORD);

                        // The graph control is a UI element, so its properties are set on the UI
                        // thread; the lambda captures countForFreq as it stands at that moment.
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate ()
                        {
                            Console.WriteLine("--------------------------------------------------");
                            Console.WriteLine("");
                            Console.WriteLine(" [GraphOutput] Frequency Selection Count is [" + countForFreq.ToString() + "]");
                            Console.WriteLine("");
                            Console.WriteLine("--------------------------------------------------");
                            this.InnerManualGraphContent.GraphPropertiesUpload(GraphPropMethod.GetFreqGraphProp((int)countForFreq));
                        });
                    }
                    else
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.AutoFrequencySearch.ToString() + " in progress.";
                        // When the recorded command lacks 0x2, the frequency bit set by the
                        // options handler, the text notes that this phase was invoked by the
                        // firmware.
                        if (0 == (this.originalCommand & 0x2))
                            this.CommandStatusViewStringInDetail += " Invoked by F/W";


                        // With a count of 0, either from the entry read or from entering the phase
                        // on its first pass, no graph data is read.
                        if (0 != countForFreq)
                        {
                            // Graph data starts 4 bytes past the count word.
                            uint AutoTuneFreqAddr = this.FreqAddr + 4;
                            // Each point has two 2-byte values, one per axis, so a count of 10
                            // reads 10 × 2 × 2 = 40 bytes.
                            int freqGraph_bytesLen = (int)countForFreq * 2 /*each size = NumberOfBytes.HWORD*/ * 2 /*for FreqGraph X & Y Axis one Pair */;
                            WaitWorkerResult readFreq = WaitWork_Read(AutoTuneFreqAddr, freqGraph_bytesLen);
                            if (Touch_Comm_result.SUCCESS != readFreq.IsSuccess)
                            {
                                this.AutoTuneElementFinish(AT_Result.AT_FAIL);
                                run_flag = false;
                                break;
                            }

                            // The graph is refreshed with the whole buffer on every pass of this
                            // phase, through the Dispatcher because the graph is a UI control.
                            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate ()
                            {
                                FrequencyMonitorInfos monitoringFreqInfos = new FrequencyMonitorInfos(readFreq.resultData);
                                Console.WriteLine(monitoringFreqInfos.DebugString());
                                this.InnerManualGraphContent.GraphCtrl_DataUpload(readFreq.resultData.ToList<byte>());
                            });
                        }
                    }
                }
                else if (AutoTuneStatusBit_Is_Analog_Settings)
                {
                    this.currentState = AutoTuneStatusBit.Analog_Settings;
                    if (this.currentState != this.previousState)
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.Analog_Settings.ToString() + " begin.";
                    }
                    else
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.Analog_Settings.ToString() + " in progress.";
                        // Same firmware-invoked note, using the analog bit 0x4.
                        if (0 == (this.originalCommand & 0x4))
                            this.CommandStatusViewStringInDetail += " Invoked by F/W";
                    }
                }
                else if (AutoTuneStatusBit_Is_Waiting)
                {
                    // PrepareSensing shows a message only on entry; later passes leave the detail
                    // text as it was.
                    this.currentState = AutoTuneStatusBit.PrepareSensing;
                    if (this.currentState != this.previousState)
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.PrepareSensing.ToString() + " for the sensor stabilization.";
                    }
                }
                else if (AutoTuneStatusBit_Is_Channel_Ordering_1st)
                {
                    this.currentState = AutoTuneStatusBit.Channel_Ordering_1st;
                    if (this.currentState != this.previousState)
                    {
                        this.CommandStatusViewStringInDetail = $"Press the TSP and move your finger slowly from the edge to edge on the X-axis or Y-axis";
                    }
                    else
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.Channel_Ordering_1st.ToString() + " in progress.";
                        // Both ordering phases test 0x8, the single Channel Order option bit.
                        if (0 == (this.originalCommand & 0x8))
                            this.CommandStatusViewStringInDetail += " Invoked by F/W";
                    }
                }
                else if (AutoTuneStatusBit_Is_Channel_Ordering_2nd)
                {
                    this.currentState = AutoTuneStatusBit.Channel_Ordering_2nd;
                    if (this.currentState != this.previousState)
                    {
                        this.CommandStatusViewStringInDetail = $"Make the moving touch again on the other axis.";
                    }
                    else
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.Channel_Ordering_2nd.ToString() + " in progress.";
                        if (0 == (this.originalCommand & 0x8))
                            this.CommandStatusViewStringInDetail += " Invoked by F/W";
                    }
                }
                else if (AutoTuneStatusBit_Is_Threshold_Determination)
                {
                    this.currentState = AutoTuneStatusBit.Threshold_Determination;
                    if (this.currentState != this.previousState)
                    {
                        this.CommandStatusViewStringInDetail = $"Press the TSP with your finger to detect the touch threshold";
                    }
                    else
                    {
                        this.CommandStatusViewStringInDetail = AutoTuneStatusBit.Threshold_Determination.ToString() + " in progress.";
                        // Threshold phase uses bit 0x20 for the firmware-invoked note.
                        if (0 == (this.originalCommand & 0x20))
                            this.CommandStatusViewStringInDetail += " Invoked by F/W";
                    }
                }
                else if (cmdSetResult == 0)
                {
                    // A status word of 0 with no phase flag set ends the run as a success; both
                    // states go back to Idle so the next run starts clean. If the word is nonzero
                    // but matches no phase, currentState keeps its previous value and polling
                    // continues.
                    this.previousState = AutoTuneStatusBit.Idle;
                    this.currentState = AutoTuneStatusBit.Idle;

                    this.AutoTuneElementFinish(AT_Result.AT_SUCCESS);
                    break;
                }

                // Recording the phase here makes the next pass print "in progress" rather than
                // "begin" for the same phase.
                this.previousState = this.currentState;

                // for Operation Cancel
                if (this.isOperationCanceled)
                {
                    run_flag = false;
                    this.AutoTuneElementFinish(AT_Result.AT_CANCEL);
                    break;
                }

                // A 1 ms pause between passes; most of each pass's time is spent waiting on the
                // reads.
                Thread.Sleep(1);
            }

            // Runs after a cancel ends the loop, and also after any other exit made while the
            // cancel flag was set. It resets the device in a way that depends on the interface
            // mode.
            if (this.isOperationCanceled)
            {
                // basedown_tcInterface must have been set through SetTouch_Interface before this
                // point.
                INTERFACE_MODE mode = basedown_tcInterface.InterfaceInfos.Mode;

                switch (mode) // RS485, TCP/IP, I2C, USB_HID
                {
                    // USB HID uses only the host-command software reset, followed by a 1 ms delay.
                    case INTERFACE_MODE.USB_HID:
                        // SW reset.
                        // Using HOST_CMD
                        WaitWork_Write(HostCommandControl.ADDRESS, HostCommandControl.SW_RESET.ToList(), Communication_Priorty.HIGHEST);

                        // The result of the reset write above is not checked; the delay runs
                        // either way.
                        All_EmemRegister.MsDelay(1);
                        break;
                    // RS485, TCP/IP and every other mode use the register sequence: set the reset
                    // bit, zero the boot timer, wait, clear the reset bit, wait, then send the
                    // software reset.
                    case INTERFACE_MODE.RS485:
                    case INTERFACE_MODE.TCPIP:
                    default:
                        // HW & SW reset.
                        // Using SYSTEM_CONTROL (Addr :: 0x400DB030)
                        WaitWorkerResult readRet = WaitWork_Read(SYSTEM_CONTROL_ADDR, 4);
                        // A failed read stops the sequence here, before any register is changed.
                        if (Touch_Comm_result.SUCCESS != readRet.IsSuccess)
                        {
                            break;
                        }
                        uint parsingRetVal = parser.ParsingByteToUint32(readRet.resultData, NumberOfBytes.WORD);
                        // The read value is passed with the reset bit to
                        // RegDataSet_with_ValidCheck, and its result is what gets written back.
                        uint parsedSysCtrl = parser.RegDataSet_with_ValidCheck(parsingRetVal, SYSTEM_CONTROL_HW_RST);

                        List<byte> setSystemControl = parser.ParsingUint32ToByte(parsedSysCtrl, NumberOfBytes.WORD);
                        WaitWork_Write(SYSTEM_CONTROL_ADDR, setSystemControl, Communication_Priorty.HIGHEST);

                        // Zero is written as a full word to the boot timer register before the
                        // delay.
                        List<byte> setBootTimer = parser.ParsingUnitToByte(0, NumberOfBytes.WORD);
                        WaitWork_Write(BOOT_TIMER_ADDR, setBootTimer, Communication_Priorty.HIGHEST);
                        All_EmemRegister.MsDelay(1);		                        // HW Reset Delay

                        // The register is read again after the delay, so the bit is cleared on its
                        // current contents rather than on the earlier value.
                        readRet = WaitWork_Read(SYSTEM_CONTROL_ADDR, 4);
                        if (Touch_Comm_result.SUCCESS != readRet.IsSuccess)
                        {
                            break;
                        }
                        parsingRetVal = parser.ParsingByteToUint32(readRet.resultData, NumberOfBytes.WORD);
                        // Only the reset bit is cleared: for example, a read of 0x12 writes back
                        // 0x10.
                        parsingRetVal = (parsingRetVal & (~SYSTEM_CONTROL_HW_RST));

                        List<byte> setSystemControl2 = parser.ParsingUint32ToByte(parsingRetVal, NumberOfBytes.WORD);
                        WaitWork_Write(SYSTEM_CONTROL_ADDR, setSystemControl2, Communication_Priorty.HIGHEST);
                        All_EmemRegister.MsDelay(5);

                        // The final software reset uses the same host command as the USB HID path.
                        WaitWork_Write(HostCommandControl.ADDRESS, HostCommandControl.SW_RESET.ToList(), Communication_Priorty.HIGHEST); // SW Reset

                        break;
                }
            }

            // Unlocks the hex box on every exit from the loop: success, failure, cancel or an
            // ordering stop.
            this.HexCommand_Is_Editable = true;
            return;
        }

        #endregion

        /// <summary>
        /// Handles one ordering-phase poll. It uploads the three times, and in the two ordering
        /// phases reads the per-axis ordering tables, updates the latched completion record,
        /// refreshes both grids and picks the finger hint. It returns false only when channel
        /// counts are missing or a table read fails, which stops the poll loop. The hint logic
        /// reads this.currentState, not the status argument.
        /// </summary>
        public bool OrderingProcess(AutoTuneStatusBit status, double percent, uint time_elapsed, uint time_waiting, uint time_remain)
        {
            // Time Info update
            this.AutoTuningTimeInfo_Upload(time_elapsed, time_waiting, time_remain);

            #region [Ordering Content]

            // 진행도에 따른 Guide 창 "%" 제어 Content
            if (this.currentState == AutoTuneStatusBit.Channel_Ordering_1st || this.currentState == AutoTuneStatusBit.Channel_Ordering_2nd)
            {
                // Shared by both table reads; each read replaces the previous result.
                WaitWorkerResult getInfos;

                uint AutoTuneInfoAddr = this.InfoAddr;


                // The sensing table sits 0xA0 bytes past InfoAddr and the driving table 0x280
                // bytes past it, so InfoAddr must have been read through Get_ChannelInformation
                // first.
                uint SensOrderInfoOffset = AutoTuneInfoAddr + 0xA0;
                uint DrivOrderInfoOffset = AutoTuneInfoAddr + 0x280;

                int sensingCount = this.SensingCount;
                int drivingCount = this.DrivingCount;

                // Either count being 0 means channel info was never read; the message box is shown
                // from the worker thread and the false return stops the loop.
                if (SensingCount == 0 || DrivingCount == 0)
                {
                    MessageBox.Show("You MUST get Channel Info like DrvCount, SensCount");
                    return false;
                }

                // Each channel entry is 2 bytes, so 16 sensing channels read 32 bytes.
                getInfos = WaitWork_Read(SensOrderInfoOffset, sensingCount * 2);
                if (Touch_Comm_result.SUCCESS != getInfos.IsSuccess)
                {
                    return false;
                }
                // The previous move state is passed in, so parsing can continue from the state of
                // the last poll.
                OrderingInfos SensingInfo = OrderingMethod.GetOrderingInfos(getInfos.resultData, sensingCount, InnerOrderingVariables.SensingInfos.MoveState);
                // DiffCheck compares the stored data with the new reading before UploadInfo
                // overwrites it, so the order of these two lines matters.
                bool SensingInfoDiff = OrderingMethod.DiffCheck(this.InnerOrderingVariables.SensingInfos, SensingInfo);
                this.InnerOrderingVariables.SensingInfos.UploadInfo(SensingInfo, SensingInfoDiff);




                getInfos = WaitWork_Read(DrivOrderInfoOffset, drivingCount * 2);
                if (Touch_Comm_result.SUCCESS != getInfos.IsSuccess)
                {
                    return false;
                }
                OrderingInfos DrivingInfo = OrderingMethod.GetOrderingInfos(getInfos.resultData, drivingCount, InnerOrderingVariables.DrivingInfos.MoveState);
                bool DrivingInfoDiff = OrderingMethod.DiffCheck(this.InnerOrderingVariables.DrivingInfos, DrivingInfo);
                this.InnerOrderingVariables.DrivingInfos.UploadInfo(DrivingInfo, DrivingInfoDiff);



                // OrdCompleteInfos is re-created by AutoTuneElementFinish, so a new run starts
                // with no latched axis.
                if (OrdCompleteInfos != null)
                {
                    this.OrdCompleteInfos.UploadInfo(this.currentState, this.InnerOrderingVariables.SensingInfos, this.InnerOrderingVariables.DrivingInfos);

                    System.Console.WriteLine(this.OrdCompleteInfos.GetInfoString());
                }


                // Grids are resized to 0 and then to the latched count so that they rebuild, then
                // filled with the latched per-channel flags; all through the UI thread.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate ()
                {
                    this.InnerSensOrderingGridView.OrderGridCount = 0;
                    this.InnerSensOrderingGridView.OrderGridCount = this.OrdCompleteInfos.SensingState.OrderCount;
                    this.InnerSensOrderingGridView.UpdateOrdering(this.OrdCompleteInfos.SensingState.Infos);
                });

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate ()
                {
                    this.InnerDrvOrderingGridView.OrderGridCount = 0;
                    this.InnerDrvOrderingGridView.OrderGridCount = this.OrdCompleteInfos.DrivingState.OrderCount;
                    this.InnerDrvOrderingGridView.UpdateOrdering(this.OrdCompleteInfos.DrivingState.Infos);
                });

                // PercentValue == 0 일 때 한 축에 대해서만 수행합니다.
                if (0 == percent)
                {
                    // A percent of 0 only sets the initial direction hint: both axes in the first
                    // phase, and in the second phase the axis still open, vertical once sensing is
                    // complete and horizontal otherwise.
                    if (this.OrdCompleteInfos.CurrState == AutoTuneStatusBit.Channel_Ordering_1st)
                    {
                        this.FingerMovingContent_Init(FingerMoveDir.Both);
                    }
                    else
                    {
                        if (true == this.OrdCompleteInfos.SensingState.OrderComplete)
                        {
                            this.FingerMovingContent_Init(FingerMoveDir.Vertical);
                        }
                        else
                        {
                            this.FingerMovingContent_Init(FingerMoveDir.Horizontal);
                        }
                    }
                }
                else
                {
                    // A nonzero percent clears the initial hint before showing live progress on
                    // one axis.
                    this.FingerMovingContent_Init(FingerMoveDir.Unknown);

                    // In the second phase, the latched complete axis is marked done and the other
                    // shows the percent; sensing maps to horizontal and driving to vertical.
                    if (this.OrdCompleteInfos.CurrState == AutoTuneStatusBit.Channel_Ordering_2nd)
                    {
                        if (true == this.OrdCompleteInfos.SensingState.OrderComplete)
                        {
                            this.FingerMovingContent_Horizontal_Complete();
                            this.FingerMovingContent_Ordering(FingerMoveDir.Vertical, percent);
                        }
                        else
                        {
                            this.FingerMovingContent_Vertical_Complete();
                            this.FingerMovingContent_Ordering(FingerMoveDir.Horizontal, percent);
                        }
                    }
                    else // Round-robin by Difference Checked
                    {
                        // In the first phase, once 20% of all channels are checked, the axis with
                        // more checked channels gets the hint, and sensing (horizontal) wins a
                        // tie. For example, totals of 22 out of 36 (61%) with sensing 12 and
                        // driving 10 show horizontal.
                        if (this.OrdCompleteInfos.TotalCheckedPercent >= 20)
                        {
                            // CheckedCount here is the latched value, which stops changing once
                            // that axis is complete.
                            if (this.OrdCompleteInfos.SensingState.CheckedCount >= this.OrdCompleteInfos.DrivingState.CheckedCount)
                            {
                                this.FingerMovingContent_Ordering(FingerMoveDir.Horizontal, percent);
                            }
                            else
                            {
                                this.FingerMovingContent_Ordering(FingerMoveDir.Vertical, percent);
                            }
                        }
                        else
                        {
                            // Below 20%, the axes whose data changed since the last poll get the
                            // hint. If both changed, the horizontal call comes second and replaces
                            // the vertical one, so horizontal is shown.
                            if (true == this.InnerOrderingVariables.DrivingInfos.DiffState)
                            {
                                this.FingerMovingContent_Ordering(FingerMoveDir.Vertical, percent);
                            }
                            if (true == this.InnerOrderingVariables.SensingInfos.DiffState)
                            {
                                this.FingerMovingContent_Ordering(FingerMoveDir.Horizontal, percent);
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside the ordering phases, the hint is cleared: direction Unknown and both
                // axes complete at 0.
                this.FingerMovingContent_AllClear();
            }
            // Also returned when no ordering work was needed, so only the failure paths above stop
            // the poll loop.
            return true;
        }
        #endregion

        #region [Input Validation - TextInput & TextChanged]
        /// <summary>
        /// Lets through only typed text that parses as a hexadecimal uint; setting Handled blocks
        /// any other character before it reaches the box.
        /// </summary>
        private void _txtBox_HexTextEditor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string msg = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            System.Console.WriteLine("[" + this.GetType().FullName + "] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // " + msg);

            uint res;
            bool flag = false;

            try
            {
                // TryParse does not throw for bad text, so in practice the result comes from the
                // flag; the catch gives the same outcome, rejection.
                flag = uint.TryParse(e.Text, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out res);
            }
            catch
            {
                flag = false;
                res = 0;
                System.Console.WriteLine("[" + this.GetType().FullName + "] : [Text To Object Parse Exception Occur]");
            }

            // Handled = true rejects the input; valid hex digits pass through unchanged.
            e.Handled = !flag;
        }

        /// <summary>
        /// Re-parses the whole box on every change, including changes made in code by
        /// _btn_SetOptions_Click, and stores the value the poll thread later writes to the device.
        /// </summary>
        private void _txtBox_HexTextEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            string msg = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            System.Console.WriteLine("[" + this.GetType().FullName + "] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // " + msg);

            string temptString = "";
            if (sender is TextBox)
            {
                temptString = (sender as TextBox).Text;

                uint res;
                try
                {
                    // TryParse sets res to 0 when parsing fails, so an empty box or an
                    // out-of-range value gives a command of 0; the catch gives the same result.
                    uint.TryParse(temptString, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out res);
                }
                catch
                {
                    res = 0;
                }

                // This is the only place InnerCommandHexValue is assigned, so the value sent
                // follows the box text rather than InnerCurrentCommandSet.
                this.InnerCommandHexValue = res;
            }
        }
        #endregion

        /// <summary>
        /// Passes four fixed flag combinations to BitParser.GetAutoTuneStatusBit and discards each
        /// result, so it changes no state in this window.
        /// </summary>
        private void _btn_StaticClassTest_Click(object sender, RoutedEventArgs e)
        {
            BitParser.GetAutoTuneStatusBit(AT_StatusMethod.OrderingStatusFlag
                | AT_StatusMethod.ChannelCheckingFlag
                | (uint)AT_StatusFlag.AT_STATUS_CHANNEL_ORDERING);

            BitParser.GetAutoTuneStatusBit((uint)AT_StatusFlag.AT_STATUS_CHANNEL_ORDERING
                | (uint)AT_StatusFlag.AT_STATUS_CHANNEL_CONFIG_READ
                | (uint)AT_StatusFlag.AT_STATUS_CHANNEL_ORDERING);

            BitParser.GetAutoTuneStatusBit((uint)AT_StatusFlag.AT_STATUS_CHANNEL_ORDERING
                    | (uint)AT_StatusFlag.AT_STATUS_ORDER_INVERT
                    | (uint)AT_StatusFlag.AT_STATUS_ORDER_CONFIRM
            | (uint)AT_StatusFlag.AT_STATUS_PEAK_DETECTION);

            BitParser.GetAutoTuneStatusBit((uint)AT_StatusFlag.AT_STATUS_WAITING
                | (uint)AT_StatusFlag.AT_STATUS_GAIN_SELECT
                | (uint)AT_StatusFlag.AT_STATUS_TTH);

            Console.WriteLine("");
        }

        #region [Ordering Complete State]

        /// <summary>
        /// Per-axis ordering progress: whether the axis is latched complete, how many channels it
        /// has, how many are checked, and per-channel checked flags.
        /// </summary>
        public class OrderStateInfo
        {
            public bool OrderComplete { get; set; }
            public int OrderCount { get; set; }
            public int CheckedCount { get; set; }

            /// <summary>
            /// Checked share of the axis as a percentage; 0 when either count is 0. For example, 6
            /// checked out of 16 gives 37.5.
            /// </summary>
            public double CheckPercent
            {
                get
                {
                    double percent = 0;
                    if (this.OrderCount > 0 && this.CheckedCount > 0)
                    {
                        percent = (double)this.CheckedCount / (double)this.OrderCount * 100;
                    }
                    return percent;
                }
            }

            /// <summary>
            /// Keyed by channel index; replaced with a copy on every upload while the axis is still
            /// open.
            /// </summary>
            public Dictionary<int, bool> Infos { get; set; } = new Dictionary<int, bool>();
        }

        /// <summary>
        /// Tracks ordering completion across polls. Once an axis is complete, its data is latched
        /// and later readings leave it unchanged. When the second ordering phase starts, exactly
        /// one axis is treated as complete and the other is reset.
        /// </summary>
        public class OrderingCompleteInfo
        {
            public AutoTuneStatusBit CurrState { get; set; }
            public double OrderTotalCnt { get; private set; }
            public double CheckedTotalCnt { get; private set; }
            public double TotalCheckedPercent { get; private set; }

            public OrderStateInfo SensingState { get; set; } = new OrderStateInfo();
            public OrderStateInfo DrivingState { get; set; } = new OrderStateInfo();

            public void UploadInfo(AutoTuneStatusBit state, OrderingInfos sens_info, OrderingInfos drv_info)
            {
                // The previous state is kept so that entering Channel_Ordering_2nd can be told
                // apart from staying in it.
                AutoTuneStatusBit prevState = this.CurrState;
                this.CurrState = state;

                // An axis that is already complete keeps its latched counts and flags; only open
                // axes take new readings.
                if (false == this.SensingState.OrderComplete)
                {
                    this.SensingState.OrderComplete = sens_info.IsOrderComplete;
                    this.SensingState.OrderCount = sens_info.OrderCount;
                    this.SensingState.CheckedCount = sens_info.CheckedCount;
                    this.SensingState.Infos = new Dictionary<int, bool>(sens_info.Infos);
                }

                if (false == this.DrivingState.OrderComplete)
                {
                    this.DrivingState.OrderComplete = drv_info.IsOrderComplete;
                    this.DrivingState.OrderCount = drv_info.OrderCount;
                    this.DrivingState.CheckedCount = drv_info.CheckedCount;
                    this.DrivingState.Infos = new Dictionary<int, bool>(drv_info.Infos);
                }

                // Once both axes are latched, it returns early, and the totals keep their last
                // values.
                if (true == this.SensingState.OrderComplete && true == this.DrivingState.OrderComplete)
                {
                    return;
                }

                // Work specific to the second phase: make sure one axis is complete, and on entry
                // reset the other.
                if (this.CurrState == AutoTuneStatusBit.Channel_Ordering_2nd)
                {
                    // Decide the finished axis by the checked ratio when neither axis is complete yet.
                    if (false == this.SensingState.OrderComplete && false == this.DrivingState.OrderComplete)
                    {
                        // Neither axis is complete yet, so the one with the higher checked ratio
                        // is marked done, with sensing winning ties. For example, sensing 12/16 =
                        // 75% against driving 10/20 = 50% marks sensing complete.
                        double sensPercent = (double)this.SensingState.CheckedCount / this.SensingState.OrderCount * 100;
                        double drvPercent = (double)this.DrivingState.CheckedCount / this.DrivingState.OrderCount * 100;
                        if (sensPercent >= drvPercent)
                        {
                            this.SensingState.OrderComplete = true;
                        }
                        else
                        {
                            this.DrivingState.OrderComplete = true;
                        }
                    }

                    // Runs only on the first upload after entering the second phase; later uploads
                    // in the same phase skip the reset.
                    if (this.CurrState != prevState)
                    {
                        // With sensing done, driving starts over: not complete, checked 0, all
                        // flags false, while every sensing flag is forced true so its grid shows
                        // fully checked.
                        if (true == this.SensingState.OrderComplete)
                        {
                            this.DrivingState.OrderComplete = false;
                            this.DrivingState.OrderCount = drv_info.OrderCount;
                            this.DrivingState.CheckedCount = 0;

                            if (this.DrivingState.Infos != null)
                            {
                                // Iterating a copy allows values in the original dictionary to be
                                // replaced during the loop.
                                foreach (KeyValuePair<int, bool> item in new Dictionary<int, bool>(this.DrivingState.Infos))
                                {
                                    this.DrivingState.Infos[item.Key] = false;
                                }
                            }
                            if (this.SensingState.Infos != null)
                            {
                                foreach (KeyValuePair<int, bool> item in new Dictionary<int, bool>(this.SensingState.Infos))
                                {
                                    this.SensingState.Infos[item.Key] = true;
                                }
                            }
                        }
                        else
                        {
                            // Mirror case: driving is kept as done, with all flags true, and
                            // sensing starts over from zero.
                            this.SensingState.OrderComplete = false;
                            this.SensingState.OrderCount = sens_info.OrderCount;
                            this.SensingState.CheckedCount = 0;

                            if (this.SensingState.Infos != null)
                            {
                                foreach (KeyValuePair<int, bool> item in new Dictionary<int, bool>(this.SensingState.Infos))
                                {
                                    this.SensingState.Infos[item.Key] = false;
                                }
                            }
                            if (this.DrivingState.Infos != null)
                            {
                                foreach (KeyValuePair<int, bool> item in new Dictionary<int, bool>(this.DrivingState.Infos))
                                {
                                    this.DrivingState.Infos[item.Key] = true;
                                }
                            }
                        }
                    }
                }

                // Totals come from this poll's raw readings rather than the latched per-axis
                // values: 16 + 20 channels with 12 + 10 checked give 22/36, about 61.11%.
                this.OrderTotalCnt = sens_info.OrderCount + drv_info.OrderCount;
                this.CheckedTotalCnt = sens_info.CheckedCount + drv_info.CheckedCount;
                // TotalCheckedPercent drives the 20% threshold in OrderingProcess that selects
                // between the two finger-hint rules.
                this.TotalCheckedPercent = this.CheckedTotalCnt / this.OrderTotalCnt * 100;
            }

            /// <summary>
            /// Shortens a flag to "T" or "F" for the one-line log.
            /// </summary>
            public string summaryBoolResStr(bool src)
            {
                return src ? "T" : "F";
            }

            /// <summary>
            /// Builds a single log line of phase suffix, per-axis and total percent, and per-axis
            /// latched flag and counts. For example, 6 checked of 16 appears as "06/16" and 37.5%
            /// as "037.50".
            /// </summary>
            public string GetInfoString()
            {
                string sensRes = summaryBoolResStr(this.SensingState.OrderComplete);
                string sensCnt = string.Format("{0:D2}", this.SensingState.CheckedCount) + "/" + string.Format("{0:D2}", this.SensingState.OrderCount);
                string drvRes = summaryBoolResStr(this.DrivingState.OrderComplete);
                string drvCnt = string.Format("{0:D2}", this.DrivingState.CheckedCount) + "/" + string.Format("{0:D2}", this.DrivingState.OrderCount);

                string stateName = Enum.GetName(typeof(AutoTuneStatusBit), this.CurrState);
                string stateSuffix = "";
                // The suffix is the text after the last underscore of the state name, "1st" for
                // Channel_Ordering_1st; a name with no underscore, such as Idle, gives an empty
                // suffix.
                if (stateName.Contains("_"))
                {
                    stateSuffix = stateName.Substring(stateName.LastIndexOf('_') + 1);
                }

                // The "000.00" format pads each percentage to three integer digits with two
                // decimals.
                string totalPer = string.Format("{0:000.00}", this.TotalCheckedPercent);
                string sensPer = string.Format("{0:000.00}", this.SensingState.CheckPercent);
                string drvPer = string.Format("{0:000.00}", this.DrivingState.CheckPercent);
                string progressInfo = "sensPer:" + sensPer + ",drvPer:" + drvPer + ",TotalPer:" + totalPer;

                return "BIT-STATUS : [" + stateSuffix + "] ProgressInfo : [" + progressInfo + "]>> SENS_RES : [" + sensRes + "] , SENS_CNT : [" + sensCnt + "] / DRV_RES : [" + drvRes + "] , DRV_CNT : [" + drvCnt + "]";
            }
        }

        #endregion [Ordering Complete State]
    }
}
