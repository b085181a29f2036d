/*
 * Converts between uint values and hex text, and renders senders and values as short strings for
 * debug output. Converter_Method builds a String.Format pattern from a digit count. It uses that
 * pattern to turn a uint or hex string into padded uppercase hex, and it parses hex text back into
 * a uint. Neither conversion lets an exception escape: each gives a zero value instead.
 * Parser_ObjectValue names a sender by its cell identity or element type, and formats uint, int,
 * bool and string values. It returns marker strings for any other input or on an exception.
 */
using System;
using System.Windows;

// 값 파싱 담당 메소드

namespace Main_App
{
    public static class Converter_Method
    {
        // Obj To Obj용.
        #region ==> Object To Object :: Get Hex Format
        public static string GetHexStringFormat(int length)
        {
            // Length 8 gives {0:X08} and length 4 gives {0:X04}; zero or a negative length gives
            // {0:X}, which uses the fewest digits needed.
            string format = "{0:X";
            if (length > 0)
            {
                format += String.Format("{0:D02}", length);
            }
            format += "}";
            return format;
        }
        #endregion ==> Object To Object :: Get Hex Format

        #region ==> Object To Object :: Objvalue to Hex
        public static object Convert_ObjStringToObjHex(object values)
        {
            uint ret = 0;
            if(values is string )
            {
                try
                {
                    // AllowHexSpecifier accepts bare hex digits only, so a 0x prefix, surrounding
                    // spaces or a value above the uint range makes Parse throw, and the result is
                    // 0.
                    ret = UInt32.Parse( (string)values, System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                catch
                {
                    ret = 0;
                }
            }
            else if ( values is uint )            
            {
                ret = (uint)values;
            }
            else
            {
                // Any other type, including a boxed int or null, yields 0.
                ret = 0;
            }
            return ret;
        }
        #endregion ==> Object To Object :: Objvalue to Hex

        #region ==> Object To Object :: Objvalue to String Hex
        public static object Convert_ObjHexToObjString(object objValue, CustomBitPickSize bitPickSize = CustomBitPickSize.BIT_UNKNOWN)
        {
            string ret = "";
            int length = 0;
            string format = "";

            // BIT_16 pads to four digits and BIT_32 to eight. Padding never truncates, so 0x12345
            // with BIT_16 still prints 12345.
            switch (bitPickSize)
            {
                case (CustomBitPickSize.BIT_16):
                    length = 4;
                    break;
                case (CustomBitPickSize.BIT_32):
                    length = 8;
                    break;
                case (CustomBitPickSize.BIT_UNKNOWN):
                default:
                    length = 0;
                    break;
            }
            format = Converter_Method.GetHexStringFormat(length);


            try
            {
                if (objValue is UInt32)
                {
                    ret = String.Format(format, (uint)objValue);
                }
                else if (objValue is string)
                {
                    // A string is read as hex and written back padded, so "ff" with BIT_32 becomes
                    // 000000FF.
                    UInt32 temp32 = UInt32.Parse((string)objValue, System.Globalization.NumberStyles.AllowHexSpecifier);
                    ret = String.Format(format, temp32);
                }
                else
                {
                    ret = String.Format(format, (UInt32)0);
                }
            }
            catch
            {
                // Unparsable text falls back to zero in the chosen width, for example 00000000 for
                // BIT_32.
                ret = String.Format(format, (UInt32)0);
            }

            return ret;
        }
        #endregion ==> Object To Object :: Objvalue to String Hex
    }

    public static class Parser_ObjectValue
    {
        private static readonly string UnknownObjectMark = "[[[[[[[ Unknown Object ]]]]]]]";

        // Sender의 Identity 또는 타입 이름을 얻는다.
        public static string GetContentControlName(object x_sender)
        {
            // Checked first, so a control that is both a cell content control and a
            // FrameworkElement is named by its Identity, not its type.
            if (x_sender is ICellContentControl)
            {
                return (x_sender as ICellContentControl).InnerCellProperties.Identity;
            }
            if (x_sender is FrameworkElement)
            {
                FrameworkElement element = x_sender as FrameworkElement;
                return "[Type(" + element.GetType().Name + ")]";
            }
            return "[[[[[[[[[[ Unknown Sender ]]]]]]]]]]";
        }

        public static string GetSenderElementType(object x_sender)
        {
            try
            {
                // A null sender throws here and is reported with the marker string instead.
                return x_sender.GetType().Name;
            }
            catch
            {
                return "[[[[[[[[[[ Unknown ElementType ]]]]]]]]]]";
            }
        }

        public static string GetObjValString(object value)
        {
            string ret = UnknownObjectMark;
            try
            {
                if (value is uint)
                {
                    // A uint shows as 0x plus eight hex digits, so 255 gives 0x000000FF. An int
                    // shows in decimal and a bool as TRUE or FALSE.
                    return string.Format("0x{0:X8}", (uint)value);
                }
                if (value is int)
                {
                    return ((int)value).ToString();
                }
                if (value is bool)
                {
                    return ((bool)value).ToString().ToUpper();
                }
                if (value is string)
                {
                    return (string)value;
                }
            }
            catch
            {
                ret = UnknownObjectMark;
            }
            // Null and unlisted types match none of the type tests and return UnknownObjectMark.
            return ret;
        }

        public static string GetObjValStringWithObjectType(object value)
        {
            try
            {
                // A null value throws on GetType and ends in the fallback marker; otherwise
                // (uint)255 gives (UInt32)0x000000FF.
                string typeName = "(" + value.GetType().Name + ")";
                string valueString = GetObjValString(value);
                return typeName + valueString;
            }
            catch
            {
            }
            return "[[[[[[[ Unknown Object(WI_Type) ]]]]]]]";
        }
    }

}
