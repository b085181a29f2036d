/*
 * Holds the result record for one panel test item and the panel's size and reference address, and
 * picks which result record a viewer shows. PanelBasicInfo is filled one property per call through
 * setPanelBasicInfo, and ValidState reports whether those values are usable.
 * SelectedResultItemSearch turns a view index into a ParamValueType according to the test type,
 * then scans a dictionary keyed by ParamStream for a matching entry that has a payload.
 * getResultItemToWriteStreamString turns that entry's cell values into strings, with float or
 * integer formatting chosen from its node info.
 */
using System;
using System.Collections.Generic;

namespace Main_App
{
    /// <summary>
    /// Panel 개체 1개에 대한 PanelTest Result Information Data Abstraction
    /// </summary>
    [Serializable]
    public class PanelTestResultData
    {
        public ParamValueType ParamType { get; set; }

        public uint Address { get; set; }

        public ManualNodeInfo NodeInfo { get; set; }

        /// <summary>
        /// SelectedResultItemSearch logs and skips any entry whose payload is null, so a record
        /// without a payload is never returned for display.
        /// </summary>
        public byte[] PanelTestPayload { get; set; }

        /// <summary>
        /// The constructor does not set this list, so it stays null until assigned, and
        /// getResultItemToWriteStreamString passes it to the parser as it is.
        /// </summary>
        public List<object> NodeCellObjectValues { get; set; }

        public PanelTestResultData()
        {
            // NodeInfo is created here so that getResultItemToWriteStreamString can read its cell
            // type without a null check; PanelTestPayload and NodeCellObjectValues are left null.
            this.ParamType = ParamValueType.AddrFr;
            this.Address = (uint)0;
            this.NodeInfo = new ManualNodeInfo();
        }
    }

    /// <summary>
    /// Panel에 대한 표시용 X, Y Size 값을 가지고 있는 Panel Abstraction Class
    /// </summary>
    [Serializable]
    public class PanelBasicInfo
    {
        public int DrivingNumber { get; set; }

        public int SensingNumber { get; set; }

        public uint RefBuffAddress { get; set; }

        /// <summary>
        /// True only when both counts are above zero and an address has been set; for example
        /// Driving 32 and Sensing 0 give a minimum of 0, so the result is false.
        /// </summary>
        public bool ValidState
        {
            get
            {
                int minSize = Math.Min(this.DrivingNumber, this.SensingNumber);
                if (minSize > 0 && this.RefBuffAddress != 0)
                    return true;
                else
                    return false;
            }
        }
        
        private DataParserClass DataParser = new DataParserClass();

        public PanelBasicInfo()
        {
            this.DrivingNumber = 0;
            this.SensingNumber = 0;
            this.RefBuffAddress = 0;
        }

        /// <summary>
        /// Name checks run before the type check, and each successful assignment returns, so one
        /// call sets at most one property. A name holding "Driving_Num" with a non-int value logs a
        /// failure and falls through to the later checks. A name holding both markers sets only
        /// DrivingNumber.
        /// </summary>
        public void setPanelBasicInfo(string propName, ParamStream info)
        {
            if (propName.Contains("Driving_Num"))
            {
                // The pattern matches only a boxed int, so a long, short or numeric string goes to
                // the failure branch.
                if (info.objVal is int)
                {
                    this.DrivingNumber = (int)info.objVal;
                    return;
                }
                else
                {
                    System.Console.WriteLine("--------------------------");
                    System.Console.WriteLine("Driving Number Set Fail");
                    System.Console.WriteLine("--------------------------");
                }
            }

            if (propName.Contains("Sensing_Num"))
            {
                if (info.objVal is int)
                {
                    this.SensingNumber = (int)info.objVal;
                    return;
                }
                else
                {
                    System.Console.WriteLine("--------------------------");
                    System.Console.WriteLine("Sensing Number Set Fail");
                    System.Console.WriteLine("--------------------------");
                }
            }

            // The reference address is chosen by the stream's type, not by the property name.
            if (info.Type == ParamValueType.AddrRef)
            {
                if (info.objVal is string)
                {
                    // Every "0x" in the string is removed before the rest is parsed as a
                    // hexadecimal word, and the int result is cast to uint for storage.
                    int intTypeAddrData = this.DataParser.StringToValue(((string)info.objVal).Replace("0x", ""), NumberBase.Hexadecimal, NumberOfBytes.WORD);
                    this.RefBuffAddress = (uint)intTypeAddrData;
                    return;
                }
                else
                {
                    System.Console.WriteLine("--------------------------");
                    System.Console.WriteLine("Address Reference Information Set Fail");
                    System.Console.WriteLine("--------------------------");
                }
            }
        }
    }

    /// <summary>
    /// .4dpm 파일로부터 PanelTest Result Information Class
    /// </summary>
    public static class PanelTestResultMethod
    {
        /// <summary>
        /// Pairs a chosen ParamValueType with a flag saying whether the view index mapped to a
        /// known type; it starts as not chosen.
        /// </summary>
        public class ResultValueTypeSelection
        {
            /// <summary>
            /// Real Selection 선택 여부
            /// </summary>
            public bool IsSuccess { get; set; }
            public ParamValueType SelectType { get; set; }

            public ResultValueTypeSelection()
            {
                this.IsSuccess = false;
                this.SelectType = ParamValueType.AddrStart;
            }
        }

        /// <summary>
        /// Combo Box Item 선택을 위해 Address Search Method 정의
        /// </summary>
        /// <param name="viewType">Viewer에서 고른 View 형태</param>
        /// <param name="srcDictionary">Parsing Data</param>
        /// <returns>표시를 위한 Pannel Test Result Data를 반환한다.</returns>    
        public static PanelTestResultData SelectedResultItemSearch(PanelTestType testType, int viewType, Dictionary<ParamStream, PanelTestResultData> srcDictionary)
        {
            PanelTestResultData selectItem = null;
            PanelTestResultMethod.ResultValueTypeSelection resultType
                = new PanelTestResultMethod.ResultValueTypeSelection();

            // A null or empty dictionary skips all selection, and the method returns null.
            if (srcDictionary != null && srcDictionary.Count > 0)
            {
                // IsSuccess is set first and cleared only by a default branch, so any view index
                // outside the listed cases stops the search.
                resultType = new PanelTestResultMethod.ResultValueTypeSelection();
                resultType.IsSuccess = true;
                // The same integer means different views for the two test types: PanelLoader reads
                // it as PanelGatheringDataViewType, and every other type reads it as
                // PanelTestResultDataViewType.
                if (testType == PanelTestType.PanelLoader)
                {
                    switch ((PanelGatheringDataViewType)viewType)
                    {
                        case PanelGatheringDataViewType.ReferenceData:
                            resultType.SelectType = ParamValueType.AddrRef;
                            break;
                        case PanelGatheringDataViewType.ResultNode:
                            resultType.SelectType = ParamValueType.AddrResNode;
                            break;
                        default:
                            resultType.IsSuccess = false;
                            break;
                    }
                }
                else
                {
                    switch ((PanelTestResultDataViewType)viewType)
                    {
                        case PanelTestResultDataViewType.SignalData:
                            resultType.SelectType = ParamValueType.AddrSig;
                            break;
                        case PanelTestResultDataViewType.Tolerance:
                            resultType.SelectType = ParamValueType.AddrTole;
                            break;
                        case PanelTestResultDataViewType.JitterMin:
                            resultType.SelectType = ParamValueType.AddrJitMin;
                            break;
                        case PanelTestResultDataViewType.JitterMax:
                            resultType.SelectType = ParamValueType.AddrJitMax;
                            break;
                        case PanelTestResultDataViewType.JitterDiff:
                            resultType.SelectType = ParamValueType.AddrEmptyJitDiff;
                            break;
                        case PanelTestResultDataViewType.Offset:
                            resultType.SelectType = ParamValueType.AddrOfst;
                            break;
                        case PanelTestResultDataViewType.ResultNode:
                            resultType.SelectType = ParamValueType.AddrResNode;
                            break;
                        default:
                            resultType.IsSuccess = false;
                            break;
                    }
                }

                // Select Search!!
                if (resultType.IsSuccess)
                {
                    // Several keys can share a Type, so the first matching entry with a payload in
                    // enumeration order wins. Matching entries without a payload are logged and
                    // passed over, and if none has a payload the result stays null.
                    foreach (KeyValuePair<ParamStream, PanelTestResultData> item in srcDictionary)
                    {
                        if (item.Key.Type == resultType.SelectType)
                        {
                            if (item.Value.PanelTestPayload == null)
                                System.Console.WriteLine("Test Result Data Payload is NULL");
                            else
                            {
                                selectItem = item.Value;
                                break;
                            }
                        }
                    }
                }
            }

            return selectItem;
        }

        /// <summary>
        /// PanelTest 결과값을 가지고 String List를 반환한다.
        /// </summary>
        /// <param name="resultSrc"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<string> getResultItemToWriteStreamString(PanelTestResultData resultSrc)
        {
            DataParserClass dataParser = new DataParserClass();
            System.Collections.Generic.List<string> retList
                = new System.Collections.Generic.List<string>();

            retList.Clear();

            // resultSrc and its NodeInfo are dereferenced without a check, so a null record throws
            // here. Double values are formatted with NodeInfo's FloatCount; Integer, INTEGERX100
            // and any other cell type use the integer formatter.
            switch (resultSrc.NodeInfo.CellNumberType)
            {
                case ManualNodeCellNumberType.Double:
                    retList = dataParser.ParsingFloatUnitToStringUnit(resultSrc.NodeCellObjectValues, resultSrc.NodeInfo.FloatTypeInfo.FloatCount);
                    break;
                case ManualNodeCellNumberType.Integer:
                case ManualNodeCellNumberType.INTEGERX100:
                default:
                    retList = dataParser.ParsingIntegerUnitToStringUnit(resultSrc.NodeCellObjectValues);
                    break;
            }

            return retList;
        }
    }
}
