using System;
using System.Windows.Data;
using System.Globalization;

namespace Main_App
{
    public class Converter_HexValueToString_ForAddress : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The "0x" prefix and eight uppercase digits are fixed, so a 32-bit address always
            // shows as ten characters, e.g. 0x20000064.
            return string.Format("0x{0:X08}", value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null input maps to 0. The parse does not accept a leading "0x", so that prefix
                // is stripped here first.
                string text = (string)value;
                if (text != null && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    text = text.Substring(2);
                return value==null? (object)0u : UInt32.Parse( text, NumberStyles.AllowHexSpecifier );                
            }
            catch
            {
                // A string comes back in place of a uint, which the binding will fail to convert
                // to the source type.
                return (object)"ERROR";
            }
        }
    }
}
