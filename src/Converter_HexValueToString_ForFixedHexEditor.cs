/*
 * Converts a hex cell's value for WPF binding in both directions. Convert renders a uint or hex
 * string as zero-padded uppercase hex through Converter_Method, sized by a CustomBitPickSize
 * passed as the converter parameter. ConvertBack turns edited text back into a uint. Both
 * directions fall back to zero when conversion fails.
 */
using System;
using System.Windows.Data;

namespace Main_App
{
    /// <summary>
    /// HexEditor용 Converter : 2021/01/12
    /// Converter 데이터 변환 시,
    /// From GUI to BackEnd Data[File, Hex] : ConvertBack을,
    /// From BackEnd Data[File, Hex] To GUI : Convert를 쓴다.
    /// </summary>
    public class Converter_HexValueToString_ForFixedHexEditor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string ret = "";
            CustomBitPickSize bpSize = CustomBitPickSize.BIT_32;
            // Without a CustomBitPickSize parameter the width stays 32 bits, so 0x1A shows as
            // 0000001A, while BIT_16 gives 001A.
            if(parameter != null)
                if(parameter is CustomBitPickSize)
                    bpSize = (CustomBitPickSize)parameter;
            try
            {
                ret = (string)Converter_Method.Convert_ObjHexToObjString(value, bpSize);
            }
            catch
            {
                ret = "0";
            }

            return ret;          
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            uint retVal;
            try
            {
                // Hex text without a prefix or a uint yields that value; anything else becomes 0.
                retVal = (uint)Converter_Method.Convert_ObjStringToObjHex(value);                
            }
            catch
            {
                retVal = (uint)0;
            }
            return retVal;
        }

        
    }


}
