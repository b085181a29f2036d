/*
 * Converts tuning parameters (ParamStream) into DataGrid row items, and converts values between
 * the parameter form and the cell form. TuningParamToGridItem picks a cell type with GetCellType
 * and sizes the editor from the parameter's byte size. It then calls
 * VariableObjectToDataGridObject to produce the value the cell shows.
 * DataGridObjectToVariableObject goes the other way, choosing by the row's ControlProp.Type: hex
 * values are turned back into zero-padded "0x" strings, and user-format numbers get their prefix
 * and suffix put back. A failed conversion returns a default of the cell's type and writes a
 * console message instead of throwing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// Tuning Param 클래스와 DataGrid 클래스의 컨버트 기능 제공 클래스
    /// </summary>
    public static class DataGridCvt_TuningParam
    {
        /// <summary>
        /// 변수타입(ParamValueType) 을 Cell의 Control 형태(CUCellType) 로 변경하는 함수
        /// </summary>
        /// <param name="paramType"></param>
        /// <returns></returns>
        public static CUCellType GetCellType(ParamValueType paramType)
        {
            // Any parameter type without a case below keeps UNKNOWN, and TuningParamToGridItem
            // then returns null, so such a parameter gets no grid row.
            CUCellType cell = CUCellType.UNKNOWN;
            switch (paramType)
            {
                case ParamValueType.boolean: cell = CUCellType.BOOLEAN_CHECK; break;
                case ParamValueType.str: cell = CUCellType.TEXT_EDITOR; break;     // 문자열 에디터
                case ParamValueType.dec: cell = CUCellType.INTEGER_EDITOR; break;  // 10진수 숫자 에디터
                case ParamValueType.user: cell = CUCellType.SPECIAL_STR_EDITOR; break;    // 사용자 문자 에디터
                case ParamValueType.hex: cell = CUCellType.HEX_EDITOR; break;      // Hex 숫자 에디터
                // exc gets no editor and stays UNKNOWN, the same as the internal address and
                // result types below.
                case ParamValueType.exc: break;

                case ParamValueType.Base:
                case ParamValueType.RwProp:
                case ParamValueType.AddrStart:  // 내부에서만 사용하는 타입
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
                case ParamValueType.AddrEmptyTolerance:
                case ParamValueType.AddrEmptyJitDiff:
                case ParamValueType.AddrEnd:
                case ParamValueType.PanelResult:
                case ParamValueType.NearFarResult:
                    break;
            }

            return cell;
        }

        /// <summary>
        /// Hex String Value to Modified Hex Value
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static UInt32 StringToModifiedHexValue(string src)
        {
            // Builds a number from only the hex digits in src and drops every other character,
            // e.g. "1G2-f" keeps "12f" and returns 0x12F = 303. If no hex digit remains, or more
            // than eight remain so UInt32 overflows, the final parse throws and 0 is returned. A
            // null src throws a NullReferenceException at ToCharArray, before any try block.
            string hexStr = "";
            UInt32 hexNum = 0;


            char[] chars = src.ToCharArray();
            int arrLen = chars.Length;

            hexStr = "";
            for (int i = 0; i < arrLen; i++)
            {
                try
                {
                    // Each character is parsed alone; a non-hex character throws, the catch
                    // swallows it, and the character is left out of hexStr.
                    UInt32 intValue = UInt32.Parse(chars[i].ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                    hexStr += chars[i].ToString();
                }
                catch (Exception ex)
                {
                }
            }

            try
            {
                // An empty hexStr cannot be parsed, so input with no hex digit at all ends up as 0
                // here.
                hexNum = UInt32.Parse(hexStr, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch
            {
                hexNum = 0;
            }

            return hexNum;
        }

        /// <summary>
        /// 변수 object 값을 Datagrid Cell 의 object 값으로 변경해 주는 함수
        /// </summary>
        /// <param name="CellControlType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static object VariableObjectToDataGridObject(CUCellType CellControlType, ParamStream param)
        {
            // Stays null for a cell type with no case below, such as UNKNOWN, which also triggers
            // the failure message at the end.
            object result = null;

            bool isSuccess = true;
            switch (CellControlType)
            {
                case CUCellType.BOOLEAN_CHECK:
                    if (param.objVal is Boolean)
                    {
                        result = param.objVal;
                    }
                    else
                    {
                        isSuccess = false;
                        // A non-Boolean value shows as an unchecked box.
                        result = false;
                    }
                    break;

                case CUCellType.HEX_EDITOR:
                    if (param.objVal is string)
                    {
                        UInt32 uValue = 0;
                        try
                        {
                            // Only lowercase "0x" is removed, and every occurrence of it, e.g.
                            // "0x00FF" becomes "00FF" = 255. Anything left that is not pure hex,
                            // or longer than eight digits, makes Parse throw and the cell gets 0.
                            uValue = UInt32.Parse(((string)param.objVal).Replace("0x", ""), System.Globalization.NumberStyles.AllowHexSpecifier);
                        }
                        catch
                        {
                            uValue = 0;
                        }
                        result = uValue;
                    }
                    else if (param.objVal is UInt32)
                    {
                        // An already-numeric value is shown unchanged, so the hex cell always
                        // holds a UInt32.
                        result = (UInt32)param.objVal;
                    }
                    else
                    {
                        isSuccess = false;
                        result = (UInt32)0x0;
                    }
                    break;

                case CUCellType.TEXT_EDITOR:
                    if (param.objVal is string)
                    {
                        result = param.objVal;
                    }
                    else
                    {
                        isSuccess = false;
                        // The placeholder is cut to ByteSize characters so it fits the editor
                        // limit that TuningParamToGridItem sets, e.g. ByteSize 4 gives "Unkn".
                        result = "UnknownObject";

                        object obj = result;
                        int byteSize = param.ByteSize;
                        if (((string)obj).Length > byteSize)
                        {
                            result = ((string)obj).Substring(0, byteSize);
                        }
                    }
                    break;

                case CUCellType.INTEGER_EDITOR:
                    if (param.objVal is int)
                    {
                        result = param.objVal;
                    }
                    else
                    {
                        isSuccess = false;
                        // Only a boxed int is accepted; other numeric types such as uint or long
                        // fall back to 0.
                        result = 0;
                    }
                    break;
                case CUCellType.SPECIAL_STR_EDITOR:
                    // A numeric value is shown as is; only a string goes through the format
                    // parsing below.
                    if (param.objVal is UInt32)
                    {
                        result = param.objVal;
                    }
                    else if (param.objVal is string)
                    {
                        SpecialFormatInfo sInfo = Parser_SpecialFormatString.GetFormatInfo(param.Usertype);
                        string srcStr = ((string)param.objVal);

                        // Prefix and suffix are removed wherever they occur in the string, not
                        // only at its ends.
                        if (!string.IsNullOrWhiteSpace(sInfo.PrefixFormat))
                        {
                            srcStr = srcStr.Replace(sInfo.PrefixFormat, "");
                        }

                        if (!string.IsNullOrWhiteSpace(sInfo.SuffixFormat))
                        {
                            srcStr = srcStr.Replace(sInfo.SuffixFormat, "");
                        }

                        // The text before the first '.' is the MSB part and the text after it is
                        // the LSB part; any further parts are ignored.
                        string[] elements = srcStr.Split('.');

                        string LSBHex = "";
                        UInt32 valueHex = 0;

                        // Each part is filtered to hex digits and re-printed in uppercase without
                        // leading zeros, e.g. "0a" becomes "A".
                        valueHex = StringToModifiedHexValue(elements[0]);
                        string MSBHex = string.Format("{0:X}", valueHex);

                        // Without a '.', LSBHex stays empty and only the MSB part is passed to the
                        // merge.
                        if (elements.Length > 1)
                        {
                            valueHex = StringToModifiedHexValue(elements[1]);
                            LSBHex = string.Format("{0:X}", valueHex);
                        }

                        result = Parser_SpecialFormatString.GetInlineTextMergeToHexValue(MSBHex, LSBHex, sInfo.NumberFormat);
                    }
                    else
                    {
                        isSuccess = false;
                        result = (UInt32)0x0;
                    }
                    break;
            }

            // The result is returned even on failure, so the caller gets the default value, or
            // null for an unhandled cell type.
            if (isSuccess == false || result == null)
            {
                Console.WriteLine("--------------------------------------------------");
                Console.WriteLine(@"::::: [VariableObjectToDataGridObject] <Fail> -> ItemName : [" + param.ParamPropKeyName + "] :::::");
                Console.WriteLine("--------------------------------------------------");
            }

            return result;
        }

        /// <summary>
        /// DataGrid Cell 의 object 값을 Tuning Param의 object 값으로 변환하는 함수
        /// </summary>
        /// <param name="gridItem"></param>
        /// <param name="tuning_param"></param>
        /// <returns></returns>
        public static object DataGridObjectToVariableObject(CustomDataGridItem gridItem, object objVal, ParamStream tuning_param)
        {
            DataParserClass dpClass = new DataParserClass();
            object result = null;

            bool isSuccess = true;
            // The direction is chosen by the grid row's control type, not by tuning_param.Type, so
            // the row must have been built from a matching parameter.
            switch (gridItem.ControlProp.Type)
            {
                case CUCellType.BOOLEAN_CHECK:
                    if (objVal is Boolean)
                    {
                        result = objVal;
                    }
                    else
                    {
                        isSuccess = false;
                        result = false;
                    }
                    break;

                case CUCellType.HEX_EDITOR:
                    // Pads to two hex digits per byte, e.g. ByteSize 2 and 0x1F give "0x001F". The
                    // width is only a minimum, so a larger value is printed in full, not
                    // truncated.
                    string formatted = "0x{0:X" + (tuning_param.ByteSize * 2).ToString() + "}";
                    if (objVal is uint)
                    {
                        result = string.Format(formatted, (uint)objVal);
                    }
                    else
                    {
                        isSuccess = false;
                        // A non-uint cell value still yields a padded zero string such as
                        // "0x0000", not null.
                        result = string.Format(formatted, 0);
                    }
                    break;

                case CUCellType.TEXT_EDITOR:
                    if (objVal is string)
                    {
                        result = objVal;
                    }
                    else
                    {
                        isSuccess = false;
                        result = "UnknownObject";

                        object obj = result;
                        int byteSize = tuning_param.ByteSize;
                        if (((string)obj).Length > byteSize)
                        {
                            result = ((string)obj).Substring(0, byteSize);
                        }
                    }
                    break;

                case CUCellType.INTEGER_EDITOR:
                    if (objVal is int)
                    {
                        result = objVal;
                    }
                    else
                    {
                        isSuccess = false;
                        result = 0;
                    }
                    break;
                case CUCellType.SPECIAL_STR_EDITOR:
                    // A string is taken to be already formatted and is returned unchanged; a
                    // UInt32 is rebuilt into text below.
                    if (objVal is string)
                    {
                        result = objVal;
                    }
                    else if (objVal is UInt32)
                    {
                        SpecialFormatInfo sInfo = Parser_SpecialFormatString.GetFormatInfo(tuning_param.Usertype);
                        // GetDivSpecNumStr splits the number into MSB and LSB text by the same
                        // NumberFormat used when the string was parsed.
                        SpecialNumStr dValue = Parser_SpecialFormatString.GetDivSpecNumStr((UInt32)objVal, sInfo.NumberFormat);
                        string workStr = dValue.MSB;

                        // The '.' and LSB part are added only when the format defines at least one
                        // LSB character, which matches the split on '.' in
                        // VariableObjectToDataGridObject.
                        if(sInfo.NumberFormat.LSB.Length >= 1)
                        {
                            workStr = workStr + "." + dValue.LSB;
                        }
                        

                        // Puts back the prefix and suffix that VariableObjectToDataGridObject
                        // strips.
                        result = sInfo.PrefixFormat 
                            + workStr
                            + sInfo.SuffixFormat;
                    }
                    else
                    {
                        isSuccess = false;
                        // For any other value type, the Usertype format string itself becomes the
                        // result.
                        result = tuning_param.Usertype;
                    }
                    break;
            }

            if (isSuccess == false || result == null)
            {
                Console.WriteLine("--------------------------------------------------");
                Console.WriteLine(@"::::: [VariableObjectToDataGridObject] <Fail> -> ItemName : [" + tuning_param.ParamPropKeyName + "] :::::");
                Console.WriteLine("--------------------------------------------------");
            }

            return result;
        }

        /// <summary>
        /// Tuning Param 을 DataGrid Item 으로 변경하는 함수
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static CustomDataGridItem TuningParamToGridItem(ParamStream param)
        {
            CustomDataGridItem item = new CustomDataGridItem();
            DataParserClass dpClass = new DataParserClass();

            // Key Data
            item.Id = param.ParamIndex;
            item.Name = param.ParamOriginalName;
            item.Address = param.Addr.Apply;
            // These defaults hold for every cell type except the hex editor, which shows the bit
            // picker and may switch it to 16 bits.
            item.BitPickerVisible = Visibility.Collapsed;
            item.BitPickerSize = CustomBitPickSize.BIT_32;
            item.CommanderType = EditorCommander.ONLY_SYNC;
            // An RW_Prop of zero maps to edit level 0, and any other value maps to level 1.
            item.ObjectEditLevel = (EditLevel)((int)param.RW_Prop == 0 ? 0 : 1);

            // Edit Data
            object objVal = param.objVal;
            // The default of 8 stays in force for the Boolean and UNKNOWN cell types.
            int editMaxLength = 8;
            bool visible = false;
            string userFormat = "";

            // This raw value is replaced at the end of this method by the converted cell value;
            // ControlProp.ObjectValue keeps the raw one.
            item.ItemValue = objVal;


            CUCellType cellType = GetCellType(param.Type);
            switch (cellType)
            {
                case CUCellType.HEX_EDITOR:
                    // Two hex digits per byte. A 4-digit limit (2 bytes, 16 bits) selects BIT_16 and every
                    // other length selects BIT_32.
                    editMaxLength = param.ByteSize * 2;
                    item.BitPickerSize = (editMaxLength == 4) ? CustomBitPickSize.BIT_16 : CustomBitPickSize.BIT_32;
                    item.BitPickerVisible = Visibility.Visible;
                    break;

                case CUCellType.TEXT_EDITOR:
                    // The text editor allows one character per byte of the parameter.
                    editMaxLength = param.ByteSize;
                    break;

                case CUCellType.INTEGER_EDITOR:
                    // Int32.MinValue prints as "-2147483648", 11 characters, against 10 for
                    // MaxValue, so the limit is 11 and fits the sign.
                    editMaxLength = Math.Max(Int32.MaxValue.ToString().Length, Int32.MinValue.ToString().Length);
                    break;
                case CUCellType.SPECIAL_STR_EDITOR:
                    Console.WriteLine("");
                    // The Usertype format is handed to the cell through SpecialStringFormat, and
                    // the editor length stays at the default 8.
                    userFormat = param.Usertype;
                    break;
            }

            // For the hex type this turns a string such as "0x1F" into the UInt32 the cell
            // expects.
            item.ItemValue = VariableObjectToDataGridObject(cellType, param);
            item.Description = param.Desc;

            item.ControlProp = new CellControlProperties();
            item.ControlProp.EditLevel = item.ObjectEditLevel;
            item.ControlProp.Type = cellType;
            item.ControlProp.ID = item.Id;
            item.ControlProp.Name = item.Name;
            item.ControlProp.Identity = item.IdString;
            // Keeps the unconverted parameter value, while ItemValue holds the converted one.
            item.ControlProp.ObjectValue = objVal;
            item.ControlProp.EditMaxLength = editMaxLength;
            item.ControlProp.CommanderType = item.CommanderType;
            item.ControlProp.TextEditorLengthViewEnable = visible;
            item.ControlProp.SpecialStringFormat = userFormat;

            // The item is fully built before this check, but callers get null for an unmapped
            // parameter type and must handle that.
            if (cellType == CUCellType.UNKNOWN)
                return null;

            return item;
        }

    }
}
