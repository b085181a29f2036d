/*
 * Base class for device download workers. Each register read or write is raised as a request
 * through OnWorkerRequest, and the worker then blocks until SetResult delivers the matching reply
 * or five seconds pass. Read and Write underpin the run-mode switch sequence, CPU reset control,
 * flash access preparation and finishing, and hot-plug toggling. Hot-plug toggling raises
 * evt_MainCommandRequest and waits for Set_AutoResetEvent. One AutoResetEvent, one pending request
 * and one stored reply are shared by all these calls, so requests on one worker must not overlap.
 * SetTouch_Interface must run before any method that checks the interface mode, and SetProgressBar
 * supplies the bar that progress updates go to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// Concrete workers supply Do and OnWorkerComplete and build their sequences from the protected
    /// Read/Write, reset, mode-switch and flash helpers below.
    /// </summary>
    public abstract class BaseDownloader : IDownloadWorker
    {
        /// <summary>
        /// Most recent Read or Write request; SetResult accepts a reply only when its
        /// requestedItem.extendInfo equals this object.
        /// </summary>
        private RequestCommunicationItem request;
        /// <summary>
        /// Single signal shared by Read, Write, the hot-plug toggle and the boot-scan waits; each
        /// of them resets it before raising its request so a leftover signal cannot end the new
        /// wait early.
        /// </summary>
        private AutoResetEvent wait = new AutoResetEvent(false);
        /// <summary>
        /// Last accepted reply; it is not cleared between requests, which is why Read and Write
        /// compare it with the current request after waiting.
        /// </summary>
        private ResultCommCompleteEventArgs result;
        /// <summary>
        /// Set by RequestStop; this class only writes it.
        /// </summary>
        protected bool isStop;
        private int resetState;

        protected const bool DownloadWork_CommFailReturn = true;
        /// <summary>
        /// Chooses the memory map returned by GetTargetMemory and GetTargetMemoryApplication;
        /// changed through SetDevice.
        /// </summary>
        protected Devices TargetDevice = Devices.SAPPHIRE;

        /// <summary>
        /// Supplies InterfaceInfos.Mode, which selects the USB HID paths; it stays null until
        /// SetTouch_Interface, so any mode check before that throws NullReferenceException.
        /// </summary>
        private ITouch_Communicator basedown_tcInterface = null;

        protected DataParserClass DataParser = new DataParserClass();

        /// <summary>
        /// Bar created with the worker; SetProgressBar replaces it with the caller's bar, and all
        /// updates go through that bar's Dispatcher.
        /// </summary>
        private ProgressBar pb = new ProgressBar();
        private byte[] TmpReadBuff = new byte[4];
        /// <summary>
        /// Replaced in SetTouch_Interface by ConnDevPropMethod.GetDevProp for the new interface.
        /// </summary>
        public ConnectedDevInterfaceProp InnerBaseTargetDevProp = new ConnectedDevInterfaceProp();
        #region Worker 관련 명령 - Read / Write
        /// <summary>
        /// Sends one read request and blocks the calling thread until the matching reply arrives or
        /// five seconds pass. A missing OnWorkerRequest handler, a timeout or a reply to another
        /// request all give FAIL with null data.
        /// </summary>
        protected WorkerResult Read(long address, long length)
        {
            // Cleared before raising the request so a signal left from an earlier call cannot
            // satisfy this wait.
            wait.Reset();
            // Address and length are narrowed to the uint and int types the request constructor
            // takes.
            uint _addr = (uint)address;
            int _length = (int)length;
            ReqType _type = ReqType.READ;
            request = new RequestCommunicationItem(this, _addr, _type, _length, null, null);

            if (OnWorkerRequest != null)
            {
                // If the handler completes synchronously and calls SetResult before WaitOne, the
                // event stays signalled until a wait consumes it, so the reply is not lost.
                OnWorkerRequest(this, request);
            }
            else
            {
                Console.WriteLine($"BaseWorker :: {Enum.GetName(typeof(ReqType), _type)}-> (Request is Null) Fail");
                return new WorkerResult(Touch_Comm_result.FAIL, null);
            }

            // The wait can also be released by Set_AutoResetEvent. Without a reply to this
            // request, FAIL is returned instead of an older reply or none.
            if (wait.WaitOne(5000) && result != null && request.Equals(result.requestedItem.extendInfo as RequestCommunicationItem))
            {
                // Status comes from the reply itself, so a delivered reply can still report FAIL.
                return new WorkerResult(result.isSuccess, result.Value.ToArray());
            }

            if (result != null)
            {
                Console.WriteLine($"BaseWorker :: {Enum.GetName(typeof(ReqType), _type)}-> isSuccess : Fail (Result Wait Timeout)");
            }
            return new WorkerResult(Touch_Comm_result.FAIL, null);
        }

        /// <summary>
        /// Same request-and-wait cycle as Read, sending data.Count bytes from data; the returned
        /// WorkerResult carries only the status, never data.
        /// </summary>
        protected WorkerResult Write(long address, List<byte> data)
        {
            wait.Reset();

            uint _addr = (uint)address;
            ReqType _type = ReqType.WRITE;

            request = new RequestCommunicationItem(this, _addr, _type, data.Count, data, null);

            if (OnWorkerRequest != null)
            {
                OnWorkerRequest(this, request);
            }
            else
            {
                Console.WriteLine($"BaseWorker :: {Enum.GetName(typeof(ReqType), _type)}-> (Request is Null) Fail");
                return new WorkerResult(Touch_Comm_result.FAIL, null);
            }

            if (wait.WaitOne(5000) && result != null && request.Equals(result.requestedItem.extendInfo as RequestCommunicationItem))
            {
                return new WorkerResult(result.isSuccess, null);
            }

            if (result != null)
            {
                Console.WriteLine($"BaseWorker :: {Enum.GetName(typeof(ReqType), _type)}-> isSuccess : Fail (Result Wait Timeout)");
            }
            return new WorkerResult(Touch_Comm_result.FAIL, null);
        }
        #endregion

        /// <summary>
        /// Concrete workers put their whole work sequence here.
        /// </summary>
        public abstract void Do();

        /// <summary>
        /// Delivery point for replies. It ignores anything that is not a
        /// ResultCommCompleteEventArgs, anything arriving before the first request, and replies
        /// whose requestedItem.extendInfo does not equal the pending request, so a late reply to an
        /// earlier request cannot release the current wait.
        /// </summary>
        public void SetResult(EventArgs arg)
        {
            if (arg is ResultCommCompleteEventArgs)
            {
                ResultCommCompleteEventArgs _result = arg as ResultCommCompleteEventArgs;

                if (request != null)
                {
                    if (request.Equals(_result.requestedItem.extendInfo as RequestCommunicationItem))
                    {
                        result = _result;
                        wait.Set();
                    }
                }
            }
        }
        #region SDK External Event Control

        /// <summary>
        /// Completion signal for requests raised through evt_MainCommandRequest: records the
        /// outcome in inner_extEventResult and releases whichever wait is pending. Called with no
        /// argument it reports success.
        /// </summary>
        public void Set_AutoResetEvent(bool ext_result=true)
        {
            if (ext_result == false)
            {
                Console.WriteLine("-------------------------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("BaseWorker :: External Event Control Result is Fail");
                Console.WriteLine("");
                Console.WriteLine("-------------------------------------------------------");
            }
            inner_extEventResult = ext_result;
            wait.Set();
        }
        #endregion

        #region Command Events
        /// <summary>
        /// Carries hot-plug, boot-scan and recovery requests, with this worker as sender; the waits
        /// after hot-plug and boot-scan requests end on Set_AutoResetEvent or a timeout.
        /// </summary>
        public event EventHandler evt_MainCommandRequest;


        #endregion
        #region Process Methods
        /// <summary>
        /// Outcome reported by the last Set_AutoResetEvent; boot-scan waits set it to false before
        /// raising their request, so a timeout reads as failure.
        /// </summary>
        private bool inner_extEventResult = false;
        private const bool DEBUG_RUNMODE_SWITCH = true;

        /// <summary>
        /// Reads four bytes at DeviceInformation.STATE_INFO_ADDRESS and lets
        /// DeviceInformation.Parsing_DeviceInfo decode them; a failed read yields a default info
        /// object with Run_Mode UNKNOWN_MODE, which never equals a valid destination in the
        /// callers' comparisons.
        /// </summary>
        protected FlashRunningStateInfo getDeviceRunningInformation()    //BootROM/Application Check method
        {
            FlashRunningStateInfo _res = new FlashRunningStateInfo();
            
            WorkerResult tmp_guard = Read(DeviceInformation.STATE_INFO_ADDRESS, 4);
            if(tmp_guard.IsSuccess == Touch_Comm_result.SUCCESS)
                _res = DeviceInformation.Parsing_DeviceInfo(tmp_guard.resultData);
            else
                _res.Run_Mode = FLASH_RUN_MODE.UNKNOWN_MODE;
            
            return _res;
        }

        /// <summary>
        /// Runs five read-modify-write steps on the registers logged as GEN_REG16, GPIO_DIR,
        /// GEN_REG17 and GPIO_OUT, and repeats the whole sequence twice. The first failing read or
        /// write ends the method with a MemWriteResult built from that register's address (plus the
        /// value for writes). Success returns Result true after both passes. APPLICATION differs
        /// from other destinations in two places: the GEN_REG17 mask and bit 4 of GPIO_OUT.
        /// </summary>
        protected MemoryWriteDetailResult RunModeSwitch(FLASH_RUN_MODE CurrRunState, FLASH_RUN_MODE DestState)      //Write Memory method(with Check functionality)
        {
            #region : Method variable define and init

            WorkerResult tmp_guard;
            MemoryWriteDetailResult _result = new MemoryWriteDetailResult();

            // An UNKNOWN_MODE destination is rejected before any device access.
            if (DestState == FLASH_RUN_MODE.UNKNOWN_MODE)
            {
                _result = new MemoryWriteDetailResult();
                _result.Result = false;
                _result.Desc = "Current Run mode is Unknown";
                return _result;
            }
            #endregion
                        UInt32 Reg_Data = 0; //GLOBAL_1_GEN_Reg16~17 설정 
            UInt32 GPIO_Data = 0;
            // Two identical passes; each pass reads every register again, so the second pass works
            // from the values the first one left.
            for (int i = 0; i < 2; i++)
            {
                Console.WriteLine("----------------------------------------------------------");
                Console.WriteLine("");
                Console.WriteLine($">>> (Rep :{i+1}) RUN MODE SWITCH <<< :: DestMode : {Enum.GetName(typeof(FLASH_RUN_MODE), DestState)}");
                Console.WriteLine("===================== PWM DISABLE =====================");
                    tmp_guard = Read(0x400D_B040, 4); //PWM 비활성화 RUN모드에서는 불필요
                    Reg_Data = DataParser.ParsingByteToUint32(tmp_guard.resultData, NumberOfBytes.WORD);
                    Console.WriteLine($"\t(Read) GEN_REG16 : {Reg_Data:X8}");

                    // Clears bit 20 only; e.g. 0x0010_0010 becomes 0x0000_0010.
                    Reg_Data &= 0xFFEF_FFFF;
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.ReadMake(0x400D_B040);
                        return _result;
                    }
                    tmp_guard = Write(0x400D_B040, DataParser.ParsingUint32ToByte(Reg_Data, NumberOfBytes.WORD));
                    Console.WriteLine($"\t(Write) GEN_REG16 : {Reg_Data:X8}");
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.Make(0x400D_B040, (int)Reg_Data, NumberOfBytes.WORD);
                        return _result;
                    }
                Console.WriteLine("===================== GPIO4 Enable =====================");
                    // Builds on the value just written rather than a fresh read, applying mask
                    // 0x10 through RegDataSet_with_ValidCheck.
                    Reg_Data = DataParser.RegDataSet_with_ValidCheck(Reg_Data, 0x0000_0010);
                    tmp_guard = Write(0x400D_B040, DataParser.ParsingUint32ToByte(Reg_Data, NumberOfBytes.WORD));
                    Console.WriteLine($"\t(Write) GEN_REG16 : {Reg_Data:X8}");
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.Make(0x400D_B040, (int)Reg_Data, NumberOfBytes.WORD);
                        return _result;
                    }
                    All_EmemRegister.MsDelay(1);
                Console.WriteLine("===================== GPIO Output Register Data Read =====================");
                    tmp_guard = Read(0x400D_4008, 4);
                    Reg_Data = DataParser.ParsingByteToUint32(tmp_guard.resultData, NumberOfBytes.WORD);
                    Console.WriteLine($"\t(Read) GPIO_DIR : {Reg_Data:X8}");
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.ReadMake(0x400D_4008);
                        return _result;
                    }
                Console.WriteLine("===================== GPIO Output Enable =====================");
                    Reg_Data = DataParser.RegDataSet_with_ValidCheck(Reg_Data, 0x0000_0010);
                    tmp_guard = Write(0x400D_4008, DataParser.ParsingUint32ToByte(Reg_Data, NumberOfBytes.WORD));
                    Console.WriteLine($"\t(Write) GPIO_DIR : {Reg_Data:X8}");
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.Make(0x400D_4008, (int)Reg_Data, NumberOfBytes.WORD);
                        return _result;
                    }
                    All_EmemRegister.MsDelay(1);
                Console.WriteLine("===================== Pull-Up/Down Enable Register Read =====================");
                    tmp_guard = Read(0x400D_B044, 4);
                    Reg_Data = DataParser.ParsingByteToUint32(tmp_guard.resultData, NumberOfBytes.WORD);
                    Console.WriteLine($"\t(Read) GEN_REG17 : {Reg_Data:X8}");
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.ReadMake(0x400D_B044);
                        return _result;
                    }
                Console.WriteLine("===================== Pull-Up/Down Enable/Disable =====================");
                    // 0x0004_0004 covers bits 18 and 2 for non-application destinations;
                    // APPLICATION applies only bit 2.
                    UInt32 _dataMask = 0x0004_0004;
                    if(DestState == FLASH_RUN_MODE.APPLICATION)
                    {
                        _dataMask = 0x0000_0004;
                    }
                    Reg_Data = DataParser.RegDataSet_with_ValidCheck(Reg_Data, _dataMask);
                    tmp_guard = Write(0x400D_B044, DataParser.ParsingUint32ToByte(Reg_Data, NumberOfBytes.WORD));
                    Console.WriteLine($"\t(Write) GEN_REG17 : {Reg_Data:X8}");
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.Make(0x400D_B044, (int)Reg_Data, NumberOfBytes.WORD);
                        return _result;
                    }
                All_EmemRegister.MsDelay(1);
                Console.WriteLine("===================== GPIO Output Data Read =====================");
                    tmp_guard = Read(0x400D_4000, 4);
                    GPIO_Data = DataParser.ParsingByteToUint32(tmp_guard.resultData, NumberOfBytes.WORD);
                    Console.WriteLine($"\t(Read) GPIO_OUT : {GPIO_Data:X8}");
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.ReadMake(0x400D_4000);
                        return _result;
                    }
                Console.WriteLine("===================== GPIO Output Data Control =====================");
                    // Bit 4 is cleared and then set back only for APPLICATION; e.g. 0x0000_0013 is
                    // written as 0x0000_0013 for APPLICATION and as 0x0000_0003 otherwise.
                    uint tmpDataMask = ~0x0000_0010u;

                    GPIO_Data &= tmpDataMask;

                    if (DestState == FLASH_RUN_MODE.APPLICATION)
                    {
                        GPIO_Data |= 0x0000_0010;
                    }
                    tmp_guard = Write(0x400D_4000, DataParser.ParsingUint32ToByte(GPIO_Data, NumberOfBytes.WORD));
                    Console.WriteLine($"\t(Write) GPIO_OUT : {GPIO_Data:X8}");
                    if (tmp_guard.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        _result = MemWriteResult.Make(0x400D_4000, (int)GPIO_Data, NumberOfBytes.WORD);
                        return _result;
                    }
                // Longer pause after the output change, before the next pass or the return.
                All_EmemRegister.MsDelay(10);
                Console.WriteLine("");
                Console.WriteLine("----------------------------------------------------------");
            }
            _result = new MemoryWriteDetailResult();
            _result.Result = true;
            return _result;
        }

        /// <summary>
        /// Issues a software reset. Over USB HID it only writes HostCommandControl.SW_RESET to
        /// HostCommandControl.ADDRESS. On other interfaces it first sets bit 1 of 0x400D_B030
        /// through RegDataSet_with_ValidCheck and writes 0 to 0x400D_B00C. After a pause it clears
        /// bit 1 again, and it ends with the same SW_RESET write. It returns nothing, so the caller
        /// has no step status.
        /// </summary>
        protected void CPU_SW_Reset_Control()
        {
            WorkerResult tmp_guard;

            uint Register_Val;
            uint Regiset_Val_Mask;

            List<Byte> tmp;

            // basedown_tcInterface is dereferenced here, so SetTouch_Interface must have been
            // called.
            switch (basedown_tcInterface.InterfaceInfos.Mode)
            {
                case INTERFACE_MODE.USB_HID:
                    Write(HostCommandControl.ADDRESS, HostCommandControl.SW_RESET.ToList<byte>());
                    All_EmemRegister.MsDelay(1);
                    return;
                default:
                    break;
            }

            tmp_guard = Read(0x400D_B030, 4);
            Register_Val = DataParser.ParsingByteToUint32(tmp_guard.resultData, NumberOfBytes.WORD);
            Regiset_Val_Mask = DataParser.RegDataSet_with_ValidCheck(Register_Val, 0x0000_0002);
            tmp = DataParser.ParsingUint32ToByte(Regiset_Val_Mask, NumberOfBytes.WORD);
            Write(0x400D_B030, tmp);

            // Writes 0 to the register that CPU_Reset_Control uses for the remap value.
            tmp = DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD);
            Write(0x400D_B00C, tmp);
            All_EmemRegister.MsDelay(1);

            // Re-read so bit 1 is cleared on the register's current contents; e.g. 0x0000_0003 is
            // written back as 0x0000_0001.
            tmp_guard = Read(0x400D_B030, 4);
            Register_Val = DataParser.ParsingByteToUint32(tmp_guard.resultData, NumberOfBytes.WORD);
            Register_Val = (uint)(Register_Val & (~(0x0000_0002u)));

            tmp = DataParser.ParsingUint32ToByte(Register_Val, NumberOfBytes.WORD);
            Write(0x400D_B030, tmp);

            All_EmemRegister.MsDelay(5);
            Write(HostCommandControl.ADDRESS, HostCommandControl.SW_RESET.ToList<byte>());

        }

        /// <summary>
        /// Asserts and/or releases reset through bit 1 of 0x400D_B030, as chosen by ctrl_cmd.
        /// ACTIVE only asserts, also writing the remap value to 0x400D_B00C unless it is
        /// REMAP_NOTHING. INACTIVE only releases, and PULSE does both with an MsDelay of 1 between.
        /// An enum value outside the switch leaves all three flags off, so nothing is written on
        /// non-HID interfaces. Over USB HID both arguments are ignored and one fixed word is
        /// written to 0xE000_ED0C instead.
        /// </summary>
        protected void CPU_Reset_Control(CPU_RESET_MODE ctrl_cmd, RemapStatus remap = RemapStatus.REMAP_FLASH)
        {
            WorkerResult tmp_guard;

            uint Register_Val;
            uint Regiset_Val_Mask;

            bool _act = false;
            bool _inact = false;
            int _interval = 0;

            switch (ctrl_cmd)
            {
                case CPU_RESET_MODE.ACTIVE:
                    _act = true;
                    break;
                case CPU_RESET_MODE.INACTIVE:
                    _inact = true;
                    break;
                case CPU_RESET_MODE.PULSE:
                    _act = true;
                    _inact = true;
                    _interval = 1;
                    break;
            }

            Console.WriteLine("\t\t <CPU_Reset_Control :: at BaseDownload-Worker>");
            Console.WriteLine("\t\t    -> Control Command : " + Enum.GetName(typeof(CPU_RESET_MODE), ctrl_cmd));
            Console.WriteLine("\t\t         Reset [  ACTIVE] : " + _act);
            Console.WriteLine("\t\t         Reset [INACTIVE] : " + _inact);
            Console.WriteLine("\t\t         Reset [INTERVAL] : " + _interval);
            Console.WriteLine("\t\t    -> Remap Command : " + Enum.GetName(typeof(RemapStatus), remap));
            Console.WriteLine("\t\t    -> Current Interface : " + Enum.GetName(typeof(INTERFACE_MODE), basedown_tcInterface.InterfaceInfos.Mode));

            List<Byte> tmp;
            switch (basedown_tcInterface.InterfaceInfos.Mode)
            {
                case INTERFACE_MODE.USB_HID:
                    uint _hidDevResetCmd = 0x05FA_0004;
                    tmp = DataParser.ParsingUint32ToByte(_hidDevResetCmd, NumberOfBytes.WORD);
                    Write(0xE000_ED0C, tmp);
                    All_EmemRegister.MsDelay(1);
                    return;
                default:
                    break;
            }

            if (_act)
            {
                tmp_guard = Read(0x400D_B030, 4);
                Register_Val = DataParser.ParsingByteToUint32(tmp_guard.resultData, NumberOfBytes.WORD);
                Regiset_Val_Mask = DataParser.RegDataSet_with_ValidCheck(Register_Val, 0x0000_0002);
                tmp = DataParser.ParsingUint32ToByte(Regiset_Val_Mask, NumberOfBytes.WORD);
                Write(0x400D_B030, tmp);

                // The remap enum's numeric value is written as the register word.
                tmp = DataParser.ParsingUnitToByte((int)remap, NumberOfBytes.WORD);
                if (remap != RemapStatus.REMAP_NOTHING)
                {
                    Write(0x400D_B00C, tmp);
                }
            }

            if (_interval > 0)
            {
                All_EmemRegister.MsDelay(_interval);
            }

            if (_inact)
            {
                // Release reads the register again so other bits changed since the assert are
                // kept; only bit 1 is cleared.
                tmp_guard = Read(0x400D_B030, 4);
                Register_Val = DataParser.ParsingByteToUint32(tmp_guard.resultData, NumberOfBytes.WORD);
                Register_Val = (uint)(Register_Val & (~(0x0000_0002u)));

                tmp = DataParser.ParsingUint32ToByte(Register_Val, NumberOfBytes.WORD);
                Write(0x400D_B030, tmp);
            }
        }

        /// <summary>
        /// Forwards a recovery request through evt_MainCommandRequest without waiting for any
        /// answer, and always returns true.
        /// </summary>
        protected bool DeviceRecoveryCheck(RequestHidDeviceRecovery_Control ReqItem)
        {
            evt_MainCommandRequest?.Invoke(this, ReqItem);
            return true;
        }

        /// <summary>
        /// Brings the device into properties.DestMode. It returns false for an UNKNOWN_MODE
        /// destination (leaving resultReason untouched) or for a failed RunModeSwitch, and true
        /// when the device already reports that mode. After a switch to APPLICATION it performs a
        /// software reset with hot-plug suspended. Other destinations get a reset pulse with
        /// REMAP_FLASH, followed by the AutoReconnect handling.
        /// </summary>
        protected bool RunningModeSwitch_Work(RunModeSwitchCommand properties, ref string resultReason)
        {
            RunModeSwitchCommand inner_properties = properties.Clone() as RunModeSwitchCommand;
            MemoryWriteDetailResult tmp_guard = new MemoryWriteDetailResult();


            FLASH_RUN_MODE _dest = inner_properties.DestMode;

            if (_dest == FLASH_RUN_MODE.UNKNOWN_MODE)
                return false;

            // A failed state read gives UNKNOWN_MODE, which differs from any valid destination, so
            // the switch sequence runs.
            FlashRunningStateInfo _curr_mode = getDeviceRunningInformation();
            Console.WriteLine($"Curr Interface : [{Enum.GetName(typeof(INTERFACE_MODE), basedown_tcInterface.InterfaceInfos.Mode)}]");
            Console.WriteLine($"CurrMode : [{Enum.GetName(typeof(FLASH_RUN_MODE), _curr_mode.Run_Mode)}], DestMode : [{Enum.GetName(typeof(FLASH_RUN_MODE), _dest)}]");
            if (_curr_mode.Run_Mode != _dest)
            {
                Console.WriteLine("\t\t :: RunningMode Switch !! ");
                tmp_guard = RunModeSwitch(_curr_mode.Run_Mode, _dest);
                Console.WriteLine("-----------------------------------------------");
                Console.WriteLine("");
                Console.WriteLine($"[FlashAccess_Common_Work] RunModeSwitch Result :: {tmp_guard.Result}");
                Console.WriteLine("");
                Console.WriteLine("-----------------------------------------------");

                if (tmp_guard.Result == false)
                {
                    resultReason = "Prp-ModeChange";
                    return false;
                }
            }
            else
            {
                tmp_guard = new MemoryWriteDetailResult();
                resultReason = "Current Mode Equal";
                return true;
            }


            // APPLICATION returns here, so the reset pulse and reconnect handling below apply only
            // to other destinations.
            if (_dest == FLASH_RUN_MODE.APPLICATION)
            {
                dev_hotplug_thread_ctrl(false);
                CPU_SW_Reset_Control();
                dev_hotplug_thread_ctrl(true);
                resultReason = "S/W Reset command Because Go To Application";
                return true;
            }
            if (basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID)
            {
                if (tmp_guard.Result == true)
                {
                    CPU_Reset_Control(CPU_RESET_MODE.PULSE, RemapStatus.REMAP_FLASH);
                }
            }
            else
            {
                CPU_Reset_Control(CPU_RESET_MODE.PULSE, RemapStatus.REMAP_FLASH);
            }

            // Without AutoReconnect, hot-plug is left as it was; with it, hot-plug is suspended
            // and re-enabled only when reconnection is judged successful.
            if (inner_properties.AutoReconnect == true)
            {
                bool _ok = false;
                dev_hotplug_thread_ctrl(false);

                // Non-HID interfaces skip the boot scan, so for them hot-plug is re-enabled
                // straight away.
                _ok = true;

                if ((tmp_guard.Result == true) && (basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID))
                {
                    // Clears any signal that arrived after an earlier hot-plug wait had already
                    // timed out, so it cannot end the boot-scan wait.
                    wait.Reset();

                    ExecutionTime_Look actTime = new ExecutionTime_Look("");

                    actTime.ExecutionTimeWatch_Start("Bootscan Request", "[BASE-DOWNLOADER]");
                    RequestHidDeviceBootScan_Control _req = new RequestHidDeviceBootScan_Control();
                    _req.BootScanMode = SCAN_MODE.BootScan;
                    _req.BootScanDetailView = false;
                    _req.InterfaceSelect = basedown_tcInterface.InterfaceInfos.Mode;
                    _req.NextRunMode = _dest;

                    _req.NewAttachFix = inner_properties.NewDeviceAttachFlag;
                    inner_extEventResult = false;
                    evt_MainCommandRequest?.Invoke(this, _req);


                    actTime.ExecutionTimeWatch_Stop_with_Restart("Wait...", "[BASE-DOWNLOADER]");
                    // The wait's return value is overwritten on the next line: only
                    // inner_extEventResult decides. It was set false before the request, so both a
                    // timeout without Set_AutoResetEvent and Set_AutoResetEvent(false) count as
                    // failure.
                    _ok = wait.WaitOne(7000);
                    actTime.ExecutionTimeWatch_Stop();

                    _ok = inner_extEventResult;

                    if (_ok == false)
                    {
                        Console.WriteLine("=============================================================");
                        Console.WriteLine("[WorkerBase] -> RunModeChange Fail :: Because Timeout Occur");
                        Console.WriteLine("=============================================================");
                        resultReason = "Prp-ModeChangeTimeout";
                    }
                }

                // On failure hot-plug stays suspended.
                if (_ok)
                {
                    dev_hotplug_thread_ctrl(true);
                }
            }


            // Reached after every non-application switch, so true is returned even when the boot
            // scan failed; that failure shows only in resultReason and the suspended hot-plug.
            return true;
        }

        #region Flash specific Write Interface

        /// <summary>
        /// Sets bit 1 of the halfword register at 0xF104 and, unless the remap is REMAP_NOTHING,
        /// writes the remap value to 0xF108. Hot-plug is set to HotPlugAt_WorkEnter during these
        /// accesses and to HotPlugAt_WorkExit afterwards. FlashAccess_Finish_Work_For024 clears the
        /// bit again.
        /// </summary>
        protected void FlashAccess_Prepare_Work_For024(FlashAccessProp acc_prop)
        {
            int _shared_reg_val = 0;


            //===================== Remap & turn the clock on
            RemapStatus _remap = acc_prop.Remap;

            dev_hotplug_thread_ctrl(acc_prop.HotPlugAt_WorkEnter);

            const uint GLOBAL_0_TS_SHARED_REG0_0 = 0x0000_F104;
            const uint GLOBAL_0_TS_SHARED_REG0_4 = 0x0000_F108;

                // Two-byte read-modify-write that keeps other bits; e.g. 0x0000 read is written as
                // 0x0002.
                _shared_reg_val = DataParser.ParsingByteToUnitSingle(
                    Read(GLOBAL_0_TS_SHARED_REG0_0, 2).resultData, NumberOfBytes.HWORD);
                _shared_reg_val |= 0x2;
                Write(GLOBAL_0_TS_SHARED_REG0_0, DataParser.ParsingUnitToByte(_shared_reg_val, NumberOfBytes.HWORD));

                if (_remap != RemapStatus.REMAP_NOTHING)
                {
                    Write(GLOBAL_0_TS_SHARED_REG0_4, DataParser.ParsingUnitToByte((int)_remap, NumberOfBytes.HWORD));
                }

            dev_hotplug_thread_ctrl(acc_prop.HotPlugAt_WorkExit);
            //===================== Remap & turn the clock on
        }

        /// <summary>
        /// Clears bit 1 of the 0xF104 halfword and then sets bit 0 in a second write, so the device
        /// sees the two changes in that order; e.g. 0x0002 read gives writes of 0x0000 then 0x0001.
        /// Always returns true.
        /// </summary>
        protected bool FlashAccess_Finish_Work_For024(FlashAccessProp acc_prop, bool finish_job, ref string failReason)
        {
            int _shared_reg_val=0;

            const uint GLOBAL_0_TS_SHARED_REG0_0 = 0x0000_F104;
            
            dev_hotplug_thread_ctrl(acc_prop.HotPlugAt_WorkEnter);

                _shared_reg_val = DataParser.ParsingByteToUnitSingle(
                    Read(GLOBAL_0_TS_SHARED_REG0_0, 2).resultData, NumberOfBytes.HWORD);
                _shared_reg_val &= ~0x2;
                Write(GLOBAL_0_TS_SHARED_REG0_0, DataParser.ParsingUnitToByte(_shared_reg_val, NumberOfBytes.HWORD));

                _shared_reg_val |= 0x1;
                Write(GLOBAL_0_TS_SHARED_REG0_0, DataParser.ParsingUnitToByte(_shared_reg_val, NumberOfBytes.HWORD));


            dev_hotplug_thread_ctrl(acc_prop.HotPlugAt_WorkExit);
            return true;
        }
        #endregion Flash specific Write Interface

        /// <summary>
        /// Runs either the finishing step (FinishJob) or the preparation step of a flash access.
        /// Finishing switches to APPLICATION, resets according to PropType, re-enables hot-plug
        /// with initialisation and returns the switch result. Preparation switches to NextMode if
        /// the device reports another mode, then resets. Over USB HID it waits for a boot scan
        /// after a switch, returning false with failReason set when the switch or the scan fails.
        /// </summary>
        protected bool FlashAccess_Common_Work(FlashAccessProp flashAccessProp, ConnectedDevInterfaceProp devProp, bool FinishJob, ref string failReason)
        {
            bool _ok = false;
            FLASH_RUN_MODE _dest = flashAccessProp.NextMode;
            // Cleared up front so every success path leaves an empty reason.
            failReason = "";

            MemoryWriteDetailResult tmp_guard;
            if (FinishJob)
            {
                dev_hotplug_thread_ctrl(false);

                // APPLICATION is passed as the current mode too; no current mode is read on the
                // finishing path.
                tmp_guard = RunModeSwitch(FLASH_RUN_MODE.APPLICATION, FLASH_RUN_MODE.APPLICATION);
                Console.WriteLine("-----------------------------------------------");
                Console.WriteLine($" [ FLASH >>  F I N I S H   J O B ]   -> ModeSwitch :: {tmp_guard.Result}");
                Console.WriteLine("-----------------------------------------------");

                Console.WriteLine("");
                Console.WriteLine("");
                Console.WriteLine("\t\t ::  P R O P - T Y P E  :: >> [" + Enum.GetName(typeof(FLASH_ACCESS_PROP_TYPE), flashAccessProp.PropType) + "]");
                Console.WriteLine("");
                Console.WriteLine("");

                Console.WriteLine("-----------------------------------------------");
                Console.WriteLine("-----------------------------------------------");

                if (tmp_guard.Result == true)
                {
                    // FLASH_005 and FLASH_023 use the software reset; every other type, listed or
                    // not, gets a REMAP_FLASH pulse.
                    switch (flashAccessProp.PropType)
                    {
                        case FLASH_ACCESS_PROP_TYPE.FLASH_005:
                        case FLASH_ACCESS_PROP_TYPE.FLASH_023:
                            CPU_SW_Reset_Control();
                            break;
                        case FLASH_ACCESS_PROP_TYPE.FLASH_024:
                        case FLASH_ACCESS_PROP_TYPE.FLASH_004:
                        case FLASH_ACCESS_PROP_TYPE.FLASH_019:
                        case FLASH_ACCESS_PROP_TYPE.FLASH_021:
                        default:
                            CPU_Reset_Control(CPU_RESET_MODE.PULSE, RemapStatus.REMAP_FLASH);
                            break;
                    }
                    // Hot-plug is re-enabled only after a successful switch; on failure it stays
                    // disabled.
                    dev_hotplug_thread_ctrl(true, true);
                }
                else
                {
                    failReason = "Finish-ModeChange";
                }
                return tmp_guard.Result;
            }
            // Preparation path: hot-plug is set to HotPlugAt_WorkEnter before the device is
            // touched.
            dev_hotplug_thread_ctrl(flashAccessProp.HotPlugAt_WorkEnter);
            bool _requestAttachAtFlashWork=false;
            // An UNKNOWN_MODE NextMode skips the mode check and switch but still falls through to
            // the reset below.
            if (_dest != FLASH_RUN_MODE.UNKNOWN_MODE)
            { 
                FlashRunningStateInfo _curr_mode = getDeviceRunningInformation();
                Console.WriteLine($"Curr Interface : [{Enum.GetName(typeof(INTERFACE_MODE), basedown_tcInterface.InterfaceInfos.Mode)}]");
                Console.WriteLine($"CurrMode : [{Enum.GetName(typeof(FLASH_RUN_MODE), _curr_mode.Run_Mode)}], DestMode : [{Enum.GetName(typeof(FLASH_RUN_MODE), flashAccessProp.NextMode)}]");
                if (_curr_mode.Run_Mode != _dest)
                {
                    Console.WriteLine("\t\t :: RunningMode Switch !! ");
                    _requestAttachAtFlashWork = true;
                    tmp_guard = RunModeSwitch(_curr_mode.Run_Mode, _dest);
                    Console.WriteLine("-----------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine($"[FlashAccess_Common_Work] RunModeSwitch Result :: {tmp_guard.Result}");
                    Console.WriteLine("");
                    Console.WriteLine("-----------------------------------------------");

                    if (tmp_guard.Result == false)
                    {
                        failReason = "Prp-ModeChange";
                        return false;
                    }
                }
            }
            // Over USB HID the reset is issued only after a mode switch; other interfaces always
            // reset with the requested RstType and Remap.
            if (basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID)
            {
                if (_requestAttachAtFlashWork == true)
                {
                    CPU_Reset_Control(flashAccessProp.RstType, flashAccessProp.Remap);
                }
            }
            else
            {
                CPU_Reset_Control(flashAccessProp.RstType, flashAccessProp.Remap);
            }

            _ok = true;

            if ((_requestAttachAtFlashWork == true) && (basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID))
            {
                wait.Reset();
                RequestHidDeviceBootScan_Control _req = new RequestHidDeviceBootScan_Control();
                _req.BootScanMode = SCAN_MODE.BootScan;
                _req.BootScanDetailView = false;
                _req.InterfaceSelect = basedown_tcInterface.InterfaceInfos.Mode;
                _req.NextRunMode = _dest;
                inner_extEventResult = false;
                evt_MainCommandRequest?.Invoke(this, _req);
                // As in RunningModeSwitch_Work, only inner_extEventResult decides the outcome, and
                // it starts false.
                _ok = wait.WaitOne(7000);
                _ok = inner_extEventResult;
                if (_ok == false)
                {
                    Console.WriteLine("=============================================================");
                    Console.WriteLine("[WorkerBase] -> RunModeChange Fail :: Because Timeout Occur");
                    Console.WriteLine("=============================================================");
                    failReason = "Prp-ModeChangeTimeout";
                }
            }

            // HotPlugAt_WorkExit is applied only when the attach succeeded or none was needed.
            if (_ok)
            {
                dev_hotplug_thread_ctrl(flashAccessProp.HotPlugAt_WorkExit);
            }
            return _ok;
        }

        /// <summary>
        /// Asks for the hot-plug thread to be enabled or disabled through evt_MainCommandRequest,
        /// then blocks up to five seconds for a signal. The wait result is ignored, so callers
        /// continue after a timeout. With no subscriber nothing is sent and the call still waits
        /// the full five seconds unless another signal arrives.
        /// </summary>
        protected void dev_hotplug_thread_ctrl(bool enable, bool withInit=false)
        {
            wait.Reset();
            evt_MainCommandRequest?.Invoke(this, new RequestHotPlugThreadEnable(enable, withInit));
            wait.WaitOne(5000);
        }

        #region : [DownloadAllWorkFunction] Method
        /// <summary>
        /// Suspends hot-plug, sets bit 1 of 0x400D_B030 and writes the remap value to 0x400D_B00C
        /// unless it is REMAP_NOTHING. Hot-plug is left suspended, so DownloadAll_FinishWork must
        /// follow to clear the bit and re-enable it.
        /// </summary>
        protected void DownloadAll_PrepareWork(Devices device, RemapStatus remap)
        {
            int _shared_reg_val = 0;


            dev_hotplug_thread_ctrl(false);


            //===================== Remap & turn the clock on
            _shared_reg_val = DataParser.ParsingByteToUnitSingle(
                    Read(0x400D_B030, 4).resultData, NumberOfBytes.WORD);
            _shared_reg_val |= 0x2;
            Write(0x400D_B030, DataParser.ParsingUnitToByte(_shared_reg_val, NumberOfBytes.WORD));

            if (remap != RemapStatus.REMAP_NOTHING)
            {
                Write(0x400D_B00C, DataParser.ParsingUnitToByte((int)remap, NumberOfBytes.WORD));
            }
            //===================== Remap & turn the clock on
        }

        /// <summary>
        /// Clears bit 1 of 0x400D_B030 (e.g. 0x0000_0003 becomes 0x0000_0001) and then re-enables
        /// hot-plug; the remap register is left as written.
        /// </summary>
        protected void DownloadAll_FinishWork(Devices device)
        {
            int _shared_reg_val = 0;
            
            
            //===================== Disable Remap
            _shared_reg_val = DataParser.ParsingByteToUnitSingle(
                Read(0x400D_B030, 4).resultData, NumberOfBytes.WORD);
                _shared_reg_val &= ~0x2;
                Write(0x400D_B030, DataParser.ParsingUnitToByte(_shared_reg_val, NumberOfBytes.WORD));
            //===================== Disable Remap

            //===================== Reset
            dev_hotplug_thread_ctrl(true);
            //===================== Reset
        }
        #endregion: [DownloadAllWorkFunction] Method


        #endregion

        /// <summary>
        /// Updates the bar synchronously on its dispatcher thread. NaN for Value or Max keeps the
        /// current number, and a null Msg leaves Tag unchanged. With percentEnable and both numbers
        /// given, a one-decimal percentage is appended; e.g. Value 25 and Max 200 give Msg followed
        /// by [12.5%]. If either number is NaN the suffix is empty.
        /// </summary>
        protected void SetProgressValue(double Value, double Max, string Msg, bool percentEnable = true)
        {
            if (pb == null)
                return;

            pb.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                pb.IsIndeterminate = false;
                pb.Maximum = !Double.IsNaN(Max) ? Max : pb.Maximum;
                pb.Value = !Double.IsNaN(Value) ? Value : pb.Value;
                if (Msg != null)
                {
                    string _msg = "";
                    _msg += Msg;
                    if(percentEnable == true)
                    {
                        string _per_msg = "";
                        if (!Double.IsNaN(Max) && !Double.IsNaN(Value))
                        {
                            double _per = (Value / Max) * 100.0;
                            _per_msg = string.Format("[{0:0.0}%]", _per);

                        }
                        _msg += _per_msg;
                    }
                    pb.Tag = _msg;
                }
            }));
        }

        /// <summary>
        /// Switches the bar to indeterminate after filling Maximum and Value to 100; Tag takes Msg
        /// only when it is not null.
        /// </summary>
        protected void SetProgressIndeterminate(string Msg)
        {
            if (pb == null)
                return;

            pb.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                pb.Maximum = 100;
                pb.Value = 100;
                if (pb.IsIndeterminate == false)
                    pb.IsIndeterminate = true;
                if (Msg != null)
                {
                    string _msg = "";
                    _msg += Msg;
                    pb.Tag = _msg;
                }
            }));
        }

        /// <summary>
        /// Only raises the flag; this class never reads it, so stopping relies on Do checking
        /// isStop.
        /// </summary>
        public void RequestStop()
        {
            isStop = true;
        }

        /// <summary>
        /// Changes which memory map the GetTargetMemory methods return.
        /// </summary>
        public void SetDevice(Devices device)
        {
            TargetDevice = device;
        }

        /// <summary>
        /// For SAPPHIRE it returns that map without touching the device. Otherwise it reads a word
        /// at 0x0010_B064: zero selects the THOR map, any other value the SAPPHIRE map, and a
        /// failed read returns null, which callers must handle.
        /// </summary>
        protected TargetMemory GetTargetMemory(DeviceMemory memory)
        {
            if (TargetDevice == Devices.SAPPHIRE)
            {
                return memory.GetMemoryInformation(Devices.SAPPHIRE);
            }
            
            WorkerResult _res = Read(0x0010_B064, 4);
            if(_res.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                return null;
            }

            if(DataParser.ParsingByteToUnitSingle(_res.resultData, NumberOfBytes.WORD) == 0)
            {
                return memory.GetMemoryInformation(Devices.THOR);
            }
            else
            {
                return memory.GetMemoryInformation(Devices.SAPPHIRE);
            }
        }

        /// <summary>
        /// Describes the write target as one region starting at Dest_Addr with wrData's length;
        /// non-SAPPHIRE targets get null.
        /// </summary>
        protected TargetMemory GetTargetMemoryApplication(BinWrite_info inner_info)
        {
            if (TargetDevice == Devices.SAPPHIRE)
            {
                return new TargetMemory(Devices.SAPPHIRE, new MemoryInformation(inner_info.Dest_Addr, inner_info.wrData.Length));
            }
            return null;
        }

        public void SetProgressBar(ProgressBar bar)
        {
            pb = bar;
        }
        /// <summary>
        /// Must run before any method that checks the interface mode; it also refreshes
        /// InnerBaseTargetDevProp from the new interface.
        /// </summary>
        public void SetTouch_Interface(ITouch_Communicator TcInterface)
        {
            basedown_tcInterface = TcInterface;
            InnerBaseTargetDevProp = ConnDevPropMethod.GetDevProp(TcInterface);
        }
        #region Worker 간 Update
        /// <summary>
        /// Worker -> Main Window 간 통신 (Read/Write)
        /// </summary>
        public event EventHandler OnWorkerRequest;
        /// <summary>
        /// Worker -> Main Window 간 통신 (Prepare Done)
        /// </summary>
        public bool PrepareWorkRun { get; set; } = false;
        /// <summary>
        /// Worker -> Main Window 간 통신 (Finish Done)
        /// </summary> 
        public bool FinishWorkRun { get; set; } = false;
        public abstract event EventHandler OnWorkerComplete;
        #endregion
    }
}
