/*
 * Small worker classes built on BaseDownloader, each doing one device step in Do() and reporting
 * the outcome by raising its own OnWorkerComplete with a WorkerResult marked SUCCESS or FAIL. The
 * steps are writing a command buffer or a keyed sequence of address/value words, checking device
 * recovery, polling the state block after a parameter store, padding write blocks to 8-byte
 * alignment with bytes read back from the device, and switching run mode followed by a CPU reset.
 * Every Do raises the event at most once per call, and nothing is reported when no handler is
 * attached. ProgressCountBuild tracks a byte-count progress value, and CustomSeqWorker holds one
 * address/value pair for the sequence writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Main_App
{
    public class RamWorkerWrite_HostCmd : BaseDownloader
    {
        protected uint Address;
        protected byte[] CommandData;

        /// <summary>
        /// A null cmd leaves CommandData null, which makes Do report FAIL without touching the
        /// device.
        /// </summary>
        public RamWorkerWrite_HostCmd(uint addr, byte[] cmd = null)
        {
            this.Address = addr;
            this.CommandData = null;
            if (cmd != null)
            {
                this.CommandData = new byte[cmd.Length];
                // After this assignment CommandData refers to the caller's own array, so changes
                // the caller makes before Do runs are what gets written.
                this.CommandData = cmd;
            }
        }
        public override void Do()
        {
            Console.WriteLine($":Worker Do :::>>> RamWorkerWrite_HostCmd");

            if (CommandData != null)
            {                
                // The buffer is written in one call starting at Address; on a failed write the
                // same buffer is handed back in the FAIL result.
                if (this.Write(Address, this.CommandData.ToList<byte>()).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    if (this.OnWorkerComplete != null)
                    {
                        this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, this.CommandData));
                    }
                    return;
                }

                // A fixed 200 ms pause follows a successful write, so the SUCCESS report arrives
                // at least that long after the write returns.
                Thread.Sleep(200);
                if(this.OnWorkerComplete != null)
                {
                    this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, this.CommandData));
                }
            }
            else
            {
                if (this.OnWorkerComplete != null)
                {
                    this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                }
                return;
            }
        }

        public override event EventHandler OnWorkerComplete;
    }


    public class WorkerTestHotPlugControl : BaseDownloader
    {
        /// <summary>
        /// The toggle argument is not stored, and Do reports SUCCESS with no device access.
        /// </summary>
        public WorkerTestHotPlugControl(bool toggle)
        {
        }
        public override void Do()
        {
            if (this.OnWorkerComplete != null)
            {
                this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
            }
        }

        public override event EventHandler OnWorkerComplete;
    }



    /// <summary>
    /// Tracks progress as a byte count against MaxValue; every assignment to MaxValue also resets
    /// CurrentValue to zero.
    /// </summary>
    public class ProgressCountBuild
    {
        private double maxValue;
        public double MaxValue
        {
            get { return maxValue; }
            // Values of zero or below are stored as 0, and the reset of currValue here happens on
            // every set, including the additions in addCompleteVal.
            private set
            {
                if (value > 0)
                {
                    this.maxValue = value;
                }
                else
                {
                    this.maxValue = 0;
                }
                this.currValue = 0;
            }
        }

        private double currValue;
        public double CurrentValue {
            get { return currValue; }
            private set { this.currValue = value; }
        }

        public ProgressCountBuild(double MaxByteCount)
        {
            this.MaxValue = MaxByteCount;
        }

        /// <summary>
        /// Adds to the running count and clamps at MaxValue; with MaxValue 1000, calls of 600 and
        /// then 600 return 600 and then 1000.
        /// </summary>
        public double getCurrVal(double completeByteCount)
        {
            this.CurrentValue += completeByteCount;
            if(this.CurrentValue > this.MaxValue)
            {
                this.CurrentValue = this.MaxValue;
            }

            return this.CurrentValue;
        }

        public double getCompleteVal()
        {
            return this.MaxValue;
        }

        /// <summary>
        /// Raising the maximum mid-run also restarts the count at zero through the setter, so
        /// earlier getCurrVal progress is lost.
        /// </summary>
        public void addCompleteVal(double addVal)
        {
            this.MaxValue += addVal;
        }

        public void addCompleteVal_fromBinInfo(BinWrite_info addInfo)
        {
            this.MaxValue += addInfo.wrData.Length;
        }

        /// <summary>
        /// The net effect is MaxValue minus 70, which also becomes CurrentValue; with MaxValue 1000
        /// this gives 930, and with MaxValue below 70 the result is negative.
        /// </summary>
        public double beforeFinishValSetting()
        {
            double byteSize = 0;
            byteSize = this.MaxValue - 140;

            byteSize += 70;

            this.CurrentValue = byteSize;

            return byteSize;
        }

        /// <summary>
        /// Sums the data lengths of all blocks plus the margin; an empty list with no margin yields
        /// 0, and blocks of 100 and 200 bytes with margin 50 yield 350.
        /// </summary>
        public void setMaxValueFromBin(List<BinWrite_info> input_bins, double margin = 0)
        {
            double sumVal = 0;
            foreach(BinWrite_info item in input_bins)
            {
                sumVal += item.wrData.Length;
            }

            sumVal += margin;
            this.MaxValue = sumVal;

        }


    }


    public class WorkerTestProgressBar : BaseDownloader
    {

        public WorkerTestProgressBar()
        {

        }
        /// <summary>
        /// Moves the bar from 0 to 100 in twenty steps of 5 with a 300 ms wait before each step,
        /// about six seconds in total.
        /// </summary>
        public override void Do()
        {
            this.SetProgressValue(0, 100, "Start Progress",true);

            for (int i = 0; i < 20; i++)
            {
                All_EmemRegister.MsDelay(300);
                this.SetProgressValue(5 * (i + 1), 100, "Start Progress", true);
            }

            if (this.OnWorkerComplete != null)
            {
                this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
            }
        }

        public override event EventHandler OnWorkerComplete;
    }



    public class DeviceDetectWorker : BaseDownloader
    {
        private RequestHidDeviceRecovery_Control RecoverReqItem;
        public DeviceDetectWorker(RequestHidDeviceRecovery_Control reqItems)
        {
            RecoverReqItem = reqItems;
        }

        public override void Do()
        {
            // The boolean from DeviceRecoveryCheck maps directly to SUCCESS or FAIL; no device
            // data goes into the result.
            if (DeviceRecoveryCheck(RecoverReqItem))
            {
                if (this.OnWorkerComplete != null)
                {
                    this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
                }
            }
            else
            {
                if (this.OnWorkerComplete != null)
                {
                    this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                }
            }
        }

        public override event EventHandler OnWorkerComplete;
    }




    public class WorkerParamStoreCompleteAction : BaseDownloader
    {
        public CompleteAction ActCommand;

        // 최대 체크 횟수
        private const int REPEAT_CHECK_MAX_COUNT = 3;
        // 체크 간 대기 시간
        private const int REPEAT_CHECK_INTERVAL_MS = 100;

        public WorkerParamStoreCompleteAction(CompleteAction act)
        {
            this.ActCommand = act;
        }

        /// <summary>
        /// Reads four bytes from the state-info address up to three times, waiting 100 ms before
        /// each attempt, and stops at the first read that succeeds.
        /// </summary>
        public override void Do()
        {
            FlashRunningStateInfo resultData = new FlashRunningStateInfo();

            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine(" [ PARAM STORE COMPLETE ACTION] ");
            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");

            // 여러 번 반복 체크
            WorkerResult result;
            for (int i = 0; i < REPEAT_CHECK_MAX_COUNT; i++)
            {
                Thread.Sleep(REPEAT_CHECK_INTERVAL_MS);
                result = this.Read(DeviceInformation.STATE_INFO_ADDRESS, 4);
                // On a failed read, resultData still holds the previous value (a fresh instance
                // until a read succeeds), so the logged run mode is not from this attempt.
                if (result.IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    Console.WriteLine("\t\t Empty Flash RunMode Read Result : Fail - " + (i + 1).ToString());
                    Console.WriteLine("\t\t\t\t Run Mode : " + Enum.GetName(typeof(FLASH_RUN_MODE), resultData.Run_Mode));
                }
                else
                {
                    resultData = new FlashRunningStateInfo();
                    // The parsed run mode is only logged; success is decided by the read status
                    // alone, and the raw read result is what the handler receives.
                    resultData = DeviceInformation.Parsing_DeviceInfo(result.resultData);
                    Console.WriteLine("\t\t Empty Flash RunMode Read Result");
                    Console.WriteLine("\t\t\t\t Run Mode : " + Enum.GetName(typeof(FLASH_RUN_MODE), resultData.Run_Mode));

                    Console.WriteLine("---------------------------------------");
                    Console.WriteLine("\t\t  PARAM Complete After action Success");
                    Console.WriteLine("---------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("-----------------------------------------------");
                    Console.WriteLine("-----------------------------------------------");

                    if (this.OnWorkerComplete != null)
                    {
                        this.OnWorkerComplete(this, result);
                    }
                    return;
                }
            }

            // 실패 시
            Console.WriteLine("---------------------------------------");
            Console.WriteLine("\t\t  PARAM Complete After action Fail");
            Console.WriteLine("---------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("-----------------------------------------------");
            if (OnWorkerComplete != null)
            {
                this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
            }
        }

        public override event EventHandler OnWorkerComplete;
    }




    public class WorkerTestAlignData : BaseDownloader
    {
        protected byte[] protectDataArray;
        protected List<BinWrite_info> binWrite_info = new List<BinWrite_info>();

        protected List<BinWrite_info> binWrite_info_Remake = new List<BinWrite_info>();

        public WorkerTestAlignData(List<BinWrite_info> in_info)
        {
            this.binWrite_info = in_info;
        }
        /// <summary>
        /// Checks every block against 8-byte alignment and stores each block, either as given or
        /// rebuilt, in binWrite_info_Remake in the original order.
        /// </summary>
        public override void Do()
        {
            FlashWriteInfo_AlignResult alignRes;
            FlashInfoComm_Result newAlignInfo;

            // Clearing first keeps blocks from an earlier Do call from piling up in the remade
            // list.
            this.binWrite_info_Remake.Clear();

            int align_size = 8;


            foreach (var item in this.binWrite_info)
            {
                alignRes = GetWriteAlign.AlignCheck(item, align_size);

                if (!alignRes.AlignSuccess)
                {
                    // When a rebuild fails, resultValue is left unset; the worker reports FAIL and
                    // stops without adding the block to the remade list.
                    newAlignInfo = Rebuild_BinWrite_info(item, alignRes);
                    if (newAlignInfo.resultValue == null)
                    {
                        if (this.OnWorkerComplete != null)
                        {
                            this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                        }
                        return;
                    }
                }
                else
                {
                    newAlignInfo = new FlashInfoComm_Result();
                    newAlignInfo.isSuccess = Touch_Comm_result.SUCCESS;
                    newAlignInfo.resultValue = item;
                }



                // The rebuilt list stays in the field only; the SUCCESS result below carries no
                // data.
                this.binWrite_info_Remake.Add(newAlignInfo.resultValue);
            }


            if(this.OnWorkerComplete != null)
            {
                this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
            }


        }

        /// <summary>
        /// Widens a misaligned block to the aligned range by prefixing device bytes read before it
        /// and appending device bytes read after it; the new block starts at HeaderStartAddr.
        /// </summary>
        private FlashInfoComm_Result Rebuild_BinWrite_info(BinWrite_info source_info, FlashWriteInfo_AlignResult AlignInfo)
        {
            BinWrite_info newAlignInfo = new BinWrite_info();
            FlashInfoComm_Result resResult = new FlashInfoComm_Result();

            byte[] Header_data = null;
            byte[] Tail_data = null;

            if (AlignInfo.HeaderSize > 0)
            {
                Header_data = new byte[AlignInfo.HeaderSize];
                // Reads HeaderSize bytes at HeaderStartAddr; if fewer come back, the rest of
                // Header_data stays zero because the copy length is the smaller of the two.
                WorkerResult readRes = this.Read(AlignInfo.HeaderStartAddr, AlignInfo.HeaderSize);
                resResult.isSuccess = readRes.IsSuccess;
                if (readRes.IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    resResult.isSuccess = readRes.IsSuccess;
                    return resResult;
                }

                Buffer.BlockCopy(readRes.resultData, 0, Header_data, 0, Math.Min(readRes.resultData.Length, Header_data.Length));
            }

            if (AlignInfo.TailSize > 0)
            {
                Tail_data = new byte[AlignInfo.TailSize];
                // The tail read fetches TailDataLength bytes but keeps only the last TailSize of
                // them; with TailDataLength 8 and TailSize 3, bytes 5 to 7 are copied.
                WorkerResult readRes = this.Read(AlignInfo.TailStartAddr, AlignInfo.TailDataLength);
                resResult.isSuccess = readRes.IsSuccess;
                if (readRes.IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    resResult.isSuccess = readRes.IsSuccess;
                    return resResult;
                }

                Buffer.BlockCopy(readRes.resultData, (AlignInfo.TailDataLength - AlignInfo.TailSize), Tail_data, 0, Tail_data.Length);
            }

            // New Align 정보
            newAlignInfo.type = source_info.type;
            newAlignInfo.Dest_Addr = AlignInfo.HeaderStartAddr;
            // The layout is header, then source data, then tail; a header of 3, 10 source bytes
            // and a tail of 3 give a 16-byte block.
            newAlignInfo.wrData = new byte[AlignInfo.HeaderSize + AlignInfo.TailSize + source_info.wrData.Length];

            if (AlignInfo.HeaderSize > 0)
            {
                Buffer.BlockCopy(Header_data, 0, newAlignInfo.wrData, 0, AlignInfo.HeaderSize);
            }
            Buffer.BlockCopy(source_info.wrData, 0, newAlignInfo.wrData, AlignInfo.HeaderSize, source_info.wrData.Length);
            if (AlignInfo.TailSize > 0)
            {
                Buffer.BlockCopy(Tail_data, 0, newAlignInfo.wrData, AlignInfo.HeaderSize + source_info.wrData.Length, AlignInfo.TailSize);
            }

            resResult.resultValue = newAlignInfo;

            return resResult;
        }

        public override event EventHandler OnWorkerComplete;
    }




    public class AppModeChangeCmd : BaseDownloader
    {
        public bool EnterBoot { get; set; }

        public AppModeChangeCmd(bool modeCmd)
        {
            this.EnterBoot = modeCmd;
        }

        /// <summary>
        /// The hot-plug thread control is switched off before the mode switch and reset and
        /// switched back on afterwards, bracketing the device reset; completion is reported as
        /// SUCCESS once these calls return.
        /// </summary>
        public override void Do()
        {
            this.dev_hotplug_thread_ctrl(false, false);

            if (this.EnterBoot)
            {
                // EnterBoot chooses BOOTLOADER as the second argument; otherwise APPLICATION is
                // passed for both.
                this.RunModeSwitch(FLASH_RUN_MODE.APPLICATION, FLASH_RUN_MODE.BOOTLOADER);
            }
            else
            {
                this.RunModeSwitch(FLASH_RUN_MODE.APPLICATION, FLASH_RUN_MODE.APPLICATION);
            }

            this.CPU_Reset_Control(CPU_RESET_MODE.PULSE, RemapStatus.REMAP_NOTHING);

            this.dev_hotplug_thread_ctrl(true, true);

            if (this.OnWorkerComplete != null)
            {
                this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
            }
        }

        public override event EventHandler OnWorkerComplete;
    }


    // CUSTOM WORKER JUST FOR COMMAND SEQUENCE
    public static class CustomSeqWorkerInfo
    {
        public static readonly string INIT_COMMAND_NAME = "UnknownCommand";
    }

    /// <summary>
    /// Holds one named address/value command; the value is kept both as a uint and as the
    /// word-sized byte list that gets written.
    /// </summary>
    public class CustomSeqWorker
    {

        public string CommandName { get; set; } = CustomSeqWorkerInfo.INIT_COMMAND_NAME;
        public uint Address { get; set; }

        /// <summary>
        /// The four zero bytes apply only until Value is set, and the constructor always sets it.
        /// </summary>
        private List<byte> _byteList = new List<byte>()
        {
            0,0,0,0
        };
        private uint _value;
        public uint Value { 
            get { return _value; } 
            // Each assignment rebuilds the byte list from the new value through
            // ParsingUint32ToByte with WORD size, so ByteList always follows the latest Value.
            set
            {
                _value = value;
                DataParserClass dataParser = new DataParserClass();
                this._byteList = new List<byte>(dataParser.ParsingUint32ToByte(this._value, NumberOfBytes.WORD));
            }  
        }
        public List<byte> ByteList 
        { 
            // Returns the internal list itself rather than a copy, so edits through it change what
            // gets written without updating Value.
            get { return  _byteList; } 
        }

        public CustomSeqWorker (string Cmd, uint addr, uint val)
        {
            this.CommandName = Cmd;
            this.Address = addr;
            this.Value   = val;
        }

    }

    public class SeqWorkerWrite_CustomCommand : BaseDownloader
    {
        protected uint Address;
        protected byte[] CommandData;

        protected Dictionary<int, CustomSeqWorker> SeqCommandInfos;
        protected int CommandCount;

        public SeqWorkerWrite_CustomCommand(Dictionary<int, CustomSeqWorker> cmdList)
        {
            // The dictionary is copied, so adding or removing entries in the caller's dictionary
            // afterwards does not change the sequence, though the CustomSeqWorker objects are
            // shared.
            this.SeqCommandInfos = new Dictionary<int, CustomSeqWorker>(cmdList);
            this.CommandCount = this.SeqCommandInfos.Count;
        }

        public override void Do()
        {
            Console.WriteLine($"Worker Do :::>>> SeqWorkerWrite_CustomCommand");

            if (SeqCommandInfos != null && SeqCommandInfos.Count > 0)
            {
                // Entries are fetched by the keys 0 to Count-1, so keys must run contiguously from
                // 0; with keys 1, 2 and 3, looking up key 0 throws KeyNotFoundException.
                for (int i = 0; i < CommandCount; i++)
                {
                    DataParserClass dataParser = new DataParserClass();

                    uint Addr = SeqCommandInfos[i].Address;
                    // A copy of ByteList is written, and the same bytes are parsed back into a
                    // uint only to format the log text as 0x followed by eight hex digits.
                    List<byte> data = new List<byte>(SeqCommandInfos[i].ByteList);
                    uint readVal = dataParser.ParsingByteToUint32(data.ToArray(), NumberOfBytes.WORD);
                    string strVal = string.Format("0x{0:X8}", readVal);
                    // The sequence stops at the first failed write; commands already written stay
                    // applied and later ones are not sent.
                    if (this.Write(Addr, data).IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        Console.WriteLine($"Worker Fail :::>>>At >> Addr : " + string.Format("0x{0:X8}", Addr) + ", Value : " + strVal);

                        if (this.OnWorkerComplete != null)
                        {
                            this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, this.CommandData));
                        }
                        return;
                    }
                    Console.WriteLine($"\t\tCustomSeqWorker[" + i + "] :::>>> Success " + $" // Addr : " + string.Format("0x{0:X8}", Addr) + ", Value : " + strVal);
                }

                if (this.OnWorkerComplete != null)
                {
                    Console.WriteLine($"Worker Complete");
                    this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, this.CommandData));
                }
                return;
            }
            else
            {
                if (this.OnWorkerComplete != null)
                {
                    this.OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                }
                return;
            }
        }

        public override event EventHandler OnWorkerComplete;
    }
}
