/*
 * Parses every worksheet of a tuning-parameter workbook into a ParameterVariables, one entry per
 * sheet, and reports it through OnWorkerComplete with a success flag. For each sheet, WorkerMethod
 * reads the row count from cell (1,1) and the used columns from header row 3. Each data row from
 * row 4 becomes a column-keyed dictionary, which getParsingStream turns into a ParamStream. Each
 * stream is stored under its cleaned name, prefixed with a zero-padded running number. The
 * finished sheet dictionary goes through ParameterParser.GetParamVariableOptimize before being
 * inserted under the sheet name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Main_App.Std.Class
{
    public class OLD_FileParsing_TuningParameter
    {
        string filename;
        public string ParamSheetVerName { get; set; }

        /// <summary>
        /// Desc defaults to "Unkown"; the calls in this file pass only the first two arguments.
        /// </summary>
        public delegate void OnWorkerMethodCompleteDelegate(ParameterVariables TuningParamVariable, bool isSuccess, string Desc = "Unkown");
        public event OnWorkerMethodCompleteDelegate OnWorkerComplete;

        public OLD_FileParsing_TuningParameter(string filename) { this.filename = filename; ParamSheetVerName = ""; }

        public void WorkerMethod()
        {

            ParameterVariables variables = new ParameterVariables();
            Dictionary<string, ParamStream> TuningParameter = new Dictionary<string, ParamStream>();


            ExcelAutomation excl = new ExcelAutomation();
            excl.OpenExcel(filename);
            List<string> sheetNames = excl.GetWorkSheetNames();
            List<string> sheetParsedDone = new List<string>() { };
            foreach (var sheetName in sheetNames)
            {
                try
                {
                    // A fresh dictionary for each sheet, so the running number in each key
                    // restarts at 0 on every sheet.
                    TuningParameter = new Dictionary<string, ParamStream>();
                    excl.SelectWorkSheet(sheetName);

                    // A blank count skips the sheet before insertion, so the sheet is absent from
                    // the result.
                    if (string.IsNullOrWhiteSpace(excl.GetValue(1, 1)))
                    {
                        System.Windows.MessageBox.Show("Skipped. Count is empty on the sheet " + sheetName);
                        continue;
                    }
                    int RowSize;
                    RowSize = int.Parse(excl.GetValue(1, 1));


                    int ColIdx = 1;
                    // ColIdx ends on the first blank header column among 1 to 12, or on 13 when
                    // none is blank.
                    for (ColIdx = 1; ColIdx < 13; ++ColIdx)
                    {
                        if (string.IsNullOrWhiteSpace(excl.GetValue(3, ColIdx)))
                            break;
                    }

                    for (int curRow = 4; curRow <= RowSize + 3; curRow++)
                    {
                        try
                        {
                            Dictionary<ParamIdx, string> LoadedValues = new Dictionary<ParamIdx, string>();
                            ParamStream streamVal = null;

                            LoadedValues.Clear();

                            // Reads only the columns before the first blank header. With headers
                            // in columns 1 to 5, ColIdx is 6 and columns 1 to 5 are read.
                            for (int CurCol = 1; CurCol < ColIdx; CurCol++)
                            {
                                try
                                {
                                    // The column number is cast to ParamIdx, so column order must
                                    // follow the enum's numbering. A column that fails to read is
                                    // absent, and getParsingStream leaves that part at its
                                    // default.
                                    LoadedValues.Add((ParamIdx)CurCol,
                                            excl.GetValue(curRow, CurCol));
                                }
                                catch { }
                            }

                            streamVal = getParsingStream(LoadedValues);
                            if (streamVal != null)
                            {
                                // Builds a composite format such as "{0:D3}" from NumberWidth.
                                // With width 3, the eighth row on a sheet (Count 7) gets "007",
                                // and the key becomes Header + "007" + Tail + name.
                                string NUM = "{0:D";
                                NUM += PropDictionaryNameMethod.NumberWidth.ToString();
                                NUM += "}";
                                string HEADER = PropDictionaryNameMethod.Header;
                                HEADER += string.Format(NUM, TuningParameter.Count);
                                HEADER += PropDictionaryNameMethod.Tail;
                                // The count prefix keeps keys apart for rows whose cleaned names
                                // match; "GAIN[0]" and "GAIN[1]" both clean to "GAIN".
                                streamVal.ParamPropKeyName = streamVal.ParamPropKeyName.Insert(0, HEADER);
                                // Add throws on a duplicate key, which the row-level catch reports
                                // before moving to the next row.
                                TuningParameter.Add(streamVal.ParamPropKeyName, streamVal);
                            }
                        }
                        catch
                        {
                            System.Windows.MessageBox.Show("Error happened on the sheet " + sheetName + " at row " + curRow.ToString());
                        }
                    }

                }
                catch
                {
                    // A sheet-level failure continues before insertion, so a partly parsed sheet
                    // is not stored.
                    System.Windows.MessageBox.Show("Error happened on the sheet " + sheetName);
                    continue;
                }
                // Reached only when the sheet had no sheet-level error; rows that failed are
                // already missing from TuningParameter.
                variables.InsertParamSheet(sheetName, ParameterParser.GetParamVariableOptimize(TuningParameter));
                
            }
            excl.CloseExcel();
            excl = null;

            GC.Collect();
            // Success means at least one sheet was inserted. Otherwise the same, possibly empty,
            // object is passed with false.
            if (variables.getParamSheetCount() > 0)
                OnWorkerComplete(variables, true);
            else OnWorkerComplete(variables, false);

        }
        /// <summary>
        /// The same '#' template fill: "A#B#" with "x" gives "AxB?".
        /// </summary>
        private string getUserDefineValue(string typeString, string objValue)
        {
            string resultStr = "";
            int idx = 0;

            char[] typeCharArr = typeString.ToArray();
            char[] objCharArr = objValue.ToArray();

            for (int i = 0; i < typeCharArr.Length; i++)
            {
                if (typeCharArr[i] == '#')
                {
                    if (idx < objValue.Length)
                    {
                        typeCharArr[i] = objCharArr[idx++];
                    }
                    else {
                        typeCharArr[i] = '?';
                    }
                }
                resultStr += typeCharArr[i].ToString();
            }

            return resultStr;
        }


        /// <summary>
        /// Builds one ParamStream from a row. Order matters: type and byte size are set first, and
        /// min and max before the value, because the ParameterParser calls that follow receive
        /// streamVal with those fields already filled.
        /// </summary>
        private ParamStream getParsingStream(Dictionary<ParamIdx, string> loadedValues)
        {
            List<string> valTypeStrList = Enum.GetNames(typeof(ParamValueType)).ToList();

            Dictionary<ParamIdx, string> LoadedValues = new Dictionary<ParamIdx, string>(loadedValues);

            ParamStream streamVal = new ParamStream(ParamValueType.str); // pre-Default.
            

            string TmpVal = "";
            List<string> valueType = new List<string>();
            valueType.Clear();

            ParamValueType type;
            string stringUserType;
            AddressInfo address;

            for (int i = 0; i < valTypeStrList.Count; ++i)
                valueType.Add(valTypeStrList.ToArray()[i].ToLower());



            // 01 : TYPE
            TmpVal = "";
            type = ParamValueType.str;
            stringUserType = null;
            // The same type handling as in the test-parameter parser: '$' marks a user type, known
            // names map by list position, and unknown names become exc.
            if (LoadedValues.TryGetValue(ParamIdx.TYPE, out TmpVal))
            {
                if (TmpVal.Contains("$")) // special expression form.
                {
                    stringUserType = TmpVal;
                    type = ParamValueType.user;
                    streamVal.SpecialForm = new ParamSpecialString(stringUserType);
                }
                else
                {
                    string TypeString_LowerCase = TmpVal.ToLower();
                    if (!valueType.Contains(TypeString_LowerCase))
                    {
                        System.Windows.MessageBox.Show("Error happened on Type String [" + TypeString_LowerCase + "] is invalid string");
                        type = ParamValueType.exc; // exception //  will make Error Value String.
                    }
                    else
                    {
                        for (int j = 0; j < valueType.Count; ++j)
                        {
                            if (valueType.ToArray()[j] == TypeString_LowerCase)
                            {
                                type = (ParamValueType)j;
                                break;
                            }
                        }
                    }
                }
            }
            streamVal.Type = type;
            streamVal.Usertype = stringUserType;


            // 02 : LENGTH
            TmpVal = "";
            streamVal.ByteSize = 0;
            if (LoadedValues.TryGetValue(ParamIdx.BYTESIZE, out TmpVal))
            {
                streamVal.ByteSize = int.Parse(TmpVal);
            }
            
            // 03 : NAME
            TmpVal = "";
            streamVal.ParamPropKeyName = "";
            if (LoadedValues.TryGetValue(ParamIdx.NAME, out TmpVal))
            {
                // Spaces are removed before the bracket handling below, so "GAIN [ 3 ]" is treated
                // as "GAIN[3]".
                streamVal.ParamPropKeyName = TmpVal.Replace(" ", "");
                int lastIndex = 0;
                int lastStartIndex = 0;
                bool isArrayType = false;
                if (streamVal.ParamPropKeyName.Contains("["))
                {
                    isArrayType = true;
                    lastStartIndex = streamVal.ParamPropKeyName.LastIndexOf("[");
                }
                if (streamVal.ParamPropKeyName.Contains("]"))
                {
                    isArrayType = true;
                    lastIndex = streamVal.ParamPropKeyName.LastIndexOf("]");
                }
                // When the last '[' comes before the last ']', that bracket pair is cut out:
                // "GAIN[3]" becomes "GAIN" and "A[1][2]" becomes "A[1]". A ']' with no '[' leaves
                // lastStartIndex at 0, so "AB]C" becomes "C". Otherwise every bracket character is
                // dropped, so "X]Y[" becomes "XY".
                if (isArrayType && lastIndex > lastStartIndex)
                {
                    int count = lastIndex - lastStartIndex + 1;
                    streamVal.ParamPropKeyName = streamVal.ParamPropKeyName.Remove(lastStartIndex, count);
                }                
                else { // if not included in brackets [ ]
                    // filter for case of NAME[0] , NAME[10]                    
                    streamVal.ParamPropKeyName = streamVal.ParamPropKeyName.Replace("[", "");
                    streamVal.ParamPropKeyName = streamVal.ParamPropKeyName.Replace("]", "");                      
                }                    
            }            
            // 05 : R/W/RW
            TmpVal = "";
            if (LoadedValues.TryGetValue(ParamIdx.RW_PROP, out TmpVal))
            {
                RW_Option rwProp = RW_Option.RW;
                PropAdditionalValue valAdd = new PropAdditionalValue();
                valAdd.StoreType = AddValType.NONE; valAdd.StoreVal = "";
                valAdd.ApplyType = AddValType.NONE; valAdd.ApplyVal = "";

                // Upper-cased and split on '/'. The first token selects an RW_Option among values
                // 0 to 2 and defaults to RW; later tokens fill the store and apply parts, as
                // AS_IT_IS unless they name an AddValType among values 0 to 2.
                string[] tokenRwProp = TmpVal.Replace(" ", "").ToUpper().Split('/');
                if (tokenRwProp.Length >= 1)
                {
                    rwProp = RW_Option.RW;
                    for (uint i = 0; i < 3; ++i) // RW - W - R - NONE
                    {
                        if (tokenRwProp[0].Equals(Enum.GetName(typeof(RW_Option), (RW_Option)i)))
                        {
                            rwProp = (RW_Option)i; break;
                        }
                    }
                    if (tokenRwProp.Length > 1)
                    {
                        if (tokenRwProp[1].Length > 0)
                        {
                            valAdd.StoreType = AddValType.AS_IT_IS;
                            valAdd.StoreVal = tokenRwProp[1];
                            for (uint i = 0; i < 3; ++i) // AS_IT_IS CALL_FILE CALL_FUNCTION
                            {
                                if (tokenRwProp[1].Equals(Enum.GetName(typeof(AddValType), (AddValType)i)))
                                {
                                    valAdd.StoreType = (AddValType)i; valAdd.StoreVal = tokenRwProp[1]; break;
                                }
                            }
                        }
                    }
                    if (tokenRwProp.Length > 2)
                    {
                        if (tokenRwProp[2].Length > 0)
                        {
                            valAdd.ApplyType = AddValType.AS_IT_IS;
                            valAdd.ApplyVal = tokenRwProp[2];
                            for (uint i = 0; i < 3; ++i) // AS_IT_IS CALL_FILE CALL_FUNCTION
                            {
                                if (tokenRwProp[2].Equals(Enum.GetName(typeof(AddValType), (AddValType)i)))
                                {
                                    valAdd.ApplyType = (AddValType)i; valAdd.ApplyVal = tokenRwProp[2]; break;
                                }
                            }
                        }
                    }
                }
                streamVal.RW_Prop = rwProp;
                streamVal.AddValue = valAdd;
            }

            // 06 : DEFAULT ADDR
            address = new AddressInfo();
            TmpVal = "";
            // Hex addresses with an optional "0x" prefix; a blank or non-hex cell throws and ends
            // the row.
            if (LoadedValues.TryGetValue(ParamIdx.ADDR_DEFAULT, out TmpVal)) { address.Default = uint.Parse(TmpVal.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier); }
            // 07 : STORE ADDR
            if (LoadedValues.TryGetValue(ParamIdx.ADDR_STORE, out TmpVal)) { address.Store = uint.Parse(TmpVal.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier); }
            // 08 : APPLY ADDR
            if (LoadedValues.TryGetValue(ParamIdx.ADDR_APPLY, out TmpVal)) { address.Apply = uint.Parse(TmpVal.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier); }
            streamVal.Addr = address;
                        
            
            // 09 : Display Edit Min Value
            TmpVal = "";
            if (LoadedValues.TryGetValue(ParamIdx.VAL_EDIT_MIN, out TmpVal)) //overall value
            {
                object valueToBe = null;

                // The min bound is converted with the final argument true. It must be set before
                // VALUE below, which falls back on it.
                if (ParameterParser.OrgStringToObjectValue(ParamIdx.VAL_EDIT_MIN, streamVal, TmpVal, ref valueToBe, true).Result == ParamObjectMakeRes.Fail)
                {
                    valueToBe = null;
                }
                streamVal.ValRange_Min = valueToBe;
                // if value cannot be made as string->object, it shuold be NULL.
            }

            // 10 : Display Edit Max Value
            TmpVal = "";
            if (LoadedValues.TryGetValue(ParamIdx.VAL_EDIT_MAX, out TmpVal))
            {
                object valueToBe = null;

                if (ParameterParser.OrgStringToObjectValue(ParamIdx.VAL_EDIT_MAX, streamVal, TmpVal, ref valueToBe, true).Result == ParamObjectMakeRes.Fail)
                {
                    valueToBe = null;
                }
                streamVal.ValRange_Max = valueToBe;
                // if value cannot be made as string->object, it shuold be NULL.

            }

            // 11 : VALUE            
            TmpVal = "";
            if (LoadedValues.TryGetValue(ParamIdx.VALUE, out TmpVal))
            {
                object objValue = null;

                // The value is converted first, but the range check runs before objVal receives
                // it. When the check returns true, objVal takes ValRange_Min if set, otherwise
                // ValRange_Max.
                ParameterParser.OrgStringToObjectValue(ParamIdx.VALUE, streamVal, TmpVal, ref objValue, false);
                if (!ParameterParser.GetParamValueRangeLimitState(streamVal))
                {
                    streamVal.objVal = objValue;
                }
                else {
                    if (streamVal.ValRange_Min != null && streamVal.ValRange_Max != null)
                    {
                        streamVal.objVal = streamVal.ValRange_Min;
                    }
                    else if (streamVal.ValRange_Min != null)
                    {
                        streamVal.objVal = streamVal.ValRange_Min;
                    }
                    else
                    {
                        streamVal.objVal = streamVal.ValRange_Max;
                    }
                }

                //result value making.
                if (objValue == null)
                {
                    ParameterParser.OrgStringToObjectValue(ParamIdx.VALUE, streamVal, TmpVal, ref objValue, false);
                    streamVal.objVal = objValue;
                }
                
            }
            
            // 12 : DESCRIPTION
            TmpVal = "";
            if (LoadedValues.TryGetValue(ParamIdx.DESC, out TmpVal))
            {
                streamVal.Desc = TmpVal;
            }

            // 13 : NOTE
            TmpVal = "";
            if (LoadedValues.TryGetValue(ParamIdx.NOTE, out TmpVal))
            {
                streamVal.Note = TmpVal;
            }


            return streamVal;
        }
    }
}
