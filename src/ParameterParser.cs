/*
 * Converts parameter values between the typed objects the program edits and the raw byte payloads
 * used for writes and produced by reads, along with the hex and string helpers these conversions
 * need. getObjectValueToWriteValue and ByteArrayToParamObjectValue are the two directions. Both
 * dispatch on ParamStream.Type and pick a 1-, 2- or 4-byte width from ByteSize or from the payload
 * length. HexStringToByteArray and ByteArrayToHexString treat the first array byte as the least
 * significant. OrgStringToObjectValue turns entered text into the object kinds the write path
 * later casts: bool for boolean, int for dec, and a string for hex, user and address types.
 * ParamSpecialString serves the user type: its constructor parses a template once into a
 * placeholder pattern and two fixed-text tables, and its conversions read that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// Keeps no fields; each method that needs a DataParserClass creates its own instance for the
    /// call.
    /// </summary>
    public static class ParameterParser
    {
        /// <summary>
        /// Returns a new array with the bytes in reverse order and leaves src as it was: {1,2,3}
        /// gives {3,2,1}, and an empty array gives an empty one.
        /// </summary>
        public static byte[] getByteArrayReverse(byte[] src)
        {
            byte[] _byteTmp = new byte[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                _byteTmp[i] = src[src.Length-i-1];
            }
            return _byteTmp;
        }

        /// <summary>
        /// Formats local time with the en-US culture, so the month is an English three-letter
        /// abbreviation, followed by the day, a four-digit year and a 24-hour clock.
        /// </summary>
        public static string getCurrTimeString()
        {
            System.IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
            DateTime DateTime_Now = DateTime.Now;
            string timeFormat = "MMM d yyyy HH:mm:ss";
            // Days 1 to 9 get an extra space before the single digit, so the day always fills two
            // characters and the string keeps a length of 20 with a four-digit year.
            if(DateTime_Now.Day < 10) timeFormat = "MMM  d yyyy HH:mm:ss";
            return DateTime_Now.ToString(timeFormat, culture);
        }

        //int 로 넘어 오는 값에 대해서 inputSize를 확인하면서 패킷을 만들어 줌.
        public static Byte[] getObjectValueToWriteValue(ParamStream parStream , PARAM_AREA_SEL parArea)
        {
            // Builds the payload for one parameter. First it picks the source value: the stream's
            // objVal, or for Ram/Stored the Apply or Store override. Then the switch on Type
            // encodes it. Widths follow ByteSize: up to 1, up to 2, up to 4 bytes. For boolean and
            // dec a ByteSize above 4 leaves _returnByte null and null is returned.
            ParamValueType src_type = parStream.Type;
            object obj_Value = parStream.objVal;
            int src_size = parStream.ByteSize;
            Byte[] _returnByte = null;
            List<Byte> _DataWriteParam = new List<byte>();
            DataParserClass _dataParse = new DataParserClass();

            string _str = "";
            int _val = 0;

            // _str and _val hold the value to encode; only the str and dec cases read them, and
            // every other type reads obj_Value or the area fields directly.
            if(src_type == ParamValueType.str)
            {
                _str = (string)obj_Value;
            }
            else if(src_type == ParamValueType.dec)
            {
                _val = (int)obj_Value;
            }
            

            // Ram reads ApplyType/ApplyVal and Stored reads StoreType/StoreVal; any other area, or
            // any other AddValType, keeps the value taken from objVal.
            if (parArea == PARAM_AREA_SEL.Ram)
            {
                // TIME puts the current time into _str; for a dec parameter only _str changes,
                // which the dec case never reads, so the number stays the one from objVal.
                if (parStream.AddValue.ApplyType == AddValType.TIME)
                {
                    _str = getCurrTimeString();
                }
                else if (parStream.AddValue.ApplyType == AddValType.AS_IT_IS)
                {
                    if (src_type == ParamValueType.str)
                    {
                        _str = (string)parStream.AddValue.ApplyVal;
                    }
                    else if (src_type == ParamValueType.dec)
                    {
                        // The decimal text is parsed at a width matching ByteSize; sizes above 4
                        // parse as WORD, the same as 3 or 4.
                        if (src_size <= 1)
                        {
                            _val = _dataParse.StringToValue((string)parStream.AddValue.ApplyVal, NumberBase.Decimal, NumberOfBytes.BYTE);
                        }
                        else if (src_size <= 2)
                        {
                            _val = _dataParse.StringToValue((string)parStream.AddValue.ApplyVal, NumberBase.Decimal, NumberOfBytes.HWORD);
                        }
                        else if (src_size <= 4)
                        {
                            _val = _dataParse.StringToValue((string)parStream.AddValue.ApplyVal, NumberBase.Decimal, NumberOfBytes.WORD);
                        }
                        else
                        {
                            _val = _dataParse.StringToValue((string)parStream.AddValue.ApplyVal, NumberBase.Decimal, NumberOfBytes.WORD);
                        }
                    }
                }
            }
            else if (parArea == PARAM_AREA_SEL.Stored)
            {
                // Same selection as the Ram branch, reading the Store fields instead of the Apply
                // fields.
                if (parStream.AddValue.StoreType == AddValType.TIME)
                {
                    _str = getCurrTimeString();
                }
                else if (parStream.AddValue.StoreType == AddValType.AS_IT_IS)
                {
                    if (src_type == ParamValueType.str)
                    {
                        _str = (string)parStream.AddValue.StoreVal;
                    }
                    else if (src_type == ParamValueType.dec)
                    {
                        if (src_size <= 1)
                        {
                            _val = _dataParse.StringToValue((string)parStream.AddValue.StoreVal, NumberBase.Decimal, NumberOfBytes.BYTE);
                        }
                        else if (src_size <= 2)
                        {
                            _val = _dataParse.StringToValue((string)parStream.AddValue.StoreVal, NumberBase.Decimal, NumberOfBytes.HWORD);
                        }
                        else if (src_size <= 4)
                        {
                            _val = _dataParse.StringToValue((string)parStream.AddValue.StoreVal, NumberBase.Decimal, NumberOfBytes.WORD);
                        }
                        else
                        {
                            _val = _dataParse.StringToValue((string)parStream.AddValue.StoreVal, NumberBase.Decimal, NumberOfBytes.WORD);
                        }
                    }
                }
            }

            switch (src_type)
            {
                // Boolean encodes the stream's own objVal as 1 or 0; the Ram/Stored overrides
                // above do not reach it.
                case ParamValueType.boolean :
                    {
                        int tmp_val = 0;
                        bool tmp_bool = (bool)obj_Value;
                        if (tmp_bool == true) tmp_val = 1;
                        _DataWriteParam.Clear();
                        // Only the first 1, 2 or 4 bytes of the parser's list are copied, so the
                        // array length, not the list length, fixes the payload size.
                        if (src_size <= 1)
                        { _DataWriteParam = _dataParse.ParsingUnitToByte(tmp_val, NumberOfBytes.BYTE); _returnByte = new Byte[1]; }
                        else if (src_size <= 2)
                        { _DataWriteParam = _dataParse.ParsingUnitToByte(tmp_val, NumberOfBytes.HWORD); _returnByte = new Byte[2]; }
                        else if (src_size <= 4)
                        { _DataWriteParam = _dataParse.ParsingUnitToByte(tmp_val, NumberOfBytes.WORD); _returnByte = new Byte[4]; }

                       if (_returnByte != null)
                        {
                            for (int i = 0; i < _returnByte.Length; i++)
                            {
                                _returnByte[i] = _DataWriteParam.ToArray()[i];
                            }
                        }
                    }
                    break;
                case ParamValueType.dec:
                    {
                        _DataWriteParam.Clear();
                        if (src_size <= 1)
                        { _DataWriteParam = _dataParse.ParsingUnitToByte(_val, NumberOfBytes.BYTE); _returnByte = new Byte[1]; }
                        else if (src_size <= 2)
                        { _DataWriteParam = _dataParse.ParsingUnitToByte(_val, NumberOfBytes.HWORD); _returnByte = new Byte[2]; }
                        else if (src_size <= 4)
                        { _DataWriteParam = _dataParse.ParsingUnitToByte(_val, NumberOfBytes.WORD); _returnByte = new Byte[4]; }

                        if (_returnByte != null)
                        {
                            for (int i = 0; i < _returnByte.Length; i++)
                            {
                                _returnByte[i] = _DataWriteParam.ToArray()[i];
                            }
                        }
                    }
                    break;
                case ParamValueType.str:
                    {
                        _DataWriteParam.Clear();
                        // A str payload has length ByteSize, taken from the front of what
                        // ParsingStringToByteDivided returns for that size.
                        _returnByte = new byte[src_size];
                        _DataWriteParam = _dataParse.ParsingStringToByteDivided(_str, src_size, false);

                        for (int i = 0; i < _returnByte.Length; i++)
                        {
                            _returnByte[i] = _DataWriteParam.ToArray()[i];
                        }
                    }

                    break;
                case ParamValueType.user:
                    {
                        // The user type is encoded by the stream's ParamSpecialString without
                        // regard to ByteSize; the payload length follows the digit count (see
                        // Parsing_ValuesToHex).
                        _returnByte = parStream.SpecialForm.Parsing_ValuesToHex((string)obj_Value);
                        return _returnByte;
                        
                    }
                    
                case ParamValueType.exc:
                case ParamValueType.Base:
                    {
                        // Raw types return the stored array itself; a cast copies nothing, so a
                        // change to the result also changes objVal.
                        _returnByte = (byte[])obj_Value;
                        return _returnByte;
                    }
              
                case ParamValueType.hex:
                    {
                        // The result starts zero-filled and is overwritten only after a successful
                        // parse, so bad hex text yields ByteSize zero bytes instead of an
                        // exception.
                        _returnByte = new byte[src_size];
                        byte[] tmp = new byte[src_size];
                        // HexStringToByteArray replaces tmp through ref; text without a leading
                        // "0x" returns true with all zeros.
                        if (HexStringToByteArray((string)obj_Value, (int)src_size, ref tmp))
                        {
                            System.Buffer.BlockCopy(tmp, 0, _returnByte, 0, src_size);
                        }

                        return _returnByte;
                    }
                case ParamValueType.AddrFr:
                case ParamValueType.AddrOfst:
                case ParamValueType.AddrRef:
                case ParamValueType.AddrResNode:
                case ParamValueType.AddrSig:
                case ParamValueType.AddrTmp16:
                case ParamValueType.AddrTmp32:
                case ParamValueType.AddrTole:
                case ParamValueType.AddrJitMin:
                case ParamValueType.AddrJitMax:
                    {
                        _DataWriteParam.Clear();

                        // The above-4 test comes first, so a larger ByteSize is clamped to a
                        // 4-byte WORD; ByteSize 8 with "0x1A" still yields 4 bytes.
                        if (src_size > 4)
                        {
                            _returnByte = new byte[4];
                            // Every "0x" in the text is removed before the remaining digits are
                            // parsed as hex at the chosen width.
                            int tmp = _dataParse.StringToValue(((string)obj_Value).Replace("0x", ""), NumberBase.Hexadecimal, NumberOfBytes.WORD);
                            _DataWriteParam = _dataParse.ParsingUint32ToByte((uint)tmp, NumberOfBytes.WORD);
                        }
                        else if (src_size <= 1)
                        {
                            _returnByte = new byte[1];
                            int tmp = _dataParse.StringToValue(((string)obj_Value).Replace("0x", ""), NumberBase.Hexadecimal, NumberOfBytes.BYTE);
                            _DataWriteParam = _dataParse.ParsingUint32ToByte((uint)tmp, NumberOfBytes.BYTE);
                        }
                        else if (src_size <= 2)
                        {
                            _returnByte = new byte[2];
                            int tmp = _dataParse.StringToValue(((string)obj_Value).Replace("0x", ""), NumberBase.Hexadecimal, NumberOfBytes.HWORD);
                            _DataWriteParam = _dataParse.ParsingUint32ToByte((uint)tmp, NumberOfBytes.HWORD);
                        }
                        else if (src_size <= 4)
                        {
                            _returnByte = new byte[4];
                            int tmp = _dataParse.StringToValue(((string)obj_Value).Replace("0x", ""), NumberBase.Hexadecimal, NumberOfBytes.WORD);
                            _DataWriteParam = _dataParse.ParsingUint32ToByte((uint)tmp, NumberOfBytes.WORD);
                        }

                        if (_returnByte != null)
                        {
                            for (int i = 0; i < _returnByte.Length; i++)
                            {
                                _returnByte[i] = _DataWriteParam.ToArray()[i];
                            }
                        }

                        return _returnByte;

                    }
                // RwProp ignores objVal and encodes the area's Apply or Store text, or the current
                // time for TIME. With another AddValType an empty string is encoded, and with an
                // area other than Ram or Stored the result is ByteSize zero bytes.
                case ParamValueType.RwProp:
                    {
                        _DataWriteParam.Clear();
                        _returnByte = new byte[src_size];

                         if(parArea == PARAM_AREA_SEL.Ram)
                        {
                            string value = "";
                            if(parStream.AddValue.ApplyType == AddValType.TIME)
                            {
                                value = getCurrTimeString();
                            }
                            else if(parStream.AddValue.ApplyType == AddValType.AS_IT_IS)
                            {
                                value = (string)parStream.AddValue.ApplyVal;
                            }
                                

                            _DataWriteParam = _dataParse.ParsingStringToByteDivided(value, src_size, false);
                            for (int i = 0; i < _returnByte.Length; i++)
                            {
                                _returnByte[i] = _DataWriteParam.ToArray()[i];
                            }
                        }
                        else if (parArea == PARAM_AREA_SEL.Stored)
                        {
                            string value = "";
                            if (parStream.AddValue.StoreType == AddValType.TIME)
                            {
                                value = getCurrTimeString();
                            }
                            else if (parStream.AddValue.StoreType == AddValType.AS_IT_IS)
                            {
                                value = (string)parStream.AddValue.StoreVal;
                            }


                            _DataWriteParam = _dataParse.ParsingStringToByteDivided(value, src_size, false);
                            for (int i = 0; i < _returnByte.Length; i++)
                            {
                                _returnByte[i] = _DataWriteParam.ToArray()[i];
                            }
                        }

                        return _returnByte;
                    }

            }

            // Reached by boolean, dec and str, and by any type without a case, which leaves
            // _returnByte null.
            return _returnByte;
        }

        /// <summary>
        /// Renders source as hex with the last byte first, two digits per byte, over exactly
        /// maxByteSize bytes: missing bytes print as 00 and extra ones are ignored. {0x34, 0x12}
        /// gives "0x1234" for 2, "0x001234" for 3 and "0x34" for 1.
        /// </summary>
        public static string ByteArrayToHexString(byte[] source, int maxByteSize)
        {
            string ResultString = "";
            Byte TmpStore = 0;

            try
            {
                for (int i = 0; i < maxByteSize; i++)
                {
                    TmpStore = 0;
                    if (source.Length >= i + 1)
                    {
                        TmpStore = source[i];
                    }

                    // Inserting at index 0 puts each later byte in front of the earlier ones,
                    // which is what reverses the order.
                    ResultString = ResultString.Insert(0, string.Format("{0:X2}", TmpStore));
                }
            }
            catch (Exception)
            {
                Console.WriteLine("====================================================");
                Console.WriteLine("");
                Console.WriteLine("[ C O N V E R T -- E R R O R ]Byte payload to Hex string Error");
                Console.WriteLine("");
                Console.WriteLine("====================================================");
                // After an exception, such as one from a null source, the text becomes "0" and the
                // prefix step below turns it into "0x0".
                ResultString = "0";
            }

            // A maxByteSize of zero or less runs no iterations and also ends as "0x0".
            if(ResultString.Length > 0)
            {
                ResultString = ResultString.Insert(0, "0x");
            }
            else
            {
                ResultString = "0x0";
            }
            
          
            return ResultString;
        }

        /// <summary>
        /// Inverse of ByteArrayToHexString: parses "0x"-prefixed hex into exactly maxByteSize
        /// bytes, least significant pair first. It returns false with all zeros when parsing
        /// throws; text lacking the prefix returns true with all zeros.
        /// </summary>
        public static Boolean HexStringToByteArray(string source, int maxByteSize, ref Byte[] ResultItem)
        {
            Boolean _retVal = false;
            ResultItem = new byte[maxByteSize];
            string _tmp;

            try
            {
                _retVal = true;
                // Source shorter than two characters makes Substring throw, which lands in the
                // catch with false.
                if (source.Substring(0,2) != "0x")
                {
                    ResultItem = new byte[maxByteSize];
                }
                else
                {
                    _tmp = source.Substring(2);
                    // An odd digit count gets a leading zero so the digits pair into bytes:
                    // "0xABC" becomes "0ABC".
                    if (_tmp.Length%2 != 0)
                    {
                        _tmp =  _tmp.Insert(0, "0");
                    }

                    // Short input is left-padded with zeros; long input keeps only its rightmost
                    // digits, so "0x123456" at size 2 becomes "3456".
                    if((maxByteSize * 2) > _tmp.Length)
                    {
                        int _cnt = ((maxByteSize * 2) - _tmp.Length);
                        for (int i = 0; i < _cnt; i++)
                        {
                            _tmp = _tmp.Insert(0, "0");
                        }
                    }
                    else if((maxByteSize * 2) < _tmp.Length)
                    {
                        int _cnt = _tmp.Length - (maxByteSize * 2);
                        _tmp = _tmp.Substring(_cnt);
                    }

                    ResultItem = new byte[maxByteSize];

                    for (int i = 0; i < maxByteSize; i++)
                    {
                        int _cnt = (i+1) * 2;
                        Byte _tmpVal = 0;

                        // Byte i comes from the i-th pair counted from the right end: "0x1234" at
                        // size 4 pads to "00001234" and gives {0x34, 0x12, 0x00, 0x00}. A pair
                        // that is not hex makes Byte.Parse throw.
                        _tmpVal = Byte.Parse(_tmp.Substring(maxByteSize * 2 - _cnt, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                       
                        ResultItem[i] = _tmpVal;                   
                    }
                    
                }

            }
            catch (Exception)
            {
                Console.WriteLine("====================================================");
                Console.WriteLine("");
                Console.WriteLine("[ C O N V E R T -- E R R O R ] Hex string to Byte payload Error");
                Console.WriteLine("");
                Console.WriteLine("====================================================");
                _retVal = false;
                ResultItem = new byte[maxByteSize];
            }

            return _retVal;
        }

        /// <summary>
        /// Display text for a value: an int as decimal, a string unchanged, a bool as "True" or
        /// "False"; null, byte arrays and any other object give "UnknownObject".
        /// </summary>
        public static string ParamObjectValueToString(object objValue)
        {
            string _strRet = "UnknownObject";
            if(objValue is int)
            {
                int _intVal = (int)objValue;
                _strRet = _intVal.ToString();
            }
            else if(objValue is string)
            {
                string _str = (string)objValue;
                _strRet = _str;
            }
            else if(objValue is bool)
            {
                bool _boolVal = (bool)objValue;
                string _strRetTmp = "[EMPTY]";
                if (_boolVal == true)
                    _strRetTmp = "True";
                else
                    _strRetTmp = "False";

                _strRet = _strRetTmp;
            }
      
            return _strRet;
        }

        /// <summary>
        /// Decodes a read payload into the object form for parStream.Type, the reverse of
        /// getObjectValueToWriteValue. The width comes from the array length rather than ByteSize,
        /// except for hex, and types without a case return null.
        /// </summary>
        public static Object ByteArrayToParamObjectValue(ParamStream parStream , Byte[] readResult)
        {
            object _retVal = null;
            int _tmp = 0;
            DataParserClass _dataParse = new DataParserClass();


            switch (parStream.Type)
            {
                case ParamValueType.boolean:
                    {
                        _tmp = 0;
                        bool _tmpBool = false;

                        // More than 4 bytes gives false; otherwise any nonzero value read at the
                        // matching width is true.
                        if (readResult.Length > 4)
                            return _tmpBool;
                        else if (readResult.Length <= 1)
                            _tmp = _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.BYTE);
                        else if (readResult.Length <= 2)
                            _tmp = _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.HWORD);
                        else if (readResult.Length <= 4)
                            _tmp = _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.WORD);

                        if (_tmp != 0)
                            _tmpBool = true;

                        _retVal = _tmpBool;
                      
                    }
                    break;
                case ParamValueType.dec:
                    {
                        _tmp = 0;
                        // More than 4 bytes returns a boxed 0.
                        if (readResult.Length > 4)
                            return _tmp;
                        else if (readResult.Length <= 1)
                        {
                            // One byte is read as signed, so 0xFF gives -1; an empty array reaches
                            // readResult[0] and throws IndexOutOfRangeException.
                            _tmp = Convert.ToSByte((sbyte)readResult[0]);
                            _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.BYTE);
                        }
                        else if (readResult.Length <= 2)
                        {
                            // Two bytes are read by BitConverter as a signed value in the
                            // machine's byte order: on a little-endian machine {0xFE, 0xFF} gives
                            // -2.
                            _tmp = BitConverter.ToInt16(readResult, 0);
                            _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.HWORD);
                        }
                        else if (readResult.Length <= 4)
                        {
                            // Three bytes are copied into a zeroed 4-byte buffer, so the top byte
                            // is 0 and no sign extension happens: {0xFF,0xFF,0xFF} gives 16777215
                            // on little-endian. Four bytes read as a signed Int32.
                            byte[] _word = new byte[4];
                            Array.Copy(readResult, _word, readResult.Length);
                            _tmp = BitConverter.ToInt32(_word, 0);
                            _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.WORD);
                        }

                        _retVal = _tmp;
                    }
                    break;
                case ParamValueType.str:
                case ParamValueType.RwProp:
                    {
                        // Bytes outside printable ASCII (32 to 126) are zeroed in the caller's own
                        // array, not a copy, and any NUL characters in the decoded text are then
                        // removed.
                        for (int i = 0; i < readResult.Length; i++)
                        {
                            if(readResult[i] < 32 || readResult[i] > 126)
                            {
                                readResult[i] = 0x00;
                            }
                        }

                        _retVal = _dataParse.ParsingByteToString(readResult).Replace("\0", "");
                    }

                    break;
                case ParamValueType.user:
                    {
                        // The stream's template turns the bytes back into the formatted value
                        // string.
                        _retVal = parStream.SpecialForm.Parsing_HexToValues(readResult);
                    }
                    break;
                case ParamValueType.exc:
                case ParamValueType.Base:
                    {
                        // The same array instance is returned, not a copy.
                        _retVal = readResult;
                    }
                    break;
               
                case ParamValueType.hex:
                    {

                        // Hex uses ByteSize instead of the payload length, so {0x34} with ByteSize
                        // 2 gives "0x0034" and a longer payload is cut.
                        _retVal = ByteArrayToHexString(readResult, parStream.ByteSize);
                    }
                    break;
                

                case ParamValueType.AddrFr:
                case ParamValueType.AddrOfst:
                case ParamValueType.AddrRef:
                case ParamValueType.AddrResNode:
                case ParamValueType.AddrSig:
                case ParamValueType.AddrTmp16:
                case ParamValueType.AddrTmp32:
                case ParamValueType.AddrTole:
                case ParamValueType.AddrJitMin:
                case ParamValueType.AddrJitMax:
                    {
                        string _str = "";
                        _tmp = 0;
                        // More than 4 bytes formats the value 0 at WORD width; otherwise the
                        // unsigned value is formatted in hex at the width matching the length.
                        if (readResult.Length > 4)
                        {
                            _str = _dataParse.ValueToString(_tmp, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.WORD);
                        }
                        else if (readResult.Length <= 1)
                        {
                            _tmp = _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.BYTE);
                            _str = _dataParse.ValueToString(_tmp, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.BYTE);
                        }
                        else if (readResult.Length <= 2)
                        {
                            _tmp = _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.HWORD);
                            _str = _dataParse.ValueToString(_tmp, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.HWORD);
                        }
                        else if (readResult.Length <= 4)
                        {
                            _tmp = _dataParse.ParsingByteToUnitSingle(readResult, NumberOfBytes.WORD);
                            _str = _dataParse.ValueToString(_tmp, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.WORD);
                        }

                        _retVal = _str;
                    }
                    break;
            }
            return _retVal;
        }

       

        /// <summary>
        /// True when at least one of ValRange_Min and ValRange_Max is set, even if the other is
        /// null.
        /// </summary>
        public static Boolean GetParamValueRangeLimitState(ParamStream paramStream)
        {
            if (paramStream.ValRange_Min != null || paramStream.ValRange_Max != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a new dictionary with the same keys, each value passed through
        /// UtilityMethod.DeepClone twice; this method does not modify source.
        /// </summary>
        public static Dictionary<string, ParamStream> GetParamVariableOptimize(Dictionary<string, ParamStream> source)
        {
            Dictionary<string, ParamStream> newParamStreams = new Dictionary<string, ParamStream>();
            newParamStreams.Clear();
            foreach (KeyValuePair<string, ParamStream> item in source)
            {
                ParamStream tmpParam = UtilityMethod.DeepClone<ParamStream>(item.Value);
                newParamStreams.Add(item.Key, UtilityMethod.DeepClone<ParamStream>(tmpParam));
            }

            return new Dictionary<string, ParamStream>(newParamStreams);

        }



        /// <summary>
        /// Converts entered text into the object getObjectValueToWriteValue casts: bool, int, a hex
        /// string, the raw string or a zeroed byte array. The result carries idx plus Success or
        /// Fail; on Fail res_object is null when obj_nullable, otherwise a fallback value.
        /// </summary>
        public static ParamObjectBuildResult OrgStringToObjectValue(ParamIdx idx, ParamStream param_src, string org_str, 
                                                                    ref object res_object, bool obj_nullable = false)
        {
            ParamObjectBuildResult _retRes = new ParamObjectBuildResult();
            DataParserClass _dataParse = new DataParserClass();
            // res_object is cleared first, so every early return leaves it defined.
            res_object = null;
            _retRes.Index = idx;
            int _tmp = 0;

            // Blank text fails when nullable; otherwise it becomes "0". That suits dec, but
            // boolean then fails with false, since only "true" and "false" are accepted.
            if(string.IsNullOrWhiteSpace(org_str))
            {
                if(obj_nullable)
                {
                    //obj_vlaue가 nullable 이 가능할 경우....(null 허용)
                    _retRes.Result = ParamObjectMakeRes.Fail;
                    return _retRes;
                }
                else
                {
                    org_str = "0";
                }
            }
            
            switch(param_src.Type)
            {
                // Matching is case-insensitive through ToLower, so "TRUE" passes while "1", "yes"
                // or "0" fail.
                case ParamValueType.boolean:
                    {
                        //string boolean type 변환.
                        if(org_str.ToLower() == "true")
                        {
                            res_object = true;
                        }
                        else if (org_str.ToLower() == "false")
                        {
                            res_object = false;
                        }
                        else
                        {
                            res_object = false;
                            if(obj_nullable)
                            {
                                res_object = null;
                            }

                            _retRes.Result = ParamObjectMakeRes.Fail;
                            return _retRes;
                        }
                    }
                    break;
                case ParamValueType.dec:
                    {
                        try
                        {
                            // Convert.ToInt64 with base 10 accepts the full long range, and in an
                            // unchecked context the cast keeps the low 32 bits, so "4294967297"
                            // becomes 1. Text that is not a base-10 long throws and fails.
                            _tmp = (int)Convert.ToInt64(org_str, 10);
                        }
                        catch
                        {
                            res_object = (int)0;
                            if (obj_nullable)
                            {
                                res_object = null;
                            }
                            _retRes.Result = ParamObjectMakeRes.Fail;
                            return _retRes;
                        }

                        res_object = _tmp;
                    }
                    break;
                case ParamValueType.hex:
                    {
                        // res_object gets the length-adjusted string before validation, and
                        // validation checks the original text. On failure, a non-nullable call
                        // therefore still leaves the adjusted string. ByteSize*2 is the digit
                        // count for the full width.
                        res_object = _dataParse.HexStringLengthModify(org_str, param_src.ByteSize*2);
                        if (_dataParse.HexStringValidCheck(org_str , param_src.ByteSize*2) == false)
                        {
                            if (obj_nullable)
                            {
                                res_object = null;
                            }

                            _retRes.Result = ParamObjectMakeRes.Fail;
                            return _retRes;
                        }

                    }
                    break;
                case ParamValueType.user:
                    {
                        res_object = org_str;
                    }
                    break;
                case ParamValueType.exc:
                    {
                        //사용되지 않음.
                        res_object = new byte[param_src.ByteSize];
                    }
                    break;
                case ParamValueType.Base:
                    {
                        //원본 바이트 스트림. 사용되지 않음.
                        res_object = new byte[param_src.ByteSize];
                    }
                    break;
                case ParamValueType.AddrFr:
                case ParamValueType.AddrOfst:
                case ParamValueType.AddrRef:
                case ParamValueType.AddrResNode:
                case ParamValueType.AddrSig:
                case ParamValueType.AddrTmp16:
                case ParamValueType.AddrTmp32:
                case ParamValueType.AddrTole:
                case ParamValueType.AddrJitMin:
                case ParamValueType.AddrJitMax:
                    {
                        // Address types keep the text; the write path later strips "0x" and parses
                        // the rest as hex.
                        res_object = org_str;
                    }
                    break;
                default :
                    {
                        res_object = org_str;
                    }
                    break;
            }

            _retRes.Result = ParamObjectMakeRes.Success;
            return _retRes;
        }
    }

    /// <summary>
    /// Template for the user value type: '#' marks one hex digit, '.' separates fields, '$' is
    /// dropped and [..] encloses fixed text. The constructor moves the fixed text into two position
    /// tables and keeps the remaining pattern as SamplingString.
    /// </summary>
    [Serializable]
    public class ParamSpecialString
    {
        #region _____Property_____
        public string OrgUserTypeString { get; private set; }
        public string SamplingString { get; private set; }

        /// <summary>
        /// MaxLength and MinLength bound the formatted text: all fixed text plus the longest or
        /// shortest placeholder text.
        /// </summary>
        public int MaxLength { get; private set; }
        public int MinLength { get; private set; }

        public int SplMaxLength { get; private set; }
        public int SplMinLength { get; private set; }
        #endregion


        #region _____Variable_____
        /// <summary>
        /// Each key is the position where a fixed string goes back, counting fixed strings inserted
        /// before it; template "#[A]#[B]#" gives {1:"A", 3:"B"}.
        /// </summary>
        public Dictionary<int, string> CustomFixedStringTable_ForRecovery = new Dictionary<int, string>();
        /// <summary>
        /// Each key is a position after earlier fixed strings are removed, so removal in entry
        /// order lines up: the same template gives {1:"A", 2:"B"}, and "#A#B#" loses A at 1, then B
        /// at 2, leaving "###".
        /// </summary>
        public Dictionary<int, string> CustomFixedStringTable_ForDelete = new Dictionary<int, string>();

        #endregion

        #region _____Constructor____
        /// <summary>
        /// ParamSpecialString Constructor
        /// </summary>
        /// <param name="InfoSource"> $ABCD[1#.01#.01#.01#]$FGHIJ 형식</param>
        public ParamSpecialString(string InfoSource)
        {
            OrgUserTypeString = InfoSource;
            // Parsing fills both fixed-text tables, which the length totals below and every
            // conversion read.
            SamplingString = Parsing_UserDefineFormString(OrgUserTypeString, OrgUserTypeString.Length);

            int _maxLength = 0, _minLength = 0;

            // Each fixed string counts toward both limits, since it appears in every formatted
            // value.
            foreach(KeyValuePair<int, string> pair in CustomFixedStringTable_ForDelete)
            {
                _minLength += pair.Value.Length;
                _maxLength += pair.Value.Length;
            }

            SplMaxLength = SamplingString.Length;
            // SamplingString "##.##.#" gives SplMaxLength 7 and SplMinLength 5 (three
            // one-character fields plus two dots).
            SplMinLength = getMinCustomSamplingStringLength(SamplingString);

            _maxLength += SplMaxLength;
            _minLength += SplMinLength;

            MaxLength = _maxLength;
            MinLength = _minLength;

            Console.WriteLine("OriginalString : " + OrgUserTypeString);
            Console.WriteLine("SamplingString : " + SamplingString);
        }
        #endregion


        #region _____Public Method_____
        /// <summary>
        /// One character per dot-separated field plus the dots between them; a pattern without dots
        /// gives 1.
        /// </summary>
        private int getMinCustomSamplingStringLength(string src)
        {
            int _retVal = 0;

            string[] _SplitStrings = src.Split('.');

            _retVal += _SplitStrings.Length;

            if(_SplitStrings.Length > 1)
            {
                _retVal += _SplitStrings.Length - 1;
            }

            return _retVal;

        }
        /// <summary>
        /// Bytes to text: the bytes are reversed so the last byte supplies the first two digits,
        /// nibbles fill the '#' slots left to right, fields lose leading zeros, and fixed strings
        /// are reinserted. SamplingString "##.##" with {0x05, 0x01} gives "01.05", then "^1.^5",
        /// then "1.5".
        /// </summary>
        public string Parsing_HexToValues(byte[] orgSourceArray)
        {
            //1. invert of Byte stream
            byte[] orgByteInvert = new byte[orgSourceArray.Length];
            for (int i = 0; i < orgSourceArray.Length; i++)
            {
                orgByteInvert[i] = orgSourceArray[orgSourceArray.Length - i - 1];
            }

            //2. Dividing byte 1 : 1(0, 15)
            string _valueString = parsing_NotUsedZeroTrans(Insert_UserDefFormFromHexToString(SamplingString, HexNibbleToString(orgByteInvert)));

            //3. fixed Number String insert
            foreach(KeyValuePair<int, string> _pairVal in CustomFixedStringTable_ForRecovery)
            {
                // The '^' marks keep the dropped zeros' positions so the Recovery keys still line
                // up; they are removed only after every insert.
                _valueString = _valueString.Insert(_pairVal.Key, _pairVal.Value);
            }
            _valueString = _valueString.Replace("^", "");
            return _valueString;
        }

        /// <summary>
        /// Text to bytes, reversing Parsing_HexToValues: fixed text is removed and short fields
        /// padded, fields are joined without dots, each two digits become a byte, and byte order is
        /// reversed. "1.5" with "##.##" becomes "0105", then {0x01, 0x05}, returned as {0x05,
        /// 0x01}. An odd digit count makes Substring throw.
        /// </summary>
        public byte[] Parsing_ValuesToHex(string orgSourceArray)
        {
            //1. Fixed String Delete 
            //#[2~3].#
            //#[3~5].#
            //#[3~5].#[3~5].#
            //#[3~5].#[3~5].#[3~5].#[3~5]
            string _outOrgString = recovery_NotUsedZero(delete_FixedStringFromValues(orgSourceArray));
            List<byte> _retByte = new List<byte>();
            _retByte.Clear();
            byte[] orgByteInvert;

            //2. Every 2 Digits(byte size process) 
            for (int i = 0; i < _outOrgString.Length; i += 2)
            {
                _retByte.Add(Byte.Parse(_outOrgString.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
            }

            //3. Byte stream invert
            orgByteInvert = new byte[_retByte.Count];
            for (int i = 0; i < _retByte.Count; i++)
            {
                orgByteInvert[i] = _retByte.ToArray()[_retByte.Count - i - 1];
            }

            return orgByteInvert;
        }

        /// <summary>
        /// Joins the fields without dots, one per SamplingString field: a short field gets trailing
        /// zeros up to the field width, a missing field adds a single "0", and extra fields are
        /// ignored. "01.5" against "##.##" gives "0150".
        /// </summary>
        public string recovery_NotUsedZero(string values)
        {
            string _retValue = "";
            string[] Values_T = SamplingString.Split('.');

            //Min Value check
            string[] _orgValue = values.Split('.');

            int _idx = 0;
            foreach (string val in Values_T)
            {
                if (_idx >= _orgValue.Length)
                {
                    _retValue += "0";
                }
                else
                {
                    if (_orgValue[_idx].Length < val.Length)
                    {
                        for (int j = 0; j < (val.Length - _orgValue[_idx].Length); j++)
                        {
                            _orgValue[_idx] = _orgValue[_idx] + "0";
                        }
                    }
                    _retValue += _orgValue[_idx];
                }
                _idx++;
            }

            return _retValue;
        }

        /// <summary>
        /// Aligns entered text to the template taken from its first '#' with brackets dropped. A
        /// field shorter than its template gets zeros at the template's first '#' index. The fixed
        /// string at key 0, if any, is taken out of the first field and put back in front, and
        /// finally every fixed string is cut at its Delete key. Input fields beyond the template
        /// are dropped.
        /// </summary>
        public string delete_FixedStringFromValues(string values)
        {
            string _retVal = "";
            string[] Values_T = OrgUserTypeString.Substring(OrgUserTypeString.IndexOf('#')).Replace("[", "").Replace("]", "").Split('.');
            string _revisionTag = "";
            if (CustomFixedStringTable_ForDelete.TryGetValue(0, out _revisionTag) == false) _revisionTag = "";
            string[] _orgValue = values.Split('.');

            // Replace removes every occurrence of the tag in the first field, not only a leading
            // one.
            if (_revisionTag.Length > 0)
                _orgValue[0] = _orgValue[0].Replace(_revisionTag, "");

            int _idx = 0;
            foreach (string val in Values_T)
            {
                if (_idx >= _orgValue.Length)
                {
                    break;
                }
                else
                {
                    int _valLength = val.Length;
                    int _valOrgLength = _orgValue[_idx].Length;

                    if (_valOrgLength < _valLength)
                    {
                        for (int j = 0; j < (_valLength - _valOrgLength); j++)
                        {
                            // Each "0" goes at the template field's first '#': "5" against "##"
                            // becomes "05", and "A5" against "A##" becomes "A05".
                            _orgValue[_idx] = _orgValue[_idx].Insert(val.IndexOf("#"), "0");
                        }
                    }
                    if (_idx == 0) { _retVal += _revisionTag; }
                    else
                    {
                        _retVal += ".";
                    }
                    _retVal += _orgValue[_idx];
                }
                _idx++;
            }

            string _outStr = _retVal;
            foreach (KeyValuePair<int, string> _pairVal in CustomFixedStringTable_ForDelete)
            {
                // Removal follows table order, each key already counting earlier removals.
                _outStr = _outStr.Remove(_pairVal.Key, _pairVal.Value.Length);
            }
            _retVal = _outStr;

            return _retVal;
        }
        #endregion

        #region ____Private Method Group_____
        /// <summary>
        /// For each dot-separated field, a decimal number loses its leading zeros, each replaced by
        /// '^' to keep the width: "007" becomes "^^7" and "000" becomes "^^0". A field that does
        /// not parse as an Int32, such as one holding A to F, becomes zeros of the same length and
        /// logs the exception message.
        /// </summary>
        private string parsing_NotUsedZeroTrans(string sourceStr)
        {
            string _outStr = "";
            string[] Values_T = sourceStr.Split('.');
            int _len = Values_T.Length;
            _outStr = "";

            for (int j = 0; j < _len; j++)
            {

                int _val = 0;
                string _replace = "";
                bool _convertValid = true;

                try
                {
                    _val = Convert.ToInt32(Values_T[j]);
                    _replace = _val.ToString();
                }
                catch (Exception ex)
                {
                    _convertValid = false;
                    Console.WriteLine(ex.Message);
                }

                finally
                {
                    if (!_convertValid)
                    {
                        _replace = "";
                        for (int i = 0; i < Values_T[j].Length; i++)
                        {
                            _replace += "0";
                        }
                    }

                    int _insertCnt = Values_T[j].Length - _replace.Length;
                    string _headIns = "";
                    if (_insertCnt > 0)
                    {
                        for (int i = 0; i < _insertCnt; i++)
                        {
                            _headIns += "^";
                        }
                    }
                    

                    Values_T[j] = _headIns + _replace;


                    if (j > 0)
                    {
                        _outStr += ".";
                    }

                    _outStr += Values_T[j];
                }
             

            }
            return _outStr;
        }
        /// <summary>
        /// Overwrites each '#' in a copy of InsertRef with the next nibble character; the length
        /// never changes, surplus '#' stay when nibbles run out, and surplus nibbles are ignored.
        /// </summary>
        private string Insert_UserDefFormFromHexToString(string InsertRef, List<string> nibbleString)
        {
            string ret = InsertRef;

            List<string> _tmp = new List<string>(nibbleString);
            char[] _insertStr = ret.ToCharArray();//"Hello World!" -> { 'H', 'e', 'l', ... ,'!' };
            int _index = 0;

            for (int i = 0; i < InsertRef.Length; i++)
            {
                if (InsertRef.ToArray()[i] == '#')
                {
                    if (_index >= nibbleString.Count)
                        break;

                    char[] _tmpChar = _tmp.ToArray()[_index].ToCharArray();
                    _insertStr[i] = _tmpChar[0];
                    _index++;
                }
            }

            return new string(_insertStr);
        }
        /// <summary>
        /// Two uppercase hex digits per byte, high nibble first: {0xAB, 0x05} gives "A", "B", "0",
        /// "5".
        /// </summary>
        private List<string> HexNibbleToString(byte[] orgSourceArray)
        {
            List<string> retStrArray = new List<string>();
            retStrArray.Clear();

            int _val = 0;

            for (int i = 0; i < orgSourceArray.Length; i++)
            {
                _val = (orgSourceArray[i] >> 4) & 0x0f;
                retStrArray.Add(string.Format("{0:X}", _val));           
                _val = (orgSourceArray[i])&0x0f;
                retStrArray.Add(string.Format("{0:X}", _val));
            }

            return retStrArray;
        }

        /// <summary>
        /// Strips '$', then repeatedly cuts the first [..] pair out and records its text in both
        /// tables, then removes spaces; the result becomes SamplingString. It loops at most
        /// deflength times and stops once no bracket is left.
        /// </summary>
        private string Parsing_UserDefineFormString(string defString, int deflength)
        {
            CustomFixedStringTable_ForRecovery.Clear();
            CustomFixedStringTable_ForDelete.Clear();
            string strOutput = defString;
            strOutput = strOutput.Replace("$", "");

            int _len = strOutput.Length;

            for (int i = 0; i < deflength; i++)
            {
                bool _validString = false;
                int _right = 0, _left = 0;

                if (strOutput.Contains("["))
                {
                    _left = strOutput.IndexOf("[");
                    _validString = true;
                }
                if (strOutput.Contains("]"))
                {
                    _right = strOutput.IndexOf("]");
                    _validString = true;
                }

                if (!_validString)
                    break;

                // When the first ']' is not after the first '[', nothing is cut and the same check
                // repeats until deflength runs out, leaving the brackets in place.
                if (_right > _left)
                {
                    int _cnt;
                    char[] _checkStr;
                    string _fixedString;
                    _cnt = _right - _left + 1;
                    _checkStr = strOutput.ToCharArray(_left + 1, _cnt - 2);
                    _fixedString = "";
                    for (int j = 0; j < _checkStr.Length; j++)
                    {
                        _fixedString += _checkStr[j].ToString();
                    }
                    int _idx = 0;
                    // _idx sums the lengths of fixed strings already found, turning a position in
                    // the stripped text into one in the full text; for "#[A]#[B]#", B is found at
                    // 2 and stored for recovery at 3.
                    if (CustomFixedStringTable_ForRecovery.Count > 0)
                    {
                        foreach (KeyValuePair<int, string> pair in CustomFixedStringTable_ForRecovery)
                        {
                            _idx += pair.Value.Length;
                        }
                    }
                    CustomFixedStringTable_ForRecovery.Add(_left + _idx, _fixedString);
                    // Adjacent pairs, as in "#[A][B]#", produce the same Delete key, and
                    // Dictionary.Add then throws ArgumentException.
                    CustomFixedStringTable_ForDelete.Add(_left, _fixedString);

                    strOutput = strOutput.Remove(_left, _cnt);
                }

            }

            // Spaces are removed only after all keys are recorded, so the table positions still
            // count any spaces in the template.
            strOutput = strOutput.Replace(" ", "");

            return strOutput;
        }
        #endregion
    }
}
