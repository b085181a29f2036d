/*
 * Loads a table of panel test parameters from the first worksheet of an Excel workbook and
 * delivers them as a PanelTestParameterVariables through OnWorkerComplete. WorkerMethod reads the
 * row count from cell (1,1) and finds the used columns from header row 3. It turns each data row,
 * from row 4 on, into a dictionary keyed by column number. getParsingStream converts that
 * dictionary into a ParamStream holding type, byte size, name, read/write options, addresses and a
 * typed value, which is added to the collection. A failing row or sheet shows a message box and
 * parsing carries on, so the event delivers whatever rows succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Main_App.Std.Class
{
    public class FileParsing_PanelTestParameter
    {
        string filename;

        public delegate void OnWorkerMethodCompleteDelegate(PanelTestParameterVariables result);        
        public event OnWorkerMethodCompleteDelegate OnWorkerComplete;

        public FileParsing_PanelTestParameter(string filename) { this.filename = filename; }

        public void WorkerMethod()
        {

            PanelTestParameterVariables variables = new PanelTestParameterVariables();
            ExcelAutomation excl = new ExcelAutomation();
            excl.OpenExcel(filename, false, false, true);
            List<string> sheetNames = excl.GetWorkSheetNames();

            List<string> sheetParsedDone = new List<string>() { };
            // Empties the collection so the result holds only rows read in this run.
            variables.cClear();
            int numIF = 0;
            foreach (var sheetName in sheetNames)
            {
                try
                {
                    if (sheetParsedDone.Count > 0 &&
                        sheetParsedDone.Contains(sheetName))
                        continue;
                    // numIF counts sheets entered, so the loop stops when a second sheet comes up.
                    // Only the first listed sheet is parsed, even when it is skipped for a blank
                    // count.
                    if (numIF > 0)
                        break;
                    numIF++;
                    excl.SelectWorkSheet(sheetName);
                    // Cell (1,1) must hold the number of data rows. A blank cell skips the sheet;
                    // text that is not an integer throws into the sheet-level catch.
                    if (string.IsNullOrWhiteSpace(excl.GetValue(1, 1)))
                    {
                        System.Windows.MessageBox.Show("Skipped. Count is empty on the sheet " + sheetName);
                        continue;
                    }
                    int RowSize;
                    RowSize = int.Parse(excl.GetValue(1, 1));


                    int ColIdx = 1;
                    // Scans header row 3 for the first blank cell among columns 1 to 12. ColIdx
                    // ends on that column, or on 13 when none is blank.
                    for (ColIdx = 1; ColIdx < 13; ++ColIdx)
                    {
                        if (string.IsNullOrWhiteSpace(excl.GetValue(3, ColIdx)))
                            break;
                    }

                    // Data starts at row 4, so a count of 10 covers rows 4 through 13.
                    for (int curRow = 4; curRow <= RowSize + 3; curRow++)
                    {
                        try
                        {
                            Dictionary<ParamIdx, string> LoadedValues = new Dictionary<ParamIdx, string>();
                            ParamStream streamVal = null;

                            LoadedValues.Clear();

                            // The bound ColIdx + 1 includes the blank header column itself. With
                            // headers in columns 1 to 5, ColIdx is 6 and columns 1 to 6 are read.
                            for (int CurCol = 1; CurCol < ColIdx + 1; CurCol++)
                            {
                                try
                                {
                                    // The column number is cast straight to ParamIdx, so the
                                    // sheet's column order must match the enum's numbering. A
                                    // failed read or add is dropped silently and that column is
                                    // simply absent from the row.
                                    LoadedValues.Add((ParamIdx)CurCol,
                                         excl.GetValue(curRow, CurCol));
                                }
                                catch { }
                            }

                            // Passes the collection's current ItemCount, which getParsingStream
                            // stores as the stream's ParamIndex.
                            streamVal = getParsingStream(LoadedValues, variables.ItemCount);
                            if (streamVal != null)
                            {

                                // The key is the stream's ParamPropKeyName; getParsingStream in
                                // this file fills ParamOriginalName, not that property.
                                variables.cAdd(streamVal.ParamPropKeyName, streamVal);
                            }
                        }
                        catch
                        {
                            // A row that throws, for example on a non-numeric size or address, is
                            // reported and skipped; later rows are still parsed.
                            System.Windows.MessageBox.Show("Error happened on the sheet " + sheetName + " at row " + curRow.ToString());
                        }
                    }

                }
                catch
                {
                    System.Windows.MessageBox.Show("Error happened on the sheet " + sheetName);
                }
            }
            // Closes the workbook, drops the reference and forces a garbage collection before
            // handing the result to subscribers.
            excl.CloseExcel();
            excl = null;
            GC.Collect();
            OnWorkerComplete(variables);
        }
        /// <summary>
        /// Fills a template. Each '#' in typeString is replaced by the next character of objValue,
        /// other characters are copied, and '?' is used once objValue runs out. For example,
        /// "##-##" with "123" gives "12-3?".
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
        /// Builds one ParamStream from a row's column values. A column absent from the dictionary
        /// leaves that part at its default. A size or address that cannot be parsed throws to the
        /// caller's row-level catch. idx becomes ParamIndex.
        /// </summary>
        private ParamStream getParsingStream(Dictionary<ParamIdx, string> loadedValues, int idx)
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

            // The enum names are lower-cased so the type column is matched without regard to
            // letter case.
            for (int i = 0; i < valTypeStrList.Count; ++i)
                valueType.Add(valTypeStrList.ToArray()[i].ToLower());



            // 01 : TYPE
            TmpVal = "";
            type = ParamValueType.str;
            stringUserType = null;
            if (LoadedValues.TryGetValue(ParamIdx.TYPE, out TmpVal))
            {
                // A type containing '$' is a user-defined expression: it is kept verbatim in
                // Usertype and wrapped in a ParamSpecialString.
                if (TmpVal.Contains("$")) // special expression form.
                {
                    stringUserType = TmpVal;
                    type = ParamValueType.user;
                    streamVal.SpecialForm = new ParamSpecialString(stringUserType);
                }
                else
                {
                    string TypeString_LowerCase = TmpVal.ToLower();
                    // An unknown type name is reported and mapped to exc, which later gets a
                    // zero-filled byte array as its value.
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
                                // The list position is used as the enum value. This matches only
                                // while ParamValueType members are numbered 0, 1, 2 and so on in
                                // order.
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
                // int.Parse throws on a blank or non-numeric size, ending this row.
                streamVal.ByteSize = int.Parse(TmpVal);
            }

            // 03 : NAME
            TmpVal = "";
            streamVal.ParamOriginalName = "";
            if (LoadedValues.TryGetValue(ParamIdx.NAME, out TmpVal))
            {
                streamVal.ParamOriginalName = TmpVal;
            }
            streamVal.ParamIndex = idx;

            // 05 : R/W/RW
            TmpVal = "";
            if (LoadedValues.TryGetValue(ParamIdx.RW_PROP, out TmpVal))
            {
                RW_Option rwProp = RW_Option.RW;
                PropAdditionalValue valAdd = new PropAdditionalValue();
                valAdd.StoreType = AddValType.NONE; valAdd.StoreVal = "";
                valAdd.ApplyType = AddValType.NONE; valAdd.ApplyVal = "";

                // Spaces are removed, the text is upper-cased and split on '/', so "r / x" becomes
                // ["R", "X"]. The first token picks the RW_Option among values 0 to 2 and defaults
                // to RW; the second and third tokens set the store and apply parts.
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
                            // A non-empty token defaults to AS_IT_IS, with its own text as the
                            // value. It is replaced by the AddValType among values 0 to 2 whose
                            // name it equals.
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
            // Addresses are hex with an optional "0x" prefix: "0x1A" becomes "1A", which is 26. A
            // blank cell throws and ends the row.
            if (LoadedValues.TryGetValue(ParamIdx.ADDR_DEFAULT, out TmpVal)) { address.Default = uint.Parse(TmpVal.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier); }
            // 07 : STORE ADDR
            if (LoadedValues.TryGetValue(ParamIdx.ADDR_STORE, out TmpVal)) { address.Store = uint.Parse(TmpVal.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier); }
            // 08 : APPLY ADDR
            if (LoadedValues.TryGetValue(ParamIdx.ADDR_APPLY, out TmpVal)) { address.Apply = uint.Parse(TmpVal.Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier); }
            streamVal.Addr = address;

            // 11 : VALUE            
            TmpVal = "";
            if (LoadedValues.TryGetValue(ParamIdx.VALUE, out TmpVal))
            {
                // A blank value is treated as "0" before the type-specific conversion, so a blank
                // dec value becomes 0.
                if (string.IsNullOrWhiteSpace(TmpVal))
                {
                    TmpVal = "0";
                }
                switch (streamVal.Type)
                {
                    case ParamValueType.boolean:
                        // Any text other than "true", in any letter case, gives false.
                        if (TmpVal.ToLower() == "true") streamVal.objVal = true;
                        else streamVal.objVal = false;
                        break;
                    case ParamValueType.dec:
                        // Parsed as a 64-bit base-10 number, then cast to int.
                        streamVal.objVal = (int)Convert.ToInt64(TmpVal, 10);
                        break;
                    case ParamValueType.hex:
                        // Asks HexStringLengthModify for two hex digits per byte: ByteSize 4
                        // requests a length of 8.
                        streamVal.objVal = new DataParserClass().HexStringLengthModify(TmpVal, streamVal.ByteSize * 2);
                        break;
                    case ParamValueType.user:
                        streamVal.objVal = TmpVal;
                        break;
                    case ParamValueType.exc:
                        // exc and Base both get a zero-filled array of ByteSize bytes; the cell
                        // text is not used.
                        streamVal.objVal = new byte[streamVal.ByteSize];
                        break;
                    case ParamValueType.Base:
                        streamVal.objVal = new byte[streamVal.ByteSize];                        
                        break;

                    // Address kinds keep the raw cell text, the same as the default case.
                    case ParamValueType.AddrFr:
                    case ParamValueType.AddrTmp16:
                    case ParamValueType.AddrTmp32:
                    case ParamValueType.AddrSig:
                    case ParamValueType.AddrRef:
                    case ParamValueType.AddrJitMin:
                    case ParamValueType.AddrJitMax:
                    case ParamValueType.AddrTole:
                    case ParamValueType.AddrResNode:

                    case ParamValueType.AddrOfst:
                        streamVal.objVal = TmpVal;
                        break;
                    default: streamVal.objVal = TmpVal;
                        break;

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
