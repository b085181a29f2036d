/*
 * Runs device-control steps for a flash-download worker over an asynchronous request channel. Read
 * and Write raise OnWorkerRequest with a RequestCommunicationItem, then block on one shared
 * AutoResetEvent for up to 5 s until SetResult delivers the matching reply. Higher-level steps are
 * built from those two calls: reading the run mode, changing register bits in RunModeSwitch to
 * select application or boot mode, and resetting the CPU. After a reset, the code either asks the
 * host for a boot scan through evt_MainCommandRequest, which Set_AutoResetEvent answers, or polls
 * a private Management_HID scanner for a device with the same serial. Because request, result and
 * the event are single fields, only one Read, Write or scan wait can be outstanding at a time, and
 * SetTouch_Interface must be called before any method that reads the interface mode.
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
    /// The base class supplies the blocking transport and the device-control sequences. Derived
    /// workers implement Do and raise OnWorkerComplete, and they call the protected helpers from
    /// their own work.
    /// </summary>
    public abstract class SilentFlashWriteBaseWorker : ISilentDownloadWorker
    {
        /// <summary>
        /// This is the single wake-up signal shared by Read, Write, SetResult, Set_AutoResetEvent
        /// and both boot-scan waits. It is an auto-reset event, so each Set releases at most one
        /// WaitOne.
        /// </summary>
        AutoResetEvent wait = new AutoResetEvent(false);

        /// <summary>
        /// Set by RequestStop. Within this class, only the device-search loop in
        /// SilentFlashAccess_Common_Work checks it.
        /// </summary>
        protected bool isStop;

        /// <summary>
        /// Holds the request currently being waited on. SetResult accepts a reply only if the reply
        /// refers back to this same object, so a reply for an earlier request is dropped once a new
        /// request has replaced it.
        /// </summary>
        RequestCommunicationItem request;
        /// <summary>
        /// The reply stored by SetResult for the current request. It stays null until a matching
        /// reply arrives, and Read and Write clear it before each new request.
        /// </summary>
        ResultCommCompleteEventArgs result;

        public abstract void Do();
        public abstract event EventHandler OnWorkerComplete;

        public bool PrepareWorkRun { get; set; }
        public bool FinishWorkRun { get; set; }

        public string SourcePath { get; set; }

        private int resetState = 0;

        private const bool DEBUG_RUNMODE_SWITCH = true;


        /// <param name="address"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        protected WorkerResult Read(long address, long length)
        {
            // Clearing the signal and the stored reply before sending keeps a leftover signal or
            // reply from an earlier call from completing this call at once.
            wait.Reset();
            result = null;
            //Address, Reqtype, Length, DataList, Extend Object
            uint _address = (uint)address;
            // The address is narrowed to uint and the length to int, so callers must pass values
            // that fit those types.
            int len = (int)length;
            ReqType _result = ReqType.READ;
            // The request carries this worker, the address, READ, the length, no payload and no
            // extra object. SetResult later compares replies against this exact instance.
            request = new RequestCommunicationItem(this,
                (uint)_address,
                _result,
                len,
                null,
                null);
            // With no subscriber, nothing could ever answer, so the method returns FAIL
            // immediately instead of waiting out the 5 s timeout.
            if (OnWorkerRequest != null)
            {
                OnWorkerRequest(this, request);
            }
            else
            {
                Console.WriteLine("BaseWorker :: " + Enum.GetName(typeof(ReqType), _result) + "-> (Request is Null) Fail");
                return new WorkerResult(Touch_Comm_result.FAIL, null);
            }
            // Blocks the calling thread for at most 5000 ms. The return value is true only if some
            // Set happened during that time.
            bool isFinished = wait.WaitOne(5000);

            if (isFinished && result != null)
            {
                // Success here needs the signal and a reply stored by SetResult for this request.
                // Set_AutoResetEvent signals the same event without storing a result, and such a
                // wake-up yields FAIL.
                List<byte> singleListResult = new List<byte>(result.Value);
                // The reply bytes are copied into a new array, and the reply's own status is
                // passed through. A device-reported failure therefore still reaches the caller as
                // a non-success status, with whatever data came back.
                return new WorkerResult(result.isSuccess, singleListResult.ToArray());
            }
            else if (result != null)
            {
                Console.WriteLine("BaseWorker :: " + Enum.GetName(typeof(ReqType), _result) + "-> isSuccess : Fail (Result Wait Timeout)");
            }

            // Every other outcome, including a timeout, returns FAIL with null resultData.
            return new WorkerResult(Touch_Comm_result.FAIL, null);
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="address"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        protected WorkerResult Write(long address, List<byte> data)
        {
            // Follows the same protocol as Read. The payload list goes out as the request data,
            // with its Count as the length.
            wait.Reset();
            result = null;
            //Address, Reqtype, Length, DataList, Extend Object
            uint _address = (uint)address;
            ReqType _result = ReqType.WRITE;
            request = new RequestCommunicationItem(this,
                (uint)_address,
                _result,
                data.Count,
                data,
                null);
            if (OnWorkerRequest != null)
            {
                OnWorkerRequest(this, request);
            }
            else
            {
                Console.WriteLine("BaseWorker :: " + Enum.GetName(typeof(ReqType), _result) + "-> (Request is Null) Fail");
                return new WorkerResult(Touch_Comm_result.FAIL, null);
            }
            bool isFinished = wait.WaitOne(5000);

            if (isFinished && result != null)
            {
                // A completed write returns only the reply's status. No data is attached.
                return new WorkerResult(result.isSuccess, null);
            }
            else if (result != null)
            {
                Console.WriteLine("BaseWorker :: " + Enum.GetName(typeof(ReqType), _result) + "-> isSuccess : Fail (Result Wait Timeout)");
            }

            return new WorkerResult(Touch_Comm_result.FAIL, null);
        }


        /// <summary>
        /// Only a ResultCommCompleteEventArgs whose requestedItem.extendInfo equals the current
        /// request, as judged by Equals, is stored and signals the waiter. Any other argument type,
        /// or a reply for a different request, is ignored, and the waiting Read or Write then runs
        /// to its timeout.
        /// </summary>
        public void SetResult(EventArgs arg)
        {
            if (arg is ResultCommCompleteEventArgs)
            {
                ResultCommCompleteEventArgs _a = arg as ResultCommCompleteEventArgs;
                if (request != null && request.Equals(_a.requestedItem.extendInfo as RequestCommunicationItem))
                {
                    this.result = _a;
                    this.wait.Set();
                }
            }
        }

        /// <summary>
        /// Holds the outcome of the most recent external event. Both boot-scan waits clear it to
        /// false before raising their request, so if no answer arrives within the wait, the outcome
        /// reads as failure.
        /// </summary>
        bool inner_extEventResult = false;
        /// <summary>
        /// Lets the host finish a boot-scan wait. It records ext_result, logs a banner when that
        /// result is false, and signals the shared event whether the result is true or false.
        /// </summary>
        public void Set_AutoResetEvent(bool ext_result = true)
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
            this.wait.Set();
        }

        /// <summary>
        /// Raised with host-side commands: a RequestHidDeviceBootScan_Control after a mode-change
        /// reset, and a RequestHidDeviceRecovery_Control from DeviceRecoveryCheck.
        /// </summary>
        public event EventHandler evt_MainCommandRequest;

        /// <summary>
        /// Silent Interface Management Class
        /// - Normal Single Call mode to Normal_Flash_Interface (Target Control)
        /// - Silent Operation Necessary Single Data UpDate
        /// </summary>
        private Management_HID silent_hid_communicator;

        /// <summary>
        /// Get Device Run Mode at Application, Boot
        /// </summary>
        /// <returns></returns>
        protected FlashRunningStateInfo getDeviceRunningInformation()
        {
            // Starts from a fresh state object. On a successful 4-byte read at
            // DeviceInformation.STATE_INFO_ADDRESS, the object is replaced by the parsed data. On
            // any read failure, only Run_Mode is set, to UNKNOWN_MODE.
            FlashRunningStateInfo F_State = new FlashRunningStateInfo();
            WorkerResult ret = this.Read(DeviceInformation.STATE_INFO_ADDRESS, 4);
            if (ret.IsSuccess == Touch_Comm_result.SUCCESS)
            {
                F_State = DeviceInformation.Parsing_DeviceInfo(ret.resultData);

            }
            else
            {
                F_State.Run_Mode = FLASH_RUN_MODE.UNKNOWN_MODE;
            }
            return F_State;
        }


        /// <summary>
        /// "GEN_REG16" = 0x400DB040
        /// "GPIO_DIR" = 0x400D4008
        /// "GEN_REG17" = 0x400DB044
        /// "GPIO_OUT" = 0x400D4000
        /// </summary>
        /// <param name="CurrRunState"></param>
        /// <param name="DestState"></param>
        /// <returns></returns>
        protected MemoryWriteDetailResult RunModeSwitch(FLASH_RUN_MODE CurrRunState, FLASH_RUN_MODE DestState)
        {
            WorkerResult ret;
            MemoryWriteDetailResult retResult = new MemoryWriteDetailResult();
            // An unknown destination is rejected before any register access, with Result false and
            // a description. CurrRunState does not affect the sequence, which is chosen by
            // DestState alone.
            if (DestState == FLASH_RUN_MODE.UNKNOWN_MODE)
            {
                retResult = new MemoryWriteDetailResult();
                retResult.Result = false;
                retResult.Desc = "Current Run mode is Unknown";
                return retResult;
            }

            // The full read-modify-write sequence runs twice. Result is true only after both
            // passes complete with every access succeeding.
            for (int i = 0; i < 2; i++)
            {
                Console.WriteLine("----------------------------------------------------------");
                Console.WriteLine("");
                Console.WriteLine(">>> (Rep :" + (i + 1) + ") RUN MODE SWITCH <<< :: DestMode : " + Enum.GetName(typeof(FLASH_RUN_MODE), DestState));
                Console.WriteLine("===================== PWM DISABLE =====================");
                ret = this.Read(0x400DB040, 4);
                uint DataSamples = DataParser.ParsingByteToUint32(ret.resultData, NumberOfBytes.WORD);
                Console.WriteLine("\t(Read) GEN_REG16 : {0:X8}", DataSamples);
                // Clears bit 20. For example, a value of 0x00100010 read from GEN_REG16 becomes
                // 0x00000010 before it is written back.
                DataSamples = DataSamples & 0xFFEFFFFF;
                // A non-zero status stops the switch at once. ReadMake records which address
                // failed to read, and later steps use Make to record the address, value and width
                // that failed to write.
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.ReadMake(0x400DB040);
                    return retResult;
                }

                // The write result is stored in ret, and the check that follows tests it.
                ret = Write(0x400DB040, DataParser.ParsingUint32ToByte(DataSamples, NumberOfBytes.WORD));
                Console.WriteLine("\t(Write) GEN_REG16 : {0:X8}", DataSamples);
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.Make(0x400DB040, (int)DataSamples, NumberOfBytes.WORD);
                    return retResult;
                }


                Console.WriteLine("===================== GPIO4 Enable =====================");
                // Starts from the value just written with bit 20 cleared and merges in 0x10, so
                // PWM stays disabled while this bit is applied.
                UInt32 applySampleData2 = DataParser.RegDataSet_with_ValidCheck(DataSamples, 0x00000010);
                ret = Write(0x400DB040, DataParser.ParsingUint32ToByte(applySampleData2, NumberOfBytes.WORD));
                Console.WriteLine("\t(Write) GEN_REG16 : {0:X8}", applySampleData2);
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.Make(0x400DB040, (int)applySampleData2, NumberOfBytes.WORD);
                    return retResult;
                }
                All_EmemRegister.MsDelay(1);

                Console.WriteLine("===================== GPIO Output Register Data Read =====================");
                // GPIO_DIR is handled the same way: read the current word, merge in 0x10, write it
                // back, then wait 1 ms.
                ret = this.Read(0x400D4008, 4);
                DataSamples = DataParser.ParsingByteToUint32(ret.resultData, NumberOfBytes.WORD);
                Console.WriteLine("\t(Read) GPIO_DIR : {0:X8}", DataSamples);
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.ReadMake(0x400D4008);
                    return retResult;
                }
                Console.WriteLine("===================== GPIO Output Enable =====================");
                // The same 0x10 bit used for GEN_REG16 is applied to GPIO_DIR.
                applySampleData2 = DataParser.RegDataSet_with_ValidCheck(DataSamples, 0x00000010);
                ret = Write(0x400D4008, DataParser.ParsingUint32ToByte(applySampleData2, NumberOfBytes.WORD));
                Console.WriteLine("\t(Write) GPIO_DIR : {0:X8}", applySampleData2);
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.Make(0x400D4008, (int)applySampleData2, NumberOfBytes.WORD);
                    return retResult;
                }
                All_EmemRegister.MsDelay(1);


                Console.WriteLine("===================== Pull-Up/Down Enable Register Read =====================");
                ret = this.Read(0x400DB044, 4);
                DataSamples = DataParser.ParsingByteToUint32(ret.resultData, NumberOfBytes.WORD);
                Console.WriteLine("\t(Read) GEN_REG17 : {0:X8}", DataSamples);
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.ReadMake(0x400DB044);
                    return retResult;
                }

                Console.WriteLine("===================== Pull-Up/Down Enable/Disable =====================");
                //Enable Mask : (0x40000 : GPIO2) // (0x4 : GPO[0])
                UInt32 CtrlSelectMask = 0x00040004;
                // A boot-side destination merges both bits, 0x00040004. For APPLICATION only
                // 0x00000004 is merged, so the 0x40000 bit is not added on that path.
                if (DestState == FLASH_RUN_MODE.APPLICATION)
                {
                    CtrlSelectMask = 0x00000004;
                }
                applySampleData2 = DataParser.RegDataSet_with_ValidCheck(DataSamples, CtrlSelectMask);

                ret = Write(0x400DB044, DataParser.ParsingUint32ToByte(applySampleData2, NumberOfBytes.WORD));
                Console.WriteLine("\t(Write) GEN_REG17 : {0:X8}", applySampleData2);
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.Make(0x400DB044, (int)applySampleData2, NumberOfBytes.WORD);
                    return retResult;
                }
                All_EmemRegister.MsDelay(1);

                Console.WriteLine("===================== GPIO Output Data Read =====================");
                ret = this.Read(0x400D4000, 4);
                DataSamples = DataParser.ParsingByteToUint32(ret.resultData, NumberOfBytes.WORD);
                Console.WriteLine("\t(Read) GPIO_OUT : {0:X8}", DataSamples);
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.ReadMake(0x400D4000);
                    return retResult;
                }

                Console.WriteLine("===================== GPIO Output Data Control =====================");
                //GPIO[2] Mask (0xFFFFFFEF)
                uint MASK_BIT = 0xFFFFFFEF;
                DataSamples &= MASK_BIT;
                // The 0x10 bit is always cleared first and set again only for APPLICATION. For
                // example, a read of 0x00000013 is written as 0x00000003 for a boot-side
                // destination and as 0x00000013 for APPLICATION.
                if (DestState == FLASH_RUN_MODE.APPLICATION)
                {
                    //GPIO[2] HIGH (0x00000010)
                    DataSamples |= 0x00000010;
                }
                ret = Write(0x400D4000, this.DataParser.ParsingUint32ToByte(DataSamples, NumberOfBytes.WORD));
                Console.WriteLine("\t(Write) GPIO_OUT : {0:X8}", DataSamples);
                if (ret.IsSuccess != 0)
                {
                    retResult = MemWriteResult.Make(0x400D4000, (int)DataSamples, NumberOfBytes.WORD);
                    return retResult;
                }


                // A 10 ms pause follows the final output write of each pass, before the second
                // pass or the success result.
                All_EmemRegister.MsDelay(10);


                Console.WriteLine("");
                Console.WriteLine("----------------------------------------------------------");
            }
            // Reached only after both passes. A fresh result with Result true is returned, with no
            // description set.
            retResult = new MemoryWriteDetailResult();
            retResult.Result = true;

            return retResult;
        }

        protected const bool DownloadWork_CommFailReturn = true;

        /// <summary>
        /// Triggers a software reset. The write results inside this method are not inspected, so a
        /// failed access does not stop the following steps.
        /// </summary>
        protected void CPU_SW_Reset_Control()
        {
            WorkerResult ret;
            uint TempAddr, WritingSample;
            List<byte> CommitBytes, CommitBytes_1, CommitBytes_2;

            // For USB HID, the sequence is a single write of HostCommandControl.SW_RESET to its
            // address, followed by a 1 ms delay. The register sequence below is skipped.
            switch (this.basedown_tcInterface.InterfaceInfos.Mode)
            {
                case INTERFACE_MODE.USB_HID:
                    Write(HostCommandControl.ADDRESS, HostCommandControl.SW_RESET.ToList());
                    All_EmemRegister.MsDelay(1);
                    return;
                case INTERFACE_MODE.TOUCH_UART:
                case INTERFACE_MODE.TOUCH_I2C:
                default:
                    break;
            }

            // Other interfaces first set bit 0x2 of the word at 0x400DB030, using a read followed
            // by RegDataSet_with_ValidCheck.
            ret = this.Read(0x400DB030, 4);
            TempAddr = DataParser.ParsingByteToUint32(ret.resultData, NumberOfBytes.WORD);
            WritingSample = DataParser.RegDataSet_with_ValidCheck(TempAddr, 0x000000002);
            CommitBytes = DataParser.ParsingUint32ToByte(WritingSample, NumberOfBytes.WORD);
            Write(0x400DB030, CommitBytes);

            // Writes a zero word to 0x400DB00C, the same address that CPU_Reset_Control uses for
            // its remap value.
            CommitBytes_1 = DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD);
            Write(0x400DB00C, CommitBytes_1);
            All_EmemRegister.MsDelay(1);

            ret = this.Read(0x400DB030, 4);
            TempAddr = DataParser.ParsingByteToUint32(ret.resultData, NumberOfBytes.WORD);
            // Clears bit 1 only. For example, 0x00000007 becomes 0x00000005. The register is
            // re-read first, so the latest contents are preserved.
            TempAddr &= 0xFFFFFFFD;
            CommitBytes_2 = DataParser.ParsingUint32ToByte(TempAddr, NumberOfBytes.WORD);
            Write(0x400DB030, CommitBytes_2);
            All_EmemRegister.MsDelay(5);

            // After a 5 ms pause, the same SW_RESET command used on the USB path is sent for every
            // interface.
            Write(HostCommandControl.ADDRESS, HostCommandControl.SW_RESET.ToList());
        }

        /// <summary>
        /// Drives the reset line through bit 0x2 of 0x400DB030 and optionally writes a remap value.
        /// The remap value defaults to REMAP_FLASH. As in the software reset, write results are not
        /// checked.
        /// </summary>
        protected void CPU_Reset_Control(CPU_RESET_MODE ctrl_cmd, RemapStatus remap = RemapStatus.REMAP_FLASH)
        {
            WorkerResult ret;
            uint TempAddr, WritingSample;

            bool __CpuResetActive = false;
            bool __CpuResetInActive = false;
            int IntervalTimeSettingMs = 0;

            // ACTIVE only asserts, INACTIVE only releases, and PULSE does both with a 1 ms gap.
            // Any other value leaves both flags false, so only the logging runs.
            switch (ctrl_cmd)
            {
                case CPU_RESET_MODE.ACTIVE:
                    __CpuResetActive = true;
                    break;
                case CPU_RESET_MODE.INACTIVE:
                    __CpuResetInActive = true;
                    break;
                case CPU_RESET_MODE.PULSE:
                    __CpuResetActive = true;
                    __CpuResetInActive = true;
                    IntervalTimeSettingMs = 1;
                    break;
            }
            Console.WriteLine("\t\t <CPU_Reset_Control :: at BaseDownload-Worker>");
            Console.WriteLine("\t\t    -> Control Command : " + Enum.GetName(typeof(CPU_RESET_MODE), ctrl_cmd));
            Console.WriteLine("\t\t         Reset [  ACTIVE] : " + __CpuResetActive.ToString());
            Console.WriteLine("\t\t         Reset [INACTIVE] : " + __CpuResetInActive.ToString());
            Console.WriteLine("\t\t         Reset [INTERVAL] : " + IntervalTimeSettingMs.ToString());

            Console.WriteLine("\t\t    -> Remap Command : " + Enum.GetName(typeof(RemapStatus), remap));

            Console.WriteLine("\t\t    -> Current Interface : " + Enum.GetName(typeof(INTERFACE_MODE), this.basedown_tcInterface.InterfaceInfos.Mode));

            List<byte> TempData;
            switch (this.basedown_tcInterface.InterfaceInfos.Mode)
            {
                // On USB HID, one fixed word is written to a fixed address, then the method
                // returns after 1 ms. ctrl_cmd and remap do not change what is written on this
                // path.
                case INTERFACE_MODE.USB_HID:
                    TempData = this.DataParser.ParsingUint32ToByte(0x05FA0004, NumberOfBytes.WORD);
                    Write(0xE000ED0C, TempData);

                    All_EmemRegister.MsDelay(1);
                    return;
                case INTERFACE_MODE.TOUCH_UART:
                case INTERFACE_MODE.TOUCH_I2C:
                default:
                    break;
            }

            // The assert step sets bit 0x2 in the current word at 0x400DB030, keeping its other
            // bits.
            if (__CpuResetActive == true)
            {
                //Step01 : CPU RESET 방식 변경 IP 호출 명령
                ret = this.Read(0x400DB030, 4);
                TempAddr = DataParser.ParsingByteToUint32(ret.resultData, NumberOfBytes.WORD);
                WritingSample = DataParser.RegDataSet_with_ValidCheck(TempAddr, 0x00000002);
                var TempCommand = DataParser.ParsingUint32ToByte(WritingSample, NumberOfBytes.WORD);
                Write(0x400DB030, TempCommand);

                //Step02 : Remap Enable Address Write (4 : Flash, 5 : ROM)
                var RemapCommand = DataParser.ParsingUnitToByte((int)remap, NumberOfBytes.WORD);
                // REMAP_NOTHING skips the remap write, leaving 0x400DB00C unchanged. Any other
                // value is written as its integer value, which the code's own comment lists as 4
                // for flash and 5 for ROM.
                if (remap != RemapStatus.REMAP_NOTHING)
                {
                    Write(0x400DB00C, RemapCommand);
                }
            }

            // Only PULSE sets a non-zero interval, so ACTIVE or INACTIVE alone runs without a
            // delay.
            if (IntervalTimeSettingMs > 0)
            {
                All_EmemRegister.MsDelay(IntervalTimeSettingMs);
            }

            if (__CpuResetInActive == true)
            {
                //Step02 : CPU RESET 방식 INACTIVE 명령
                ret = this.Read(0x400DB030, 4);
                TempAddr = DataParser.ParsingByteToUint32(ret.resultData, NumberOfBytes.WORD);
                // Clears bit 0x2 and keeps every other bit of the freshly read word.
                TempAddr = TempAddr & 0xFFFFFFFD;
                var TempCommand = DataParser.ParsingUint32ToByte(TempAddr, NumberOfBytes.WORD);
                Write(0x400DB030, TempCommand);
            }
        }

        /// <summary>
        /// Forwards the recovery request to the host. It returns true whatever the handlers do, and
        /// does nothing when no handler is attached.
        /// </summary>
        protected bool DeviceRecoveryCheck(RequestHidDeviceRecovery_Control ReqItem)
        {
            evt_MainCommandRequest?.Invoke(this, ReqItem);

            return true;
        }

        /// <summary>
        /// Set RUN Mode 를 수행하는 메인 함수 (Finish / Prepare 개념 의미 하지 않음 )
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        protected bool RunningModeSwitch_Work(RunModeSwitchCommand properties, ref string resultReason)
        {
            // Works on a clone of the command. Nothing in this method writes back to the caller's
            // object; results come back only through the return value and resultReason.
            RunModeSwitchCommand _workingItem = properties.Clone() as RunModeSwitchCommand;
            MemoryWriteDetailResult __RunModeResult = new MemoryWriteDetailResult();
            FLASH_RUN_MODE NextRunModeStatus = _workingItem.DestMode;

            // An unknown destination returns false without touching the device. In that case
            // resultReason is left as the caller set it.
            if (NextRunModeStatus == FLASH_RUN_MODE.UNKNOWN_MODE) return false;

            // If this read fails, Run_Mode comes back UNKNOWN_MODE. That never equals a valid
            // destination, so a failed read always leads into a switch attempt.
            FlashRunningStateInfo CurrDevModeStatus = this.getDeviceRunningInformation();

            Console.WriteLine("Curr Interface : [" + Enum.GetName(typeof(INTERFACE_MODE), this.basedown_tcInterface.InterfaceInfos.Mode) + "]");
            Console.WriteLine("CurrMode : [" + Enum.GetName(typeof(FLASH_RUN_MODE), CurrDevModeStatus.Run_Mode) + "], DestMode : [" + Enum.GetName(typeof(FLASH_RUN_MODE), NextRunModeStatus) + "]");

            if (CurrDevModeStatus.Run_Mode != NextRunModeStatus)
            {
                Console.WriteLine("\t\t :: RunningMode Switch !! ");
                __RunModeResult = this.RunModeSwitch(CurrDevModeStatus.Run_Mode, NextRunModeStatus);

                Console.WriteLine("-----------------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("[FlashAccess_Common_Work] RunModeSwitch Result :: " + __RunModeResult.Result.ToString());
                Console.WriteLine("");
                Console.WriteLine("-----------------------------------------------");


                if (__RunModeResult.Result == false)
                {
                    resultReason = "Prp-ModeChange";
                    return false;
                }
            }
            else
            {
                // An equal mode is treated as success without any reset or rescan.
                __RunModeResult = new MemoryWriteDetailResult();
                resultReason = "Current Mode Equal";
                return true;
            }

            // Going to APPLICATION ends with a software reset, with hot-plug monitoring paused
            // around it. This path returns before the hardware reset and before any reconnect
            // handling below.
            if (NextRunModeStatus == FLASH_RUN_MODE.APPLICATION)
            {
                this.dev_hotplug_thread_ctrl(false);
                this.CPU_SW_Reset_Control();
                this.dev_hotplug_thread_ctrl(true);
                resultReason = "S/W Reset command Because Go To Application";
                return true;
            }

            // For boot-side destinations, a pulse reset with flash remap is issued on every
            // interface. __RunModeResult.Result is true on this path, because a failed switch has
            // already returned.
            if (this.basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID)
            {
                if (__RunModeResult.Result)
                {
                    //모드 변경 시 Reset (Usb는 bootloader로 동일 )
                    this.CPU_Reset_Control(CPU_RESET_MODE.PULSE, RemapStatus.REMAP_FLASH);
                }

            }
            else
            {
                //Usb 외의 경우 명령 요청 바이패스
                //Reset & [ Manual ReConnect Request ] 
                this.CPU_Reset_Control(CPU_RESET_MODE.PULSE, RemapStatus.REMAP_FLASH);
            }



            //On-Off 작동이 아닐때만 Auto 재연결 체크 진행
            if (_workingItem.AutoReconnect)
            {
                //After HW Reset, USB Dev Remove.. > ReConnect // Recovery Work call
                //Touch_Communicator Request(Scan, Select) 

                bool __modeChangeResult = false;

                // Hot-plug monitoring is paused before the reconnect check. It is resumed only if
                // the mode change is confirmed, and that is always the case on non-USB interfaces,
                // where __modeChangeResult stays true.
                this.dev_hotplug_thread_ctrl(false);
                __modeChangeResult = true;


                if ((__RunModeResult.Result == true)
                    && (basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID))
                {
                    /* Device Select*/
                    wait.Reset();
                    ExecutionTime_Look __App_ReLook = new ExecutionTime_Look();
                    __App_ReLook.ExecutionTimeWatch_Start("Bootscan Request", "[BASE-DOWNLOADER]");

                    /* BootScan Request To Core */
                    RequestHidDeviceBootScan_Control EventItem = new RequestHidDeviceBootScan_Control();
                    {
                        EventItem.BootScanMode = SCAN_MODE.BootScan;
                        EventItem.BootScanDetailView = false;
                        EventItem.InterfaceSelect = basedown_tcInterface.InterfaceInfos.Mode;
                        EventItem.NextRunMode = NextRunModeStatus;
                        EventItem.NewAttachFix = _workingItem.NewDeviceAttachFlag;
                    }
                    // Clearing the flag before raising the event means the outcome comes only from
                    // a Set_AutoResetEvent call made after this point. NewAttachFix passes the
                    // command's attach flag on to the host.
                    inner_extEventResult = false;
                    evt_MainCommandRequest?.Invoke(this, EventItem); // New Rcv Packet Monitor Work mode chg call 
                    __App_ReLook.ExecutionTimeWatch_Stop_with_Restart("Wait...", "[BASE-DOWNLOADER]");

                    __modeChangeResult = wait.WaitOne(7000);// BootScan 결과 대기
                    // The WaitOne result is overwritten here, so success depends only on the value
                    // passed to Set_AutoResetEvent. A 7 s timeout leaves the flag false. A true
                    // answer that arrives late has no effect on this outcome.
                    __modeChangeResult = inner_extEventResult;
                    __App_ReLook.ExecutionTimeWatch_Stop();


                    // A failed or timed-out scan is recorded only in resultReason, and hot-plug
                    // monitoring stays paused.
                    if (__modeChangeResult == false)
                    {
                        Console.WriteLine("=============================================================");
                        Console.WriteLine("[WorkerBase] -> RunModeChange Fail :: Because Timeout Occur");
                        Console.WriteLine("=============================================================");
                        resultReason = "Prp-ModeChangeTimeout";
                    }
                }

                if (__modeChangeResult == true)
                {
                    this.dev_hotplug_thread_ctrl(true);
                }
            }


            // Once the method gets past the switch, it returns true even when the boot scan
            // failed. Callers that need that outcome must check resultReason for
            // "Prp-ModeChangeTimeout".
            return true;
        }

        /// <summary>
        /// FlashAccess Write 를 실행시키기 전에 Prepare 해야 하는 작업을 처리하는 함수 ( RUN MODE 변경이 전제적으로 필요하지 않음 )
        /// > Remap  
        /// </summary>
        /// <param name="properties"></param>
        protected void FlashAccess_Prepare_Work_For024(FlashAccessProp acc_prop)
        {
            // Prepares a flash access through two halfword registers instead of 0x400DB030.
            // Monitoring is set from HotPlugAt_WorkEnter on entry and from HotPlugAt_WorkExit on
            // exit.
            int RUN_BIT = 0;
            RemapStatus RemapTarget = acc_prop.Remap;

            this.dev_hotplug_thread_ctrl(acc_prop.HotPlugAt_WorkEnter);

            // Reads 2 bytes at 0xF104 and parses them as a halfword. If the read fails, resultData
            // is null and parsing receives null.
            RUN_BIT = this.DataParser.ParsingByteToUnitSingle(this.Read(0xF104, 2).resultData, NumberOfBytes.HWORD);
            //Run Bit On
            RUN_BIT |= 0x02;
            // Writes the halfword back with 0x02 set. For example, 0x0001 becomes 0x0003.
            Write(0xF104, this.DataParser.ParsingUnitToByte(RUN_BIT, NumberOfBytes.HWORD));

            //Remap Remainning Defect
            if (RemapTarget != RemapStatus.REMAP_NOTHING)
            {
                // A remap value other than REMAP_NOTHING is written to 0xF108 as a halfword.
                Write(0xF108, this.DataParser.ParsingUnitToByte((int)RemapTarget, NumberOfBytes.HWORD));
            }

            this.dev_hotplug_thread_ctrl(acc_prop.HotPlugAt_WorkExit);
        }

        /// <summary>
        /// FlashAccess Write 를 실행시킨 후 Finish 해야 하는 작업을 처리하는 함수 ( RUN MODE 변경이 전제적으로 필요하지 않음 )
        /// </summary>
        /// <param name="properties"></param>
        protected bool FlashAccess_Finish_Work_For024(FlashAccessProp acc_prop, bool finish_job, ref string failReason)
        {
            // Counterpart of the prepare step. It clears 0x02 and then sets 0x01 at 0xF104, in two
            // separate writes.
            int RUN_BIT = 0;

            this.dev_hotplug_thread_ctrl(acc_prop.HotPlugAt_WorkEnter);

            RUN_BIT = this.DataParser.ParsingByteToUnitSingle(this.Read(0xF104, 2).resultData, NumberOfBytes.HWORD);
            //Run Bit Off
            RUN_BIT &= ~0x02;
            // First write, with 0x02 cleared. For example, a read of 0x0002 goes out as 0x0000.
            Write(0xF104, this.DataParser.ParsingUnitToByte(RUN_BIT, NumberOfBytes.HWORD));

            // The second write adds 0x01 to the value already cleared above. Continuing the
            // example, 0x0000 becomes 0x0001, so the device sees the 0x02 bit drop before 0x01
            // rises.
            RUN_BIT |= 0x01;
            Write(0xF104, this.DataParser.ParsingUnitToByte(RUN_BIT, NumberOfBytes.HWORD));

            this.dev_hotplug_thread_ctrl(acc_prop.HotPlugAt_WorkExit);

            // Always returns true. Neither finish_job nor failReason is used here.
            return true;
        }


        /// <summary>
        /// FlashAccess 실행 중 작업을 처리하는 함수 ( Set-RUN-MODE 호출 ) 
        /// </summary>
        /// <param name="properties"></param>
        protected bool FlashAccess_Common_Work(FlashAccessProp flashAccessProp, ConnectedDevInterfaceProp devProp, bool FinishJob, ref string failReason)
        {
            // Runs either the finish path or the prepare path of a flash access. The finish path
            // always drives the application pin setting and then resets. The prepare path switches
            // mode only when needed, and rescans only after a switch on USB.
            bool __modeChangeResult = false;

            FLASH_RUN_MODE nextMode = flashAccessProp.NextMode;
            failReason = "";

            // The finish path pauses hot-plug monitoring and passes APPLICATION as both current
            // and destination mode, so RunModeSwitch applies the application setting without
            // reading the device mode first.
            if (FinishJob == true)
            {
                //Hot Plug Thread Enable LOCK (LINE_01 :: for FinishWork)
                this.dev_hotplug_thread_ctrl(false);
                var runModeSwitchResult_finish = this.RunModeSwitch(FLASH_RUN_MODE.APPLICATION, FLASH_RUN_MODE.APPLICATION);

                Console.WriteLine("-----------------------------------------------");
                Console.WriteLine(" [ FLASH >>  F I N I S H   J O B ]   -> ModeSwitch :: " + runModeSwitchResult_finish.Result.ToString());
                Console.WriteLine("-----------------------------------------------");


                Console.WriteLine("");
                Console.WriteLine("");
                Console.WriteLine("\t\t ::  P R O P - T Y P E  :: >> [" + Enum.GetName(typeof(FLASH_ACCESS_PROP_TYPE), flashAccessProp.PropType) + "]");
                Console.WriteLine("");
                Console.WriteLine("");
                Console.WriteLine("-----------------------------------------------");
                Console.WriteLine("-----------------------------------------------");

                //Dev CPU RESET PROCESS (Sapphire만 S/W Reset, 이외는 H/W Reset)
                if (runModeSwitchResult_finish.Result)
                {
                    // SAPPHIRE and SAPPHIRE_WITHYAFFS get a software reset. Every other prop type
                    // gets a hardware pulse reset with flash remap.
                    switch (flashAccessProp.PropType)
                    {
                        case FLASH_ACCESS_PROP_TYPE.SAPPHIRE:
                        case FLASH_ACCESS_PROP_TYPE.SAPPHIRE_WITHYAFFS:
                            this.CPU_SW_Reset_Control();
                            break;
                        default:
                            this.CPU_Reset_Control(CPU_RESET_MODE.PULSE, RemapStatus.REMAP_FLASH);
                            break;
                    }
                    
                    // Resumes hot-plug monitoring with the init flag set, only after a successful
                    // finish. A failed finish leaves monitoring paused.
                    this.dev_hotplug_thread_ctrl(true, true);
                }
                else
                {
                    failReason = "Finish-ModeChange";
                }


                return runModeSwitchResult_finish.Result;
            }
            else
            {
                //Hot Plug Thread Enable LOCK (LINE_02 :: for PrepareWork)
                this.dev_hotplug_thread_ctrl(flashAccessProp.HotPlugAt_WorkEnter);
            }

            // ModeSwitch records whether a register switch actually ran. The reset and rescan
            // below depend on it. An UNKNOWN_MODE NextMode skips the check, so ModeSwitch stays
            // false.
            bool ModeSwitch = false;
            //Check Device Run Mode
            if (nextMode != FLASH_RUN_MODE.UNKNOWN_MODE)
            {
                // If this read fails, the mode is reported as UNKNOWN_MODE, which differs from any
                // valid nextMode and so forces a switch.
                FlashRunningStateInfo CurrDevModeStatus = this.getDeviceRunningInformation();
                Console.WriteLine("Curr Interface : [" + Enum.GetName(typeof(INTERFACE_MODE), this.basedown_tcInterface.InterfaceInfos.Mode) + "]");
                Console.WriteLine("CurrMode : [" + Enum.GetName(typeof(FLASH_RUN_MODE), CurrDevModeStatus.Run_Mode) + "], DestMode : [" + Enum.GetName(typeof(FLASH_RUN_MODE), flashAccessProp.NextMode) + "]");

                if (CurrDevModeStatus.Run_Mode != nextMode)
                {
                    Console.WriteLine("\t\t :: RunningMode Switch !! ");
                    ModeSwitch = true;
                    MemoryWriteDetailResult __RunModeResult = this.RunModeSwitch(CurrDevModeStatus.Run_Mode, nextMode);

                    Console.WriteLine("-----------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("[FlashAccess_Common_Work] RunModeSwitch Result :: " + __RunModeResult.Result.ToString());
                    Console.WriteLine("");
                    Console.WriteLine("-----------------------------------------------");


                    if (__RunModeResult.Result == false)
                    {
                        failReason = "Prp-ModeChange";
                        return false;
                    }
                }
            }

            // On USB, a reset follows only a switch. Other interfaces always receive the reset
            // requested by RstType and Remap, even when no switch ran.
            if (this.basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID)
            {
                if (ModeSwitch)
                {
                    //모드 변경시에만 Reset (Usb Only)
                    this.CPU_Reset_Control(flashAccessProp.RstType, flashAccessProp.Remap);
                }
            }
            else
            {
                //Usb 외의 경우 명령 요청 바이패스
                //Reset & [ Manual ReConnect Request ] 
                this.CPU_Reset_Control(flashAccessProp.RstType, flashAccessProp.Remap);
            }

            // Success is the default. Only the USB boot-scan wait below can turn it false.
            __modeChangeResult = true;


            //On-Off 작동이 아닐때만 Auto 재연결 체크 진행
            if (ModeSwitch)
            {
                //After HW Reset, USB Dev Remove.. > ReConnect // Recovery Work call
                //Touch_Communicator Request(Scan, Select) 

                if (basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID)
                {
                    wait.Reset();
                    /* BootScan Request To Core */
                    RequestHidDeviceBootScan_Control EventItem = new RequestHidDeviceBootScan_Control();
                    {
                        EventItem.BootScanMode = SCAN_MODE.BootScan;
                        EventItem.BootScanDetailView = false;
                        EventItem.InterfaceSelect = basedown_tcInterface.InterfaceInfos.Mode;
                        EventItem.NextRunMode = nextMode;
                    }
                    // The outcome is decided the same way as in RunningModeSwitch_Work: the flag
                    // is cleared, the request is raised, and only a true value passed to
                    // Set_AutoResetEvent within 7 s counts as success. This request does not set
                    // NewAttachFix.
                    inner_extEventResult = false;
                    evt_MainCommandRequest?.Invoke(this, EventItem); // New Rcv Packet Monitor Work mode chg call 
                    
                    //==========================================
                    // BootScan 결과 대기
                    __modeChangeResult = wait.WaitOne(7000);

                    /* change to event result value */
                    __modeChangeResult = inner_extEventResult;
                    //==========================================


                    if (__modeChangeResult == false)
                    {
                        Console.WriteLine("=============================================================");
                        Console.WriteLine("[WorkerBase] -> RunModeChange Fail :: Because Timeout Occur");
                        Console.WriteLine("=============================================================");
                        failReason = "Prp-ModeChangeTimeout";
                    }

                }


            }

            // Monitoring is restored from HotPlugAt_WorkExit only on success. After a scan timeout
            // it stays in the state set on entry.
            if (__modeChangeResult == true)
            {
                //Hot Plug Thread Enable UNLOCK (LINE_02 :: for PrepareWork)
                this.dev_hotplug_thread_ctrl(flashAccessProp.HotPlugAt_WorkExit);
            }



            // Unlike RunningModeSwitch_Work, this method reports a boot-scan failure as false, and
            // failReason holds "Prp-ModeChangeTimeout".
            return __modeChangeResult;
        }



        //Silent Control (BootScan X Request for Prepare Thread)
        protected void SilentCommunicator_Renewal()
        {
            // Creates the private HID communicator on first use. Later calls reuse it.
            if (silent_hid_communicator == null)
            {
                this.SilentCommunicator_Init();
            }

            // Passes false with the init flag set to the communicator's hot-plug control. This
            // happens before every silent scan in this class.
            this.silent_hid_communicator.HotPlugThread_Control(new RequestHotPlugThreadEnable(false, true));
        }


        DevInitFileManagement IniDeviceList;
        /// <summary>
        /// Builds the private HID communicator and fills its list of connectable devices from the
        /// device-list INI file. It then writes the communicator's final list back to that file.
        /// </summary>
        protected void SilentCommunicator_Init()
        {

            Console.WriteLine("======================== Silent Communicator Connectable Device List Reference Init");
            Console.WriteLine("");
            this.silent_hid_communicator = new Management_HID();

            //Create File
            IniDeviceList = new DevInitFileManagement(DevListFileProp.Dictionary, DevListFileProp.FileName);
            // The list starts empty, so if the file holds no sections, only the items added by
            // Set_HidenItemRecovery reach the communicator.
            List<DeviceConnectInfo> addItems = new List<DeviceConnectInfo>();
            addItems.Clear();


            // When IsNewGenSuccess is false, the built-in default device list is used. Otherwise
            // the valid items of every section in the file are collected, in section order.
            if (IniDeviceList.IsNewGenSuccess == false)// first time
            {
                //Default Device List 
                Console.WriteLine("\t >> Generate New Default Information");
                addItems = new List<DeviceConnectInfo>(DevListControl.getDefaultInitInfo());
            }
            else //already Files
            {
                Console.WriteLine("\t >> Already Information Matching");
                List<string> already_Sections = new List<string>(IniDeviceList.GetSections());

                Console.WriteLine("");
                foreach (var _key in already_Sections)
                {
                    foreach (var item in new List<DeviceConnectInfo>(IniDeviceList.GetValidDevItemVariable(_key)))
                    {
                        addItems.Add(item);
                    }
                }
            }

            //해당 INI File 기반으로 지원되는 Device List 
            var devList_InitNewInformation = new List<DeviceConnectInfo>(DevListControl.Set_HidenItemRecovery(addItems));

            // The list is copied into the communicator. DevConnItems_DefaultCheck then runs
            // against the communicator's own item list.
            this.silent_hid_communicator.DevConnItems_Addition(new List<DeviceConnectInfo>(devList_InitNewInformation));
            //EmptyCheck for at Init_Recovery, BootScan After
            this.silent_hid_communicator.DevConnItems_DefaultCheck();

            // Each item the communicator now holds is passed to DevUpdate. The returned
            // DevListAddResult is logged together with the item's title and converted ids.
            foreach (var item in this.silent_hid_communicator.DevConnItems_Get())
            {
                DevListAddResult res = IniDeviceList.DevUpdate(item);
                string log = "";
                log += "Result : [" + Enum.GetName(typeof(DevListAddResult), res) + " ]";
                log += ">> " + item.TITLE_NAME + " : " + DevListControl.Convert_IdToString(item);
                Console.WriteLine(log);
            }

            Console.WriteLine("=====================================================");
            Console.WriteLine("");
        }

        /// <summary>
        /// Runmode Check of silent Interaface
        /// </summary>
        /// <returns></returns>
        protected FLASH_RUN_MODE Get_SilentRunMode()
        {
            // Reads the run mode through the main Read channel, not through the silent
            // communicator. A failed read reports UNKNOWN_MODE.
            return this.getDeviceRunningInformation().Run_Mode;
        }


        /// <summary>
        /// Silent-Thread Sample Code
        /// </summary>
        /// <param name="innerSetNextMode"></param>
        /// <param name="RstType"></param>
        /// <param name="Remap"></param>
        /// <returns></returns>
        protected bool SilentFlashAccess_Common_Work(FLASH_RUN_MODE innerSetNextMode, CPU_RESET_MODE RstType, RemapStatus Remap)
        {
            // Changes run mode and then re-finds the same physical device by serial through the
            // silent scanner. The serial is taken from the currently selected path before any
            // reset.
            bool __modeChangeResult = false;

            //Check Device Run Mode
            FlashRunningStateInfo CurrDevModeStatus = this.getDeviceRunningInformation();
            bool ModeSwitchFlag = false;

            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("[SilentFlashAccess_Common_Work] Start Communicator DevPath -> [" + basedown_tcInterface.CurrentSel_Dev.DevPath() + "]");


            // The current mode is read once. A failed register switch returns false at once,
            // before any reset is issued.
            if (CurrDevModeStatus.Run_Mode != innerSetNextMode)
            {
                ModeSwitchFlag = true;
                MemoryWriteDetailResult ___RunModeResult = this.RunModeSwitch(CurrDevModeStatus.Run_Mode, innerSetNextMode);
                Console.WriteLine("[SilentFlashAccess_Common_Work] RunModeSwitch Result :: " + ___RunModeResult.Result.ToString());
                if (___RunModeResult.Result == false)
                {
                    return false;
                }
            }
            else
            {
                Console.WriteLine("[SilentFlashAccess_Common_Work] RunModeSwitch bypass (dest mode Equal)");
            }

            //Get Destination DevPath SerialValue at Data Structure
            string __DestinationSearchSerial = DaemonUtility.getDevSerialValue(basedown_tcInterface.CurrentSel_Dev.DevPath());
            // The serial is captured here because the search below matches scanned devices by
            // serial, not by path.
            Console.WriteLine("[SilentFlashAccess_Common_Work] Destination Port serial string : [" + __DestinationSearchSerial + "]");

            string interfaceSTR = Enum.GetName(typeof(INTERFACE_MODE), this.basedown_tcInterface.InterfaceInfos.Mode);
            string rstTypeSTR = Enum.GetName(typeof(CPU_RESET_MODE), RstType);
            string remapSTR = Enum.GetName(typeof(RemapStatus), Remap);


            Console.WriteLine("[SilentFlashAccess_Common_Work] CPU Reset Control -> "
                + "Interface Mode : [" + interfaceSTR + "] / "
                + "Reset Type : [" + rstTypeSTR + "] / "
                + "Remap status : [" + remapSTR + "]");


            // On USB nothing is reset unless a switch ran. ACTIVE then goes to CPU_Reset_Control,
            // which on USB writes its single fixed word, and every other reset type uses the
            // software reset.
            if (this.basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID)
            {

                if (ModeSwitchFlag == true)
                {
                    if (RstType == CPU_RESET_MODE.ACTIVE)
                    {
                        this.CPU_Reset_Control(RstType, Remap);
                    }
                    else
                    {
                        this.CPU_SW_Reset_Control();
                    }
                }
            }
            else
            {
                // Non-USB interfaces always get both resets, the requested hardware reset followed
                // by the software reset, whether or not the mode changed.
                this.CPU_Reset_Control(RstType, Remap);
                this.CPU_SW_Reset_Control();
            }

            __modeChangeResult = true;


            //On-Off 작동이 아닐때만 Auto 재연결 체크 진행
            if (ModeSwitchFlag == true)
            {
                if (this.basedown_tcInterface.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID)
                {
                    /* re-load silent position */
                    this.SilentCommunicator_Renewal();

                    // The search makes up to 5 × 10 = 50 attempts, each preceded by a 100 ms
                    // sleep, so at least about 5 s pass before it gives up with false.
                    int recheckRepeat = 5;
                    int recheckCnt = 10;

                    __modeChangeResult = false;
                    Console.WriteLine("[SilentFlashAccess_Common_Work] >>> Destination device Search Run <<<");
                    for (int testRepeat = 0; testRepeat < recheckRepeat; testRepeat++)
                    {

                        // A stop request ends the inner loop with false. Because the per-attempt
                        // checks only break out of the inner loop, this outer check is what ends
                        // the search.
                        if (this.isStop)
                        {
                            __modeChangeResult = false;
                            break;
                        };
                        for (int i = 0; i < recheckCnt; i += 1)
                        {
                            if (this.isStop)
                            {
                                __modeChangeResult = false;
                                break;
                            };

                            Thread.Sleep(100);
                            // Each attempt copies a fresh scan from the silent communicator and
                            // compares every scanned device's serial with the destination serial.
                            var scanList = new List<Management_HID.USBDeviceInfo>(this.silent_hid_communicator.GetScandevices());
                            Console.WriteLine(String.Format("\t\t [TotalCnt : {0}] / [SearchCnt : {1}] :: Do !! ScanDevice Count >({2})",
                                                            testRepeat,
                                                            i,
                                                            scanList.Count
                                )
                            );
                            foreach (var item in scanList)
                            {
                                string targetDevSerial = DaemonUtility.getDevSerialValue(item.DevPath());
                                // The first serial match selects that device through
                                // OnWorkerRequest and ends all loops. Non-matching devices are
                                // only logged.
                                if (__DestinationSearchSerial.Equals(targetDevSerial))
                                {
                                    Console.WriteLine("\t\t\t ::::: Destination Device Search OK :::::");
                                    /* find destination & set device path */
                                    this.SetSilentDeviceSelect(item);
                                    __modeChangeResult = true;
                                    break;
                                }
                                else
                                {
                                    Console.WriteLine("\t\t\t Destination Device Not Equal> Dest : " + __DestinationSearchSerial
                                                            + ", Curr : " + targetDevSerial);
                                }
                            }
                            if (__modeChangeResult == true) break;
                        }
                        if (__modeChangeResult == true) break;
                    }

                    /* wait 100 ms */
                    System.Threading.Thread.Sleep(100);
                }
            }

            Console.WriteLine("[SilentFlashAccess_Common_Work] -> RunModeChange Complete :: Result [" + __modeChangeResult.ToString().ToUpper() + "]");
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");
            // Returns true when no switch was needed, on non-USB interfaces after their resets, or
            // on USB once the device has been found again.
            return __modeChangeResult;
        }



        /// <summary>
        /// Does nothing until SilentCommunicator_Init has created the silent communicator, so every
        /// hot-plug pause or resume before that is silently skipped.
        /// </summary>
        protected void dev_hotplug_thread_ctrl(bool enable, bool withInit = false)
        {
            if (this.silent_hid_communicator != null)
            {
                //Hot Plug Thread Enable LOCK (LINE_01 :: for FinishWork)
                this.silent_hid_communicator.HotPlugThread_Control(new RequestHotPlugThreadEnable(enable, withInit));
            }
        }

        /// <summary>
        /// Declaration of Global Always Decision Target Value : Fw Binary Share Value 
        /// </summary>
        protected void DownloadAll_PrepareWork(Devices device, RemapStatus remap)
        {
            // Pauses hot-plug monitoring and sets bit 0x02 of the word at 0x400DB030. Unless remap
            // is REMAP_NOTHING, it then writes remap to 0x400DB00C. DownloadAll_FinishWork undoes
            // the bit and resumes monitoring.
            int RUN_BIT = 0;

            this.dev_hotplug_thread_ctrl(false);

            // The whole 4-byte word is parsed and written back, so every bit other than 0x02 keeps
            // the value just read.
            RUN_BIT = this.DataParser.ParsingByteToUnitSingle(this.Read(0x400DB030, 4).resultData, NumberOfBytes.WORD);

            RUN_BIT |= 0x02;
            Write(0x400DB030, this.DataParser.ParsingUnitToByte(RUN_BIT, NumberOfBytes.WORD));

            if (remap != RemapStatus.REMAP_NOTHING)
            {
                Write(0x400DB00C, this.DataParser.ParsingUnitToByte((int)remap, NumberOfBytes.WORD));
            }

        }
        /// <summary>
        /// Clears bit 0x02 at 0x400DB030 and then resumes hot-plug monitoring. The remap register
        /// is left as the prepare step wrote it.
        /// </summary>
        protected void DownloadAll_FinishWork(Devices device)
        {
            int RUN_BIT = 0;

            RUN_BIT = this.DataParser.ParsingByteToUnitSingle(this.Read(0x400DB030, 4).resultData, NumberOfBytes.WORD);

            // For example, a read of 0x00000006 is written back as 0x00000004.
            RUN_BIT &= ~0x02;

            Write(0x400DB030, this.DataParser.ParsingUnitToByte(RUN_BIT, NumberOfBytes.WORD));


            this.dev_hotplug_thread_ctrl(true);


        }

        /// <summary>
        /// Defaults to SAPPHIRE until SetDevice changes it. GetTargetMemory and
        /// GetTargetMemoryApplication both branch on this value.
        /// </summary>
        protected Devices TargetDevice = Devices.SAPPHIRE;
        /// <summary>
        /// The shared parser used by every register read-modify-write in this class.
        /// </summary>
        protected DataParserClass DataParser = new DataParserClass();


        public void SetDevice(Devices device)
        {
            this.TargetDevice = device;
        }

        /// <summary>
        /// For SAPPHIRE, the Sapphire memory information is returned without any device access.
        /// Otherwise the device is probed to choose the layout.
        /// </summary>
        protected TargetMemory GetTargetMemory(DeviceMemory memory)
        {
            if (this.TargetDevice == Devices.SAPPHIRE)
            {
                return memory.GetMemoryInformation(Devices.SAPPHIRE);
            }

            // Reads one word at 0x0010_b064. A zero value selects the THOR layout, and any other
            // value selects the Sapphire layout.
            WorkerResult OnTest_Mode = this.Read(0x0010_b064, 4);

            if (OnTest_Mode.IsSuccess == Touch_Comm_result.SUCCESS)
            {
                if (this.DataParser.ParsingByteToUnitSingle(OnTest_Mode.resultData, NumberOfBytes.WORD) == 0x00000000)
                {
                    return memory.GetMemoryInformation(Devices.THOR);
                }

                return memory.GetMemoryInformation(Devices.SAPPHIRE);
            }


            // A failed probe returns null, so callers must handle a missing memory layout.
            return null;
        }

        protected TargetMemory GetTargetMemoryApplication(BinWrite_info inner_info)
        {
            /* no flash setting for saphire, just recovery ram area */
            if (this.TargetDevice == Devices.SAPPHIRE)
            {
                // For SAPPHIRE, the target region is built directly from the write request: it
                // starts at Dest_Addr and is wrData.Length bytes long. Any other device returns
                // null.
                return new TargetMemory(Devices.SAPPHIRE, new MemoryInformation(inner_info.Dest_Addr, inner_info.wrData.Length));
            }

            return null;
        }


        /// <param name="Value">현재값</param>
        /// <param name="Max">Progressbar의 전체값 100일수도 있고, 1000, 10000 등. 값에 따라 소숫점 추가, Double.NaN으로 넣으면 MaxValue 변경 안됨</param>
        /// <param name="Msg">출력되는 메시지(null이면 노메시지)</param>
        /// <param name="percentEnable">퍼센트 출력 여부</param>
        protected void SetProgressValue(double Value, double Max, string Msg, bool percentEnable = true)
        {
            // With no bar set, progress calls are ignored. The field starts with its own
            // ProgressBar, so this check passes until SetProgressBar(null) is called.
            if (this.pb == null)
                return;

            // Dispatcher.Invoke runs the update synchronously on the bar's UI thread, so the
            // worker thread waits until the bar has been updated.
            this.pb.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {

                if (this.pb.IsIndeterminate == true)
                {
                    this.pb.IsIndeterminate = false;
                }

                // Passing Double.NaN for Max or Value keeps the bar's current value for that
                // setting.
                this.pb.Maximum = !Double.IsNaN(Max) ? Max : this.pb.Maximum;
                this.pb.Value = !Double.IsNaN(Value) ? Value : this.pb.Value;

                if (Msg != null)
                {
                    string _msg = "";
                    _msg += Msg;

                    if (percentEnable == true)
                    {
                        string _pMsg = "";
                        if (!Double.IsNaN(Max) && !Double.IsNaN(Value))
                        {
                            // For example, Value 250 and Max 1000 give 25.0, which is appended to
                            // the message as "[25.0%]". If either argument is NaN, no percentage
                            // is appended.
                            double p = (Value / Max) * 100.0;
                            _pMsg = String.Format("[{0:0.0}%]", p);
                        }
                        _msg += _pMsg;
                    }
                    // The text goes into the bar's Tag, not into any visible content. A null Msg
                    // leaves the previous Tag unchanged.
                    this.pb.Tag = _msg;
                }
            }));
        }

        /// <param name="Msg">출력되는 메시지(null이면 노메시지)</param>
        protected void SetProgressIndeterminate(string Msg)
        {
            if (this.pb == null)
                return;

            this.pb.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // Fills the bar before switching it to indeterminate, so Maximum and Value read
                // 100 while the bar is in that state.
                this.pb.Maximum = 100;
                this.pb.Value = 100;

                if (this.pb.IsIndeterminate == false)
                    this.pb.IsIndeterminate = true;

                if (Msg != null)
                {
                    string _msg = "";
                    _msg += Msg;
                    this.pb.Tag = _msg;

                }
            }));
        }


        /// <summary>
        /// Replaces the default bar. Passing null turns off all progress updates.
        /// </summary>
        public void SetProgressBar(ProgressBar bar)
        {
            this.pb = bar;
        }



        /// <summary>
        /// The default bar belongs to the thread that constructs the worker, and its Dispatcher is
        /// bound to that thread.
        /// </summary>
        private ProgressBar pb = new ProgressBar();
        private byte[] TmpReadBuff = new byte[4];


        /// <summary>
        /// Stays null until SetTouch_Interface is called. Every reset and mode method reads
        /// InterfaceInfos.Mode from it.
        /// </summary>
        private ITouch_Communicator basedown_tcInterface = null;

        public void SetTouch_Interface(ITouch_Communicator TcInterface)
        {
            this.basedown_tcInterface = TcInterface;
        }



        /// <summary>
        /// 기본 인터페이스 불가능
        /// </summary>
        /// <param name="selDevPath"></param>
        /// <returns></returns>
        protected bool SetSilentDeviceSelect(string selDevPath)
        {
            // Selects a device by exact path through the silent scanner. It returns true only when
            // the path is found and an OnWorkerRequest subscriber exists to receive the selection.
            Management_HID.USBDeviceInfo _windevObject = null;

            bool FoundFlag = false;

            // Creating or refreshing the silent communicator first means a scan is possible even
            // if it was never initialised.
            this.SilentCommunicator_Renewal();
            try
            {
                // Paths are compared with an exact, case-sensitive Equals. The first match wins.
                var _scans = new List<Management_HID.USBDeviceInfo>(this.silent_hid_communicator.GetScandevices());
                FoundFlag = false;
                foreach (var item in _scans)
                {
                    if (selDevPath.Equals(item.DevPath()))
                    {
                        _windevObject = item;
                        FoundFlag = true;
                        break;
                    }
                }
            }
            catch
            {
                // Any exception during the scan or the comparison makes the selection fail with
                // false.
                return false;
            }

            /* set silent interface */
            if (_windevObject != null)
            {
                if (FoundFlag == true)
                {
                    RequestDeviceSilentSelectionEventArgs req = new RequestDeviceSilentSelectionEventArgs(_windevObject);
                    // Selection is requested by raising the same OnWorkerRequest event that Read
                    // and Write use, this time with a RequestDeviceSilentSelectionEventArgs.
                    if (OnWorkerRequest != null)
                    {
                        OnWorkerRequest(this, req);
                        return true;
                    }
                }
            }


            return false;
        }


        /// <summary>
        /// Raises the selection request for an already scanned device, with no check on it. If
        /// there is no subscriber, nothing happens.
        /// </summary>
        protected void SetSilentDeviceSelect(Management_HID.USBDeviceInfo selDev)
        {
            RequestDeviceSilentSelectionEventArgs req = new RequestDeviceSilentSelectionEventArgs(selDev);
            if (OnWorkerRequest != null) OnWorkerRequest(this, req);
        }

        protected TargetDevType GetCurrentTargetType()
        {
            try
            {
                // Any exception while reading the connected-device properties, including one from
                // an unset interface, is reported as UNKNOWN_DEV.
                var prop = ConnDevPropMethod.GetDevProp(basedown_tcInterface);
                return prop.DeviceType;
            }
            catch
            {
                return TargetDevType.UNKNOWN_DEV;
            }
        }



        /// <summary>
        /// Carries two kinds of argument object from this class: RequestCommunicationItem for Read
        /// and Write, and RequestDeviceSilentSelectionEventArgs for device selection.
        /// </summary>
        public event EventHandler OnWorkerRequest;




        /// <summary>
        /// Only sets the flag; the flag is never cleared here. A Read or Write already waiting
        /// still runs to its reply or its timeout.
        /// </summary>
        public void RequestStop()
        {
            this.isStop = true;
        }
    }
}
