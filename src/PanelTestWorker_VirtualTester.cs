/*
 * Runs a touch-panel test on the connected controller by reading and writing its registers through
 * the inherited Read and Write calls. Do brackets the work. PanelTest_Prepare_Work_For024 sets up
 * the chip, RuningCore performs the measurements, and PanelTest_Finish_Work_For024 restores the
 * chip. TestResultUpload then turns the per-node arrays into byte payloads in PanelResultData, and
 * OnWorkerComplete reports SUCCESS or FAIL. RuningCore works in stages: it checks the
 * configuration, programs the touch core, averages offset and reference frames, then checks open,
 * short and offset, then resistance and jitter. Every node array is laid out row by row, with
 * index equal to drive line times TchCoreProp.OrderCount.Sensing plus sensing column. So the order
 * arrays built by SetOrderingArray must be set before any measurement.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Main_App.OBRERIX_DEF;

namespace Main_App
{
    public class PanelTestWorker_VirtualTester : BaseDownloader
    {
        /// <summary>
        /// Averaged offset values filled by TouchPanelTester_TouchGetOffsetData.
        /// TCH_OffsetDataApply indexes them by sensing column, so one entry per column is needed,
        /// not one per node.
        /// </summary>
        public short[] Base_Offset16;
        public short[] Base_Signal16;

        /// <summary>
        /// Holds the most recent raw frame read during reference sensing, converted to Int16. It is
        /// set to null at the start of offset sensing.
        /// </summary>
        public short[] Base_tmp16;
        public int[] Base_tmp32;

        /// <summary>
        /// Per-node result flags as bytes. Each error or skip bit is ORed here and into
        /// Base_ResultNode_HWORD in the same step. This byte copy is the one uploaded as
        /// AddrResNode.
        /// </summary>
        public byte[] Base_ResultNode_BYTE;
        public UInt16[] Base_ResultNode_HWORD;

        /// <summary>
        /// Signed percent deviation of each node's signal from its reference, capped at 30000 in
        /// magnitude. It is negative when the signal is at or below the reference.
        /// </summary>
        public short[] Base_SignalToleranceRes;
        /// <summary>
        /// Lowest value seen per node across the jitter frames. Base_JitterMax holds the highest,
        /// and their difference is the jitter.
        /// </summary>
        public short[] Base_JitterMin;
        public short[] Base_JitterMax;

        /// <summary>
        /// Receives one halfword per sensing column from TCH_Run_NoiseOffsetSensing. It is reset to
        /// null before each run and stays null when that run reads nothing.
        /// </summary>
        private short[] TmpOffsetSensingBuff;
        /// <summary>
        /// Set true just before a sensing start is written to MAIN_CTRL, and false after the
        /// polling loop in TCH_Sensing_WaitBusy sees completion.
        /// </summary>
        private Boolean g_isSensingBusy;

        private TCH_ChannelSet_t TCH_ChannelSet;
        private Debugging_info Info;
        private FrequenceInformation_t FreqHoppingInfo;

        /// <summary>
        /// Set by the UART and GPIO restore methods when a driving line routed to pins X12 to X15
        /// is configured. They are read back only through the matching getters.
        /// </summary>
        private bool uart_tx_tch_x14_en;
        private bool uart_rx_tch_x15_en;
        private bool gpio_tch_x12_x13_en;

        /// <summary>
        /// Raised once at the end of Do, with a WorkerResult of SUCCESS or FAIL.
        /// </summary>
        public override event EventHandler OnWorkerComplete;

        /// <summary>
        /// Panel settings loaded by TouchPanelTester_ConfigInit. SetOrderingArray writes the
        /// driving and sensing counts into it, and TOUCH_PANEL_TEST_DONE writes the final result
        /// bits into it.
        /// </summary>
        public PanelTest_Config_Type g_panelSettings;

        /// <summary>
        /// Reference value per node, compared against Base_Signal16 in mass-production mode. A
        /// value of -1 marks a node to skip. The list must hold at least Driving times Sensing
        /// entries, because the checks index it up to that count.
        /// </summary>
        public List<int> InsertedRefValues { get; set; } = new List<int>();

        public List<Int16> Base_Frame16 = new List<Int16>();

        /// <summary>
        /// Filled from Base_Signal16 only in Reference_Gathering mode, and uploaded as the AddrRef
        /// payload.
        /// </summary>
        public List<Int16> g_refValueBuf = new List<Int16>();

        /// <summary>
        /// Position within TchCoreProp.X_Order of the configured far and near Tx lines.
        /// TouchPanelTester_ConfigCheck finds them, and the resistance check uses them as row
        /// numbers.
        /// </summary>
        public int g_logicalValueOfTxLineFar;
        public int g_logicalValueOfTxLineNear;

        /// <summary>
        /// Fixed by the constructor. It decides which result types are uploaded and whether
        /// RuningCore stops after reference sensing.
        /// </summary>
        public PanelTestType PanelTestMode { get; private set; }

        public Dictionary<string, ParamStream> InnerPanelTestVariables { get; set; } = new Dictionary<string, ParamStream>();

        /// <summary>
        /// Rebuilt on every RuningCore call by ResultStreamInit. JitterDiffContentBuild may later
        /// add one extra AddrEmptyJitDiff entry.
        /// </summary>
        public Dictionary<ParamStream, PanelTestResultData> PanelResultData { get; set; } = new Dictionary<ParamStream, PanelTestResultData>();

        /// <summary>
        /// The keys select which parameter types TestResultUpload fills for the current mode. Each
        /// value receives a copy of the bytes uploaded for that type.
        /// </summary>
        protected Dictionary<ParamValueType, Byte[]> ResultReadFlags { get; set; } = new Dictionary<ParamValueType, byte[]>();

        /// <summary>
        /// Copies the list, so later changes to the caller's list do not affect this tester. It
        /// also resets the tolerance values kept from an earlier run.
        /// </summary>
        public void RefValueUpdate(List<Int32> refValues)
        {
            InsertedRefValues = new List<Int32>(refValues);

            innerToleranceValue = new List<object>();
            innerToleranceValue.Clear();
        }

        public void ResultBufferInit()
        {
            innerToleranceValue = new List<object>();
            innerToleranceValue.Clear();
        }

        /// <summary>
        /// Builds one empty result entry for each panel variable of a result type, and chooses
        /// which types will be uploaded. An entry's node geometry and unit come from
        /// getNodeInfoSet, using the current drive and sensing counts. It is called from RuningCore
        /// after the configuration check, so the counts are already set.
        /// </summary>
        public void ResultStreamInit(Dictionary<string, ParamStream> panelTestVariables)
        {
            PanelResultData = new Dictionary<ParamStream, PanelTestResultData>();
            PanelResultData.Clear();

            List<ParamStream> fromData = new List<ParamStream>();
            fromData.Clear();

            foreach (KeyValuePair<string, ParamStream> dump in panelTestVariables)
            {
                int typeIndex = (int)dump.Value.Type;
                // Keeps only types whose enum value is 9 through 20. The bounds are exclusive, so
                // 8 and 21 are left out.
                if ((typeIndex > 8) && (typeIndex < 21))
                {
                    fromData.Add(dump.Value);
                }
            }

            foreach (ParamStream selected in fromData)
            {
                PanelTestResultData nodeData = new PanelTestResultData();

                // Entries are added only while InnerPanelBasic.ValidState is true. Otherwise
                // PanelResultData stays empty and TestResultUpload has nothing to fill.
                if (InnerPanelBasic.ValidState)
                {
                    nodeData.ParamType = selected.Type;
                    // uint.MaxValue marks an entry with no device address, so the upload log shows
                    // 0xFFFFFFFF for it.
                    nodeData.Address = uint.MaxValue;
                    nodeData.NodeInfo = getNodeInfoSet(selected.Type, TchCoreProp.OrderCount.Driving, TchCoreProp.OrderCount.Sensing);
                    // Dictionary.Add throws if an equal ParamStream key is already present.
                    PanelResultData.Add(selected, nodeData);
                }
            }

            ResultReadFlags = new Dictionary<ParamValueType, byte[]>();
            ResultReadFlags.Clear();

            switch (PanelTestMode)
            {
                // Reference gathering uploads only the reference frame and the node flags.
                case PanelTestType.Reference_Gathering:
                    ResultReadFlags.Add(ParamValueType.AddrRef, null);
                    ResultReadFlags.Add(ParamValueType.AddrResNode, null);
                    break;

                // Mass-production mode uploads the signal, jitter minimum and maximum, tolerance,
                // offset, and node flags.
                case PanelTestType.MassProduct_Test:
                    ResultReadFlags.Add(ParamValueType.AddrSig, null);
                    ResultReadFlags.Add(ParamValueType.AddrJitMin, null);
                    ResultReadFlags.Add(ParamValueType.AddrJitMax, null);
                    ResultReadFlags.Add(ParamValueType.AddrTole, null);
                    ResultReadFlags.Add(ParamValueType.AddrOfst, null);
                    ResultReadFlags.Add(ParamValueType.AddrResNode, null);
                    break;

                // Any other mode leaves ResultReadFlags empty, so no payloads are produced.
                default:
                    //  NOT Serviced Type -> Nothing to do!
                    break;
            }

            ResultBufferInit();
        }

        protected List<object> innerToleranceValue { get; set; }
        protected List<object> innerJitterDiffValue { get; set; }

        /// <summary>
        /// Collects ERR and DONE bits across all stages. RuningCore runs the resistance and jitter
        /// stages only if no bit in the low 16 is set after the open/short/offset stage.
        /// </summary>
        public uint PanelTestResultBits { get; set; }

        /// <summary>
        /// Converts each measured array into a byte payload and into decoded cell objects on its
        /// PanelResultData entry. Only types with a key in ResultReadFlags are handled. Do calls it
        /// only after RuningCore returns true.
        /// </summary>
        public void TestResultUpload()
        {
            // Iterates a snapshot of the entries rather than the live dictionary.
            Dictionary<ParamStream, PanelTestResultData> uploadBuff = new Dictionary<ParamStream, PanelTestResultData>(PanelResultData);

            foreach (KeyValuePair<ParamStream, PanelTestResultData> dump in uploadBuff)
            {
                if (ResultReadFlags.ContainsKey(dump.Key.Type))
                {
                    uint getAddr = dump.Value.Address;
                    // Expected byte length is rows times columns times the unit, with (int)Unit
                    // used as a byte count. For example, 16 by 8 nodes with a two-byte unit give
                    // 256.
                    int getRaw = (dump.Value.NodeInfo.DrvCnt_Row * dump.Value.NodeInfo.SensCnt_Column * (int)dump.Value.NodeInfo.Unit);

                    // This zeroed placeholder stays in place when no source data exists. When data
                    // exists it is replaced below with an array sized to the actual byte count.
                    ResultReadFlags[dump.Key.Type] = new byte[getRaw];
                    List<byte> tmpBuff = new List<byte>();

                    switch (dump.Key.Type)
                    {
                        // Node flags are already bytes, so they are copied as they are, without
                        // unit conversion.
                        case ParamValueType.AddrResNode:
                            tmpBuff = new List<byte>();
                            foreach (byte splitData in Base_ResultNode_BYTE)
                            {
                                tmpBuff.Add(splitData);
                            }
                            break;

                        case ParamValueType.AddrRef:
                            // Empty unless a Reference_Gathering run has filled the buffer.
                            if (g_refValueBuf.Count > 0)
                            {
                                tmpBuff = DataParser.ParsingUnitToByte(g_refValueBuf, dump.Value.NodeInfo.Unit);
                            }
                            break;

                        case ParamValueType.AddrSig:
                            if (Base_Signal16 != null)
                            {
                                tmpBuff = DataParser.ParsingUnitToByte(new List<Int16>(Base_Signal16), dump.Value.NodeInfo.Unit);
                            }
                            break;

                        case ParamValueType.AddrJitMin:
                            if (Base_JitterMin != null)
                            {
                                tmpBuff = DataParser.ParsingUnitToByte(new List<Int16>(Base_JitterMin), dump.Value.NodeInfo.Unit);
                            }
                            break;

                        case ParamValueType.AddrJitMax:
                            if (Base_JitterMax != null)
                            {
                                tmpBuff = DataParser.ParsingUnitToByte(new List<Int16>(Base_JitterMax), dump.Value.NodeInfo.Unit);
                            }
                            break;

                        case ParamValueType.AddrTole:
                            if (Base_SignalToleranceRes != null)
                            {
                                tmpBuff = DataParser.ParsingUnitToByte(new List<Int16>(Base_SignalToleranceRes), dump.Value.NodeInfo.Unit);
                            }
                            break;

                        case ParamValueType.AddrOfst:
                            if (Base_Offset16 != null)
                            {
                                tmpBuff = DataParser.ParsingUnitToByte(new List<Int16>(Base_Offset16), dump.Value.NodeInfo.Unit);
                            }
                            break;

                        default:
                            break;
                    }

                    // An empty buffer means the source array was null or empty. That entry then
                    // keeps no payload or cell values from this call.
                    if (tmpBuff.Count > 0)
                    {
                        String typeName = Enum.GetName(typeof(ParamValueType), dump.Key.Type);

                        // The address is logged only. For entries from ResultStreamInit it is
                        // uint.MaxValue.
                        String valueAddr = string.Format("0x{0:X8}", getAddr);
                        String valueLen = string.Format("{0:D}", getRaw);

                        Console.WriteLine("\t\t\t\t  Result Type : [" + typeName + "] ->> ADDR : [" + valueAddr + "] / Length : [" + valueLen + "]");

                        int index = 0;

                        // Both destinations are sized to the converted data, not to getRaw, so a
                        // short source yields a short payload.
                        ResultReadFlags[dump.Key.Type] = new byte[tmpBuff.Count];
                        PanelResultData[dump.Key].PanelTestPayload = new byte[tmpBuff.Count];

                        index = 0;
                        for (; index < tmpBuff.Count; index++)
                        {
                            ResultReadFlags[dump.Key.Type][index] = (byte)tmpBuff.ToArray()[index];
                            PanelResultData[dump.Key].PanelTestPayload[index] = (byte)tmpBuff.ToArray()[index];
                        }

                        // Decodes the same bytes back into per-cell values using the node unit,
                        // for display.
                        PanelResultData[dump.Key].NodeCellObjectValues = new List<Object>(PanelTestResultNodeObjectBuild(tmpBuff.ToArray(), dump.Value.NodeInfo));
                    }
                }
            }
        }

        /// <summary>
        /// Decodes raw bytes into one object per cell. The flag passed to the parser is true only
        /// for the Double cell type and false otherwise.
        /// </summary>
        private List<Object> PanelTestResultNodeObjectBuild(Byte[] rawValues, ManualNodeInfo NodeInfos)
        {
            List<Object> cellObjects = new List<object>();

            switch (NodeInfos.CellNumberType)
            {
                case ManualNodeCellNumberType.Double:
                    cellObjects = new List<object>(DataParser.ParsingByteToObjectUnit(rawValues, NodeInfos.Unit, true));
                    break;

                default:
                    cellObjects = new List<object>(DataParser.ParsingByteToObjectUnit(rawValues, NodeInfos.Unit, false));
                    break;
            }

            return cellObjects;
        }

        /// <summary>
        /// Describes how one result grid is shaped and shown. It sets rows, columns, a 0 to 2000
        /// display range with 1.3 margins, and per type the unit and sign. Types not listed keep
        /// only the geometry and range.
        /// </summary>
        private ManualNodeInfo getNodeInfoSet(ParamValueType type, int drvCnt, int sensCnt)
        {
            ManualNodeInfo returnInfo = new ManualNodeInfo();

            returnInfo.SensCnt_Column = sensCnt;
            returnInfo.DrvCnt_Row = drvCnt;

            returnInfo.ValueRange = new RangeInfoV2(false, 0, 2000);
            returnInfo.ValueRange.MinMarginPercent = 1.3;
            returnInfo.ValueRange.MaxMarginPercent = 1.3;

            returnInfo.ColorRangeInfoV2s = new NodeColorRangeInfoV2s();

            switch (type)
            {
                case ParamValueType.AddrFr:
                case ParamValueType.AddrSig:
                    returnInfo.Unit = NumberOfBytes.HWORD;
                    returnInfo.NumBase = NumberBase.Decimal;
                    returnInfo.DataSign = Sign.Signed;
                    break;

                case ParamValueType.AddrTmp16:
                    returnInfo.Unit = NumberOfBytes.HWORD;
                    returnInfo.NumBase = NumberBase.Decimal;
                    returnInfo.DataSign = Sign.Signed;
                    break;

                case ParamValueType.AddrTmp32:
                    returnInfo.Unit = NumberOfBytes.WORD;
                    returnInfo.NumBase = NumberBase.Decimal;
                    returnInfo.DataSign = Sign.Signed;
                    break;

                // Reference values are the only type marked Unsigned here.
                case ParamValueType.AddrRef:
                    returnInfo.Unit = NumberOfBytes.HWORD;
                    returnInfo.NumBase = NumberBase.Decimal;
                    returnInfo.DataSign = Sign.Unsigned;
                    break;

                case ParamValueType.AddrJitMin:
                case ParamValueType.AddrJitMax:
                case ParamValueType.AddrEmptyJitDiff:
                    returnInfo.Unit = NumberOfBytes.HWORD;
                    returnInfo.NumBase = NumberBase.Decimal;
                    returnInfo.DataSign = Sign.Signed;
                    break;

                case ParamValueType.AddrTole:
                    returnInfo.Unit = NumberOfBytes.HWORD;
                    returnInfo.NumBase = NumberBase.Decimal;
                    returnInfo.DataSign = Sign.Signed;
                    break;

                // Result nodes are single bytes and are drawn through a colour range selector
                // rather than a numeric scale.
                case ParamValueType.AddrResNode:
                    returnInfo.Unit = NumberOfBytes.BYTE;
                    returnInfo.NumBase = NumberBase.Decimal;
                    returnInfo.DataSign = Sign.Signed;

                    returnInfo.ColorRangeInfoV2s.Type = ColorRangeType.RangeSelector;
                    returnInfo.ColorRangeInfoV2s.RangeInfoV2s.Clear();

                    // Builds six colour bands. Each band starts at the ERR_OPEN bit value. Its
                    // upper bound adds the bit values of PanelResultBit 1 through the band index,
                    // and its colour comes from that index. Band 0 has equal Min and Max.
                    for (int colindex = 0; colindex < 6; colindex++)
                    {
                        ColorRangeOption rangeOption = new ColorRangeOption();

                        rangeOption.Min = PANEL_TEST_STATUS.getResultBit(PanelResultBit.ERR_OPEN);
                        rangeOption.Max = PANEL_TEST_STATUS.getResultBit(PanelResultBit.ERR_OPEN);

                        for (int innerindex = 1; innerindex <= colindex; innerindex++)
                        {
                            // Casts the loop index to PanelResultBit, so enum members with values
                            // 1 through 5 are used directly.
                            rangeOption.Max += PANEL_TEST_STATUS.getResultBit((PanelResultBit)innerindex);
                        }

                        rangeOption.ColorType = ColorSelType.ColorSingle;
                        rangeOption.SingleColorSel = PANEL_TEST_STATUS.getResultColor((PanelResultBit)colindex);
                        returnInfo.ColorRangeInfoV2s.RangeInfoV2s.Add(rangeOption);
                    }
                    break;

                // Offset data has one value per sensing column, so the grid is forced to a single
                // row. Its payload length is then columns times the unit.
                case ParamValueType.AddrOfst:
                    returnInfo.SensCnt_Column = sensCnt;
                    returnInfo.DrvCnt_Row = 1;
                    returnInfo.Unit = NumberOfBytes.HWORD;
                    returnInfo.NumBase = NumberBase.Decimal;
                    returnInfo.DataSign = Sign.Signed;
                    break;

                default:
                    break;
            }

            return returnInfo;
        }

        public List<object> ResultNode = new List<object>();
        public List<object> ResultOffset = new List<object>();
        public List<object> ResultSignalValue = new List<object>();
        public List<object> ResultRefValue = new List<object>();
        public List<object> ResultToleranceValue = new List<object>();
        public List<object> ResultJitterDiff = new List<object>();

        /// <summary>
        /// Holds the drive and sensing order arrays and their counts, which size every node array
        /// in this class. SetOrderingArray replaces the whole object.
        /// </summary>
        public TchCoreInfos TchCoreProp { get; set; } = new TchCoreInfos();

        public PanelBasicInfo InnerPanelBasic { get; set; } = new PanelBasicInfo();

        /// <summary>
        /// Copies the variables and fixes the mode. It then builds the line ordering and loads the
        /// settings, so counts and settings exist before Do runs.
        /// </summary>
        public PanelTestWorker_VirtualTester
            (Dictionary<string, ParamStream> panelTestVariables, PanelTestType testMode)
        {
            InnerPanelTestVariables = new Dictionary<string, ParamStream>(panelTestVariables);
            PanelTestMode = testMode;

            // TouchPanelTester_ConfigInit replaces g_panelSettings right after this call. The
            // counts written here are therefore lost, which is why TouchPanelTester_ConfigCheck
            // calls SetOrderingArray again.
            SetOrderingArray(InnerPanelTestVariables);

            TouchPanelTester_ConfigInit();
        }

        /// <summary>
        /// Derives the physical order of drive and sensing lines from the panel variables. It
        /// stores them with their counts in a fresh TchCoreProp, copies the counts into
        /// g_panelSettings, and resets InnerPanelBasic. It returns false if either order array
        /// cannot be built. Callers in this class ignore that result.
        /// </summary>
        public bool SetOrderingArray(Dictionary<string, ParamStream> panelTestVariables)
        {
            TchCoreProp = new TchCoreInfos();

            TchCoreProp.OrdInfos = TCH_Method.GetOrderInfos(panelTestVariables);

            // The sizes these calls return are not kept. Only the order arrays built below are
            // used.
            TCH_Method.GetOrderSize(TchCoreProp.OrdInfos.Drv_Half_0, TchCoreProp.OrdInfos.Drv_Half_1);
            TCH_Method.GetOrderSize(TchCoreProp.OrdInfos.Sens_Half_0, TchCoreProp.OrdInfos.Sens_Half_1);

            int[] drvOrder = null;
            string drvOrderError = "";

            if (!TCH_Method.GetOrderArray
                (TchCoreProp.OrdInfos.Drv_Half_0, TchCoreProp.OrdInfos.Drv_Half_1,
                ref drvOrder, ref drvOrderError))
            {
                // TchCoreProp has already been replaced at this point, so an early return leaves
                // X_Order and Y_Order unset and the counts at their defaults.
                return false;
            }

            int[] senOrder = null;
            string senOrderError = "";

            if (!TCH_Method.GetOrderArray
                             (TchCoreProp.OrdInfos.Sens_Half_0, TchCoreProp.OrdInfos.Sens_Half_1,
                             ref senOrder, ref senOrderError))
            {
                return false;
            }

            TchCoreProp.X_Order = drvOrder; // "[x] [x] [] ..." -> [0] [1] [2] ..
            TchCoreProp.Y_Order = senOrder; // "[] [y] ..." -> [0] [1] ..

            // Everything sized per node later in the class uses these two lengths multiplied
            // together.
            TchCoreProp.OrderCount.Driving = drvOrder.Length;
            TchCoreProp.OrderCount.Sensing = senOrder.Length;

            // Copying the counts here lets TouchPanelTester_ConfigCheck reject a panel with no
            // drive or sensing lines.
            g_panelSettings.Driving_Num = TchCoreProp.OrderCount.Driving;
            g_panelSettings.Sensing_Num = TchCoreProp.OrderCount.Sensing;

            InnerPanelBasic = new PanelBasicInfo();

            InnerPanelBasic.SensingNumber = g_panelSettings.Sensing_Num;
            InnerPanelBasic.DrivingNumber = g_panelSettings.Driving_Num;
            // uint.MaxValue marks the reference buffer as having no device address.
            InnerPanelBasic.RefBuffAddress = uint.MaxValue;

            Console.WriteLine("");

            return true;
        }

        /// <summary>
        /// Puts the chip into test state before any touch-core access. It powers the device through
        /// the inherited hotplug control, sets bit 1 of register 0xF104 by read-modify-write, and
        /// writes the remap selection to 0xF108.
        /// </summary>
        public void PanelTest_Prepare_Work_For024()
        {
            // prepare chip stuff for test
            int regValue = 0;

            // remap is fixed to REMAP_FLASH here, so the check below always passes and 0xF108 is
            // always written.
            var remap = RemapStatus.REMAP_FLASH;

            //  power on : x52/x53
            dev_hotplug_thread_ctrl(false, false);

            {
                regValue = DataParser.ParsingByteToUnitSingle(Read(0xF104, ByteSizeOfDataType.HWORD).resultData, NumberOfBytes.HWORD);

                //  disable FW_BLOCK
                regValue |= 0x0002;

                Write(0xF104, DataParser.ParsingUnitToByte(regValue, NumberOfBytes.HWORD));

                // march by OBRERIX specification.
                if (remap != RemapStatus.REMAP_NOTHING)
                {
                    Write(0xF108, DataParser.ParsingUnitToByte(((int)remap), NumberOfBytes.HWORD));
                }
            }
        }

        /// <summary>
        /// Undoes the prepare step and restarts the chip. Do calls it whether or not the test
        /// succeeded.
        /// </summary>
        public void PanelTest_Finish_Work_For024()
        {
            int regValue = 0;

            regValue = DataParser.ParsingByteToUnitSingle(Read(0xF104, ByteSizeOfDataType.HWORD).resultData, NumberOfBytes.HWORD);

            //  enable FW_BLOCK
            regValue &= ~0x0002;

            Write(0xF104, DataParser.ParsingUnitToByte(regValue, NumberOfBytes.HWORD));

            //  force boot
            regValue |= 0x0001;
            // Bit 0 is set on the already-cleared value, so 0x0002 read at the start ends as
            // 0x0001 in this second write.
            Write(0xF104, DataParser.ParsingUnitToByte(regValue, NumberOfBytes.HWORD));

            //  power off : x52/x53
            dev_hotplug_thread_ctrl(true, false);
        }

        /// <summary>
        /// Entry point of the worker. The finish step always runs after RuningCore, so the chip is
        /// restored even on failure. Results are uploaded only on success, and OnWorkerComplete
        /// fires exactly once with the outcome.
        /// </summary>
        public override void Do()
        {
            Console.WriteLine("--------------------------------------- <Panel Test Virtual Core running ...> ");
            Console.WriteLine("");

            PanelTest_Prepare_Work_For024();

            var isResultSucc = RuningCore();

            PanelTest_Finish_Work_For024();

            Console.WriteLine("");
            Console.WriteLine("---------------------------------------");

            // RuningCore returns false only when the configuration check fails. The message below
            // is printed in that case.
            if (isResultSucc)
            {
                TestResultUpload();
            }
            else
            {
                Console.WriteLine("---------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("\t\t  PanelTestDoneCheckWorker : Max Repeat Check Count Over");
                Console.WriteLine("");
                Console.WriteLine("---------------------------------------");

                if (OnWorkerComplete != null)
                {
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL));
                }

                return;
            }

            if (OnWorkerComplete != null)
            {
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS));
            }
        }

        /// <summary>
        /// Bitwise complement used to build AND masks that clear bits. For example, GetNot(0x0002)
        /// gives 0xFFFD.
        /// </summary>
        private ushort GetNot(ushort src)
        {
            return (ushort)(~(src));
        }

        /// <summary>
        /// Writes a 32-bit value as a WORD. It logs the register name and value when the transfer
        /// fails, and returns the raw result to the caller.
        /// </summary>
        private WorkerResult RegWrite_Word(uint regAddr, uint value)
        {
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            result = Write(regAddr, DataParser.ParsingUint32ToByte(value, NumberOfBytes.WORD));

            String regName = Main_App.OBRERIX_REG.DEBUGGING_REG_VIEW.GetRegName(regAddr);
            String valueAddr = String.Format("0x{0:X8}", regAddr);
            String valueData = String.Format("0x{0:X8}", value);

            if (result.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                Console.WriteLine("[VirtualTester] Write Communication Fail >> Name : " + regName + "(addr." + valueAddr + ") / Value : " + valueData);
            }

            return result;
        }

        /// <summary>
        /// Halfword version of RegWrite_Word, used for almost every register write in this class.
        /// </summary>
        private WorkerResult RegWrite(uint regAddr, ushort value)
        {
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            result = Write(regAddr, DataParser.ParsingUint32ToByte(value, NumberOfBytes.HWORD));

            String regName = Main_App.OBRERIX_REG.DEBUGGING_REG_VIEW.GetRegName(regAddr);
            String valueAddr = String.Format("0x{0:X8}", regAddr);
            String valueData = String.Format("0x{0:X4}", value);

            if (result.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                Console.WriteLine("[VirtualTester] Write Communication Fail >> Name : " + regName + "(addr." + valueAddr + ") / Value : " + valueData);
            }

            return result;
        }

        /// <summary>
        /// Reads byteSize bytes starting at regAddr, and logs the register name and size if the
        /// read fails.
        /// </summary>
        private WorkerResult RegRead(uint regAddr, int byteSize)
        {
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            result = Read(regAddr, byteSize);

            String regName = Main_App.OBRERIX_REG.DEBUGGING_REG_VIEW.GetRegName(regAddr);
            String valueAddr = String.Format("0x{0:X8}", regAddr);
            String valueLen = String.Format("{0:D} bytes", byteSize);

            if (result.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                Console.WriteLine("[VirtualTester] Read Communication Fail >> Name : " + regName + "(addr." + valueAddr + ") / Size : " + valueLen);
            }
            return result;
        }

        /// <summary>
        /// Reads a halfword register and returns 0 when the read fails or the bytes cannot be
        /// parsed. Callers cannot tell such a failure from a register that holds zero.
        /// </summary>
        private UInt16 GetRegValue(uint regAddr)
        {
            UInt16 regValue = 0;
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            result = Read(regAddr, ByteSizeOfDataType.HWORD);

            String regName = Main_App.OBRERIX_REG.DEBUGGING_REG_VIEW.GetRegName(regAddr);
            String valueAddr = String.Format("0x{0:X8}", regAddr);

            if (result.IsSuccess == Touch_Comm_result.SUCCESS)
            {
                try
                {
                    regValue = (UInt16)DataParser.ParsingByteToUnitSingle(result.resultData, NumberOfBytes.HWORD);
                }
                catch
                {
                    regValue = 0;
                }
            }

            return regValue;
        }

        /// <summary>
        /// Read-modify-write that sets bits. A register at 0x00F0 ORed with 0x0004 becomes 0x00F4.
        /// If the read fails, GetRegValue gives 0 and only value is written. It returns false only
        /// when the write fails.
        /// </summary>
        private bool RegWrite_OrGate(uint regAddr, UInt16 value)
        {
            UInt16 regValue = 0;
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            regValue = GetRegValue(regAddr);
            regValue |= value;

            result = RegWrite(regAddr, regValue);

            if (result.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Read-modify-write that keeps only the bits in value, normally a GetNot mask. 0x00F4
        /// ANDed with 0xFFFB becomes 0x00F0. If the read fails, 0 is written.
        /// </summary>
        private bool RegWrite_AndGate(uint regAddr, UInt16 value)
        {
            UInt16 regValue = 0;
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            regValue = GetRegValue(regAddr);
            regValue &= value;

            result = RegWrite(regAddr, regValue);

            if (result.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes 0x0004 to MAIN_CTRL. It then writes back exactly the bits currently set in each
        /// interrupt status register to its clear register, so pending status from earlier runs is
        /// gone before sensing starts.
        /// </summary>
        public void CoreClearOperating()
        {
            RegWrite(OBRERIX_REG.TCH_CORE_REG.MAIN_CTRL, 0x0004);

            UInt16 abintrsts = GetRegValue(OBRERIX_REG.TCH_CORE_REG.AB_INTR_STS);
            RegWrite(OBRERIX_REG.TCH_CORE_REG.AB_INTR_CLR, abintrsts);

            UInt16 intrsts = GetRegValue(OBRERIX_REG.TCH_CORE_REG.INTR_STS);
            RegWrite(OBRERIX_REG.TCH_CORE_REG.INTR_CLR, intrsts);
        }

        /// <summary>
        /// Runs one full test and records the outcome in PanelTestResultBits and
        /// g_panelSettings.Result. Offset and reference sensing always run. Reference_Gathering
        /// stops after copying the reference frame. Mass production then runs open/short/offset,
        /// and runs resistance and jitter only when the earlier stage set no low-16 bit.
        /// </summary>
        public bool RuningCore()
        {
            // The watchdog is stopped first so the long polling loops below do not reset the chip.
            WDT_Ctrl_EnDisable(false);

            CoreClearOperating();

            PanelTestResultBits = 0;
            uint logicalCnt = 0;

            // nodeCount comes from the order counts in place on entry.
            // TouchPanelTester_ConfigCheck rebuilds them from the same variables.
            int nodeCount = TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing;

            // Settings are reloaded from the panel variables on every run, so edits made since the
            // constructor take effect.
            TouchPanelTester_ConfigInit();

            if (!TouchPanelTester_ConfigCheck())
            {
                // A configuration failure records both the error and the done bit for that stage,
                // stores them via TOUCH_PANEL_TEST_DONE, and returns false so Do reports FAIL.
                PanelTestResultBits = TEST_RES.ERR_BIT_CONFIG;
                PanelTestResultBits |= TEST_RES.DONE_BIT_CONFIG;
                TOUCH_PANEL_TEST_DONE();
                return false;
            }

            PanelTestResultBits |= TEST_RES.DONE_BIT_CONFIG;

            // Result entries are built only after the check has re-established the drive and
            // sensing counts.
            ResultStreamInit(InnerPanelTestVariables);

            TCH_System_Init();
            TCH_System_Initial_Setting();

            Base_Offset16 = null;
            // The offset must exist before reference sensing, which subtracts it column by column.
            TouchPanelTester_TouchGetOffsetData(ref Base_Offset16, g_panelSettings.Sensing_Count_Signal);

            logicalCnt = 0;

            // Ten sensing runs whose frames are never read, done before any measurement is kept.
            for (; logicalCnt < 10; logicalCnt++)
            {
                TCH_Sensing_RunAndGo(SENSING_Type.SENSING_NORMAL, true, false);
                TCH_Sensing_WaitBusy();
            }

            // Allocates zeroed node flag arrays sized to the current grid.
            ResultNode_Clear(ref Base_ResultNode_BYTE, ref Base_ResultNode_HWORD, nodeCount);

            Base_SignalToleranceRes = new short[nodeCount];
            Base_JitterMin = new short[nodeCount];
            Base_JitterMax = new short[nodeCount];

            TouchPanelTester_ReferenceSensing(g_panelSettings.Sensing_Count_Signal);

            // Reference gathering stores the averaged frame as the new reference and skips all
            // comparisons. Its node flags stay all zero.
            if (PanelTestMode == PanelTestType.Reference_Gathering)
            {
                g_refValueBuf = new List<Int16>();
                foreach (short valueBuf in Base_Signal16)
                {
                    g_refValueBuf.Add(valueBuf);
                }

                TOUCH_PANEL_TEST_DONE();

                return true;
            }

            ResultNode_Clear(ref Base_ResultNode_BYTE, ref Base_ResultNode_HWORD, nodeCount);

            // The full-range done bit is set without a separate check in this method.
            PanelTestResultBits |= TEST_RES.DONE_BIT_FULLRANGE;

            TouchPanelTester_OpenShortOffsetRange(InsertedRefValues, g_panelSettings.Err_Range_Of_OpenShort, g_panelSettings.Err_Range_Of_Offset);

            PanelTestResultBits |= (TEST_RES.DONE_BIT_OPEN | TEST_RES.DONE_BIT_SHORT | TEST_RES.DONE_BIT_OFFSET);

            // The resistance and jitter stages are skipped as soon as any bit in the low 16 of
            // PanelTestResultBits is set.
            if ((PanelTestResultBits & (0x0000FFFFu)) == 0)
            {
                TouchPanelTester_ResistanceNearFar(g_logicalValueOfTxLineNear, g_logicalValueOfTxLineFar, g_panelSettings.Err_Range_Of_Resistance);

                PanelTestResultBits |= TEST_RES.DONE_BIT_RESISTANCE;

                TouchPanelTester_Jitter(InsertedRefValues, g_panelSettings.Err_Range_Of_Jitter, g_panelSettings.Sensing_Count_Jitter);

                PanelTestResultBits |= TEST_RES.DONE_BIT_JITTER;
            }

            TOUCH_PANEL_TEST_DONE();

            return true;
        }

        /// <summary>
        /// Publishes the collected bits into the settings and adds the overall done bit. The bits
        /// in PanelTestResultBits themselves are left unchanged.
        /// </summary>
        public void TOUCH_PANEL_TEST_DONE()
        {
            g_panelSettings.Result = PanelTestResultBits;
            g_panelSettings.Result |= TEST_RES.PANEL_TEST_DONE_BIT;
        }

        /// <summary>
        /// Replaces both flag arrays with new zeroed arrays of nodeCount entries. Through ref, the
        /// caller's fields point to the new arrays.
        /// </summary>
        public void ResultNode_Clear(ref byte[] res_bytes, ref ushort[] res_hword, int nodeCount)
        {
            res_bytes = new byte[nodeCount];
            res_hword = new ushort[nodeCount];

            for (int lbd = 0; lbd < nodeCount; lbd++)
            {
                res_bytes[lbd] = 0;
                res_hword[lbd] = 0;
            }
        }

        /// <summary>
        /// Compares each node's averaged signal with its reference. It records signed tolerance
        /// percentages and marks open, short or offset nodes. It returns how many nodes were
        /// marked. A node gets at most one of these three bits, and skipped nodes add no tolerance
        /// entry, so innerToleranceValue can be shorter than nodeCount.
        /// </summary>
        private int TouchPanelTester_OpenShortOffsetRange(List<int> insertedRefBuf, int osRange, int offRange)
        {
            int findCount = 0;
            int nodeCount = TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing;

            int lbd;
            uint getTemp = 0;

            innerToleranceValue = new List<object>();
            innerToleranceValue.Clear();

            for (lbd = 0; lbd < nodeCount; lbd++)
            {
                int getSignal = Base_Signal16[lbd];

                if (insertedRefBuf[lbd] == -1)
                {
                    // skip
                    Base_ResultNode_BYTE[lbd] |= (byte)TEST_RES.ERR_BIT_SKIP;
                    Base_ResultNode_HWORD[lbd] |= (ushort)TEST_RES.ERR_BIT_SKIP;
                }
                else
                {
                    int getRef = insertedRefBuf[lbd];

                    // Absolute difference. For example, reference 1000 with signal 700 gives 300.
                    int getDifference = ((getRef >= getSignal) ? (getRef - getSignal) : (getSignal - getRef));

                    int getSignalRatio = 100;

                    if (getRef != 0)
                    {
                        // Integer percent of the reference, so 300 over 1000 gives 30. A zero
                        // reference keeps the default of 100, which counts as a full deviation.
                        getSignalRatio = (getDifference * 100 / getRef);
                    }

                    // Caps the stored value so it fits a short. A reference of 1 with signal 500
                    // gives 49900, stored as 30000. The threshold checks below still use the
                    // uncapped ratio.
                    Base_SignalToleranceRes[lbd] = (short)((getSignalRatio > 30000) ? 30000 : getSignalRatio);

                    // A signal at or below the reference is stored as negative, so the
                    // 700-versus-1000 case is stored as -30.
                    Base_SignalToleranceRes[lbd] = (short)((getRef >= getSignal) ? (Base_SignalToleranceRes[lbd] * -1) : Base_SignalToleranceRes[lbd]);

                    innerToleranceValue.Add((int)Base_SignalToleranceRes[lbd]);

                    // short & open
                    if (getSignalRatio >= osRange)
                    {
                        // A signal at or below the reference counts as open, and a higher one as
                        // short. So -30 with osRange 25 marks OPEN.
                        getTemp = ((getRef >= getSignal) ? TEST_RES.ERR_BIT_OPEN : TEST_RES.ERR_BIT_SHORT);
                        PanelTestResultBits |= getTemp;

                        Base_ResultNode_BYTE[lbd] |= (byte)getTemp;
                        Base_ResultNode_HWORD[lbd] |= (ushort)getTemp;

                        findCount++;
                    }

                    // offset
                    else if (getSignalRatio >= offRange)
                    {
                        getTemp = TEST_RES.ERR_BIT_OFFSET;
                        PanelTestResultBits |= getTemp;

                        Base_ResultNode_BYTE[lbd] |= (byte)getTemp;
                        Base_ResultNode_HWORD[lbd] |= (ushort)getTemp;

                        findCount++;
                    }
                }
            }

            return findCount;
        }

        /// <summary>
        /// Compares the average of the near Tx row with the far Tx row as a percentage of the near
        /// one. It stores that figure in ResultNearFar, and marks both rows when it reaches
        /// resRange.
        /// </summary>
        private int TouchPanelTester_ResistanceNearFar(int nearTxLine, int farTxLine, int resRange)
        {
            uint errorBit = TEST_RES.ERR_BIT_RESISTANCE;
            int findCount = 0;

            int average_NearTx = TouchPanelTester_GetAverageValueOfTxLine(Base_Signal16, nearTxLine);
            int average_FarTx = TouchPanelTester_GetAverageValueOfTxLine(Base_Signal16, farTxLine);

            // For example, near average 1000 and far average 850 give 150 times 100 over 1000,
            // which is 15. A near average of zero makes this integer division throw
            // DivideByZeroException.
            int resId = (((average_NearTx >= average_FarTx) ? (average_NearTx - average_FarTx) : (average_FarTx - average_NearTx)) * 100) / average_NearTx;

            g_panelSettings.ResultNearFar = (UInt32)resId;

            if (resId >= resRange)
            {
                PanelTestResultBits |= errorBit;
                TouchPanelTester_SetResultValueOfTxLine(nearTxLine, farTxLine, errorBit);

                findCount++;
            }

            return findCount;
        }

        private int TouchPanelTester_GetAverageValueOfTxLine(Int16[] pSignalBuf, int txLineNum)
        {
            int findCount = txLineNum * TchCoreProp.OrderCount.Sensing;
            int getAverage = 0;

            for (int sensorIndex = 0; sensorIndex < TchCoreProp.OrderCount.Sensing; sensorIndex++)
            {
                getAverage += pSignalBuf[findCount++];
            }

            getAverage /= TchCoreProp.OrderCount.Sensing;

            return getAverage;
        }

        /// <summary>
        /// ORs errorBit into every node of both rows. Both row starts advance in step, one column
        /// per pass.
        /// </summary>
        private void TouchPanelTester_SetResultValueOfTxLine(int NearTxLineNum, int FarTxLineNum, uint errorBit)
        {
            int nearTxLineStart = NearTxLineNum * TchCoreProp.OrderCount.Sensing;
            int farTxLineStart = FarTxLineNum * TchCoreProp.OrderCount.Sensing;

            for (int txLine_index = 0; txLine_index < TchCoreProp.OrderCount.Sensing; txLine_index++)
            {
                Base_ResultNode_BYTE[nearTxLineStart] |= (byte)errorBit;
                Base_ResultNode_BYTE[farTxLineStart] |= (byte)errorBit;

                Base_ResultNode_HWORD[nearTxLineStart] |= (ushort)errorBit;
                Base_ResultNode_HWORD[farTxLineStart] |= (ushort)errorBit;

                nearTxLineStart++;
                farTxLineStart++;
            }
        }

        /// <summary>
        /// Runs numOfSensing fresh frames and keeps per-node minimum and maximum. It then marks
        /// nodes whose spread reaches jitterRange, and records the spread for display. It returns
        /// the number of nodes marked.
        /// </summary>
        private int TouchPanelTester_Jitter(List<int> pRefBuf, int jitterRange, int numOfSensing)
        {
            int logicalCnt = 0;
            int nodeCount = TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing;
            int lbd;
            uint errorBit = TEST_RES.ERR_BIT_JITTER;
            int findCount = 0;

            logicalCnt = 0;
            for (; logicalCnt < numOfSensing; logicalCnt++)
            {
                TCH_Sensing_RunAndGo(SENSING_Type.SENSING_NORMAL, true, false);
                TCH_Sensing_WaitBusy();

                uint address = TCH_Get_FrameMemBase();
                // Two bytes per node, one halfword each.
                int readSize = (nodeCount) * 2;

                int[] splitBuff = GetBufferData(address, readSize);

                // A frame is used only if its length matches the jitter arrays. Frames that fail
                // the read or come back short are dropped.
                if (splitBuff != null && splitBuff.Length == Base_JitterMin.Length && splitBuff.Length == Base_JitterMax.Length)
                {
                    // Only the first frame seeds min and max. If that frame is dropped, later
                    // frames are compared against the zeros the arrays were created with.
                    if (logicalCnt == 0)
                    {
                        lbd = 0;
                        for (; lbd < nodeCount; lbd++)
                        {
                            Base_JitterMin[lbd] = (Int16)splitBuff[lbd];
                            Base_JitterMax[lbd] = (Int16)splitBuff[lbd];
                        }
                    }
                    else
                    {
                        lbd = 0;
                        for (; lbd < nodeCount; lbd++)
                        {
                            if (((Int16)splitBuff[lbd]) < Base_JitterMin[lbd])
                            {
                                Base_JitterMin[lbd] = (Int16)splitBuff[lbd];
                            }
                            if (((Int16)splitBuff[lbd]) > Base_JitterMax[lbd])
                            {
                                Base_JitterMax[lbd] = (Int16)splitBuff[lbd];
                            }
                        }
                    }
                }
            }

            lbd = 0;
            for (; lbd < nodeCount; lbd++)
            {
                // For example, readings of 500, 510 and 495 leave min 495 and max 510, a spread of
                // 15. With jitterRange 10 the node is marked.
                int getDifference = Base_JitterMax[lbd] - Base_JitterMin[lbd];

                // Skipped nodes are marked SKIP whatever their spread.
                if (pRefBuf[lbd] == -1)
                {
                    // skip
                    Base_ResultNode_BYTE[lbd] |= (byte)TEST_RES.ERR_BIT_SKIP;
                    Base_ResultNode_HWORD[lbd] |= (ushort)TEST_RES.ERR_BIT_SKIP;
                }
                else if (getDifference >= jitterRange)
                {
                    PanelTestResultBits |= errorBit;
                    Base_ResultNode_BYTE[lbd] |= (byte)errorBit;
                    Base_ResultNode_HWORD[lbd] |= (ushort)errorBit;

                    findCount++;
                }
            }

            // append diff target them
            JitterDiffContentBuild(Base_JitterMax, Base_JitterMin);

            return findCount;
        }

        /// <summary>
        /// Adds one AddrEmptyJitDiff result entry holding max minus min per node, modelled on the
        /// first AddrJitMax entry found. If there is no AddrJitMax entry, nothing is added. It
        /// iterates a copy of PanelResultData, because the loop body adds to the live dictionary.
        /// It returns right after that single addition.
        /// </summary>
        private void JitterDiffContentBuild(Int16[] jitterMaxBuff, Int16[] jitterMinBuff)
        {
            foreach (KeyValuePair<ParamStream, PanelTestResultData> dump in new Dictionary<ParamStream, PanelTestResultData>(PanelResultData))
            {
                if (dump.Key.Type == ParamValueType.AddrJitMax)
                {
                    innerJitterDiffValue = new List<object>();
                    innerJitterDiffValue.Clear();

                    ParamStream jitDiff = new ParamStream(ParamValueType.AddrEmptyJitDiff);

                    PanelTestResultData resultData = new PanelTestResultData();
                    resultData.ParamType = ParamValueType.AddrEmptyJitDiff;
                    resultData.Address = 0;
                    // Starts from a clone of the AddrJitMax node info so geometry and unit match.
                    // Only the cell type and value range are then changed on the copy.
                    resultData.NodeInfo = dump.Value.NodeInfo.Clone() as ManualNodeInfo;
                    resultData.NodeInfo.CellNumberType = ManualNodeCellNumberType.Integer;

                    int nodeCount = TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing;

                    // Both bounds start at 0, so the display range always includes zero. For
                    // example, spreads of 3 to 15 give a range of 0 to 15.
                    int maxValue = 0;
                    int minValue = 0;

                    int getValue = 0;

                    List<Int16> preParsedbytes = new List<Int16>();

                    for (int nodeIndex = 0; nodeIndex < nodeCount; nodeIndex++)
                    {
                        getValue = 0;
                        // Nodes beyond either array's length get a spread of 0, so the payload
                        // still covers the full grid.
                        if (nodeIndex < jitterMaxBuff.Length && nodeIndex < jitterMinBuff.Length)
                        {
                            getValue = jitterMaxBuff[nodeIndex] - jitterMinBuff[nodeIndex];
                        }
                        else
                        {
                            getValue = 0;
                        }

                        innerJitterDiffValue.Add(getValue);

                        preParsedbytes.Add((Int16)getValue);

                        if (maxValue <= getValue)
                        {
                            maxValue = getValue;
                        }
                        if (minValue > getValue)
                        {
                            minValue = getValue;
                        }
                    }

                    resultData.NodeInfo.ValueRange = new RangeInfoV2(false, minValue, maxValue);
                    resultData.NodeInfo.ValueRange.MinMarginPercent = 1.5;
                    resultData.NodeInfo.ValueRange.MaxMarginPercent = 1.5;

                    List<Byte> parsedBytes = new List<Byte>();
                    // Encoded with the unit taken from the AddrJitMax entry.
                    parsedBytes = DataParser.ParsingUnitToByte(preParsedbytes, resultData.NodeInfo.Unit);

                    resultData.PanelTestPayload = new byte[parsedBytes.Count];

                    int layer2_index = 0;
                    foreach (Byte copyBytes in parsedBytes)
                    {
                        if (layer2_index < resultData.PanelTestPayload.Length)
                        {
                            resultData.PanelTestPayload[layer2_index++] = copyBytes;
                        }
                    }

                    resultData.NodeCellObjectValues = new List<object>(innerJitterDiffValue);

                    // This entry is built here directly. TestResultUpload has no ResultReadFlags
                    // key for AddrEmptyJitDiff and does not touch it.
                    PanelResultData.Add(jitDiff, resultData);
                    return;
                }
            }
        }

        /// <summary>
        /// Loads panel settings from a copy of the variables and zeroes both result fields. Any
        /// counts written earlier into g_panelSettings are replaced.
        /// </summary>
        public void TouchPanelTester_ConfigInit()
        {
            g_panelSettings = TCH_Method.GetPanelSettings(new Dictionary<string, ParamStream>(InnerPanelTestVariables));

            g_panelSettings.Result = 0;
            g_panelSettings.ResultNearFar = 0;
        }

        /// <summary>
        /// Returns false on any setting that would break the run. The checks cover zero sensing
        /// counts, zero driving frequency, zero drive or sensing lines, or near and far Tx lines
        /// missing from the drive order. As a side effect, it also sets the two logical Tx line
        /// indexes.
        /// </summary>
        public bool TouchPanelTester_ConfigCheck()
        {
            // Both counts are later used as divisors when averaging, so zero is rejected here,
            // before anything else.
            if (g_panelSettings.Sensing_Count_Signal == 0 || g_panelSettings.Sensing_Count_Jitter == 0)
            {
                return false;
            }

            // Restores the order arrays and the counts in g_panelSettings after ConfigInit
            // replaced the settings. The zero-count checks below depend on this.
            SetOrderingArray(InnerPanelTestVariables);

            if (g_panelSettings.Driving_Frequency == 0)
            {
                return false;
            }
            if (g_panelSettings.Driving_Num == 0)
            {
                return false;
            }
            if (g_panelSettings.Sensing_Num == 0)
            {
                return false;
            }

            int i = 0;
            bool checkLineFar = false;
            bool checkLineNear = false;

            // Maps physical line numbers to positions. With X_Order {3, 5, 7, 9} and Tx_Line_Far
            // 9, the far index becomes 3. If a number appears twice, the last position wins.
            for (i = 0; i < TchCoreProp.X_Order.Length; i++)
            {
                if (TchCoreProp.X_Order[i] == g_panelSettings.Tx_Line_Far)
                {
                    g_logicalValueOfTxLineFar = i;
                    checkLineFar = true;
                }
                if (TchCoreProp.X_Order[i] == g_panelSettings.Tx_Line_Near)
                {
                    g_logicalValueOfTxLineNear = i;
                    checkLineNear = true;
                }
            }

            if (!checkLineFar || !checkLineNear)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Averages numOfSensing offset-sensing runs into pOffsetBuf. Runs that return no buffer
        /// are left out of the sum, but the divisor stays numOfSensing. The output length is the
        /// shortest buffer seen, normally one per sensing column. If every run fails, the output is
        /// Driving times Sensing zeros.
        /// </summary>
        private void TouchPanelTester_TouchGetOffsetData(ref Int16[] pOffsetBuf, int numOfSensing)
        {
            int logicalCnt = 0;

            Base_tmp16 = null;
            Base_tmp32 = null;

            Dictionary<int, short[]> offsetBuffArray = new Dictionary<int, Int16[]>();
            int[] tempOffBuff;

            int nodeCount = TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing;

            logicalCnt = 0;
            for (; logicalCnt < numOfSensing; logicalCnt++)
            {
                TCH_Run_OffsetSensing();

                if (TmpOffsetSensingBuff == null)
                {
                    continue;
                }

                offsetBuffArray.Add(logicalCnt, new Int16[TmpOffsetSensingBuff.Length]);
                offsetBuffArray[logicalCnt] = new Int16[TmpOffsetSensingBuff.Length];
                for (int i = 0; i < TmpOffsetSensingBuff.Length; i++)
                {
                    offsetBuffArray[logicalCnt][i] = TmpOffsetSensingBuff[i];
                }

                // Shrinks to the shortest buffer, so a run with fewer columns limits every later
                // sum.
                nodeCount = Math.Min(nodeCount, TmpOffsetSensingBuff.Length);
            }

            tempOffBuff = new int[nodeCount];

            foreach (var dump in offsetBuffArray)
            {
                for (int i = 0; i < dump.Value.Length; i++)
                {
                    if (i < tempOffBuff.Length)
                    {
                        tempOffBuff[i] += dump.Value[i];
                    }
                }
            }

            pOffsetBuf = new Int16[tempOffBuff.Length];

            for (int innerIndex = 0; innerIndex < tempOffBuff.Length; innerIndex++)
            {
                // Integer division. For example, three runs reading 10, 12 and 11 sum to 33,
                // giving 11.
                pOffsetBuf[innerIndex] = (Int16)(tempOffBuff[innerIndex] / numOfSensing);
            }
        }

        /// <summary>
        /// Averages numOfSensing offset-corrected frames into Base_Signal16. Each run starts
        /// sensing, reads the frame from the frame memory base, subtracts the column offset, and
        /// stores the result by run number.
        /// </summary>
        private void TouchPanelTester_ReferenceSensing(int numOfSensing)
        {
            int logicalCnt = 0;

            short[] filtered_node_buf = null;

            Dictionary<int, Int16[]> surviceBuffArray = new Dictionary<int, Int16[]>();
            int[] tempSurviceBuff;

            int nodeCount = TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing;

            logicalCnt = 0;
            for (; logicalCnt < numOfSensing; logicalCnt++)
            {
                TCH_Sensing_RunAndGo(SENSING_Type.SENSING_NORMAL, true, false);
                TCH_Sensing_WaitBusy();

                uint address = TCH_Get_FrameMemBase();
                int readSize = (TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing) * 2;

                int[] splitBuff = GetBufferData(address, readSize);

                if (splitBuff != null)
                {
                    Base_tmp16 = new Int16[splitBuff.Length];
                    for (int index = 0; index < splitBuff.Length; index++)
                    {
                        Base_tmp16[index] = (Int16)splitBuff[index];
                    }

                    // Every corrected frame is Driving times Sensing long, whatever length the raw
                    // read returned.
                    TCH_OffsetDataApply(Base_tmp16, Base_Offset16, ref filtered_node_buf);

                    surviceBuffArray.Add(logicalCnt, new Int16[filtered_node_buf.Length]);
                    surviceBuffArray[logicalCnt] = new Int16[filtered_node_buf.Length];
                    for (int i = 0; i < filtered_node_buf.Length; i++)
                    {
                        surviceBuffArray[logicalCnt][i] = filtered_node_buf[i];
                    }

                    nodeCount = Math.Min(nodeCount, filtered_node_buf.Length);
                }
            }

            // The grid-sized zero frame is what remains if nodeCount is 0, meaning an empty grid.
            Base_Signal16 = new Int16[TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing];

            if (nodeCount > 0)
            {
                tempSurviceBuff = new int[nodeCount];

                foreach (var dump in surviceBuffArray)
                {
                    for (int index = 0; index < dump.Value.Length; index++)
                    {
                        if (index < tempSurviceBuff.Length)
                        {
                            tempSurviceBuff[index] += dump.Value[index];
                        }
                    }
                }

                Base_Signal16 = new Int16[tempSurviceBuff.Length];

                for (int random_index = 0; random_index < tempSurviceBuff.Length; random_index++)
                {
                    // Sum divided by the requested run count, then truncated to Int16.
                    int temp = tempSurviceBuff[random_index] / numOfSensing;

                    Base_Signal16[random_index] = (Int16)temp;
                }
            }
        }

        /// <summary>
        /// Produces a grid-sized frame in which each node equals its raw value minus its column's
        /// offset. With 8 columns, node 19 becomes raw[19] minus offset[3]. Nodes beyond either
        /// input's length stay 0.
        /// </summary>
        private void TCH_OffsetDataApply(Int16[] raw, Int16[] offset, ref Int16[] resRaw)
        {
            int i = 0, j = 0;
            resRaw = new Int16[TchCoreProp.OrderCount.Driving * TchCoreProp.OrderCount.Sensing];

            for (i = 0; i < TchCoreProp.OrderCount.Driving; i++)
            {
                for (j = 0; j < TchCoreProp.OrderCount.Sensing; j++)
                {
                    int currentIndex = i * TchCoreProp.OrderCount.Sensing + j;

                    if (raw.Length > currentIndex && offset.Length > j)
                    {
                        resRaw[currentIndex] = (short)(raw[currentIndex] - offset[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Performs one offset-sensing pass into TmpOffsetSensingBuff and returns a single summary
        /// value. The caller uses only the buffer, not this return value.
        /// </summary>
        private int TCH_Run_OffsetSensing()
        {
            int offsetData = 0;
            TmpOffsetSensingBuff = null;

            TCH_Run_NoiseOffsetSensing(NOISE_SENSING_MODE.TX_MASK_AFE_LOW, ref TmpOffsetSensingBuff);

            int i;

            // With the optimise flag set and a buffer present, the first column stands for the
            // whole result.
            if (Defines.USE_ALL_RX_NOISE_SHORT_SENSING_OPTIMIZE && TmpOffsetSensingBuff != null)
            {
                offsetData = TmpOffsetSensingBuff.ToArray()[0];
                return offsetData;
            }

            if (TmpOffsetSensingBuff != null)
            {
                for (i = 0; i < TchCoreProp.OrderCount.Sensing; i++)
                {
                    if (i < TmpOffsetSensingBuff.Length)
                    {
                        offsetData += TmpOffsetSensingBuff[i];
                    }
                }
            }

            // Otherwise it returns the integer mean of up to Sensing columns. Missing columns
            // count as zero in the sum.
            return offsetData / TchCoreProp.OrderCount.Sensing;
        }

        /// <summary>
        /// Runs one sensing pass with X_NUM at 0 and the delay-mode bits set. X_CTRL is also set to
        /// mode unless the all-RX flag is on. It then reads one halfword per sensing column into
        /// dst and restores X_CTRL, X_NUM and DELAY_CON to the values read at the start. dst is
        /// left untouched when the all-RX flag is set or the read returns nothing. It always
        /// returns 0.
        /// </summary>
        private int TCH_Run_NoiseOffsetSensing(NOISE_SENSING_MODE mode, ref Int16[] dst)
        {
            int result = 0;
            int i;

            uint address = TCH_Get_FrameMemBase();
            TCH_Set_FrameMemBase(address);

            // The three registers are saved before they are changed, so normal sensing afterwards
            // sees the original drive setup.
            UInt16 org1 = GetRegValue(OBRERIX_REG.TCH_CORE_REG.X_CTRL);
            UInt16 org2 = GetRegValue(OBRERIX_REG.TCH_CORE_REG.X_NUM);
            UInt16 org3 = GetRegValue(OBRERIX_REG.TCH_CORE_REG.DELAY_CON);
            if (!Defines.USE_ALL_RX_NOISE_SHORT_SENSING)
            {
                RegWrite(OBRERIX_REG.TCH_CORE_REG.X_CTRL, (ushort)mode);
            }
            RegWrite(OBRERIX_REG.TCH_CORE_REG.X_NUM, 0);
            RegWrite_OrGate(OBRERIX_REG.TCH_CORE_REG.DELAY_CON, OBRERIX_REG.TCH_CORE_MASK.TCH_DELAY_CON_MODE_Msk);

            TCH_Sensing_RunAndGo(SENSING_Type.SENSING_NORMAL, true, false);
            TCH_Sensing_WaitBusy();

            if (Defines.USE_ALL_RX_NOISE_SHORT_SENSING == false)
            {
                // Byte length of one row, two bytes per sensing column.
                int length = (TchCoreProp.OrderCount.Sensing) * 2;

                int[] buff = GetBufferData(address, length);
                if (buff != null && buff.Length != 0)
                {
                    UInt16 reg = GetRegValue(OBRERIX_REG.TCH_CORE_REG.Y_MUX_END);

                    for (i = 0; i < ((reg + 1) * 2); i++)
                    {
                    }

                    dst = new Int16[buff.Length];

                    for (int index = 0; index < buff.Length; index++)
                    {
                        dst[index] = (Int16)buff[index];
                    }
                }
            }

            // Waits once more, so the restore writes below cannot overlap a running scan.
            TCH_Sensing_WaitBusy();
            TCH_Set_FrameMemBase(address);

            RegWrite(OBRERIX_REG.TCH_CORE_REG.X_CTRL, org1);
            RegWrite(OBRERIX_REG.TCH_CORE_REG.X_NUM, org2);
            RegWrite(OBRERIX_REG.TCH_CORE_REG.DELAY_CON, org3);

            return result;
        }

        /// <summary>
        /// Reads len bytes and parses them into one int per unit. It returns null when the read
        /// fails, so callers check for null before using the data.
        /// </summary>
        private int[] GetBufferData(uint addr, int len, NumberOfBytes unit = NumberOfBytes.HWORD)
        {
            int[] returnValue = null;
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            result = RegRead(addr, len);

            if (result.IsSuccess == Touch_Comm_result.SUCCESS)
            {
                returnValue = new int[len / (int)unit];

                returnValue = DataParser.ParsingByteToUnit(result.resultData, unit).ToArray();
            }

            return returnValue;
        }

        /// <summary>
        /// Starts a scan. It first waits for any earlier scan, then optionally powers the drive
        /// side, marks busy, and writes the mode to MAIN_CTRL. The power call passes isAutoDelay,
        /// and every caller here passes false, so AUTODLY_EN is written 0 before each run.
        /// </summary>
        private void TCH_Sensing_RunAndGo(SENSING_Type mode, bool drv_enable, bool isAutoDelay)
        {
            TCH_Sensing_WaitBusy();

            if (drv_enable)
            {
                TCH_Driving_PowerSelectControl(Info.SystemInfo.TxPowerMode, true, isAutoDelay);
            }

            g_isSensingBusy = true;

            RegWrite(OBRERIX_REG.TCH_CORE_REG.MAIN_CTRL, (ushort)mode);
        }

        /// <summary>
        /// Blocks until the current scan ends, then clears its status. It polls INTR_STS until the
        /// normal-mode bit appears or the busy flag is already false. The poll has no count or time
        /// limit. When USE_TOUCH_CORE_INTERRUPT is true, it only logs and leaves g_isSensingBusy
        /// unchanged.
        /// </summary>
        private void TCH_Sensing_WaitBusy()
        {
            Console.WriteLine("");
            Console.WriteLine("[ W A I T   B U S Y ]--------------------------");

            if (Defines.USE_TOUCH_CORE_INTERRUPT == false)
            {
                UInt16 intrSts;
                UInt16 abIntrSts;

                do
                {
                    intrSts = GetRegValue(OBRERIX_REG.TCH_CORE_REG.INTR_STS);
                    abIntrSts = GetRegValue(OBRERIX_REG.TCH_CORE_REG.AB_INTR_STS);

                    Console.WriteLine("---> INTR_STS : " + String.Format("0x{0:X4}", intrSts) + " / AB_INTR_STS : " + String.Format("0x{0:X4}", abIntrSts) + " / SensingBusy : " + g_isSensingBusy.ToString());
                }

                while (((intrSts & OBRERIX_REG.TCH_CORE_MASK.TCH_MODE_NORMAL_Msk) == 0) && g_isSensingBusy == true);

                // Re-reads status and clears all currently set bits plus the normal and
                // delay-correction bits, so the next scan starts with them cleared.
                intrSts = GetRegValue(OBRERIX_REG.TCH_CORE_REG.INTR_STS);
                RegWrite(OBRERIX_REG.TCH_CORE_REG.INTR_CLR,
                         (ushort)(intrSts
                         | OBRERIX_REG.TCH_CORE_MASK.TCH_MODE_NORMAL_Msk
                         | OBRERIX_REG.TCH_CORE_MASK.TCH_MODE_DELAY_CORR_Msk));

                g_isSensingBusy = false;
            }
            Console.WriteLine("");
            Console.WriteLine("---------------------------------------");
        }

        /// <summary>
        /// 0x0000 : System Control & Info & etc configurations
        /// </summary>
        private void TCH_System_Init()
        {
            // WDT Stop
            WDT_Ctrl_EnDisable(false);

            // SYSTEM MODE SET
            Package_Type_Selection(Defines.PACKAGE_TYPE);
            // Trim values are applied after the package power mode is chosen and before the
            // extended memory mode and ADC clock are set.
            Trim_Apply();

            // Disable extend mode
            RegWrite_AndGate(OBRERIX_REG.EMEM_REG.CTRL, GetNot(OBRERIX_REG.EMEM_MASK.EMEM_EXTEND_MODE_EN_Msk));

            // TCH Flt. Clock Divider
            Set_ADC_Clock_Divide(Defines.TCH_FLT_CLK_DIVIDE_CNT);
        }

        /// <summary>
        /// Sets the analog supply mode for the package. WLCSP turns AVDD power-down on, selects the
        /// HVDD source, enables the HPWER clock and clears its sleep-enable bit. Other packages
        /// only switch the AVDD package mode and the HVDD source. Both paths end by writing 7 to
        /// HVDD_VC.
        /// </summary>
        private void Package_Type_Selection(en_PACKAGE_TYPE type)
        {
            if (type == en_PACKAGE_TYPE.PACKAGE_WLCSP)
            {
                RegWrite(OBRERIX_REG.ANA_CON_REG.AVDD_PKG_MODE, 0);
                RegWrite_OrGate(OBRERIX_REG.ANA_CON_REG.ANA_PD, (UInt16)OBRERIX_REG.ANA_CON_MASK.AVDD_PD_EN_Msk);
                RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_PWR_SEL, 1);
                RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_PD, 1);

                RegWrite_OrGate(OBRERIX_REG.SYS_CON_REG.CLK_DIV,
                    (UInt16)(0x01 << (int)OBRERIX_REG.SYS_CON_MASK.HPWER_CK_EN_Pos));
                RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.CLK_DIV,
                    GetNot((UInt16)(0x01 << (int)OBRERIX_REG.SYS_CON_MASK.HPWER_CK_EN_SLEEP_Pos)));
            }
            else
            {
                RegWrite(OBRERIX_REG.ANA_CON_REG.AVDD_PKG_MODE, 1);
                RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_PWR_SEL, 0);
            }

            RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_VC, 7);
        }

        /// <summary>
        /// Reads five 32-bit trim words from the memory at EMEM_XUM_ADDR_BASE, in the order AVDD,
        /// DVDD, HVDD, FCK, SCK. Each word is written only if its halves check out. Any parse
        /// exception is caught and logged, and the trims are left unchanged.
        /// </summary>
        private void Trim_Apply()
        {
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            result = RegRead(Defines.EMEM_XUM_ADDR_BASE, 20);

            if (result.IsSuccess == Touch_Comm_result.SUCCESS)
            {
                try
                {
                    uint avdd_trim_value, dvdd_trim_value, hvdd_trim_value, fck_trim_value, sck_trim_value;

                    List<int> tmpValue = DataParser.ParsingByteToUnit(result.resultData, NumberOfBytes.WORD);

                    if (tmpValue.Count >= 5)
                    {
                        avdd_trim_value = (uint)tmpValue.ToArray()[0];
                        dvdd_trim_value = (uint)tmpValue.ToArray()[1];
                        hvdd_trim_value = (uint)tmpValue.ToArray()[2];
                        fck_trim_value = (uint)tmpValue.ToArray()[3];
                        sck_trim_value = (uint)tmpValue.ToArray()[4];

                        // A word is accepted only when its upper half is the bitwise complement of
                        // its lower half, and the lower half does not exceed the field mask. For
                        // example, 0xFFF2000D has halves 0xFFF2 and 0x000D that XOR to 0xFFFF, so
                        // 0x000D is written. The words 0xFFFFFFFF and 0x00000000 both XOR to 0 and
                        // are skipped.
                        if ((((avdd_trim_value >> 16) & 0xFFFF) ^ (avdd_trim_value & 0xFFFF)) == 0xFFFF
                            && (avdd_trim_value & 0xFFFF) <= Main_App.OBRERIX_REG.ANA_CON_MASK.TRIM_AVDD_Msk)
                        {
                            RegWrite(OBRERIX_REG.ANA_CON_REG.AVDD_TRIM, (ushort)(avdd_trim_value & 0xFFFF));
                        }
                        if ((((dvdd_trim_value >> 16) & 0xFFFF) ^ (dvdd_trim_value & 0xFFFF)) == 0xFFFF
                            && (dvdd_trim_value & 0xFFFF) <= Main_App.OBRERIX_REG.ANA_CON_MASK.TRIM_DVDD_Msk)
                        {
                            RegWrite(OBRERIX_REG.ANA_CON_REG.DVDD_TRIM, (ushort)(dvdd_trim_value & 0xFFFF));
                        }
                        if ((((hvdd_trim_value >> 16) & 0xFFFF) ^ (hvdd_trim_value & 0xFFFF)) == 0xFFFF
                            && (hvdd_trim_value & 0xFFFF) <= Main_App.OBRERIX_REG.ANA_CON_MASK.TRIM_HVDD_Msk)
                        {
                            RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_TRIM, (ushort)(hvdd_trim_value & 0xFFFF));
                        }
                        if ((((fck_trim_value >> 16) & 0xFFFF) ^ (fck_trim_value & 0xFFFF)) == 0xFFFF
                            && (fck_trim_value & 0xFFFF) <= Main_App.OBRERIX_REG.ANA_CON_MASK.TRIM_FCK_Msk)
                        {
                            RegWrite(OBRERIX_REG.ANA_CON_REG.FCK_TRIM, (ushort)(fck_trim_value & 0xFFFF));
                        }
                        if ((((sck_trim_value >> 16) & 0xFFFF) ^ (sck_trim_value & 0xFFFF)) == 0xFFFF
                            && (sck_trim_value & 0xFFFF) <= Main_App.OBRERIX_REG.ANA_CON_MASK.TRIM_SCK_Msk)
                        {
                            RegWrite(OBRERIX_REG.ANA_CON_REG.SCK_TRIM, (ushort)(sck_trim_value & 0xFFFF));
                        }
                    }
                }
                catch
                {
                    Console.WriteLine("------------TRY CATCH :: Trim_Apply");
                }
            }
        }

        /// <summary>
        /// Updates the ADC clock divider field of CLK_DIV only when it differs from div. It then
        /// records the resulting ADC clock as SYSTEM_FREQ_H divided by div plus one; a div of 3
        /// gives a quarter of it. When the field already matches, TouchADCClock keeps its earlier
        /// value.
        /// </summary>
        private void Set_ADC_Clock_Divide(ADCCLK_DIVIDER_t div)
        {
            UInt16 tmpReg = GetRegValue(OBRERIX_REG.SYS_CON_REG.CLK_DIV);

            if (((tmpReg & OBRERIX_REG.SYS_CON_MASK.ADC_CK_DIV_Msk) >> OBRERIX_REG.SYS_CON_MASK.ADC_CK_DIV_Pos) != (int)div)
            {
                tmpReg &= GetNot(OBRERIX_REG.SYS_CON_MASK.ADC_CK_DIV_Msk);
                tmpReg |= (ushort)(((ushort)div) << OBRERIX_REG.SYS_CON_MASK.ADC_CK_DIV_Pos);
                RegWrite(OBRERIX_REG.SYS_CON_REG.CLK_DIV, tmpReg);

                Defines.TouchADCClock = (uint)(Defines.SYSTEM_FREQ_H / (((int)div) + 1));
            }
        }

        /// <summary>
        /// Turns on the watchdog clock, clears the APB slave gating bit, and writes the unlock
        /// value, so a write to WDT EN can take effect.
        /// </summary>
        private void WDT_Unlock_Enable()
        {
            RegWrite_OrGate(OBRERIX_REG.SYS_CON_REG.PMU_NFCKEN, OBRERIX_REG.HCLK_BIT_MASK.WDT);
            RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.PMU_SDCGEN, GetNot((UInt16)OBRERIX_REG.SYS_CON_MASK.PMU_SDCGEN_APBSlave_Msk));
            RegWrite(OBRERIX_REG.WDT_REG.UNLOCK, 0xCAFE);
        }

        /// <summary>
        /// Reverses the clock changes made by WDT_Unlock_Enable. No lock value is written here.
        /// </summary>
        private void WDT_lock_Enable()
        {
            RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.PMU_NFCKEN, GetNot((ushort)OBRERIX_REG.HCLK_BIT_MASK.WDT));
            RegWrite_OrGate(OBRERIX_REG.SYS_CON_REG.PMU_SDCGEN, (UInt16)OBRERIX_REG.SYS_CON_MASK.PMU_SDCGEN_APBSlave_Msk);
        }

        /// <summary>
        /// Unlocks, writes 1 or 0 to the watchdog enable register, then restores the clock gating.
        /// </summary>
        private void WDT_Ctrl_EnDisable(bool enable)
        {
            WDT_Unlock_Enable();

            if (enable)
            {
                RegWrite(OBRERIX_REG.WDT_REG.EN, 0x0001);
            }
            else
            {
                RegWrite(OBRERIX_REG.WDT_REG.EN, 0x0000);
            }

            WDT_lock_Enable();
        }

        /// <summary>
        /// 0x20XX : Touch Core, ANA, Freq. Hopping.
        /// </summary>
        private void TCH_System_Initial_Setting()
        {
            // Info must be filled first, because TCH_TouchCore_Initial and the driving-frequency
            // setup below read Info.SystemInfo.
            TCH_Info_Initial();
            TCH_TouchCore_Initial();

            if (Defines.USE_AUTO_DELAY)
            {
                // Turns automatic delay on. TCH_Sensing_RunAndGo later writes AUTODLY_EN to 0
                // before each scan.
                TCH_Init_Delay(TCH_DLY_MODE_t.TCH_DLY_MODE_AUTO);
            }
            else
            {
                TCH_Init_Delay(TCH_DLY_MODE_t.TCH_DLY_MODE_MENUAL_OFFSET);
            }

            // DrivingTime is kept in thousands of the nanosecond argument. The value 100 set by
            // TCH_Info_Initial is passed as 100000 and stored back as 100.
            TCH_Set_driving_frequency(Info.SystemInfo.DrivingTime * 1000, Info.SystemInfo.DrivingFrequency,
                            Info.SystemInfo.Delay, Info.SystemInfo.PreAmpCf, Info.SystemInfo.FilterChangeFlag, 0);
        }

        /// <summary>
        /// Always clears AUTODLY_EN first. Then it either stops (offset mode), programs the manual
        /// delay offset, or switches automatic delay back on.
        /// </summary>
        private void TCH_Init_Delay(TCH_DLY_MODE_t mode)
        {
            RegWrite(OBRERIX_REG.ANA_CON_REG.AUTODLY_EN, (UInt16)0);

            if (mode == TCH_DLY_MODE_t.TCH_DLY_MODE_OFFSET)
            {
                return;
            }
            else if (mode == TCH_DLY_MODE_t.TCH_DLY_MODE_MENUAL_OFFSET)
            {
                TCH_DelayOffset_ManualSet((UInt16)(Info.SystemInfo.Delay));
            }
            else
            {
                RegWrite(OBRERIX_REG.ANA_CON_REG.AUTODLY_EN, (UInt16)1);
            }
        }

        /// <summary>
        /// Programs one driving frequency. Order matters: FILTER_CON is reset, then the pulse
        /// period and count are written, and only then is the base count computed.
        /// TCH_Set_BaseCountBegin reads those pulse registers and the FIR decimation field just
        /// written. Coefficients, CIC gain, analogue gain and the analogue filter poles follow.
        /// </summary>
        private void TCH_Set_driving_frequency(int driving_time_ns, int driving_frequency_khz,
                                int delay, int pre_cf, int filter_select, int init)
        {
            Info.SystemInfo.DrivingTime = driving_time_ns / 1000;

            TCH_Set_FIR_Filter_Decimation(filter_select);

            TCH_Set_DrivingPulse(driving_frequency_khz, driving_time_ns);
            TCH_Set_BaseCountBegin(Defines.TCH_SAMPLE_AVG_CNT, Defines.TCH_FLT_DECIMATION);

            if (Defines.USE_FIR_FILTER_DEFAULT_FIX)
            {
                TCH_Set_FIR_Filter_Coeff();
            }
            else
            {
                TCH_Set_FIR_Filter_Coeff(Defines.TCH_FIR_COEF_TYPE);
            }

            // Clears the CIC gain field first, so the OR below sets exactly the new gain and no
            // bits from the previous one remain.
            RegWrite_AndGate(OBRERIX_REG.TCH_CORE_REG.FILTER_CON, GetNot(OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_CIC_Msk));
            RegWrite_OrGate(
                OBRERIX_REG.TCH_CORE_REG.FILTER_CON,
                (ushort)(Info.SystemInfo.CIC_Gain << OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_CIC_Pos)
            );

            RegWrite(OBRERIX_REG.ANA_CON_REG.GAIN, (ushort)TuningParameter.ANA_AAF_MANUAL_GAIN);

            ANA_Pre_Amp_HPF_Pole_Set(driving_frequency_khz, pre_cf);
            ANA_BPF_Pole_Set(driving_frequency_khz);
        }

        /// <summary>
        /// Writes the pre-amp feedback capacitor setting and a fixed PRE_RF of 0x0F.
        /// </summary>
        private void ANA_Pre_Amp_HPF_Pole_Set(int drv_freq, int pre_cf)
        {
            RegWrite(OBRERIX_REG.ANA_CON_REG.PRE_CF, (ushort)pre_cf);

            RegWrite(OBRERIX_REG.ANA_CON_REG.PRE_RF, 0x0F);
        }

        /// <summary>
        /// Chooses the high-pass and low-pass settings from the driving frequency in kHz. 100 gives
        /// 3 and 3, 150 gives 2 and 3, 230 gives 1 and 2, 280 gives 1 and 1, and 300 or more gives
        /// 0 and 0.
        /// </summary>
        private void ANA_BPF_Pole_Set(int drv_freq)
        {
            ushort reg_min = 0, reg_max = 0;

            if (drv_freq < 120)
            {
                reg_min = 3;
            }
            else if (drv_freq < 210)
            {
                reg_min = 2;
            }
            else if (drv_freq < 300)
            {
                reg_min = 1;
            }
            else
            {
                reg_min = 0;
            }

            if (drv_freq < 210)
            {
                reg_max = 3;
            }
            else if (drv_freq < 250)
            {
                reg_max = 2;
            }
            else if (drv_freq < 300)
            {
                reg_max = 1;
            }
            else
            {
                reg_max = 0;
            }

            RegWrite(OBRERIX_REG.ANA_CON_REG.HPF_CTL, reg_min);
            RegWrite(OBRERIX_REG.ANA_CON_REG.LPF_CTL, reg_max);
        }

        /// <summary>
        /// Writes 14 fixed coefficients to consecutive registers 4 bytes apart, starting at
        /// FLT_COEF_F00, as halfwords.
        /// </summary>
        private void TCH_Set_FIR_Filter_Coeff()
        {
            int[] fir_coeff = { 1, 4, 12, 25, 44, 70, 103, 142, 184, 227, 268, 302, 327, 340 };

            for (int i = 0; i < fir_coeff.Length; i++)
            {
                uint addr = OBRERIX_REG.TCH_CORE_REG.FLT_COEF_F00 + (uint)(i << 2);
                ushort value = (ushort)fir_coeff[i];
                RegWrite(addr, value);
            }
        }

        /// <summary>
        /// Writes the same 14 coefficients to the same addresses as 32-bit words.
        /// </summary>
        private void TCH_Set_FIR_Filter_Coeff(FIR_COEF_TYPE TCH_FIR_COEF_TYPE)
        {
            int[] fir_coeff = { 1, 4, 12, 25, 44, 70, 103, 142, 184, 227, 268, 302, 327, 340 };

            for (int i = 0; i < fir_coeff.Length; i++)
            {
                uint addr = OBRERIX_REG.TCH_CORE_REG.FLT_COEF_F00 + (uint)(i << 2);
                uint value = (uint)fir_coeff[i];
                RegWrite_Word(addr, value);
            }
        }

        /// <summary>
        /// Fixed value of 3, which gives a divisor factor of 8 in the base-count formula.
        /// </summary>
        private UInt16 Get_Filter_Decimation()
        {
            UInt16 result = 0;
            result = 3;
            return result;
        }

        /// <summary>
        /// Returns the FIR decimation field currently in FILTER_CON, so it reflects the value
        /// TCH_Set_FIR_Filter_Decimation just wrote.
        /// </summary>
        private UInt16 Get_Fir_Decimation()
        {
            UInt16 reg;
            reg = (UInt16)((GetRegValue(OBRERIX_REG.TCH_CORE_REG.FILTER_CON) & OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_FIR_DEC_Msk) >> OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_FIR_DEC_Pos);
            return reg;
        }

        /// <summary>
        /// Computes BASE_CAL_CON from the pulse registers as pulse period times (count + 1) times
        /// drive clock period over ADC clock period, minus 29. That result is divided by 8 times 2
        /// to the FIR decimation, then (OUT_AVG_DIV + 1) is subtracted. For example, period 100,
        /// count 9, clock periods 20 ns and 80 ns give 250. Subtracting 29 gives 221, dividing by
        /// 16 gives 13, and subtracting 1 gives 12.
        /// </summary>
        private void TCH_Set_BaseCountBegin(SAMPLE_AVG_CNT_t sampleAvgCnt, FLT_DECIMATION decimation)
        {
            int driving_clk = (int)(1000000000 / Defines.TouchCoreClock);
            int adc_clk = (int)(1000000000 / Defines.TouchADCClock);
            UInt16 xpulse_prd, xpulse_cnt, out_avg_div, base_cal;

            xpulse_prd = GetRegValue(OBRERIX_REG.TCH_CORE_REG.X_PULSE_PRD);
            xpulse_cnt = GetRegValue(OBRERIX_REG.TCH_CORE_REG.X_PULSE_CNT);
            out_avg_div = GetRegValue(OBRERIX_REG.TCH_CORE_REG.OUT_AVG_DIV);
            base_cal = (UInt16)((xpulse_prd * (xpulse_cnt + 1) * driving_clk / adc_clk - 29) /
                        ((1 << Get_Filter_Decimation()) * (1 << Get_Fir_Decimation())) - (out_avg_div + 1));

            RegWrite(OBRERIX_REG.TCH_CORE_REG.BASE_CAL_CON, base_cal);
        }

        /// <summary>
        /// Converts frequency in kHz and time in ns into the pulse period and pulse count
        /// registers, each capped at its field maximum. For example, a 32 MHz core clock gives a 31
        /// ns tick and a 160-tick period at 200 kHz. Each cycle is then 4960 ns, and 100000 ns
        /// gives 20 pulses, written as 19.
        /// </summary>
        private void TCH_Set_DrivingPulse(int drv_freq, int drv_time)
        {
            //Period and Count of driving pulse has done to set.
            int sys_clk = (int)(1000000000 / Defines.TouchCoreClock);
            int xpulse_prd = (int)Defines.TouchCoreClock / 1000 / drv_freq;
            int cycle = sys_clk * xpulse_prd;
            int xpulse_cnt = drv_time / cycle;

            if (xpulse_prd > OBRERIX_REG.TCH_CORE_MASK.TCH_X_PULSE_PRD_Msk >> OBRERIX_REG.TCH_CORE_MASK.TCH_X_PULSE_PRD_Pos)
            {
                RegWrite(OBRERIX_REG.TCH_CORE_REG.X_PULSE_PRD,
                    (UInt16)((OBRERIX_REG.TCH_CORE_MASK.TCH_X_PULSE_PRD_Msk)
                              >> OBRERIX_REG.TCH_CORE_MASK.TCH_X_PULSE_PRD_Pos));
            }
            else
            {
                RegWrite(OBRERIX_REG.TCH_CORE_REG.X_PULSE_PRD, (UInt16)xpulse_prd);
            }

            if (xpulse_cnt > OBRERIX_REG.TCH_CORE_MASK.TCH_X_PULSE_CNT_Msk >> OBRERIX_REG.TCH_CORE_MASK.TCH_X_PULSE_CNT_Pos)
            {
                RegWrite(OBRERIX_REG.TCH_CORE_REG.X_PULSE_CNT,
                    (UInt16)((OBRERIX_REG.TCH_CORE_MASK.TCH_X_PULSE_CNT_Msk)
                              >> OBRERIX_REG.TCH_CORE_MASK.TCH_X_PULSE_CNT_Pos));
            }
            else
            {
                // The count register holds pulses minus one, and a computed 0 is written as 0.
                RegWrite(OBRERIX_REG.TCH_CORE_REG.X_PULSE_CNT, (UInt16)((xpulse_cnt == 0) ? 0 : (xpulse_cnt - 1)));
            }

            RegWrite(OBRERIX_REG.TCH_CORE_REG.X_START_CNT, 0);
            RegWrite(OBRERIX_REG.TCH_CORE_REG.FREE_ADC_RST_CNT, 0);
        }

        /// <summary>
        /// Resets FILTER_CON to its default, then sets the FIR decimation bits only for the best
        /// filter mode and clears them otherwise.
        /// </summary>
        private void TCH_Set_FIR_Filter_Decimation(int fir_dec_en)
        {
            RegWrite(OBRERIX_REG.TCH_CORE_REG.FILTER_CON, (UInt16)(Defines.FILTERCON_DEFAULT));

            if (fir_dec_en == TuningParameter.DRV_FILTER_MODE_IS_BEST)
            {
                RegWrite_OrGate(OBRERIX_REG.TCH_CORE_REG.FILTER_CON, OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_FIR_DEC_Msk);
            }
            else
            {
                RegWrite_AndGate(OBRERIX_REG.TCH_CORE_REG.FILTER_CON, GetNot(OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_FIR_DEC_Msk));
            }
        }

        /// <summary>
        /// Resets Info and fills channel limits and system defaults from build-time tuning values.
        /// It also zeroes GEN_REG0 and GEN_REG1. TCH_Set_Channels later overwrites the channel
        /// counts with the lines actually configured.
        /// </summary>
        private void TCH_Info_Initial()
        {
            InfoMethod.Clear(ref Info);
            TCH_ChannelSet.DrivingNum = Defines.MAX_DRIVING_NUM; // 16 Line or 15 Line
            TCH_ChannelSet.SensingNum = Defines.MAX_SENSING_NUM; // 8Ch * 2 = 16 Ch
            TCH_ChannelSet.NodeNum = (TCH_ChannelSet.DrivingNum) * (TCH_ChannelSet.SensingNum);
            TCH_ChannelSet.DrivingResolution = TuningParameter.DRIVING_RESOLUTION;
            TCH_ChannelSet.SensingResolution = TuningParameter.SENSING_RESOLUTION;
            TCH_ChannelSet.DrivingArea = TuningParameter.DRIVING_ACTIVE_AREA;
            TCH_ChannelSet.SensingArea = TuningParameter.SENSING_ACTIVE_AREA;
            TCH_ChannelSet.NumberOfMulti = TuningParameter.NUMBER_OF_MULTI;

            Info.SystemInfo.Freq_Prefer_Driving = TuningParameter.FREQ_PREFER_DRIVING;
            Info.SystemInfo.DrivingFrequency = TuningParameter.DRIVING_FREQ_1st;
            Info.SystemInfo.FilterChangeFlag = TuningParameter.INIT_DRV_FILTER_SELECT;
            Info.SystemInfo.DrivingTime = 100;
            // 3000 when automatic AAF gain is enabled, otherwise 4.
            Info.SystemInfo.AAF_Gain = Defines.ANA_AAF_AUTO_GAIN_EN ? 3000 : 4;
            Info.SystemInfo.CIC_Gain = (int)(Defines.TCH_CIC_FILTER_AUTO_GAIN_EN
                ? (FLT_OUT_TYPE)TuningParameter.TCH_CIC_FILTER_AUTO_GAIN_TARGET_MIN
                : TuningParameter.TCH_CIC_FILTER_MANUAL_GAIN);
            RegWrite(OBRERIX_REG.SYS_CON_REG.GEN_REG0, 0x0000);
            RegWrite(OBRERIX_REG.SYS_CON_REG.GEN_REG1, 0X0000); // GEN_REG1 Clear

            Info.SystemInfo.ScreenThreshold = 150;
            Info.SystemInfo.ReleaseDownCount = (int)TuningParameter.RELEASE_COUNT_MS;
            Info.SystemInfo.NoiseRefSensingCnt = (int)TuningParameter.NOISE_REF_SENSING_TIME;
            Info.SystemInfo.BaseFlatnessThreshold = (int)TuningParameter.BASELINE_STABILITY_INITIAL_THRESHOLD_FOR_FORCE_TRACE;
            Info.SystemInfo.ForceBaseTraceCnt = (int)Defines.FORCE_BASE_TRACE_CNT;
            Info.SystemInfo.ischeckPalmDetect = 0;
            Info.SystemInfo.PreAmpCf = (int)Defines.DEFINE_PRE_AMP_CF_1st;
            Info.SystemInfo.Delay = (int)TuningParameter.DELAY_1st;
            Info.SystemInfo.DrvDelay_Max = 0;
            Info.SystemInfo.TxPowerMode = Defines.NORMAL_SENSING_TX_POWER_MODE;
        }

        /// <summary>
        /// Creates three hopping slots plus a return slot, each with zeroed fields and a noise
        /// record per sensing channel. The count is 1 when the all-RX optimise flag is set,
        /// otherwise MAX_SENSING_NUM.
        /// </summary>
        private void TCH_FreqHoppingInfo_Init()
        {
            int sensingNum = (Defines.USE_ALL_RX_NOISE_SHORT_SENSING_OPTIMIZE) ? 1 : Defines.MAX_SENSING_NUM;

            FreqHoppingInfo = new FrequenceInformation_t();

            FreqHoppingInfo.currentFreqIndex = 0;
            FreqHoppingInfo.frequences = new FrequenceSetting_t[3];
            for (int index = 0; index < 3; index++)
            {
                FreqHoppingInfo.frequences[index] = new FrequenceSetting_t();
                FreqHoppingInfo.frequences[index].frequency = 0;
                FreqHoppingInfo.frequences[index].cfb = 0;
                FreqHoppingInfo.frequences[index].driving_time = 0;
                FreqHoppingInfo.frequences[index].delay = 0;
                FreqHoppingInfo.frequences[index].base_reference = 0;

                FreqHoppingInfo.frequences[index].noise_leveler = new NOISE_LEVELER();
                FreqHoppingInfo.frequences[index].noise_leveler.stableCountLimit = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.isInitialized = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.isNotBoot = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.OnChattering = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.StateStableCount = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.State = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.prevState = 0;

                FreqHoppingInfo.frequences[index].noise_leveler.noise = new NOISE_MEASURE[sensingNum];
                for (int subIndex = 0; subIndex < sensingNum; subIndex++)
                {
                    FreqHoppingInfo.frequences[index].noise_leveler.noise[subIndex] = new NOISE_MEASURE();
                    FreqHoppingInfo.frequences[index].noise_leveler.noise[subIndex].avgValue = 0;
                    FreqHoppingInfo.frequences[index].noise_leveler.noise[subIndex].minValue = 0;
                    FreqHoppingInfo.frequences[index].noise_leveler.noise[subIndex].maxValue = 0;
                }

                FreqHoppingInfo.frequences[index].noise_leveler.sensingOffset = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.offsetNoiseLevel = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.noiseSum = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.SumNoiseLevel = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.p2pNoiseLevel = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.currentSum = 0;
                FreqHoppingInfo.frequences[index].noise_leveler.ref_sensing_result = new Int32[sensingNum];
                FreqHoppingInfo.frequences[index].noise_leveler.noise_sensing_result = new Int32[sensingNum];

                FreqHoppingInfo.frequences[index].Status = new Frequencyupdated();
                FreqHoppingInfo.frequences[index].Status.FilterType = 0;
                FreqHoppingInfo.frequences[index].Status.IsUpdated = false;
            }

            FreqHoppingInfo.Returnfrequences = new FrequenceSetting_t();
            FreqHoppingInfo.Returnfrequences.frequency = 0;
            FreqHoppingInfo.Returnfrequences.cfb = 0;
            FreqHoppingInfo.Returnfrequences.driving_time = 0;
            FreqHoppingInfo.Returnfrequences.delay = 0;
            FreqHoppingInfo.Returnfrequences.base_reference = 0;

            FreqHoppingInfo.Returnfrequences.noise_leveler = new NOISE_LEVELER();
            FreqHoppingInfo.Returnfrequences.noise_leveler.stableCountLimit = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.isInitialized = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.isNotBoot = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.OnChattering = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.StateStableCount = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.State = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.prevState = 0;

            FreqHoppingInfo.Returnfrequences.noise_leveler.noise = new NOISE_MEASURE[sensingNum];
            for (int subIndex = 0; subIndex < sensingNum; subIndex++)
            {
                FreqHoppingInfo.Returnfrequences.noise_leveler.noise[subIndex] = new NOISE_MEASURE();
                FreqHoppingInfo.Returnfrequences.noise_leveler.noise[subIndex].avgValue = 0;
                FreqHoppingInfo.Returnfrequences.noise_leveler.noise[subIndex].minValue = 0;
                FreqHoppingInfo.Returnfrequences.noise_leveler.noise[subIndex].maxValue = 0;
            }

            FreqHoppingInfo.Returnfrequences.noise_leveler.sensingOffset = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.offsetNoiseLevel = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.noiseSum = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.SumNoiseLevel = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.p2pNoiseLevel = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.currentSum = 0;
            FreqHoppingInfo.Returnfrequences.noise_leveler.ref_sensing_result = new Int32[sensingNum];
            FreqHoppingInfo.Returnfrequences.noise_leveler.noise_sensing_result = new Int32[sensingNum];

            FreqHoppingInfo.Returnfrequences.Status = new Frequencyupdated();
            FreqHoppingInfo.Returnfrequences.Status.FilterType = 0;
            FreqHoppingInfo.Returnfrequences.Status.IsUpdated = false;
        }

        private void TCH_Set_FreqHoppingPrepare()
        {
            // Each value uses the normal table when HOPPING_REF_UPDATE is BUFFERING or INITIAL,
            // the realtime table when it is REALTIME, and the normal table otherwise.
            int target_frequency_1 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.DRIVING_FREQ_1st)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_DRIVING_FREQ_1st)
                : (TuningParameter.DRIVING_FREQ_1st);
            int target_frequency_2 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.DRIVING_FREQ_2nd)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_DRIVING_FREQ_2nd)
                : (TuningParameter.DRIVING_FREQ_2nd);
            int target_frequency_3 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.DRIVING_FREQ_3rd)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_DRIVING_FREQ_3rd)
                : (TuningParameter.DRIVING_FREQ_3rd);
            int origin_frequency_1 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.DRIVING_FREQ_1st)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_DRIVING_FREQ_1st)
                : (TuningParameter.DRIVING_FREQ_1st);
            int target_cfb_1 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.PRE_AMP_CF_1st)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_PRE_AMP_CF_1st)
                : (TuningParameter.PRE_AMP_CF_1st);
            int target_cfb_2 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.PRE_AMP_CF_2nd)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_PRE_AMP_CF_2nd)
                : (TuningParameter.PRE_AMP_CF_2nd);
            int target_cfb_3 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.PRE_AMP_CF_3rd)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_PRE_AMP_CF_3rd)
                : (TuningParameter.PRE_AMP_CF_3rd);
            int target_time_1 = (int)TuningParameter.INIT_DRIVING_TIME_NS;
            int target_time_2 = (int)TuningParameter.INIT_DRIVING_TIME_NS;
            int target_time_3 = (int)TuningParameter.INIT_DRIVING_TIME_NS;
            int target_delay_1 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.DELAY_1st)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_DELAY_1st)
                : (TuningParameter.DELAY_1st);
            int target_delay_2 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.DELAY_2nd)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_DELAY_2nd)
                : (TuningParameter.DELAY_2nd);
            int target_delay_3 =
                ((Defines.HOPPING_REF_UPDATE == Defines.BUFFERING_REFERENCE)
                || Defines.HOPPING_REF_UPDATE == Defines.INITIAL_REFERENCE) ? (TuningParameter.DELAY_3rd)
                : (Defines.HOPPING_REF_UPDATE == Defines.REALTIME_REFERENCE) ? (TuningParameter.REALTIME_DELAY_3rd)
                : (TuningParameter.DELAY_3rd);

            FreqHoppingInfo.currentFreqIndex = 0;
            // Each slot is filled only if the array has that many entries, so a shorter frequences
            // array is left partly unset.
            int maxFrequencies = FreqHoppingInfo.frequences.Length;

            if (maxFrequencies > 0)
            {
                FreqHoppingInfo.frequences[0].frequency = target_frequency_1;
                FreqHoppingInfo.frequences[0].cfb = target_cfb_1;
                FreqHoppingInfo.frequences[0].driving_time = target_time_1;
                FreqHoppingInfo.frequences[0].delay = target_delay_1;
                FreqHoppingInfo.frequences[0].base_reference = 0;
            }

            if (maxFrequencies > 1)
            {
                FreqHoppingInfo.frequences[1].frequency = target_frequency_2;
                FreqHoppingInfo.frequences[1].cfb = target_cfb_2;
                FreqHoppingInfo.frequences[1].driving_time = target_time_2;
                FreqHoppingInfo.frequences[1].delay = target_delay_2;
                FreqHoppingInfo.frequences[1].base_reference = 0;
            }

            if (maxFrequencies > 2)
            {
                FreqHoppingInfo.frequences[2].frequency = target_frequency_3;
                FreqHoppingInfo.frequences[2].cfb = target_cfb_3;
                FreqHoppingInfo.frequences[2].driving_time = target_time_3;
                FreqHoppingInfo.frequences[2].delay = target_delay_3;
                FreqHoppingInfo.frequences[2].base_reference = 0;
            }

            // The return slot starts from the same settings as slot 0.
            FreqHoppingInfo.Returnfrequences.frequency = origin_frequency_1;
            FreqHoppingInfo.Returnfrequences.cfb = target_cfb_1;
            FreqHoppingInfo.Returnfrequences.driving_time = target_time_1;
            FreqHoppingInfo.Returnfrequences.delay = target_delay_1;
            FreqHoppingInfo.Returnfrequences.base_reference = 0;
        }

        /// <summary>
        /// Builds the hopping table, then overwrites the frequency, capacitor and delay of all
        /// three slots and the return slot with the normal tuning values. Any realtime values
        /// chosen by TCH_Set_FreqHoppingPrepare are therefore replaced. Driving times are reset to
        /// INIT_DRIVING_TIME_NS.
        /// </summary>
        private void TCH_Set_FrequencyInfo()
        {
            int[] tmpDrvFrequency = { TuningParameter.DRIVING_FREQ_1st, TuningParameter.DRIVING_FREQ_2nd, TuningParameter.DRIVING_FREQ_3rd };
            int[] tmpAnaDly = { TuningParameter.DELAY_1st, TuningParameter.DELAY_2nd, TuningParameter.DELAY_3rd };
            int[] tmpPreAmpCf = { TuningParameter.PRE_AMP_CF_1st, TuningParameter.PRE_AMP_CF_2nd, TuningParameter.PRE_AMP_CF_3rd };

            TCH_FreqHoppingInfo_Init();

            // freqhoppingprepare
            TCH_Set_FreqHoppingPrepare();

            FreqHoppingInfo.currentFreqIndex = 0;
            FreqHoppingInfo.Returnfrequences.frequency = tmpDrvFrequency[0];
            FreqHoppingInfo.Returnfrequences.cfb = tmpPreAmpCf[0];
            FreqHoppingInfo.Returnfrequences.driving_time = ((int)TuningParameter.INIT_DRIVING_TIME_NS);
            FreqHoppingInfo.Returnfrequences.delay = tmpAnaDly[0];

            for (int freqIndex = 0; freqIndex < 3; freqIndex++)
            {
                FreqHoppingInfo.frequences[freqIndex].frequency = tmpDrvFrequency[freqIndex];
                FreqHoppingInfo.frequences[freqIndex].cfb = tmpPreAmpCf[freqIndex];
                FreqHoppingInfo.frequences[freqIndex].driving_time = ((int)TuningParameter.INIT_DRIVING_TIME_NS);
                FreqHoppingInfo.frequences[freqIndex].delay = tmpAnaDly[freqIndex];
                FreqHoppingInfo.frequences[freqIndex].Status.IsUpdated = false;

                Info.SystemInfo.Ref_initial_delay_time = 3000;
            }
        }

        /// <summary>
        /// Powers the drive side for non-WLCSP packages and sets PRE_PMUP. It then places frame
        /// memory at a fixed base, routes drive and sensing lines, and programs the manual delay
        /// offset. TCH_Init_Delay runs afterwards and may switch automatic delay back on.
        /// </summary>
        private void TCH_TouchCore_Initial()
        {
            if (Defines.PACKAGE_TYPE != en_PACKAGE_TYPE.PACKAGE_WLCSP)
            {
                TCH_Driving_PowerSelectControl(Info.SystemInfo.TxPowerMode, true, Defines.USE_AUTO_DELAY);
            }

            RegWrite(OBRERIX_REG.ANA_CON_REG.PRE_PMUP, 0x0001);

            TCH_Set_FrameMemBase(0x20008000);
            TCH_Set_Channels(TchCoreProp.X_Order, TchCoreProp.Y_Order);

            TCH_DelayOffset_ManualSet((UInt16)(Info.SystemInfo.Delay));
        }

        /// <summary>
        /// Each of the three set methods calls all three restore methods, so a drive line on any of
        /// pins X12 to X15 reconfigures all of them.
        /// </summary>
        private void UART_Set_x14_to_enable()
        {
            UART_Restore_x14_to_enable();
            UART_Restore_x15_to_enable();
            GPIO_Restore_x12_x13_to_enable();
        }

        private void UART_Restore_x14_to_enable()
        {
            uart_tx_tch_x14_en = true;

            // Clears bit 2 of IOCON_ANA_MUX and sets PAD_RINGPWR to 1.
            RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.IOCON_ANA_MUX, GetNot(0x0004));
            RegWrite(OBRERIX_REG.ANA_CON_REG.PAD_RINGPWR, 0x0001);

        }

        private void UART_Set_x15_to_enable()
        {
            UART_Restore_x15_to_enable();
            UART_Restore_x14_to_enable();
            GPIO_Restore_x12_x13_to_enable();
        }

        private void UART_Restore_x15_to_enable()
        {
            uart_rx_tch_x15_en = true;

            // Same as for X14, but clears bit 3 of IOCON_ANA_MUX.
            RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.IOCON_ANA_MUX, GetNot(0x0008));
            RegWrite(OBRERIX_REG.ANA_CON_REG.PAD_RINGPWR, 0x0001);
        }

        private bool UART_Get_x14_en()
        {
            return uart_tx_tch_x14_en;
        }

        private bool UART_Get_x15_en()
        {
            return uart_rx_tch_x15_en;
        }

        private void GPIO_Restore_x12_x13_to_enable()
        {
            gpio_tch_x12_x13_en = true;

            // GetNot(12) is 0xFFF3, so bits 2 and 3 of IOCON_GPIO_MUX are cleared. The GPIO 23
            // pull is then switched off.
            RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.IOCON_GPIO_MUX, GetNot(12));
            GPIO_23_Pull_Ctrl(false, GPIO_PULL_e.PULL_DOWN);
            RegWrite(OBRERIX_REG.ANA_CON_REG.PAD_RINGPWR, 0x0001);
        }

        private void GPIO_Set_x12_x13_to_enable()
        {
            GPIO_Restore_x12_x13_to_enable();
            UART_Restore_x14_to_enable();
            UART_Restore_x15_to_enable();
        }

        private bool GPIO_Get_x12_x13_en()
        {
            return gpio_tch_x12_x13_en;
        }

        /// <summary>
        /// When enabled, selects pull-up or pull-down and then sets the pull-enable bit. When
        /// disabled, it only clears the enable bit, and the pull argument has no effect.
        /// </summary>
        private void GPIO_23_Pull_Ctrl(bool en, GPIO_PULL_e pull)
        {
            if (en)
            {
                if (pull == GPIO_PULL_e.PULL_UP)
                {
                    RegWrite_OrGate(OBRERIX_REG.SYS_CON_REG.IOCON_GPIO, OBRERIX_REG.SYS_CON_MASK.GPIO_23_PULL_SEL_Msk);
                }
                else
                {
                    RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.IOCON_GPIO, GetNot((UInt16)(OBRERIX_REG.SYS_CON_MASK.GPIO_23_PULL_SEL_Msk)));
                }

                RegWrite_OrGate(OBRERIX_REG.SYS_CON_REG.IOCON_GPIO, OBRERIX_REG.SYS_CON_MASK.GPIO_23_PULL_EN_Msk);
            }
            else
            {
                RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.IOCON_GPIO, GetNot(OBRERIX_REG.SYS_CON_MASK.GPIO_23_PULL_EN_Msk));
            }
        }

        /// <summary>
        /// Routes the physical drive and sensing lines into the touch core and records how many
        /// were configured. It clears the four drive index registers, packs each drive line number
        /// into a 4-bit field, and sets the line count. It then enables each sensing channel bit
        /// and writes Y_MUX_END. If X_Order or Y_Order is null, it returns after clearing the
        /// related registers.
        /// </summary>
        private void TCH_Set_Channels(int[] pDrivingOrder, int[] pSensingOrder)
        {
            int i, j;
            int ch_num1 = 0, ch_num2 = 0, sensing_max = 0;
            int drivingCounter = 0;
            int sensingCounter = 0;
            UInt16 channel_reg = 0;

            RegWrite_Word(OBRERIX_REG.TCH_CORE_REG.X_INDEX_3210, 0x00000000);
            RegWrite_Word(OBRERIX_REG.TCH_CORE_REG.X_INDEX_7654, 0x00000000);
            RegWrite_Word(OBRERIX_REG.TCH_CORE_REG.X_INDEX_BA98, 0x00000000);
            RegWrite_Word(OBRERIX_REG.TCH_CORE_REG.X_INDEX_FEDC, 0x00000000);

            if (TchCoreProp.X_Order == null)
            {
                return;
            }

            uint[] regArray =
            {
                OBRERIX_REG.TCH_CORE_REG.X_INDEX_3210,
                OBRERIX_REG.TCH_CORE_REG.X_INDEX_7654,
                OBRERIX_REG.TCH_CORE_REG.X_INDEX_BA98,
                OBRERIX_REG.TCH_CORE_REG.X_INDEX_FEDC
            };

            int arrayIndex = 0;

            for (i = 0; i < TchCoreProp.OrderCount.Driving; i++)
            {

                if (regArray.Length <= arrayIndex)
                {
                    break;
                }

                // Four drive lines share each index register, one nibble each. The loop stops once
                // all four registers are used, which allows at most 16 lines.
                uint tmpAddr = regArray[arrayIndex];
                j = i % 4;

                if (j == 0)
                {
                    channel_reg = 0;
                }

                // For example, order {5, 2, 9, 0, 7} gives X_INDEX_3210 = 0x0925 after four lines,
                // and the fifth line writes 0x0007 into X_INDEX_7654.
                RegWrite_OrGate(tmpAddr, (UInt16)((pDrivingOrder[i] & 15) << (j * 4)));

                channel_reg = (UInt16)(channel_reg | ((UInt16)((15) << (j * 4))));

                if (pDrivingOrder[i] == 12 || pDrivingOrder[i] == 13)
                {
                    GPIO_Set_x12_x13_to_enable();
                }
                if (pDrivingOrder[i] == 14)
                {
                    UART_Set_x14_to_enable();
                }
                if (pDrivingOrder[i] == 15)
                {
                    UART_Set_x15_to_enable();
                }

                drivingCounter++;

                // Moves to the next register after the fourth nibble, j == 3, has been written.
                if (i > 0 && j == 3)
                {
                    arrayIndex++;
                }
            }

            if (Defines.USE_CDM_MULTI_DRIVING == false)
            {
                Info.SystemInfo.CDMMultiDrivingMode.mode = CDM_MULTI_DRV_MODE_e.CDM_DRV_MODE_SINGLE_DRV;
                Info.SystemInfo.CDMMultiDriving1stDrv = 0;
                Info.SystemInfo.CDMMultiDriving2ndDrv = 0;

                // The register holds the line count minus one, so 16 configured lines write 15.
                RegWrite(OBRERIX_REG.TCH_CORE_REG.X_NUM, (UInt16)(drivingCounter - 1));

                RegWrite_AndGate(OBRERIX_REG.TCH_CORE_REG.CAP_MODE,
                    GetNot(OBRERIX_REG.TCH_CORE_MASK.TCH_MULTI_DRIVING_MODE_Msk));
            }

            RegWrite(OBRERIX_REG.TCH_CORE_REG.Y_CH_EN, 0);

            if (TchCoreProp.Y_Order == null)
            {
                return;
            }

            for (i = 0; i < TchCoreProp.OrderCount.Sensing; i++)
            {
                j = pSensingOrder[i];
                // Each sensing channel number sets its own bit. Channels 0 and 3 together give
                // 0x0009.
                RegWrite_OrGate(OBRERIX_REG.TCH_CORE_REG.Y_CH_EN, (UInt16)(1 << j));

                // sensing_max is the larger of ch_num1, which is the highest channel among the
                // first MAX_SENSING_NUM/2 entries, and ch_num2. Six is subtracted from ch_num2 on
                // every pass.
                if (i < (Defines.MAX_SENSING_NUM >> 1))
                {
                    if (ch_num1 < pSensingOrder[i]) ch_num1 = pSensingOrder[i];
                }
                else
                {
                    if (ch_num2 < pSensingOrder[i]) ch_num2 = pSensingOrder[i];
                }

                ch_num2 = ch_num2 - 6;
                if (ch_num1 > ch_num2) sensing_max = ch_num1;
                else sensing_max = ch_num2;

                sensingCounter++;
            }

            // Y_MUX_END never receives more than 5.
            if (sensing_max > 5) sensing_max = 5;

            RegWrite(OBRERIX_REG.TCH_CORE_REG.Y_MUX_END, (UInt16)sensing_max);

            TCH_ChannelSet.DrivingNum = drivingCounter;
            TCH_ChannelSet.SensingNum = sensingCounter;
            TCH_ChannelSet.NodeNum = ((TCH_ChannelSet.DrivingNum) * (TCH_ChannelSet.SensingNum));
        }

        /// <summary>
        /// Powers the analogue front end up or down, then selects the Tx supply. HVDD drives the
        /// charge pump with en. PVDD and AVDD switch the charge pump off and set HVDD_PWR_SEL and
        /// XPWR_SEL. Any other mode only switches the charge pump off.
        /// </summary>
        private void TCH_Driving_PowerSelectControl(int PowerMode, bool en, bool isAutodelay)
        {
            if (en)
            {
                RegWrite_AndGate(OBRERIX_REG.ANA_CON_REG.ANA_PD, GetNot(OBRERIX_REG.ANA_CON_MASK.Get_ANA_PD_BITS()));
                RegWrite(OBRERIX_REG.ANA_CON_REG.ABGR_PD, 0x0000);
                RegWrite(OBRERIX_REG.ANA_CON_REG.AUTODLY_EN, (UInt16)((isAutodelay == true) ? 0x0001 : 0x0000));
            }
            else
            {
                RegWrite(OBRERIX_REG.ANA_CON_REG.ABGR_PD, 0x0001);
                RegWrite(OBRERIX_REG.ANA_CON_REG.AUTODLY_EN, 0x0000);
                RegWrite(OBRERIX_REG.ANA_CON_REG.ANA_PD, (UInt16)OBRERIX_REG.ANA_CON_MASK.Get_ANA_PD_BITS());
            }

            if (PowerMode == Defines.TX_PWR_IS_HVDD)
            {
                ANA_ChargePumpControl(en);
                RegWrite(OBRERIX_REG.ANA_CON_REG.XPWR_SEL, 0x0000);

            }
            else
            {
                ANA_ChargePumpControl(false);

                if (PowerMode == Defines.TX_PWR_IS_PVDD)
                {
                    RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_PWR_SEL, 0x0001);
                    RegWrite(OBRERIX_REG.ANA_CON_REG.XPWR_SEL, 0x0000);
                }
                if (PowerMode == Defines.TX_PWR_IS_AVDD)
                {
                    RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_PWR_SEL, 0x0001);
                    RegWrite(OBRERIX_REG.ANA_CON_REG.XPWR_SEL, 0x0001);
                }
            }
        }

        /// <summary>
        /// When enabled, sets the HPWER clock divider field to 6, clears the clock-disable bit, and
        /// sets sleep enable. It clears HVDD power-down only if it is set, then selects HVDD power.
        /// When disabled, it reverses each step and sets HVDD power-down.
        /// </summary>
        private void ANA_ChargePumpControl(bool en)
        {
            if (en)
            {
                //AA_CLK/2
                RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.CLK_DIV, GetNot(OBRERIX_REG.SYS_CON_MASK.HPWER_CK_DIV_Msk));
                RegWrite_OrGate(OBRERIX_REG.SYS_CON_REG.CLK_DIV, (UInt16)(0x6 << OBRERIX_REG.SYS_CON_MASK.HPWER_CK_DIV_Pos));
                RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.CLK_DIV, GetNot(OBRERIX_REG.SYS_CON_MASK.HPWER_CK_DIS_Msk));
                RegWrite_OrGate(OBRERIX_REG.SYS_CON_REG.CLK_DIV, OBRERIX_REG.SYS_CON_MASK.HPWER_CK_EN_SLEEP_Msk);

                // Delay 10us about until Only delay below code operates (Code built x10)
                if ((GetRegValue(OBRERIX_REG.ANA_CON_REG.HVDD_PD) & OBRERIX_REG.ANA_CON_MASK.HVDD_PD_EN_Msk) != 0)
                {
                    RegWrite_AndGate(OBRERIX_REG.ANA_CON_REG.HVDD_PD, GetNot(OBRERIX_REG.ANA_CON_MASK.HVDD_PD_EN_Msk));

                    for (int delay = 0; delay < 200; delay++)
                    {
                    }
                }

                RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_PWR_SEL, 0x0000);
            }
            else
            {
                //AA_CLK DISABLE
                RegWrite_OrGate(OBRERIX_REG.SYS_CON_REG.CLK_DIV, OBRERIX_REG.SYS_CON_MASK.HPWER_CK_DIS_Msk);
                RegWrite_AndGate(OBRERIX_REG.SYS_CON_REG.CLK_DIV, GetNot(OBRERIX_REG.SYS_CON_MASK.HPWER_CK_EN_SLEEP_Msk));
                RegWrite_OrGate(OBRERIX_REG.ANA_CON_REG.HVDD_PD, OBRERIX_REG.ANA_CON_MASK.HVDD_PD_EN_Msk);
                RegWrite(OBRERIX_REG.ANA_CON_REG.HVDD_PWR_SEL, 0x0001);
            }
        }

        /// <summary>
        /// Writes the raw frame base. The address is used as given when REMAP_EN is set, and has
        /// EMEM_SIZE subtracted otherwise.
        /// </summary>
        private void TCH_Set_FrameMemBase(uint address)
        {
            if ((GetRegValue(OBRERIX_REG.SYS_CON_REG.BOOT_REMAP) & OBRERIX_REG.SYS_CON_MASK.REMAP_EN_Msk) != 0)
            {
                RegWrite_Word(OBRERIX_REG.TCH_CORE_REG.RAW_BASE_1ST, address);
            }
            else
            {
                RegWrite_Word(OBRERIX_REG.TCH_CORE_REG.RAW_BASE_1ST, (uint)(address - Defines.EMEM_SIZE));
            }
        }

        /// <summary>
        /// Reads RAW_BASE_1ST, using 0 on a failed read or parse, and adds EMEM_ADDR_BASE.
        /// EMEM_SIZE is also added when REMAP_EN is clear. With remap set and a register value of
        /// 0x8000, it returns EMEM_ADDR_BASE + 0x8000.
        /// </summary>
        private uint TCH_Get_FrameMemBase()
        {
            uint address = 0;
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            result = RegRead(OBRERIX_REG.TCH_CORE_REG.RAW_BASE_1ST, ByteSizeOfDataType.WORD);

            if (result.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                address = 0;
            }
            else
            {
                try
                {
                    address = DataParser.ParsingByteToUint32(result.resultData, NumberOfBytes.WORD);
                }
                catch
                {
                    address = 0;
                }
            }

            if ((GetRegValue(OBRERIX_REG.SYS_CON_REG.BOOT_REMAP) & OBRERIX_REG.SYS_CON_MASK.REMAP_EN_Msk) != 0)      //In Flash & EMEM Remap Case.. RAW Data Address Init
                address = Defines.EMEM_ADDR_BASE + address;
            else
                address = Defines.EMEM_ADDR_BASE + Defines.EMEM_SIZE + address;                 //MTP & EMEM Remap Case, and SRAM Boot Mode Enable Case.. RAW Data Address Init

            return address;
        }

        /// <summary>
        /// Clears bit 0 of AUTODLY_EN, sets the delay-mode bits in DELAY_CON, and writes the delay
        /// offset.
        /// </summary>
        private void TCH_DelayOffset_ManualSet(UInt16 delay)
        {
            RegWrite_AndGate(OBRERIX_REG.ANA_CON_REG.AUTODLY_EN, GetNot(1));
            RegWrite_OrGate(OBRERIX_REG.TCH_CORE_REG.DELAY_CON, OBRERIX_REG.TCH_CORE_MASK.TCH_DELAY_CON_MODE_Msk);
            RegWrite(OBRERIX_REG.TCH_CORE_REG.DLY_OFFSET, delay);
        }

        /// <summary>
        /// Reads every register listed in DEBUGGING_REG_VIEW as a halfword and prints its address,
        /// value and name. It stops and returns false at the first failed read. A value that cannot
        /// be parsed is printed as 0xDEAD.
        /// </summary>
        public bool RegListUpload()
        {
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);

            Console.WriteLine("");
            Console.WriteLine("----------------------------------------------------------------------");
            Console.WriteLine("Register List Value LookUp");

            foreach (var register_data in OBRERIX_REG.DEBUGGING_REG_VIEW.AllInOneItems)
            {
                result = Read(register_data.Key, ByteSizeOfDataType.HWORD);

                if (result.IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    Console.WriteLine("\t\t\t\t  PanelRegReadWorker : Communication Fail");
                    Console.WriteLine("");
                    Console.WriteLine("---------------------------------------");

                    return false;
                }

                UInt16 tmpData = 0x0000;

                try
                {
                    tmpData = (UInt16)DataParser.ParsingByteToUnitSingle(result.resultData, NumberOfBytes.HWORD);
                }
                catch
                {
                    tmpData = 0xDEAD;
                }

                String tmpAddress = String.Format("0x{0:X8}", register_data.Key);
                String tmpValue = String.Format("0x{0:X4}", tmpData);
                String tmpName = register_data.Value;

                Console.WriteLine("ADDR : " + tmpAddress + " / Value : " + tmpValue + " / Name : " + tmpName);
            }

            Console.WriteLine("");
            Console.WriteLine("----------------------------------------------------------------------");
            return true;
        }
    }
}
