/*
 * Holds the parameter set for a panel test and the workers that talk to the device during that
 * test. PanelTestParameterVariables collects named ParamStream entries in two groups. Active items
 * have byte sizes that add up to a total, and the start address comes from the first stream added;
 * excluded items get numbered keys. The BaseDownloader workers each run Do: they read device
 * memory through Read at a stream's Addr.Apply (the done check also writes), log to the console,
 * and raise OnWorkerComplete with SUCCESS or FAIL. PanelTestResultAddressSetWorker turns raw reads
 * into buffer addresses with display settings per value type, and PanelTestDoneCheckWorker polls a
 * flag word until a done bit appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// Shared key name for the reference data node, kept as a static readonly string so every user
    /// reads the same instance.
    /// </summary>
    [System.Serializable]
    public static class PANEL_TEST_NODE_ITEM
    {
        public static readonly string REF_DATA = "RefValue";
    }

    [System.Serializable]
    public class PanelTestParameterVariables
    {
        #region Method Main Parameter -> NODE_ADDR;
        /// <summary>
        /// Taken from the Addr of the first stream added while the item list is empty; cClear does
        /// not reset it, so it keeps its old value until the next first add.
        /// </summary>
        public AddressInfo StartAddr
        {
            get;
            set;
        }
        public int ReadLength
        {
            get;
            set;
        }
        /// <summary>
        /// Returns 0 instead of throwing when the item dictionary has not been created.
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (Items == null)
                    return 0;
                else
                    return Items.Count;
            }
        }
        public List<int> RefValues
        {
            get;
            set;
        }
        /// <summary>
        /// Adds up ByteSize over active items only; excluded items never count. For example, three
        /// streams of 2, 2 and 4 bytes give 8.
        /// </summary>
        public int VariablesTotalByteSize
        {
            get
            {
                int byteSum = 0;
                foreach(var item in Items)
                {
                    // Byte Sum
                    byteSum += item.Value.ByteSize;
                }
                
                return byteSum;
            }
        }
        public PARAM_AREA_SEL ReadSelector
        {
            get;
            set;
        }

        public PanelTestType PanelTestMode
        {
            get;
            set;
        }
        public Dictionary<string, ManualNodeDataSet> NodeDataInfos
        {
            get;
            set;
        }
        /// <summary>
        /// Active streams keyed by caller name; ItemCount, VariablesTotalByteSize and getList all
        /// read this same dictionary.
        /// </summary>
        private Dictionary<string, ParamStream> Items = new Dictionary<string, ParamStream>();
        /// <summary>
        /// Excluded streams, stored under keys that cExcludedAdd builds by appending a running
        /// number.
        /// </summary>
        private Dictionary<string, ParamStream> Excluded_Items = new Dictionary<string, ParamStream>();
        #endregion

        public PanelTestParameterVariables()
        {
            // cClear runs first so that both dictionaries and RefValues exist before any property
            // is used.
            this.cClear();
            StartAddr = new AddressInfo();
            ReadLength = 0;
            ReadSelector = PARAM_AREA_SEL.Default;
            PanelTestMode = PanelTestType.Reference_Gathering;
            NodeDataInfos = new Dictionary<string, ManualNodeDataSet>();
            NodeDataInfos.Clear();
            RefValues = new List<int>();
            RefValues.Clear();
        }
        /// <summary>
        /// Empties both stream dictionaries in place, recreating either one if it is null.
        /// RefValues gets a new list, so a list reference a caller held earlier is no longer
        /// connected.
        /// </summary>
        public void cClear()
        {
            if (Items == null)
                Items = new Dictionary<string, ParamStream>();
            Items.Clear();

            if (Excluded_Items == null)
                Excluded_Items = new Dictionary<string, ParamStream>();
            Excluded_Items.Clear();

            RefValues = new List<int>();
            RefValues.Clear();
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so changes made by the caller show up in
        /// ItemCount and the byte total.
        /// </summary>
        public Dictionary<string, ParamStream> getList()
        {
            if (Items == null)
                this.cClear();
            return Items;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a key that is already present, so each name
        /// may be added once between clears. Only the first add after an empty state sets
        /// StartAddr.
        /// </summary>
        public void cAdd(string keyVal, ParamStream newData)
        {
            if (Items == null)
                this.cClear();
            
            if(Items.Count <= 0)
                StartAddr = newData.Addr;

            Items.Add(keyVal, newData);
        }

        /// <summary>
        /// A key that is absent, or a null dictionary, is ignored silently; the stored ParamStream
        /// object itself is changed, not a copy.
        /// </summary>
        public void cSetValue(string keyVal, object setValue)
        {
            if (Items != null)
            {
                if (Items.ContainsKey(keyVal))
                {
                    Items[keyVal].objVal = setValue;
                }
            }
        }

        /// <summary>
        /// StartAddr also follows the active item count here. If nothing active exists yet, each
        /// excluded add overwrites it with that stream's address.
        /// </summary>
        public void cExcludedAdd(string keyVal, ParamStream newData)
        {
            if (Excluded_Items == null)
            {
                Excluded_Items = new Dictionary<string, ParamStream>();
                Excluded_Items.Clear();
            }
                
            if (Items.Count <= 0)
                StartAddr = newData.Addr;

            // The key is the given name plus the new count. Adding "A" and then "B" gives "A1" and
            // "B2"; adding "A" twice gives "A1" and "A2", so repeats do not collide.
            Excluded_Items.Add(keyVal + (Excluded_Items.Count + 1).ToString() , newData);
        }


        public Dictionary<string, ParamStream> getExcludedList()
        {
            if (Excluded_Items == null)
            {
                Excluded_Items = new Dictionary<string, ParamStream>();
                Excluded_Items.Clear();
            }

            return Excluded_Items;
        }

        /// <summary>
        /// Dictionary.Remove returns false for a missing key and does not throw, so removing an
        /// unknown name has no effect.
        /// </summary>
        public void cRemove(string keyVal)
        {
            if (Items == null)
                this.cClear();
            if (Items.Count > 0)
                Items.Remove(keyVal);
        }
    }

    /// <summary>
    /// Reads, for each source stream, a word holding a buffer address, and pairs it with display
    /// settings built from the panel basic info.
    /// </summary>
    public class PanelTestResultAddressSetWorker : BaseDownloader
    {
        public Dictionary<ParamStream, PanelTestResultData> resultAddressList { get; set; } = new Dictionary<ParamStream, PanelTestResultData>();
        public List<ParamStream> SrcAddrTypeItems { get; set; }
        /// <summary>
        /// Replaced through setBasicInfo; Do checks its ValidState, and its sensing and driving
        /// counts give the grid size.
        /// </summary>
        private protected PanelBasicInfo innerPanelBasic = new PanelBasicInfo();


        public PanelTestResultAddressSetWorker(List<ParamStream> addrTypeItems)
        {
            resultAddressList = new Dictionary<ParamStream, PanelTestResultData>();
            resultAddressList.Clear();
            // The incoming list is copied, so later changes to the caller's list do not affect a
            // run.
            SrcAddrTypeItems = new List<ParamStream>(addrTypeItems);
            innerPanelBasic = new PanelBasicInfo();
        }

        public void setBasicInfo(PanelBasicInfo panBasic)
        {
            innerPanelBasic = panBasic;
        }
        /// <summary>
        /// Results are collected in resultAddressList, and Do never clears that dictionary. A
        /// stream already present from an earlier run would make Dictionary.Add throw.
        /// </summary>
        public override void Do()
        {
            foreach (ParamStream paramStream in SrcAddrTypeItems)
            {
                PanelTestResultData newData = new PanelTestResultData();

                // The read happens before the basic info check, so a communication failure is
                // reported even when the basic info is invalid.
                WorkerResult result = Read(paramStream.Addr.Apply, paramStream.ByteSize);
                if (result.IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    Console.WriteLine("---------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t  PanelTestResultAddressSetWorker : Communication Fail");
                    Console.WriteLine("");
                    Console.WriteLine("---------------------------------------");
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    }
                    // Entries added for earlier streams stay in resultAddressList after an early
                    // FAIL return.
                    return;
                }

                if (innerPanelBasic.ValidState == true)
                {
                    newData.ParamType = paramStream.Type;
                    // The raw bytes read from the stream are combined into one unsigned word,
                    // which is the buffer address printed below as eight hex digits.
                    newData.Address = getAddressValue(result.resultData);
                    newData.NodeInfo = getNodeInfoSet(paramStream.Type);
                    resultAddressList.Add(paramStream, newData);
                }
                else
                {
                    Console.WriteLine("---------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t  PanelTestResultAddressSetWorker : Basic Information Invalid Status");
                    Console.WriteLine("");
                    Console.WriteLine("---------------------------------------");
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    }

                    return;
                }
            }


            Console.WriteLine("--------------------------------------- <Panel Test Result Infomation> ");
            Console.WriteLine("");
            int addrCnt = 0;
            foreach (var item in resultAddressList)
            {
                addrCnt++;
                Console.WriteLine("===[" + addrCnt.ToString() + "]");
                Console.WriteLine("\t\t Variable Type : [" + Enum.GetName(typeof(ParamValueType), item.Value.ParamType) + "]");
                Console.WriteLine("\t\t Buffer Address : [" + String.Format("0x{0:X8}", item.Value.Address) + "]");
            }
            Console.WriteLine("");
            Console.WriteLine("---------------------------------------");


            if (OnWorkerComplete != null)
            {
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
            }
        }

        /// <summary>
        /// Converts the read bytes into a uint through util_AddressMake.ByteArrayToWord; the byte
        /// order follows that helper.
        /// </summary>
        private uint getAddressValue(byte[] objArray)
        {
            return util_AddressMake.ByteArrayToWord(objArray);
        }

        /// <summary>
        /// Every type starts from the panel's sensing-by-driving grid with the same value range and
        /// margins. The switch then sets element width, number base and sign. Types not listed keep
        /// the defaults of ManualNodeInfo.
        /// </summary>
        private ManualNodeInfo getNodeInfoSet(ParamValueType type)
        {
            ManualNodeInfo newNodeInfo = new ManualNodeInfo();


            newNodeInfo.SensCnt_Column = innerPanelBasic.SensingNumber;
            newNodeInfo.DrvCnt_Row = innerPanelBasic.DrivingNumber;
            newNodeInfo.ValueRange = new RangeInfoV2(false, 0, 2000);
            newNodeInfo.ValueRange.MinMarginPercent = 1.3;
            newNodeInfo.ValueRange.MaxMarginPercent = 1.3;
            newNodeInfo.ColorRangeInfoV2s = new NodeColorRangeInfoV2s();
            switch (type)
            {
                case ParamValueType.AddrFr:
                case ParamValueType.AddrSig:
                    newNodeInfo.Unit = NumberOfBytes.HWORD;
                    newNodeInfo.NumBase = NumberBase.Decimal;
                    newNodeInfo.DataSign = Sign.Signed;
                    break;

                case ParamValueType.AddrTmp16:
                    newNodeInfo.Unit = NumberOfBytes.HWORD;
                    newNodeInfo.NumBase = NumberBase.Decimal;
                    newNodeInfo.DataSign = Sign.Signed;
                    break;

                case ParamValueType.AddrTmp32:
                    newNodeInfo.Unit = NumberOfBytes.WORD;
                    newNodeInfo.NumBase = NumberBase.Decimal;
                    newNodeInfo.DataSign = Sign.Signed;
                    break;

                case ParamValueType.AddrRef:
                    newNodeInfo.Unit = NumberOfBytes.HWORD;
                    newNodeInfo.NumBase = NumberBase.Decimal;
                    newNodeInfo.DataSign = Sign.Unsigned;
                    break;

                case ParamValueType.AddrJitMin:
                case ParamValueType.AddrJitMax:
                case ParamValueType.AddrEmptyJitDiff:
                    newNodeInfo.Unit = NumberOfBytes.HWORD;
                    newNodeInfo.NumBase = NumberBase.Decimal;
                    newNodeInfo.DataSign = Sign.Signed;
                    break;

                case ParamValueType.AddrTole:
                    newNodeInfo.Unit = NumberOfBytes.HWORD;
                    newNodeInfo.NumBase = NumberBase.Decimal;
                    newNodeInfo.DataSign = Sign.Signed;
                    break;

                case ParamValueType.AddrResNode:
                    newNodeInfo.Unit = NumberOfBytes.BYTE;
                    newNodeInfo.NumBase = NumberBase.Decimal;
                    newNodeInfo.DataSign = Sign.Signed;
                    newNodeInfo.ColorRangeInfoV2s.Type = ColorRangeType.RangeSelector;
                    newNodeInfo.ColorRangeInfoV2s.RangeInfoV2s.Clear();
                    // range Set
                    for (int i = 0; i < 6; i++)
                    {
                        ColorRangeOption newColorRange = new ColorRangeOption();

                        newColorRange.Min = PANEL_TEST_STATUS.getResultBit(PanelResultBit.ERR_OPEN);

                        newColorRange.Max = PANEL_TEST_STATUS.getResultBit(PanelResultBit.ERR_OPEN);

                        for(int j = 1; j <= i; j++)
                            newColorRange.Max += PANEL_TEST_STATUS.getResultBit((PanelResultBit)j);

                        // Single Color;
                        newColorRange.ColorType = ColorSelType.ColorSingle;
                        // The color comes from the enum value equal to the band index, so band i
                        // is drawn in the color of PanelResultBit value i.
                        newColorRange.SingleColorSel = PANEL_TEST_STATUS.getResultColor((PanelResultBit)i);

                        newNodeInfo.ColorRangeInfoV2s.RangeInfoV2s.Add(newColorRange);
                    }
                    break;

                case ParamValueType.AddrOfst:
                    newNodeInfo.SensCnt_Column = innerPanelBasic.SensingNumber;
                    // Offset data is one row wide: a single line of sensing values rather than the
                    // full grid.
                    newNodeInfo.DrvCnt_Row = 1;
                    newNodeInfo.Unit = NumberOfBytes.HWORD;
                    newNodeInfo.NumBase = NumberBase.Decimal;
                    newNodeInfo.DataSign = Sign.Signed;
                    break;
                default:
                    break;
            }

            return newNodeInfo;
        }

        public override event EventHandler OnWorkerComplete;
    }

    /// <summary>
    /// Polls a status word on the device until the done bit is set, then writes the word back with
    /// its top bit cleared.
    /// </summary>
    public class PanelTestDoneCheckWorker : BaseDownloader
    {
        /// <summary>
        /// With 50 checks spaced 200 ms apart, polling waits at least 10 seconds in sleep alone
        /// before reporting a timeout.
        /// </summary>
        private const int DONE_CHECK_INTERVAL_MS = 200;
        private const int DONE_CHECK_MAX_CNT = 50;
        public ParamStream innerDoneStream { get; set; }

        public PanelTestDoneCheckWorker(ParamStream doneCheck)
        {
            innerDoneStream = doneCheck;
        }

        public override void Do()
        {
            WorkerResult result;
            UInt32 DONE_Parsed;
            bool FlgCmdDONE = false;

            Console.WriteLine("--------------------------------------- <Panel Test Result Infomation> ");
            Console.WriteLine("");
            for (int i = 0; i < DONE_CHECK_MAX_CNT; i++)
            {
                FlgCmdDONE = false;
                Console.WriteLine("===[" + (i + 1).ToString() + "]");
                
                // The sleep comes before each read, so even the first check waits 200 ms.
                System.Threading.Thread.Sleep(DONE_CHECK_INTERVAL_MS);

                result = Read(innerDoneStream.Addr.Apply, innerDoneStream.ByteSize);
                if (result.IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    Console.WriteLine("---------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t  PanelTestDoneCheckWorker : Communication Fail");
                    Console.WriteLine("");
                    Console.WriteLine("---------------------------------------");
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    }
                    return;
                }

                DataParserClass parser = new DataParserClass();

                // Only the first four bytes of the read are parsed, as a WORD.
                DONE_Parsed = parser.ParsingByteToUint32(result.resultData, NumberOfBytes.WORD);
                Console.WriteLine("\t\t PanelTest Result Data : [" + String.Format("0x{0:X8}", DONE_Parsed) + "]");

                if (PANEL_TEST_STATUS.ValueToBitSetStatus(DONE_Parsed, PanelResultBit.WORK_DONE) == true)
                {
                    FlgCmdDONE = false;
                    Console.WriteLine("---------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t  PanelTestDoneCheckWorker : Panel Test DONE");
                    Console.WriteLine("");
                    Console.WriteLine("---------------------------------------");

                    // Clear DONE status;
                    UInt32 writeData = (DONE_Parsed &  0x7FFFFFFF);

                    WorkerResult writeResult = null;
                    // Up to five write attempts; the loop stops at the first SUCCESS.
                    for (int clearDoneCnt = 0; clearDoneCnt < 5; clearDoneCnt++)
                    {
                        writeResult = Write(innerDoneStream.Addr.Apply, parser.ParsingUint32ToByte(writeData, NumberOfBytes.WORD));
                        if (writeResult.IsSuccess == Touch_Comm_result.SUCCESS)
                            break;
                    }

                    if (writeResult != null && writeResult.IsSuccess == Touch_Comm_result.SUCCESS)
                    {
                        if (OnWorkerComplete != null)
                        {
                            // The event carries the original read result, whose data still has the
                            // done bit set, not the value that was written back.
                            OnWorkerComplete(this, result);
                        }
                        return;
                    }
                }
            }
            // Reached after all checks without a successful clear. If the five writes fail,
            // polling simply continues, so a done bit that stays set is seen again on the next
            // check.
            Console.WriteLine("");
            Console.WriteLine("---------------------------------------");

            if (FlgCmdDONE == false)
            {
                Console.WriteLine("---------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("\t\t  PanelTestDoneCheckWorker : Max Repeat Check Count Over");
                Console.WriteLine("");
                Console.WriteLine("---------------------------------------");
                if (OnWorkerComplete != null)
                {
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                }
                return;
            }
        }

        public override event EventHandler OnWorkerComplete;
    }

    /// <summary>
    /// Runs the Excel form setup of the given builder once and reports true or false through its
    /// own delegate event instead of the BaseDownloader event.
    /// </summary>
    class PanelTestWorker_ExcelFormBuilder
    {
        #region Delegate

        public delegate void OnWorkerMethodCompleteDelegate(bool result);
        public event OnWorkerMethodCompleteDelegate OnWorkerComplete;

        #endregion
        protected IPanelExcelBuild innerExcelBuilder { get; set; }

        public PanelTestWorker_ExcelFormBuilder(IPanelExcelBuild excelBuilder)
        {
            innerExcelBuilder = excelBuilder;
        }

        /// <summary>
        /// The result is false when no builder was given or when Init_ExcelDocumentForm throws;
        /// exceptions are swallowed and turn into a false result.
        /// </summary>
        public void WorkerMethod()
        {
            bool FlgResult = false;

            try
            {
                if (innerExcelBuilder != null)
                {
                    innerExcelBuilder.Init_ExcelDocumentForm();
                    FlgResult = true;
                }
            }
            catch
            {
                
            }

            // A full garbage collection is forced after form setup, before the result is reported.
            System.GC.Collect();

            OnWorkerComplete(FlgResult);
        }
    }

    /// <summary>
    /// Reads one result word once with no polling, logs it in hex and decimal, and passes the raw
    /// read result to listeners.
    /// </summary>
    public class PanelTestNearFarResultReadWorker : BaseDownloader
    {
        public ParamStream innerNearFarStream { get; set; }

        public PanelTestNearFarResultReadWorker(ParamStream nearFarStream)
        {
            innerNearFarStream = nearFarStream;
        }

        public override void Do()
        {
            WorkerResult result;
            UInt32 Result_Parsed = 0;

            Console.WriteLine("--------------------------------------- <Panel Test Result Infomation> ");
            Console.WriteLine("");
            result = Read(innerNearFarStream.Addr.Apply, innerNearFarStream.ByteSize);
            if (result.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                Console.WriteLine("---------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("\t\t  PanelTestNearFarResultReadWorker : Communication Fail");
                Console.WriteLine("");
                Console.WriteLine("---------------------------------------");
                if (OnWorkerComplete != null)
                {
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                }
                return;
            }

            DataParserClass parser = new DataParserClass();
            // Only the first four bytes are interpreted; the full response stays in result for the
            // event handler.
            Result_Parsed = parser.ParsingByteToUint32(result.resultData, NumberOfBytes.WORD);
            Console.WriteLine("\t\t PanelTest NearFar Result Data(HEX) : [" + String.Format("0x{0:X8}", Result_Parsed) + "]");
            Console.WriteLine("\t\t PanelTest NearFar Result Data(DEC) : [" + Result_Parsed + "]");
            Console.WriteLine("---------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("\t\t  PanelTestNearFarResultReadWorker : Panel Test DONE");
            Console.WriteLine("");
            Console.WriteLine("---------------------------------------");
            if (OnWorkerComplete != null)
            {
                OnWorkerComplete(this, result);
            }
        }

        public override event EventHandler OnWorkerComplete;
    }

    /// <summary>
    /// Reads a fixed-length block from a raw address and keeps a copy in ResultBuff for the caller
    /// after completion.
    /// </summary>
    public class PanelTestVariableReadWorker : BaseDownloader
    {
        protected UInt32 ReadAddress;
        protected int Length;
        public byte[] ResultBuff { get; set; }
        private string MyClassName = "N/A";

        public PanelTestVariableReadWorker(UInt32 addr, int length)
        {
            MyClassName = this.GetType().Name;
            ReadAddress = addr;
            Length = length;
            // The buffer is sized up front, so ResultBuff has Length zero bytes even before Do
            // runs or if the read fails.
            ResultBuff = new byte[length];

        }

        public override void Do()
        {
            Console.WriteLine("--------------------------------------- <Panel Parameter Read> ");
            Console.WriteLine("");

            WorkerResult result = Read(ReadAddress, Length);
            if (result.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                Console.WriteLine("\t\t  PanelTestVariableReadWorker : Communication Fail");
                Console.WriteLine("");
                Console.WriteLine("---------------------------------------");
                if (OnWorkerComplete != null)
                {
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                }
                return;
            }

            // A new array is used on each run, so a reference to the previous ResultBuff does not
            // change.
            ResultBuff = new byte[Length];
            // Copies the smaller of the two lengths. A short reply leaves the tail zero; for
            // example, Length 8 with 6 bytes returned gives 6 data bytes and then 2 zeros. A
            // longer reply is cut to Length bytes.
            Buffer.BlockCopy(result.resultData, 0, ResultBuff, 0, Math.Min(ResultBuff.Length, result.resultData.Length));

            // Logs only the bytes actually copied, starting at the read address.
            Debug_Print.NormalReadBuffPrint((UInt32)ReadAddress, Math.Min(ResultBuff.Length, result.resultData.Length), ResultBuff.ToList<byte>(), "PanelTestVariable Read", 16);

            Console.WriteLine("---------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("\t\t  PanelTestVariableReadWorker : Panel Test DONE");
            Console.WriteLine("");
            Console.WriteLine("---------------------------------------");
            if (OnWorkerComplete != null)
            {
                // Listeners run before the final log lines, so output from their handlers appears
                // ahead of the closing separator.
                OnWorkerComplete(this, result);
            }

            Console.WriteLine("");
            Console.WriteLine("---------------------------------------");
        }

        public override event EventHandler OnWorkerComplete;
    }
}
