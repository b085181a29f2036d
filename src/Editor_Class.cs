/*
 * Checks parameter values against their declared type (dec, hex, user), read/write option, byte
 * size and min/max range, and hands back a corrected value through a ref argument when a check
 * fails. Get_ParamValidObject is the dispatcher: user-type values go to SpecialStringValidCheck,
 * writable dec values to DecValidCheck then DecRangeCheck, writable hex values to HexValidCheck
 * then HexRangeCheck, and anything else passes. Get_InvalidParamVariable gathers the failing
 * entries of a ParameterVariables collection into a report. Get_ParamValidVariables returns a copy
 * in which failing values are replaced by the checker's correction. The remaining types are a
 * serializable cell property holder and event-argument classes whose log strings are built from
 * their own fields.
 */
using System;
using System.Globalization;
using System.Windows.Controls;


namespace Main_App
{
    public static class ParamVariableVerify
    {
        /// <summary>
        /// Written into err_info.Type by the format checks (DecValidCheck, StringValidCheck,
        /// SpecialStringValidCheck, HexValidCheck) at entry, so it is set even when the check
        /// passes.
        /// </summary>
        public static readonly string ErrorType_isValue = "Value Format Error";
        /// <summary>
        /// Written into err_info.Type by DecRangeCheck and HexRangeCheck at entry, so callers can
        /// tell a format failure from a range failure.
        /// </summary>
        public static readonly string ErrorType_isValueRange = "Value Range Over";

        /// <summary>
        /// Format check for writable dec parameters; any other type or RW option returns true with
        /// DescObj equal to the input. Only a boxed int is accepted, and ByteSize picks the allowed
        /// range. On failure DescObj becomes int 0 and the method returns false.
        /// </summary>
        public static bool DecValidCheck(ParamStream streamInfo, object objSrc, ref object DescObj, ref ParamErrorInfo err_info)
        {
            err_info.Type = ErrorType_isValue;
            err_info.Message = "";

            // Echo the input first so the pass-through path (non-dec or not RW) returns it
            // unchanged.
            DescObj = objSrc;
            if (streamInfo.Type == ParamValueType.dec && streamInfo.RW_Prop == RW_Option.RW)
            {
                //null값이면, 0값으로 넣어주기
                if (objSrc == null)
                {
                    // Reassigning objSrc lets the int test below accept a null input as 0.
                    objSrc = 0;
                    DescObj = (object)(int)(0);
                }

                // A long, string or other boxed type fails here even if its number would fit.
                if (objSrc is int)
                {
                    int tmp_src = (int)objSrc;
                    DescObj = (object)(int)(objSrc);

                    // A ByteSize of 0 or less also lands in this branch. Example: ByteSize 1 and
                    // value 200 fail because 200 > 127, and DescObj becomes 0.
                    if (streamInfo.ByteSize <= 1)
                    {
                        if (tmp_src < sbyte.MinValue || tmp_src > sbyte.MaxValue)
                        {
                            err_info.Message = "Value is outside the default data type range";

                            DescObj = (object)(int)(0);
                            return false;
                        }
                    }
                    else if (streamInfo.ByteSize <= 2)
                    {
                        if (tmp_src < short.MinValue || tmp_src > short.MaxValue)
                        {
                            err_info.Message = "Value is outside the default data type range";
                            DescObj = (object)(int)(0);
                            return false;
                        }
                    }
                    else if (streamInfo.ByteSize <= 4)
                    {
                        if (tmp_src < int.MinValue || tmp_src > int.MaxValue)
                        {
                            err_info.Message = "Value is outside the default data type range";
                            DescObj = (object)(int)(0);
                            return false;
                        }
                    }
                    else
                    {
                        err_info.Message = "Value be larger than WORD Type";
                        //더미 value
                        DescObj = (object)(int)(0);
                        return false;
                    }
                }
                else
                {
                    err_info.Message = "Value is not an integer";
                    //더미 value
                    DescObj = (object)(int)(0);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Range check for writable dec parameters, run by Get_ParamValidObject only after
        /// DecValidCheck passes. A bound applies only when it is a boxed int, and the minimum is
        /// tested before the maximum. On a violation DescObj is set to the broken bound, which acts
        /// as a clamp.
        /// </summary>
        public static bool DecRangeCheck(ParamStream streamInfo, object objSource, ref object DescObj, ref ParamErrorInfo err_info)
        {
            err_info.Type = ErrorType_isValueRange;
            err_info.Message = "";

            if (streamInfo.Type == ParamValueType.dec && streamInfo.RW_Prop == RW_Option.RW)
            {
                //null값이면, 0값으로 넣어주기
                if (objSource == null)
                {
                    // A null input is treated as 0, and that 0 is what DescObj receives on
                    // success.
                    objSource = 0;
                }

                //valid check
                if (objSource is int)
                {
                    int tmp_src = (int)objSource;
                    if (streamInfo.ValRange_Min != null && streamInfo.ValRange_Min is int)
                    {
                        int temp_range_min = (int)streamInfo.ValRange_Min;
                        // Example: with min 10 and max 100, a value of 5 fails here and DescObj
                        // becomes 10.
                        if (tmp_src < temp_range_min)
                        {
                            err_info.Message = "Value less than the minimum value";
                            DescObj = streamInfo.ValRange_Min;
                            return false;
                        }
                    }


                    if (streamInfo.ValRange_Max != null && streamInfo.ValRange_Max is int)
                    {
                        int temp_range_max = (int)streamInfo.ValRange_Max;
                        // Example: with min 10 and max 100, a value of 150 fails here and DescObj
                        // becomes 100.
                        if (tmp_src > temp_range_max)
                        {
                            err_info.Message = "Value is greater than the maximum value";
                            DescObj = streamInfo.ValRange_Max;
                            return false;
                        }
                    }
                }
                else
                {
                    err_info.Message = "Value is not an integer";
                    DescObj = (object)(int)(0);
                    return false;
                }
            }

            // Reached on success and for every non-dec or non-RW parameter.
            DescObj = objSource;
            return true;
        }

        /// <summary>
        /// Length check for writable str parameters: the string's character count must not exceed
        /// ByteSize. Other types or RW options return true. No corrected value is produced.
        /// </summary>
        public static bool StringValidCheck(ParamStream streamInfo, object check_obj, ref ParamErrorInfo err_info)
        {
            bool validResBtn = false;

            err_info.Type = ErrorType_isValue;
            err_info.Message = "";

            if (streamInfo.Type == ParamValueType.str && streamInfo.RW_Prop == RW_Option.RW)
            {
                //valid check
                if (check_obj is string)
                {
                    string tempSrc = check_obj as string;
                    // Length counts UTF-16 characters, not encoded bytes.
                    if (tempSrc.Length <= streamInfo.ByteSize)
                    {
                        validResBtn = true;
                    }
                    else
                    {
                        // This branch runs only when the length exceeds ByteSize, so the "larger"
                        // message is the one written.
                        if (tempSrc.Length < streamInfo.ByteSize)
                            err_info.Message = string.Format("Length is be smaller of ref-Length (Ref.Length : {0})", streamInfo.ByteSize);
                        else
                            err_info.Message = string.Format("Length is be larger of ref-Length (Ref.Length : {0})", streamInfo.ByteSize);

                        validResBtn = false;
                    }
                }
                else
                {
                    err_info.Message = "Value is not an string";
                    validResBtn = false;
                }
            }
            else
            {
                validResBtn = true;
            }

            return validResBtn;
        }

        /// <summary>
        /// Validates user-type values against SpecialForm, whatever their RW option. The total
        /// length must lie in MinLength..MaxLength. Every fixed string must be present and is
        /// removed. The remainder must lie in SplMinLength..SplMaxLength. The remainder must then
        /// split on '.' into as many sections as SamplingString. Each section must be no longer
        /// than its matching sample section and must parse as hex of up to four digits. DescObj is
        /// not touched.
        /// </summary>
        public static bool SpecialStringValidCheck(ParamStream streamInfo, object check_obj, ref ParamErrorInfo err_info)
        {
            bool Result = false;

            DataParserClass _pObj = new DataParserClass();

            err_info.Type = ErrorType_isValue;
            err_info.Message = "";

            if (streamInfo.Type == ParamValueType.user)
            {
                //valid check
                if (check_obj is string)
                {
                    string tempSrc = check_obj as string;
                    // Both bounds are inclusive and apply to the raw string, before any fixed
                    // strings are removed.
                    if (tempSrc.Length <= streamInfo.SpecialForm.MaxLength
                        && tempSrc.Length >= streamInfo.SpecialForm.MinLength)
                    {
                        //Fixed String 검증
                        foreach (var item in streamInfo.SpecialForm.CustomFixedStringTable_ForDelete)
                        {
                            // Replace removes every occurrence, and entries are processed in table
                            // order, so removing one entry can take away text a later entry needs.
                            if (tempSrc.Contains(item.Value))
                            {
                                tempSrc = tempSrc.Replace(item.Value, "");
                            }
                            else
                            {
                                err_info.Message = "Fixed string not exist";
                                return false;
                            }
                        }


                        // The split-length bounds apply to what is left once the fixed strings are
                        // gone, dots included.
                        if (tempSrc.Length <= streamInfo.SpecialForm.SplMaxLength
                        && tempSrc.Length >= streamInfo.SpecialForm.SplMinLength)
                        {
                            string[] splitSrc = tempSrc.Split('.');
                            string[] splitForm = streamInfo.SpecialForm.SamplingString.Split('.');

                            // Example: sample "FF.FF.FFFF" has three sections, so "1A.2" fails
                            // here with two.
                            if (splitForm.Length == splitSrc.Length)
                            {
                                // Result becomes true only when a section parses; the first
                                // failing section breaks out with Result false, so true means
                                // every section passed.
                                for (int i = 0; i < splitForm.Length; i++)
                                {
                                    if (splitSrc[i].Length <= splitForm[i].Length)
                                    {
                                        // An empty section (for example from ".." or a trailing
                                        // dot) also goes here, and byte.Parse rejects it.
                                        if (splitSrc[i].Length <= 1)
                                        {//BYTE
                                            try
                                            {
                                                // AllowHexSpecifier accepts hex digits only, without
                                                // a "0x" prefix. The parsed value is discarded,
                                                // because only the parse success matters.
                                                var checkVal = byte.Parse(splitSrc[i], System.Globalization.NumberStyles.AllowHexSpecifier);
                                                Result = true;
                                            }
                                            catch (Exception err)
                                            {
                                                Console.WriteLine(string.Format("SpecialFormat String To HEX(BYTE) Parsing Fail[{0}] ->{1}",splitSrc[i], err));
                                                err_info.Message = "SpecialFormat String To HEX(BYTE) Parsing Fail[" + splitSrc[i] + "]";
                                                Result = false;
                                                break;
                                            }
                                        }
                                        else if (splitSrc[i].Length <= 2)
                                        {
                                            try
                                            {//HWORD
                                                // Two hex digits reach at most 0xFF, so the short
                                                // range is never exceeded and only non-hex
                                                // characters fail.
                                                var checkVal = short.Parse(splitSrc[i], System.Globalization.NumberStyles.AllowHexSpecifier); ;
                                                Result = true;
                                            }
                                            catch (Exception err)
                                            {
                                                Console.WriteLine(string.Format("SpecialFormat String To HEX(HWORD) Parsing Fail[{0}] ->{1}", splitSrc[i], err));
                                                err_info.Message = "SpecialFormat String To HEX(HWORD) Parsing Fail[" + splitSrc[i] + "]";
                                                Result = false;
                                                break;
                                            }                                            
                                        }
                                        else if (splitSrc[i].Length <= 4)
                                        {//WORD
                                            try
                                            {
                                                // Three or four hex digits always fit in uint, so
                                                // only non-hex characters fail here.
                                                var checkVal = uint.Parse(splitSrc[i], System.Globalization.NumberStyles.AllowHexSpecifier);
                                                Result = true;
                                            }
                                            catch (Exception err)
                                            {
                                                Console.WriteLine(string.Format("SpecialFormat String To HEX(WORD) Parsing Fail[{0}] ->{1}", splitSrc[i], err));
                                                err_info.Message = "SpecialFormat String To HEX(WORD) Parsing Fail[" + splitSrc[i] + "]";
                                                Result = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            err_info.Message = "Number Splited section length be larger than WORD";
                                            Result = false;
                                            break;
                                        }                  
                                    }
                                    else
                                    {
                                        err_info.Message = "Number Splited section string Length Over";
                                        Result = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                err_info.Message = "Dot(.) Split Array Length Different";
                                Result = false;
                            }
                        }
                        else
                        {
                            err_info.Message = "Number section Length Out of Range";
                            Result = false;
                        }
                    }
                    else
                    {
                        err_info.Message = "Object Value string Length Out of Range";
                        Result = false;
                    }
                }
                else
                {
                    err_info.Message = "Value is not an string";
                    Result = false;
                }
            }
            else
            {
                Result = true;
            }

            return Result;
        }

        /// <summary>
        /// Format check for writable hex parameters. The value must be a string starting with
        /// lowercase "0x", with at most ByteSize*2 digits after it. Once left-padded, every
        /// two-digit pair must parse as a hex byte. On failure DescObj is "0x0"; on success it is
        /// the original, unpadded string.
        /// </summary>
        public static bool HexValidCheck(ParamStream streamInfo, object objSrc, ref object DescObj, ref ParamErrorInfo err_info)
        {
            bool validResBtn = false;
            DescObj = objSrc;

            err_info.Type = ErrorType_isValue;
            err_info.Message = "";

            if (streamInfo.Type == ParamValueType.hex && streamInfo.RW_Prop == RW_Option.RW)
            {
                //null값이면, 값 넣어주기
                if (objSrc == null)
                {
                    // A null input is checked as "0x0" and, if it passes, is returned as that
                    // string.
                    objSrc = "0x0";
                    DescObj = objSrc;
                }

                //valid check
                if (objSrc is string)
                {
                    string tempSrc = (string)objSrc;
                    // The prefix test is case-sensitive, so "0X1F" fails.
                    if (tempSrc.Length < 2 || tempSrc.Substring(0, 2) != "0x")
                    {
                        err_info.Message = "Hex fix string(0x) is not exist";

                        DescObj = "0x0";
                        validResBtn = false;
                    }
                    else
                    {
                        string temp = tempSrc.Substring("0x".Length);
                        // Example: ByteSize 2 allows up to four digits, so "0x12345" fails.
                        if (temp.Length > (streamInfo.ByteSize * 2))
                        {
                            err_info.Message = "Hex value be larger than parameter bytes size : [" + streamInfo.ByteSize.ToString() + "]";

                            DescObj = "0x0";
                            validResBtn = false;
                        }
                        else
                        {
                            // Example: ByteSize 2 and "0xA" give "A", which is padded to "000A"
                            // and then checked as the pairs "00" and "0A".
                            if (temp.Length < (streamInfo.ByteSize * 2))
                            {
                                int add_len = ((streamInfo.ByteSize * 2) - temp.Length);

                                for (int j = 0; j < add_len; j++)
                                {
                                    temp = temp.Insert(0, "0");
                                }
                            }

                            // After padding the string is exactly ByteSize*2 long, so each pair is
                            // two characters. With ByteSize 0 only "0x" passes the length test,
                            // the loop does not run, and the result stays false.
                            for (int hexStreamByteIdx = 0; hexStreamByteIdx < streamInfo.ByteSize; hexStreamByteIdx++)
                            {
                                int temp_subString_idx = 0;
                                string temp_checkSubString = "N/A";
                                try
                                {
                                    temp_subString_idx = hexStreamByteIdx * 2;

                                    temp_checkSubString = "N/A";//debug
                                    // Math.Min keeps the Substring in range; with the padding
                                    // above it always yields two characters.
                                    temp_checkSubString = temp.Substring(temp_subString_idx, Math.Min(2, temp.Length - temp_subString_idx)); ;
                                    byte checkVal = byte.Parse(temp_checkSubString, System.Globalization.NumberStyles.AllowHexSpecifier);

                                    DescObj = objSrc;
                                    validResBtn = true;
                                }
                                catch (Exception e)
                                {
                                    // The message records the failing pair, its byte index and its
                                    // character offset in the padded digits.
                                    err_info.Message = "Invalid Hex value >>  CheckByte : [" + temp_checkSubString +
                                        "] , CheckByteIndex : [" + hexStreamByteIdx.ToString() +
                                        "], CheckSubStringIdx : [" + temp_subString_idx.ToString() + "]";

                                    DescObj = "0x0";
                                    validResBtn = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    err_info.Message = "Value is not an string";

                    DescObj = "0x0";
                    validResBtn = false;
                }
            }
            else
            {
                DescObj = objSrc;
                validResBtn = true;
            }

            return validResBtn;
        }

        /// <summary>
        /// Range check for writable hex parameters, run by Get_ParamValidObject only after
        /// HexValidCheck passes. The digits after a two-character prefix are parsed as a uint and
        /// compared with ValRange_Max, then with ValRange_Min, each only when that bound is a
        /// string. A violation returns the broken bound as DescObj. A format or parse failure
        /// returns "0x0".
        /// </summary>
        public static bool HexRangeCheck(ParamStream streamInfo, object objSrc, ref object DescObj, ref ParamErrorInfo err_info)
        {
            DataParserClass _pObj = new DataParserClass();

            DescObj = objSrc;

            err_info.Type = ErrorType_isValueRange;
            err_info.Message = "";

            if (streamInfo.Type == ParamValueType.hex && streamInfo.RW_Prop == RW_Option.RW)
            {
                //null값이면, 값 넣어주기
                if (objSrc == null)
                {
                    objSrc = "0x0";
                    DescObj = objSrc;
                }

                //valid check
                if (objSrc is string)
                {
                    string mSrc = (string)objSrc;

                    // The allowed digit count passed is ByteSize*2. The result of this helper
                    // decides the failure path.
                    if (!_pObj.HexStringValidCheck(mSrc, streamInfo.ByteSize * 2))
                    {
                        err_info.Message = "Value is not an Hex-String";
                        objSrc = "0x0";
                        DescObj = objSrc;
                        return false;
                    }
                    else
                    {
                        try
                        {
                            // More than eight significant hex digits overflow uint and land in the
                            // catch below.
                            UInt32 tempSrc = uint.Parse(mSrc.Substring("0x".Length, mSrc.Length - "0x".Length), NumberStyles.AllowHexSpecifier);
                            if (streamInfo.ValRange_Max != null && streamInfo.ValRange_Max is string)
                            {
                                // The bound's first two characters are dropped by position,
                                // whatever they are. A bound shorter than two characters makes
                                // Substring throw, which also lands in the catch.
                                UInt32 max = uint.Parse(
                                    ((string)streamInfo.ValRange_Max).Substring("0x".Length,
                                    (((string)streamInfo.ValRange_Max).Length - "0x".Length)), NumberStyles.AllowHexSpecifier);
                                // Example: max "0xFF" and value "0x100" give 256 > 255, so DescObj
                                // becomes "0xFF".
                                if (tempSrc > max)
                                {
                                    err_info.Message = "Value is greater than the maximum value";
                                    DescObj = streamInfo.ValRange_Max;
                                    return false;
                                }
                            }



                            if (streamInfo.ValRange_Min != null && streamInfo.ValRange_Min is string)
                            {
                                UInt32 min = uint.Parse(((string)streamInfo.ValRange_Min).Substring("0x".Length,
                                    (((string)streamInfo.ValRange_Min).Length - "0x".Length)), NumberStyles.AllowHexSpecifier);
                                if (tempSrc < min)
                                {
                                    err_info.Message = "Value less than the minimum value";
                                    DescObj = streamInfo.ValRange_Min;
                                    return false;
                                }
                            }
                        }
                        catch
                        {
                            err_info.Message = "String value converting fail";
                            objSrc = "0x0";
                            DescObj = objSrc;
                            return false;
                        }
                    }
                }
                else
                {
                    err_info.Message = "Value is not an string";
                    objSrc = "0x0";
                    DescObj = objSrc;
                    return false;
                }
            }

            DescObj = objSrc;
            return true;
        }


        /// <summary>
        /// Builds a report of every entry whose current objVal fails Get_ParamValidObject. Passing
        /// entries are left out. The corrected values the checker produces are not used.
        /// </summary>
        public static System.Collections.Generic.List<InvalidParamVariable> Get_InvalidParamVariable(ParameterVariables parameterVariables)
        {
            var invalidArr = new System.Collections.Generic.List<InvalidParamVariable>();

            invalidArr.Clear();

            //ParameterVariables로 부터, 미리 정의된 변수 타입 및 사용자 입력(Edit) value Ref-Check
            foreach (var item in parameterVariables.getList())
            {
                object resActionObj = null;
                // A fresh error object per entry keeps messages from one parameter out of the
                // next.
                ParamErrorInfo errInfo = new ParamErrorInfo { Type = "", Message = "" };

                if (!ParamVariableVerify.Get_ParamValidObject(item.Value, item.Value.objVal, ref resActionObj, ref errInfo))
                {
                    var temp_ret = new InvalidParamVariable
                    {
                        ViewName = (item.Key == null ? "" : item.Key),
                        Param = UtilityMethod.DeepClone<ParamStream>(item.Value),
                        ErrorInfo = new ParamErrorInfo(),
                    };

                    // Type and Message are copied into a new ParamErrorInfo rather than sharing
                    // errInfo.
                    temp_ret.ErrorInfo.Type = errInfo.Type;
                    temp_ret.ErrorInfo.Message = errInfo.Message;

                    invalidArr.Add(temp_ret);
                }
            }

            return invalidArr;
        }

        /// <summary>
        /// Runs the checks that match the parameter's type and RW option and returns whether the
        /// value passed. DescObject receives the corrected value from the last check that ran. The
        /// range check runs only if the format check passed, so err_info describes the first
        /// failing step. Parameters of other types, and dec or hex parameters that are not RW, pass
        /// unchanged.
        /// </summary>
        public static bool Get_ParamValidObject(ParamStream param, object objSrc, ref object DescObject, ref ParamErrorInfo err_info)
        {
            bool isValidRes = false;

            if (param.ParamPropKeyName == "(092)USB_Vendor_ID" || param.ParamPropKeyName == "(093)USB_Product_ID")
            {
                // Only writes an empty console line for these two keys; it does not change the
                // result.
                Console.WriteLine("");
            }

            if (param.Type == ParamValueType.user)
            {
                // User-type values are checked here without regard to RW_Prop, and DescObject is
                // left as the caller passed it.
                isValidRes = ParamVariableVerify.SpecialStringValidCheck(param,objSrc, ref err_info);
            }
            else if (param.Type == ParamValueType.dec
                && param.RW_Prop == RW_Option.RW)
            {
                isValidRes = ParamVariableVerify.DecValidCheck(param, objSrc, ref DescObject, ref err_info);

                if (isValidRes)
                {
                    // The range check receives the original objSrc, not DescObject from the format
                    // check, so each check converts null on its own.
                    isValidRes = ParamVariableVerify.DecRangeCheck(param, objSrc, ref DescObject, ref err_info);
                }
            }
            else if (param.Type == ParamValueType.hex
                && param.RW_Prop == RW_Option.RW)
            {
                isValidRes = ParamVariableVerify.HexValidCheck(param, objSrc, ref DescObject, ref err_info);

                if (isValidRes)
                {
                    // As with dec, the original objSrc is range-checked, not DescObject.
                    isValidRes = ParamVariableVerify.HexRangeCheck(param, objSrc, ref DescObject, ref err_info);
                }
            }
            else
            {
                isValidRes = true;
            }

            return isValidRes;
        }

        /// <summary>
        /// Returns a copy of the collection in which every failing value is replaced by the
        /// checker's correction, such as a clamped bound or 0 / "0x0". Entries that pass are
        /// written back with their own value.
        /// </summary>
        public static ParameterVariables Get_ParamValidVariables(ParameterVariables valSrcs)
        {
            ParameterVariables retVal = new ParameterVariables();

            // The result starts as UtilityMethod.DeepClone of the source, and writes below go only
            // to this result.
            retVal = UtilityMethod.DeepClone<ParameterVariables>(valSrcs);

            foreach (var layerVal in valSrcs.getList())
            {
                object newInputObj = null;
                object retObj = null;
                ParamErrorInfo errInfo = new ParamErrorInfo { Type = "", Message = "" };

                if (layerVal.Value.ParamPropKeyName == "(092)USB_Vendor_ID" || layerVal.Value.ParamPropKeyName == "(093)USB_Product_ID")
                {
                    // Only writes an empty console line for these two keys; it has no effect on
                    // the values.
                    Console.WriteLine("");
                }

                newInputObj = layerVal.Value.objVal;

                // retObj starts null; a failing user-type entry leaves it null, because
                // SpecialStringValidCheck produces no correction, so null is written for that key.
                if (!ParamVariableVerify.Get_ParamValidObject(layerVal.Value, layerVal.Value.objVal, ref retObj, ref errInfo))
                {
                    newInputObj = retObj;
                }

                // Writes by key into the result collection, which was cloned before the loop.
                retVal.SetParamStream(layerVal.Key, newInputObj);
            }

            return retVal;
        }
    }


    /// <summary>
    /// Has no members, so instances carry no data.
    /// </summary>
    [Serializable]
    public class CellExtendedOption
    {
        public CellExtendedOption()
        {
        }
    }

    /// <summary>
    /// Settings for one editor cell: identity, account and edit level, cell type, the value and its
    /// range bounds, edit length, commander type and a special string format. EditMaxLength
    /// defaults to 8 and CommanderType to ONLY_SYNC.
    /// </summary>
    [Serializable]
    public class CellControlProperties
    {
        /// <summary>
        /// Name and Identity default to empty strings rather than null.
        /// </summary>
        public string Name { get; set; } = "";
        public string Identity { get; set; } = "";

        /// <summary>
        /// Editor Object Template 사용 Setting 합니다.
        /// </summary>
        public UserAccount Account { get; set; }

        /// <summary>
        /// Editor Object Template 사용 Setting 합니다.
        /// </summary>
        public EditLevel EditLevel { get; set; }

        /// <summary>
        /// Editor Object Template 사용 Setting 합니다.
        /// </summary>
        public CUCellType Type { get; set; }

        /// <summary>
        /// Editor Object Template 사용 Setting 합니다.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Cell Content Setting Object 
        /// </summary>
        public object ObjectValue { get; set; }

        /// <summary>
        /// Cell Content Range Setting Object(Dec-Type)
        /// </summary>
        public object RangeValue_Min { get; set; }

        /// <summary>
        /// Cell Content Range Setting Object(Dec-Type)
        /// </summary>
        public object RangeValue_Max { get; set; }

        /// <summary>
        /// Cell Content Max Length Object 
        /// </summary>
        public int EditMaxLength { get; set; } = 8;

        /// <summary>
        /// 하이브리드 Editor Text Length Auto Update Setting Bool 
        /// </summary>
        public bool TextEditorLengthViewEnable { get; set; }
        /// <summary>
        /// Cell 구동을 위한 Commander Type 에 대해 Setting 합니다 
        /// </summary>
        public EditorCommander CommanderType { get; set; } = EditorCommander.ONLY_SYNC;

        /// <summary>
        /// Special String Format 
        /// Str-Format Cell 사용 시 Setting 합니다 
        /// </summary>
        public string SpecialStringFormat { get; set; } = "";
    }

    #region CellUserControl

    /// <summary>
    /// Cell Value Update to ViewModel Event Arg
    /// </summary>
    public class CUC_ControlValueUpdateResult : EventArgs, ICellUserControlEventArgs
    {
        /// <summary>
        /// Only this property has a public setter; the rest are fixed by the constructor.
        /// </summary>
        public string EvtSrcIdentityName { get; set; } = "";

        /// <summary>
        /// Reading this calls GetType on both values, so PreviousObjectValue and NewObjectValue
        /// must be non-null when it is logged.
        /// </summary>
        public string EvtLogString
        {
            get
            {
                return "[ID : " + EvtSrcIdentityName
                + "] / Result : [" + IsSuccess.ToString()
                + "] / PrevObjType : [" + this.PreviousObjectValue.GetType().Name
                + "] / NewObjType : [" + this.NewObjectValue.GetType().Name
                + "]";
            }
        }

        public NotiReason UpdateReason { get; private set; }

        public object PreviousObjectValue { get; private set; }

        public object NewObjectValue { get; private set; }

        public bool IsSuccess { get; private set; }

        /// <summary>
        /// Stores the arguments as given, with no validation.
        /// </summary>
        public CUC_ControlValueUpdateResult(
            string name, NotiReason reason, object prevObj, object newObj, bool res)
        {
            this.EvtSrcIdentityName = name;

            this.UpdateReason = reason;

            this.PreviousObjectValue = prevObj;

            this.NewObjectValue = newObj;

            this.IsSuccess = res;
        }
    }

    public class CUC_BitPickerToCellContentSyncRequest : EventArgs, ICellUserControlEventArgs
    {
        public string EvtSrcIdentityName { get; set; } = "";

        public string EvtLogString
        {
            get
            {
                // X8 pads to eight uppercase hex digits; for example, 255 is logged as
                // "0x000000FF".
                return "[ID : " + EvtSrcIdentityName
                + "] / Result : [" + IsSuccess.ToString()
                + "] / HexValue : [" + string.Format("0x{0:X8}", NewHexValue)
                + "]";
            }
        }

        /// <summary>
        /// The value is kept as an unsigned 32-bit integer, which matches the eight-digit format in
        /// the log string.
        /// </summary>
        public uint NewHexValue { get; private set; }

        public bool IsSuccess { get; private set; }

        public CUC_BitPickerToCellContentSyncRequest(
            string name, uint newValue, bool res)
        {
            this.EvtSrcIdentityName = name;

            this.NewHexValue = newValue;

            this.IsSuccess = res;
        }
    }

    /// <summary>
    /// Has the same fields, constructor shape and log format as
    /// CUC_BitPickerToCellContentSyncRequest.
    /// </summary>
    public class CUC_CellToBitPickerSyncRequest : EventArgs, ICellUserControlEventArgs
    {
        public string EvtSrcIdentityName { get; set; } = "";

        public string EvtLogString
        {
            get
            {
                // Formats NewHexValue the same way, zero-padded to eight uppercase hex digits.
                return "[ID : " + EvtSrcIdentityName
                + "] / Result : [" + IsSuccess.ToString()
                + "] / HexValue : [" + string.Format("0x{0:X8}", NewHexValue)
                + "]";
            }
        }

        public uint NewHexValue { get; private set; }

        public bool IsSuccess { get; private set; }

        public CUC_CellToBitPickerSyncRequest(string name, uint newValue, bool res)
        {
            this.EvtSrcIdentityName = name;

            this.NewHexValue = newValue;

            this.IsSuccess = res;
        }
    }


    /// <summary>
    /// Cell Focus Update Request Event Args
    /// </summary>
    public class CUC_FocusUpdateRequest : EventArgs, ICellUserControlEventArgs
    {
        public string EvtSrcIdentityName { get; set; } = "";

        public string EvtLogString
        {
            get
            {
                // The identity name appears twice, once as the ID and once as the ID-String.
                return "[ID : " + EvtSrcIdentityName
                + "] / Result > ID-String : [" + EvtSrcIdentityName + "], Focus : [" + FocusEnable.ToString() + "]";
            }
        }

        public bool FocusEnable { get; private set; }

        /// <summary>
        /// Both values are fixed at construction, and FocusEnable cannot be changed afterwards.
        /// </summary>
        public CUC_FocusUpdateRequest(string name, bool focus)
        {
            this.EvtSrcIdentityName = name;

            this.FocusEnable = focus;
        }
    }

    #endregion
}
