/*
 * Reads a panel's test result buffers from the device for one test type, decodes them into
 * per-cell values and, for mass-production tests, adds a derived jitter-difference entry. The
 * caller supplies the address entries through ResultSourceUpdate and then calls Do. Do picks the
 * buffer types to read for the test type, and PanelTestResultProcess reads each matching entry
 * with the inherited Read. It writes the raw bytes and decoded cells back into the same entry
 * objects. PanelJitterDifferenceValueSetProcess then builds the extra entry from the JitMax and
 * JitMin cells, and OnWorkerComplete reports SUCCESS or FAIL once per Do call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    public class PanelTestResultReadWorker : BaseDownloader
    {
        protected PanelTestType TestType { get; set; }
        /// <summary>
        /// Keys are the buffer types the current test must read; each value stays null until that
        /// buffer has been read, so a leftover null marks a type that had no matching address
        /// entry.
        /// </summary>
        protected Dictionary<ParamValueType, byte[]> ResultReadFlags { get; set; }
        protected List<int> innerRefValue { get; set; }

        protected List<object> innerToleranceValue { get; set; }


        /// <summary>
        /// Address entries keyed by parameter stream; reading mutates these entries in place and
        /// the jitter step appends a new entry, so after Do the dictionary holds the results as
        /// well as the inputs.
        /// </summary>
        public Dictionary<ParamStream, PanelTestResultData> PanelResultData { get; set; }

        private DataParserClass ParserClass = new DataParserClass();


        /// <summary>
        /// Only stores the test type and creates empty containers; until ResultSourceUpdate
        /// supplies entries, Do reports FAIL straight away.
        /// </summary>
        public PanelTestResultReadWorker(PanelTestType testType)
        {
            this.TestType = testType;

            this.PanelResultData = new Dictionary<ParamStream, PanelTestResultData>();
            this.PanelResultData.Clear();

            this.ResultReadFlags = new Dictionary<ParamValueType, byte[]>();
            this.ResultReadFlags.Clear();

            this.innerRefValue = new List<int>();
            this.innerRefValue.Clear();


            innerToleranceValue = new List<object>();
            innerToleranceValue.Clear();
        }


        /// <summary>
        /// The copy is shallow: the dictionary is new, but the PanelTestResultData objects are the
        /// caller's. Payloads and cell values written by Do are therefore visible through the
        /// caller's own dictionary, while keys added later are not.
        /// </summary>
        public void ResultSourceUpdate(Dictionary<ParamStream, PanelTestResultData> addressInfos)
        {
            this.PanelResultData = new Dictionary<ParamStream, PanelTestResultData>(addressInfos);
        }

        /// <summary>
        /// Keeps its own copy of the reference values so later changes to the caller's list do not
        /// affect this worker, and drops any tolerance values derived from the previous reference
        /// set.
        /// </summary>
        public void RefValueUpdate(List<int> refValues)
        {
            this.innerRefValue = new List<int>(refValues);

            this.innerToleranceValue = new List<object>();
            this.innerToleranceValue.Clear();
        }

        /// <summary>
        /// Runs the whole read: validate input, choose the buffers to read, read and decode them,
        /// derive jitter differences for mass-production tests, then raise OnWorkerComplete exactly
        /// once on every path.
        /// </summary>
        public override void Do()
        {
            // Without address entries there is nothing to read, so this is reported as a failure
            // rather than an empty success.
            if (PanelResultData.Count < 1)
            {
                Console.WriteLine("---------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("\t\t  PanelTestResultReadWorker : Address Information Empty");
                Console.WriteLine("");
                Console.WriteLine("---------------------------------------");


                // F A I L : Not Contains Address Info From Layout Setting (Manual Layout)
                this.OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));
                return;
            }

            // Rebuilt on every run so that flags and buffers from an earlier run cannot count as
            // already read. A test type with no case below leaves this empty, so nothing is read
            // and Do still reports SUCCESS.
            this.ResultReadFlags = new Dictionary<ParamValueType, byte[]>();
            this.ResultReadFlags.Clear();

            // 테스트 타입에 따라서 읽어야할 값에 대한 Flag Reset ...
            switch (TestType)
            {
                case PanelTestType.Reference_Gathering:
                    {
                        ResultReadFlags.Add(ParamValueType.AddrRef, null);
                        ResultReadFlags.Add(ParamValueType.AddrResNode, null);
                    }
                    break;
                case PanelTestType.MassProduct_Test:
                    {
                        ResultReadFlags.Add(ParamValueType.AddrSig, null);
                        ResultReadFlags.Add(ParamValueType.AddrJitMin, null);
                        ResultReadFlags.Add(ParamValueType.AddrJitMax, null);
                        ResultReadFlags.Add(ParamValueType.AddrTole, null);
                        ResultReadFlags.Add(ParamValueType.AddrOfst, null);
                        ResultReadFlags.Add(ParamValueType.AddrResNode, null);
                    }
                    break;
            }


            // Only a communication failure on one of the reads lands here; any read already stored
            // stays in PanelResultData.
            if (!PanelTestResultProcess())
            {
                this.OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));
                return;
            }


            // Only the mass-production case requests both JitMin and JitMax, which the difference
            // step needs.
            if (TestType == PanelTestType.MassProduct_Test)
            {
                // Test Result 에 대한 Jitter Difference Value 계산 및 결과 삽입 
                if (!PanelJitterDifferenceValueSetProcess())
                {
                    this.OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));
                    return;
                }
            }

            // Reached only after every requested read succeeded and, for mass production, the
            // jitter entry was added.
            this.OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS));
        }


        // 원본 toleranceset 코드입니다 일단 지금은 사용 안하고 있지만 추후 필요할 수도 있음으로 가지고 있습니다
        private bool PanelToleranceSetProcess()
        {
            bool tolRet = false;

            int refVcnt = innerRefValue.Count;
            List<int> sigValueList = new List<int>();
            sigValueList.Clear();

            List<double> tempTolArray = new List<double>();
            tempTolArray.Clear();

            byte[] tempDiff = null;
            PanelTestResultData newPanelTestResultData = new PanelTestResultData();
            foreach (KeyValuePair<ParamStream, PanelTestResultData> param in new Dictionary<ParamStream, PanelTestResultData>(PanelResultData))
            {
                if (param.Key.Type == ParamValueType.AddrSig)
                {
                    innerToleranceValue = new List<object>();
                    innerToleranceValue.Clear();

                    try
                    {
                        innerToleranceValue = new List<object>();
                        innerToleranceValue.Clear();

                        sigValueList = ParserClass.ParsingByteToUnit(param.Value.PanelTestPayload, param.Value.NodeInfo.Unit);

                        int[] reference = innerRefValue.ToArray();
                        int[] sigValues = sigValueList.ToArray();


                        for(int i=0; i< refVcnt; i++)
                        {
                            if(i >= sigValueList.Count)
                            {
                                break;
                            }

                            double sigVal = sigValues[i];
                            double refVal = reference[i];
                            double thi = 0.0;
                            int sign = 1;

                            if(sigVal == refVal)
                            {
                                thi = 0.0;
                            }


                            if(refVal < sigVal)
                            {
                                sign = (-1);
                                thi = sigVal - refVal;
                            }
                            else
                            {
                                sign = 1;
                                thi = refVal - sigVal;
                            }


                            thi = thi / sigVal;
                            thi *= 100.0;

                            thi *= (sign);

                            if (Double.IsInfinity(thi))
                            {
                                double sigPreHi = sigValues[i];
                                double refPreHi = reference[i];

                                if (refPreHi != sigPreHi && sigPreHi != 0)
                                {
                                    double diff = Math.Abs(refPreHi - sigPreHi);
                                    int preSign = (refPreHi > sigPreHi) ? 1 : (-1);

                                    double per = (diff / sigPreHi) * 100;
                                }

                                Console.WriteLine("");
                            }

                            tempTolArray.Add(thi);
                            
                            innerToleranceValue.Add(thi);
                        }

                        newPanelTestResultData = new PanelTestResultData();
                        newPanelTestResultData = param.Value;

                        ParamStream pStream = new ParamStream(ParamValueType.AddrEmptyTolerance);
                        PanelTestResultData resultData = new PanelTestResultData();
                        resultData.ParamType = ParamValueType.AddrEmptyTolerance;
                        resultData.Address = 0;
                        resultData.NodeInfo = newPanelTestResultData.NodeInfo.Clone() as ManualNodeInfo;
                        resultData.NodeInfo.CellNumberType = ManualNodeCellNumberType.Double;
                        resultData.NodeInfo.FloatTypeInfo.FloatCount = 1;
                        resultData.NodeInfo.FloatTypeInfo.RangeSampling = 1;

                        resultData.NodeInfo.ValueRange = new RangeInfoV2(false, 0, 0);
                        resultData.NodeInfo.ValueRange.MinMarginPercent = 1.3;
                        resultData.NodeInfo.ValueRange.MaxMarginPercent = 1.3;

                        List<byte> tempTolPayLoad = new List<byte>(Enumerable.Repeat((byte)0, param.Value.PanelTestPayload.Length).ToArray());
                        tempDiff = new byte[param.Value.PanelTestPayload.Length];

                        Buffer.BlockCopy(param.Value.PanelTestPayload, 0,
                                            tempDiff, 0, param.Value.PanelTestPayload.Length);

                        resultData.PanelTestPayload = tempDiff;
                        resultData.NodeCellObjectValues = new List<object>(innerToleranceValue);

                        this.PanelResultData.Add(pStream, resultData);

                        tolRet = true;

                        break;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        tolRet = false;
                        break;
                    }
                }
                else
                {
                    tolRet = false;
                }
            }


            Debug_Print.DoubleArrayMapLookup("Tolerance Test",
                                            tempTolArray.ToArray(),
                                            40);

            return tolRet;
        }


        /// <summary>
        /// Per-cell jitter maxima and minima parsed from the JitMax and JitMin payloads; both lists
        /// are recreated on each difference run.
        /// </summary>
        protected List<int> innerJitterMaxValue { get; set; }
        protected List<int> innerJitterMinValue { get; set; }

        /// <summary>
        /// Held as objects because the list is handed straight to NodeCellObjectValues, which
        /// stores cells as a list of object.
        /// </summary>
        protected List<object> innerJitterDiffValue { get; set; }

        // Test Result 에 대한 Jitter Difference Value 계산 
        private bool PanelJitterDifferenceValueSetProcess()
        {
            innerJitterMaxValue = new List<int>();
            innerJitterMaxValue.Clear();

            innerJitterMinValue = new List<int>();
            innerJitterMinValue.Clear();

            innerJitterDiffValue = new List<object>();
            innerJitterDiffValue.Clear();


            try
            {
                // Get Jitter Max Value & Jitter Min Value ...
                foreach (KeyValuePair<ParamStream, PanelTestResultData> param in new Dictionary<ParamStream, PanelTestResultData>(PanelResultData))
                {
                    if (param.Key.Type == ParamValueType.AddrJitMax)
                    {
                        this.innerJitterMaxValue = new List<int>(ParserClass.ParsingByteToUnit(param.Value.PanelTestPayload, param.Value.NodeInfo.Unit));
                    }

                    if (param.Key.Type == ParamValueType.AddrJitMin)
                    {
                        this.innerJitterMinValue = new List<int>(ParserClass.ParsingByteToUnit(param.Value.PanelTestPayload, param.Value.NodeInfo.Unit));
                    }
                }

                // An empty list here means that entry was absent or its payload parsed to no
                // cells.
                if ((innerJitterMaxValue.Count <= 0) || (innerJitterMinValue.Count <= 0))
                {
                    return false;
                }

                // A cell-by-cell difference needs equal grids; for example, 160 max cells against
                // 150 min cells is rejected.
                if (innerJitterMaxValue.Count != innerJitterMinValue.Count)
                {
                    return false;
                }


                // Example: max 120 and min 100 in a cell give 20; a negative result would mean the
                // min buffer held the larger value.
                for (int i = 0; i < innerJitterMaxValue.Count; i++)
                {
                    innerJitterDiffValue.Add(innerJitterMaxValue.ToArray()[i] - innerJitterMinValue.ToArray()[i]);
                }



                // Confirms one difference per cell before the list is stored as the new entry's
                // cells.
                if (innerJitterMaxValue.Count != innerJitterDiffValue.Count)
                {
                    return false;
                }

                List<byte> tempDiffList = new List<byte>();


                // 최대 값, 최소 값 - 비교값 : 추가적인 ParamSream, PanelTeskResult Data 를 작성한다 ...
                foreach (KeyValuePair<ParamStream, PanelTestResultData> param in new Dictionary<ParamStream, PanelTestResultData>(PanelResultData))
                {
                    if (param.Key.Type == ParamValueType.AddrJitMax)
                    {
                        // This key type is not among the requested read flags, so a later
                        // PanelTestResultProcess run on the same dictionary does not try to read
                        // it from the device.
                        ParamStream newJitterDiffParam = new ParamStream(ParamValueType.AddrEmptyJitDiff);

                        // int -> uint64 캐스팅 문제 생길 수 있음 ...
                        PanelTestResultData newJitterDiffData = new PanelTestResultData();
                        newJitterDiffData.ParamType = ParamValueType.AddrEmptyJitDiff;
                        newJitterDiffData.Address = 0;
                        // Starts from the JitMax node layout (grid size, unit) and switches the
                        // cells to integers. The value range is the spread of the differences; for
                        // example, differences from 3 to 20 give a range of 3 to 20 with 1.5
                        // percent margins.
                        newJitterDiffData.NodeInfo = param.Value.NodeInfo.Clone() as ManualNodeInfo;
                        newJitterDiffData.NodeInfo.CellNumberType = ManualNodeCellNumberType.Integer;
                        newJitterDiffData.NodeInfo.ValueRange = new RangeInfoV2(false,
                                                                                (int)innerJitterDiffValue.Min(),
                                                                                (int)innerJitterDiffValue.Max()
                                                                                );
                        newJitterDiffData.NodeInfo.ValueRange.MinMarginPercent = 1.5;
                        newJitterDiffData.NodeInfo.ValueRange.MaxMarginPercent = 1.5;

                        // The payload is a byte-for-byte copy of the JitMax buffer, so its length
                        // matches the grid, while the actual differences live only in
                        // NodeCellObjectValues.
                        newJitterDiffData.PanelTestPayload = new byte[param.Value.PanelTestPayload.Length];

                        Buffer.BlockCopy(param.Value.PanelTestPayload, 0,
                                            newJitterDiffData.PanelTestPayload, 0, param.Value.PanelTestPayload.Length);

                        newJitterDiffData.NodeCellObjectValues = new List<object>(innerJitterDiffValue);

                        this.PanelResultData.Add(newJitterDiffParam, newJitterDiffData);

                        // Only one difference entry is created, from the first JitMax entry met.
                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
       
        }


        /// <summary>
        /// For each address entry whose type was requested, reads the buffer from the device, then
        /// stores the raw bytes and decoded cells on that entry and in ResultReadFlags. It stops
        /// with false on the first failed read.
        /// </summary>
        private bool PanelTestResultProcess()
        {
            // Enumerates a snapshot of the entries; the entry objects themselves are shared, so
            // writes through PanelResultData land on the same objects.
            Dictionary<ParamStream, PanelTestResultData> pastInfos = new Dictionary<ParamStream, PanelTestResultData>(PanelResultData);

            Console.WriteLine("---------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("\t\t  PanelTestResultReadWorker : PanelTestResultProcess");
            foreach (KeyValuePair<ParamStream, PanelTestResultData> values in pastInfos)
            {
                // Entries whose type was not requested, including derived entries, are skipped
                // without any read.
                if (ResultReadFlags.ContainsKey(values.Key.Type))
                {
                    uint addr = values.Value.Address;

                    // Bytes to read are rows times columns times the unit's integer value; for
                    // example, 10 rows, 16 columns and a unit of 2 give 320 bytes.
                    int nodeLength = (values.Value.NodeInfo.DrvCnt_Row * values.Value.NodeInfo.SensCnt_Column) * (int)values.Value.NodeInfo.Unit;
                    // Set before the read so the flag stops being null once a read has been
                    // attempted; it is replaced by the returned bytes on success.
                    ResultReadFlags[values.Key.Type] = new byte[nodeLength];

                    // One read covers the whole grid for this parameter, starting at the entry's
                    // address.
                    WorkerResult tResult = Read(addr, nodeLength);
                    if (tResult.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        //공통에러
                        Console.WriteLine("\t\t\t\t  PanelTestResultReadWorker : Communication Fail");
                        Console.WriteLine("");
                        Console.WriteLine("---------------------------------------");
                        return false;
                    }

                    string rType = System.Enum.GetName(typeof(ParamValueType), values.Key.Type);
                    string rAdd = string.Format("0x{0:X8}", addr);
                    string rLen = string.Format("{0:D}", nodeLength);

                    Console.WriteLine("\t\t\t\t  Result Type : [" + rType + "] ->> ADDR : [" + rAdd + "] / Length : [" + rLen + "]");


                    // The raw bytes are kept both on the flag and on the entry, and the entry's
                    // cells are decoded from the same bytes, so payload and cells always come from
                    // the same read.
                    ResultReadFlags[values.Key.Type] = tResult.resultData;
                    PanelResultData[values.Key].PanelTestPayload = tResult.resultData;

                    //파싱
                    PanelResultData[values.Key].NodeCellObjectValues = new List<object>(
                                                                        PanelTestResultNodeObjectBuild(
                                                                            tResult.resultData,
                                                                            values.Value.NodeInfo
                                                                            )
                                                                        );
                }
            }

            Console.WriteLine("");
            Console.WriteLine("---------------------------------------");
            // Requested types with no matching entry are only logged here; they do not make the
            // method return false.
            foreach (KeyValuePair<ParamValueType, byte[]> it in ResultReadFlags)
            {
                if (it.Value == null)
                {
                    Console.WriteLine("---------------------------------------");
                    Console.WriteLine("\t\t  PanelTestResultReadWorker : [ F A I L ] Result read work remain  >> [" + System.Enum.GetName(typeof(ParamValueType), it.Key) + "]");
                    Console.WriteLine("---------------------------------------");
                }
            }


            return true;
        }



        /// <summary>
        /// Decodes a raw buffer into one boxed value per cell, passing true to the parser only when
        /// the node's cells are Double and false for every other cell type.
        /// </summary>
        private List<object> PanelTestResultNodeObjectBuild(byte[] rawValues, ManualNodeInfo NodeInfos)
        {
            List<object> tempValues = new List<object>();

            switch (NodeInfos.CellNumberType)
            {
                case ManualNodeCellNumberType.Double:

                    tempValues = new List<object>(ParserClass.ParsingByteToObjectUnit(rawValues, NodeInfos.Unit, true));

                    break;
                default:
                    tempValues = new List<object>(ParserClass.ParsingByteToObjectUnit(rawValues, NodeInfos.Unit, false));
                    break;
            }

            return tempValues;
        }


            private List<byte> ResultNodeTestArrayMake(int row,
                                                        int col,
                                                        NumberOfBytes unit,
                                                        int align = 2)
        {
            int resultNodeLength = (row * col) * (int)unit;

            List<byte> returnTestResult = new List<byte>();
            returnTestResult.Clear();

            int accCnt = 0;
            for (int i = 0; i < resultNodeLength; i++)
            {
                returnTestResult.Add((byte)accCnt);

                if (accCnt >= 63)
                {
                    accCnt = 0;
                }
                else
                {
                    accCnt++;
                }
            }

            return new List<byte>(returnTestResult);
        }

        /// <summary>
        /// Raised once per Do call with SUCCESS or FAIL; with no subscriber, the null-conditional
        /// calls in Do drop the result silently.
        /// </summary>
        public override event EventHandler OnWorkerComplete;
    }
}
