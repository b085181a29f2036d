/*
 * Converts between uint values and uppercase hex text, padding output to 4 digits for BIT_16 and 8
 * for BIT_32. Parsing and formatting are independent; GetNibbleLength feeds GetHexStringFormat to
 * build the format string Debug_GetHexStr uses.
 */
namespace Main_App
{
    public static class HexConverter_Method
    {
        public static string Debug_GetHexStr(uint hexV, CustomBitPickSize bitPickSize)
        {
            // For BIT_16 and 0x1A the format becomes "0x{0:X04}", giving "0x001A"; other sizes get
            // "{0:X}" with no padding.
            return string.Format(HexConverter_Method.GetHexStringFormat(HexConverter_Method.GetNibbleLength(bitPickSize)).Insert(0, "0x"), (object)hexV);
        }

        public static uint GetHexRawValue(string hexStr)
        {
            uint result = 0;
            if (!string.IsNullOrWhiteSpace(hexStr))
            {
                try
                {
                    // AllowHexSpecifier rejects a "0x" prefix and surrounding spaces, so "0x1A" or
                    // overflow past FFFFFFFF fall to 0, while "1a" gives 26.
                    result = uint.Parse(hexStr, System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                catch
                {
                    result = 0;
                }
            }
            return result;
        }

        public static string GetHexStringFormat(int nibble_len)
        {
            string text = "{0:X";
            if (nibble_len > 0)
            {
                // D02 writes the length as two digits, e.g. 4 becomes "04", giving "{0:X04}".
                text += string.Format("{0:D02}", nibble_len);
            }
            text += "}";
            return text;
        }

        public static int GetNibbleLength(CustomBitPickSize bitPickSize)
        {
            int num = 0;
            // Only BIT_16 and BIT_32 map to a length; other sizes yield 0, meaning no padding.
            if (bitPickSize != CustomBitPickSize.BIT_16)
            {
                if (bitPickSize == CustomBitPickSize.BIT_32)
                {
                    num = 8;
                }
            }
            else
            {
                num = 4;
            }
            return num;
        }

        public static string GetHexStringValue(uint raw, int len)
        {
            string text = "";
            // A zero or negative len returns an empty string rather than unpadded hex.
            if (len > 0)
            {
                text = string.Format("{0:X" + string.Format("{0:D02}", len) + "}", raw);
            }
            return text;
        }

        public static string GetCompletelyHexString(uint hexRaw, CustomBitPickSize bitPickSize)
        {
            string result = "";
            int num = 0;
            // Same size mapping as GetNibbleLength, but unmatched sizes produce an empty string
            // instead of unpadded hex.
            if (bitPickSize != CustomBitPickSize.BIT_16)
            {
                if (bitPickSize == CustomBitPickSize.BIT_32)
                {
                    num = 8;
                }
            }
            else
            {
                num = 4;
            }
            if (num > 0)
            {
                result = string.Format("{0:X" + string.Format("{0:D02}", num) + "}", hexRaw);
            }
            return result;
        }
    }
}
