/*
 * Reads a workbook of tuning parameters through ExcelAutomation and builds a ParameterVariables
 * object with one parameter table per sheet. WorkerMethod visits each sheet in turn. It reads the
 * row count from cell (1,1) and the header width from row 3, then collects each data row into a
 * map from column to text. getParsingStream decodes each map into one ParamStream. A sheet's
 * streams, keyed by ParamPropKeyName, pass through ParameterParser.GetParamVariableOptimize and
 * are stored under the sheet name. The workbook is then closed and OnWorkerComplete is raised, so
 * a handler has to be attached before WorkerMethod runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Main_App
{
    public class FileParsing_TuningParameter
    {
        /// <summary>
        /// Raised once at the end of WorkerMethod with everything parsed. isSuccess tells whether
        /// any sheet made it into the result.
        /// </summary>
        public delegate void OnWorkerMethodCompleteDelegate(ParameterVariables TuningParamVariable, bool isSuccess, string Desc = "Unkown");
        public event OnWorkerMethodCompleteDelegate OnWorkerComplete;

        private string filename;
        public string ParamSheetVerName { get; set; }

        public FileParsing_TuningParameter(string filename)
        {
            this.filename = filename;
            ParamSheetVerName = "";
        }

        public void WorkerMethod()
        {
            ParameterVariables TuningParam = new ParameterVariables();

            Dictionary<string, ParamStream> Catch_Manager_V2 = new Dictionary<string, ParamStream>();//> key값이 PropName으로 바뀌어 의미가 명확해짐

            ExcelAutomation Automation = new ExcelAutomation();
            Automation.OpenExcel(filename, false, false, true);
            
            //> 시트 이름 Get   
            List<string> SheetNames = Automation.GetWorkSheetNames();
            
            //Note) Excel Parsing파트
            foreach (string sheetName in SheetNames)//Note > 각 시트 단위로 이루어 진다.
            {
                try
                {
                    // A new dictionary for each sheet keeps the keys and indexes of one sheet
                    // apart from the others.
                    Catch_Manager_V2 = new Dictionary<string, ParamStream>();

                    Automation.SelectWorkSheet(sheetName);

                    // A sheet whose count cell is blank is reported and skipped. Nothing is stored
                    // for it.
                    if (string.IsNullOrWhiteSpace(Automation.GetValue(1, 1)))
                    {
                        MessageBox.Show("Skipped. Count is empty on the sheet " + sheetName);
                        continue;
                    }
                    // Non-numeric text here makes int.Parse throw. The sheet-level catch reports
                    // it and skips the sheet.
                    int catchCnt = int.Parse(Automation.GetValue(1, 1));//Count 파트
                    int CatchColumnCount = 1;

                    CatchColumnCount = 1;
                    // Counts the filled header cells in row 3, stopping at the first blank, and
                    // checks at most columns 1 to 12. The count starts at 1, so it ends one above
                    // the number of columns and serves as an exclusive bound. For example, headers
                    // in columns 1 to 5 give 6.
                    for (int i = 1; (i < 13); i++)//> column count check파트
                    {
                        if (string.IsNullOrWhiteSpace(Automation.GetValue(3, i)))
                        {
                            break;
                        }
                        else
                        {
                            CatchColumnCount++;// 있는 col 개수 Get
                        }
                    }

                    // Data starts on row 4, so a count of 10 reads rows 4 through 13.
                    for (int row = 4; row <= catchCnt + 3; row++)//> 실제 테이블의 시작
                    {
                        try
                        {
                            Dictionary<ParamIdx, string> now_values = new Dictionary<ParamIdx, string>();
                            ParamStream paramStream = null;
                            now_values.Clear();
                            // Column n is stored under the ParamIdx whose numeric value is n. The
                            // sheet's column order therefore has to match the ParamIdx order.
                            for (int column = 1; column < CatchColumnCount; column++)//> 기존의 col index가 하나 밀림                             
                            {
                                try
                                {
                                    now_values.Add((ParamIdx)column, Automation.GetValue(row, column));
                                }
                                catch
                                {
                                    ;
                                }
                            }
                            // The dictionary count is passed as the index, so each stream gets its
                            // position among the rows already accepted on this sheet.
                            paramStream = getParsingStream(now_values, Catch_Manager_V2.Count);
                            if (paramStream != null)
                            {
                                // A key already present on this sheet makes Add throw. The row
                                // catch below reports it, and later rows keep going.
                                Catch_Manager_V2.Add(paramStream.ParamPropKeyName, paramStream);
                            }
                        }
                        catch
                        {
                            // A failing row is reported and dropped, but the sheet is still stored
                            // with its other rows.
                            MessageBox.Show("Error happened on the sheet " + sheetName + " at row " + row.ToString());
                        }
                    }
                }
                catch
                {
                    // The continue skips InsertParamSheet, so a sheet that fails outside the row
                    // loop adds nothing to the result.
                    MessageBox.Show("Error happened on the sheet " + sheetName);
                    continue;
                }

                // Reached for every sheet that got past the count check, even when none of its
                // rows parsed.
                TuningParam.InsertParamSheet(sheetName, ParameterParser.GetParamVariableOptimize(Catch_Manager_V2));                                                 
            }

            Automation.CloseExcel();
            Automation = null;
            GC.Collect();

            // The result is reported as a success only when at least one sheet was inserted.
            if (TuningParam.getParamSheetCount() > 0)
            {
                OnWorkerComplete(TuningParam, true);
            }
            else
            {
                OnWorkerComplete(TuningParam, false);
            }
        }

        /// <summary>
        /// Replaces each '#' in typeString with the next character of objValue, in order. Once
        /// objValue runs out, '?' is used. For example, "##-#" with "AB" gives "AB-?".
        /// </summary>
        private string getUserDefineValue(string typeString, string objValue)
        {
            string rtnVal = "";
            int pos = 0;
            char[] srcChar = typeString.ToArray();
            char[] dstChar = objValue.ToArray();
            for (int i = 0; i < srcChar.Length; i++)
            {
                if (srcChar[i] == '#')
                {
                    if (pos < objValue.Length)
                    {
                        srcChar[i] = dstChar[pos++];
                    }
                    else
                    {
                        srcChar[i] = '?';
                    }
                }
                rtnVal += srcChar[i].ToString();
            }
            return rtnVal;
        }

        private ParamStream getParsingStream(Dictionary<ParamIdx, string> loadedValues, int stream_idx)
        {
            // Enum.GetNames returns the names in order of their values. Matching by position and
            // casting the position back therefore gives the right member only when ParamValueType
            // runs 0, 1, 2 and so on without gaps.
            List<string> paramValueTypeStrList = Enum.GetNames(typeof(ParamValueType)).ToList();            
            Dictionary<ParamIdx, string> catch_loadedValues = new Dictionary<ParamIdx, string>(loadedValues);
            ParamStream catch_Stream = new ParamStream(ParamValueType.str);
            string now_Str = "";

            List<string> ParamValueTypeStrArr = new List<string>();
            ParamValueTypeStrArr.Clear();
            for (int qq = 0; qq < paramValueTypeStrList.Count; qq++)
            {
                ParamValueTypeStrArr.Add(paramValueTypeStrList.ToArray()[qq].ToLower());// All Low String처리
            }

            now_Str = "";
            ParamValueType Result1_Type = ParamValueType.str;
            string Result_Type = null;
            // With no TYPE column the stream stays str.
            if (catch_loadedValues.TryGetValue(ParamIdx.TYPE, out now_Str))
            {
                // Any type text containing '$' is treated as a user-defined format. The raw text
                // is kept in Usertype and in a ParamSpecialString.
                if (now_Str.Contains("$") == true)
                {                    
                    Result_Type = now_Str;
                    Result1_Type = ParamValueType.user;
                    catch_Stream.SpecialForm = new ParamSpecialString(Result_Type);
                }
                else
                {
                    string now_StrLowerCase = now_Str.ToLower();
                    // Matching is case-insensitive because both sides are lowercased. Unknown type
                    // text is reported, and the stream is marked exc instead of being dropped.
                    if (!ParamValueTypeStrArr.Contains(now_StrLowerCase))
                    {
                        MessageBox.Show("Error happened on Type String [" + now_StrLowerCase + "] is invalid string");
                        Result1_Type = ParamValueType.exc;
                    }
                    else
                    {
                        for (int i = 0; i < ParamValueTypeStrArr.Count; i++)
                        {
                            if (ParamValueTypeStrArr.ToArray()[i] == now_StrLowerCase)
                            {
                                Result1_Type = (ParamValueType)(i);
                                break;
                            }
                        }
                    }
                }
            }
            
            catch_Stream.Type = Result1_Type;
            catch_Stream.Usertype = Result_Type;

            now_Str = "";
            catch_Stream.ByteSize = 0;
            if (catch_loadedValues.TryGetValue(ParamIdx.BYTESIZE, out now_Str))
            {
                // Non-numeric text makes int.Parse throw, and the row catch in WorkerMethod
                // reports it.
                catch_Stream.ByteSize = int.Parse(now_Str);
            }

            now_Str = "";
            catch_Stream.ParamPropKeyName = "";
            if (catch_loadedValues.TryGetValue(ParamIdx.NAME, out now_Str)) 
            {
                // ParamIndex and ParamOriginalName are set only when a NAME column exists.
                catch_Stream.ParamIndex = stream_idx;
                if (now_Str.Contains("USB_Str_") == true)
                {
                    Console.WriteLine("");
                }
                catch_Stream.ParamOriginalName = now_Str;             
            }         

            //디코딩 파트 Read/Write Prop.
            now_Str = "";
            if (catch_loadedValues.TryGetValue(ParamIdx.RW_PROP, out now_Str))
            {
                RW_Option RW_OPT = RW_Option.RW;
                PropAdditionalValue PropAdditionalOpt = new PropAdditionalValue();
                PropAdditionalOpt.StoreType = AddValType.NONE;
                PropAdditionalOpt.StoreVal = "";
                PropAdditionalOpt.ApplyType = AddValType.NONE;
                PropAdditionalOpt.ApplyVal = "";
                // The field has the form "access/store/apply". Spaces are removed and the text is
                // uppercased before splitting on '/'. For example, " rw / 5 " becomes "RW" and
                // "5".
                string[] strArr = now_Str.Replace(" ", "").ToUpper().Split('/');

                if (strArr.Length > 0)
                {
                    RW_OPT = RW_Option.RW;
                    // Only the first three RW_Option values are compared by name. Anything else
                    // leaves the default RW.
                    for (int i = 0; i < 3; i++)
                    {
                        if (strArr[0]
                                    .Equals(Enum.GetName(typeof(RW_Option), (RW_Option)i)) == true)
                        {
                            RW_OPT = (RW_Option)i;
                            break;
                        }
                    }
                }
                // A non-empty second part is taken as AS_IT_IS with its text as the value. It
                // becomes one of the first three AddValType members instead only when it spells
                // that member's name exactly. An absent or empty part leaves NONE.
                if (strArr.Length > 1 && strArr[1].Length > 0)
                {
                    PropAdditionalOpt.StoreType = AddValType.AS_IT_IS;
                    PropAdditionalOpt.StoreVal = strArr[1];
                    for (int i = 0; i < 3; i++)
                    {
                        if (strArr[1]
                            .Equals(Enum.GetName(typeof(AddValType), (AddValType)i)) == true)
                        {
                            PropAdditionalOpt.StoreType = (AddValType)i;
                            PropAdditionalOpt.StoreVal = strArr[1];
                            break;
                        }
                    }
                }
                // The third part is decoded the same way into the apply type and value.
                if (strArr.Length > 2 && strArr[2].Length > 0)
                {
                    PropAdditionalOpt.ApplyType = AddValType.AS_IT_IS;
                    PropAdditionalOpt.ApplyVal = strArr[2];
                    for (int i = 0; i < 3; i++)
                    {
                        if (strArr[2]
                            .Equals(Enum.GetName(typeof(AddValType), (AddValType)i)) == true)
                        {
                            PropAdditionalOpt.ApplyType = (AddValType)i;
                            PropAdditionalOpt.ApplyVal = strArr[2];
                            break;
                        }
                    }
                }
                catch_Stream.RW_Prop = RW_OPT;
                catch_Stream.AddValue = PropAdditionalOpt;     

            }

            AddressInfo TakeInfo = new AddressInfo();
            now_Str = "";
            if (catch_loadedValues.TryGetValue(ParamIdx.ADDR_DEFAULT, out now_Str))
            {
                // Only a lowercase "0x" prefix is stripped before the hex parse. Any other non-hex
                // text, including "0X", makes uint.Parse throw, which the row catch reports. A
                // missing address column leaves that field at AddressInfo's initial value.
                TakeInfo.Default = uint.Parse(now_Str.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            now_Str = "";
            if (catch_loadedValues.TryGetValue(ParamIdx.ADDR_STORE, out now_Str))
            {
                TakeInfo.Store = uint.Parse(now_Str.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            now_Str = "";
            if (catch_loadedValues.TryGetValue(ParamIdx.ADDR_APPLY, out now_Str))
            {
                TakeInfo.Apply = uint.Parse(now_Str.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            catch_Stream.Addr = TakeInfo;

            now_Str = "";
            // Type and ByteSize are already on the stream passed in here. A minimum or maximum
            // that fails to convert is stored as null, which counts as no limit.
            if (catch_loadedValues.TryGetValue(ParamIdx.VAL_EDIT_MIN, out now_Str))
            {      
                object temp_value = null;
                ParamObjectBuildResult GetRes = ParameterParser.OrgStringToObjectValue(ParamIdx.VAL_EDIT_MIN, catch_Stream, now_Str, ref temp_value, obj_nullable: true);
                if(GetRes.Result == ParamObjectMakeRes.Fail)
                {
                    temp_value = null;
                }
                catch_Stream.ValRange_Min = temp_value;
            }
            now_Str = "";
            if (catch_loadedValues.TryGetValue(ParamIdx.VAL_EDIT_MAX, out now_Str))
            {
                object temp_value = null;
                ParamObjectBuildResult GetRes = ParameterParser.OrgStringToObjectValue(ParamIdx.VAL_EDIT_MAX, catch_Stream, now_Str, ref temp_value, obj_nullable: true);
                if (GetRes.Result == ParamObjectMakeRes.Fail)
                {
                    temp_value = null;
                }
                catch_Stream.ValRange_Max = temp_value;
            }

            now_Str = "";
            // Both range values are filled before the value is decoded, so the range check below
            // sees them.
            if (catch_loadedValues.TryGetValue(ParamIdx.VALUE, out now_Str))
            {
                object temp_value = null;
                ParamObjectBuildResult GetRes = ParameterParser.OrgStringToObjectValue(ParamIdx.VALUE, catch_Stream, now_Str, ref temp_value, obj_nullable: false);
                // While GetParamValueRangeLimitState reports false, the converted value is used.
                // Otherwise the minimum replaces it if there is one, or else the maximum.
                if (!ParameterParser.GetParamValueRangeLimitState(catch_Stream))
                {
                    catch_Stream.objVal = temp_value;
                }
                else
                {
                    if (catch_Stream.ValRange_Min != null
                        && catch_Stream.ValRange_Max != null)
                    {
                        catch_Stream.objVal = catch_Stream.ValRange_Min;
                    }
                    else if (catch_Stream.ValRange_Min != null)
                    {
                        catch_Stream.objVal = catch_Stream.ValRange_Min;
                    }
                    else
                    {
                        catch_Stream.objVal = catch_Stream.ValRange_Max;
                    }
                }
                // If the first conversion gave null, the value is converted again and that result
                // overwrites any range-based choice made above. The result may still be null.
                if (temp_value == null)
                {
                    ParamObjectBuildResult GetRes_InternalRetry = ParameterParser.OrgStringToObjectValue(ParamIdx.VALUE, catch_Stream, now_Str, ref temp_value, obj_nullable: false);
                    catch_Stream.objVal = temp_value;
                }
            }
            now_Str = "";
            if (catch_loadedValues.TryGetValue(ParamIdx.DESC, out now_Str))
            {
                catch_Stream.Desc = now_Str;
            }
            now_Str = "";
            if (catch_loadedValues.TryGetValue(ParamIdx.NOTE, out now_Str))
            {
                catch_Stream.Note = now_Str;
            }
            return catch_Stream;
        }
      
    }
}
