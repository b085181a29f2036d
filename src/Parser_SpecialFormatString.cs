/*
 * Parses display formats such as $[prefix]###.#[suffix], and moves uint values between that format
 * and split MSB/LSB hex text. GetFormatInfo strips a leading $, pulls bracketed texts out as
 * prefix and suffix, and hands the rest to NumSpecFormat. The '#' counts before and after the dot
 * in NumSpecFormat fix how many hex nibbles each part holds. GetDivSpecNumStr splits a value into
 * those nibble groups for display. GetInlineTextMergeToHexValue pads edited parts back to the same
 * widths and joins them into one uint, so both depend on the same NumSpecFormat.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/********************************************
         * Rule
         * ####.##[$]       :: Decimal Format
         * $[Prefix : ]{####.##}[m/s]   :: Prefix by Inch, Suffix by "m/s"
         * 
         * $[Prefix : ]123.45[$] -> $[Prefix 123.45]
         * $[Prefix : ]{###.##}[$] -> $[Prefix : ]{###.##}
         * $[Prefix : ]####.####[$PREFIX] => $[Prefix : ] -> ""
         * $[Prefix : ]##.##[$] 
*********************************************/


namespace Main_App
{
    /// <summary>
    /// Holds a number pattern and the '#' masks derived from it; MSB and LSB are recomputed each
    /// time Source is assigned.
    /// </summary>
    [Serializable]
    public class NumSpecFormat
    {
        private string _source = "";
        private string _format_MSB = "";        
        private string _format_LSB = "";

        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
                // A null source is stored as empty, so Split always returns at least one element
                // and temp[0] exists.
                if(_source == null)
                {
                    _source = "";
                }

                _format_MSB = "";
                _format_LSB = "";

                string[] temp = _source.Split('.');
                // Without a dot, the whole text becomes MSB as it is, without filtering, and LSB
                // stays empty, so "####" gives MSB "####".
                if (temp.Length <= 1)
                {
                    _format_MSB = temp[0];
                    _format_LSB = "";
                }
                else
                {
                    // With a dot, only '#' characters are kept, from the first segment for MSB and
                    // from the last segment for LSB; middle segments are ignored. "###.#" gives
                    // MSB "###" and LSB "#".
                    for(int i = 0; i < temp.Length; i++)
                    {
                        string check = temp[i];
                        string result_fmt = "";
                        for(int j = 0; j < check.Length; j++)
                        {
                            if(check.ToArray()[j] == '#')
                            {
                                result_fmt += "#";
                            }
                        }

                        if(i == 0)
                        {
                            _format_MSB = result_fmt;
                        }
                        else if(i == temp.Length-1)
                        {
                            _format_LSB = result_fmt;
                        }
                    }
                }
            }
        }

        public string MSB
        {
            get { return _format_MSB;}
        }

        public string LSB
        {
            get { return _format_LSB; }
        }
    }

    [Serializable]
    public class SpecialFormatInfo
    {
        public string FormatSource { get; set; } = "";
        public string PrefixFormat { get; set; } = "";
        public string SuffixFormat { get; set; } = "";
        public NumSpecFormat NumberFormat { get; set; }

        /// <summary>
        /// Needs NumberFormat to be set, as GetFormatInfo does; otherwise the member access below
        /// throws.
        /// </summary>
        public string DebugPrint()
        {
            string temp = "[FormatSrc : " + FormatSource+ "] // [NumFormat : " + NumberFormat.Source + "] ";
            temp += " >> [" + PrefixFormat + "]/M[" + NumberFormat.MSB + "]/L[" + NumberFormat.LSB + "]/[" + SuffixFormat + "]";
            return temp;
        }
    }
    
    public static class Parser_SpecialFormatString
    {
        //#############################################################################################
        //# Special Format String
        #region NibbeTool
        public static string[] GetHexNibbleString(uint value)
        {
            // Index 0 holds the least significant nibble, so 0x1A2 gives 2, A, 1, followed by five
            // entries of 0.
            string[] ret = new string[8];
            for(int i = 0; i < 8; i++)
            {
                UInt32 tailV = (value >> (4*i)) & (0x0000000F);
                ret[i]  = string.Format("{0:X}", tailV );                
            }
            return ret;
        }
        #endregion


        #region NumberStringFunc
        // 좌우 Zero 없애기
        public static string GetZeroTrim(string src)
        {
            string ret = src;
            try
            {
                // Parsing as hex and formatting again drops only leading zeros: 00A0 gives A0, and
                // 0000 gives 0. Empty, null or non-hex text is returned unchanged.
                if (!string.IsNullOrEmpty(src))
                {
                    UInt32 value = UInt32.Parse(src, System.Globalization.NumberStyles.AllowHexSpecifier);
                    ret = string.Format("{0:X}", value);
                }
            }
            catch
            {
                ret = src;
            }
            return ret;
        }
        
        // 좌우 해당 자릿수 Zero 채우기
        public static string GetZeroInclude(string src, int dest_len)
        {
            
            string ret = src;

            try
            {
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "0";
                }
                // dest_len sets the minimum number of digits and never cuts a longer value. "A"
                // with 3 gives 00A, and empty input is treated as 0, giving 000.
                string htmlFormat = "{0:X" +dest_len.ToString() + "}";
                UInt32 value = UInt32.Parse(ret, System.Globalization.NumberStyles.AllowHexSpecifier);
                ret = String.Format(htmlFormat, value);
                
            }
            catch
            {
                // On a parse failure the original src is returned, which may be empty or null, not
                // the 0 used for parsing.
                ret = src;                
            }
            return ret;
        }

        // 지정된 인라인 포멧으로 MSB[.]LSB를 하나의 값으로 만들어 줌. 
        // ["#.##"]와 같은 포멧팅에서는 호출불가.
        public static uint GetInlineTextMergeToHexValue(string inLineMsb, string inLineLsb, NumSpecFormat srcNumFormat)
        {
            string temp_lsb = "";
            // Each part is padded to its '#' width so the digits line up. Format ###.# with parts
            // 12 and 3 gives 012 plus 3, which parses as 0x0123, or 291.
            string temp_msb = GetZeroInclude(inLineMsb, srcNumFormat.MSB.Length);
            // When the LSB mask has no '#', the LSB text is ignored entirely.
            if (srcNumFormat.LSB.Length > 0)
            {
                temp_lsb = GetZeroInclude(inLineLsb, srcNumFormat.LSB.Length);
            }
            // Throws when a part is not hex, because GetZeroInclude passes such text through, or
            // when the joined value is above the uint range.
            return UInt32.Parse(temp_msb + temp_lsb, System.Globalization.NumberStyles.AllowHexSpecifier);            
        }

        // Inline Text를 만들어줌.
        public static SpecialNumStr GetDivSpecNumStr(uint rawValue, NumSpecFormat srcNumFormat)
        {
            SpecialNumStr ret = new SpecialNumStr();

            ret.MSB = "";
            ret.LSB = "";

            string[] temp = GetHexNibbleString(rawValue);

            // Nibbles are taken from the least significant upward. The first LSB.Length nibbles go
            // to LSB and the next MSB.Length go to MSB. Each is inserted at the front, so the text
            // reads most significant first, and any higher nibbles are dropped.
            for (int i = 0; i < temp.Length; i++)
            {
                // 점 이전 8비트 ####.####이런 케이스 이므로,
                // 8비트까지는 MSB치리, 이 이상은 Ignore Data
                if (i >= (srcNumFormat.LSB.Length + srcNumFormat.MSB.Length))
                {
                    break;
                }

                if (i < srcNumFormat.LSB.Length)
                {
                    ret.LSB = ret.LSB.Insert(0, temp[i]);
                }
                else if(i < (srcNumFormat.MSB.Length + srcNumFormat.LSB.Length))
                {
                    ret.MSB = ret.MSB.Insert(0, temp[i]);
                }
            }

            // Trimming leading zeros gives the display form. 1000 (0x3E8) with ###.# splits into
            // MSB 03E and LSB 8, which show as 3E and 8.
            ret.MSB = Parser_SpecialFormatString.GetZeroTrim(ret.MSB);
            ret.LSB = Parser_SpecialFormatString.GetZeroTrim(ret.LSB);


            return ret;
        }



        #endregion NumberStringFunc

        #region ==> !! FORMAT STRING PARSER !!
        public static SpecialFormatInfo GetFormatInfo(string defString)
        {
            SpecialFormatInfo ret = new SpecialFormatInfo();

            ret.FormatSource = defString;


            //Prefix와 Suffix를 파싱한다
            List<string> tokens = new List<string>();
            
            string data = defString;
            // defString must not be null. A $ is removed only when it is the very first character;
            // a $ anywhere else stays in the text.
            if (defString.Contains("$") && defString.IndexOf("$", 0) == 0)
            {
                data = defString.Substring(1, defString.Length - 1);
            }

            int length = data.Length;
            
            // 1. 지정된 포맷을 파싱하여 LIST<string> tokens에 리스팅
            // # $[This is Prefix Format]#####.#### $[This is Suffix Format] ::
            tokens = new List<string>();
            tokens.Clear();
            // Each pass removes the text from the first [ to the first ], brackets included, and
            // records the text between them as a token. The number of passes is capped at the
            // starting length, so if the first ] comes before the first [, the passes simply run
            // out without removing anything.
            for (int i = 0; i < length; i++)
            {
                bool findPrefix = false;
                int iIndexE = 0;
                int iIndexB = 0;

                if (data.Contains("[") && data.Contains("["))
                {
                    iIndexB = data.IndexOf("[");
                    iIndexE = data.IndexOf("]");
                    findPrefix = true;
                }
                
                if (findPrefix == false)
                {
                    break;
                }
                if (iIndexE > iIndexB)
                {
                    int length_extract = iIndexE - iIndexB + 1;
                    string temp = data.Substring(iIndexB + 1, length_extract - 2);
                    tokens.Add(temp);
                    data = data.Remove(iIndexB, length_extract);
                }
            }

            // 결과 처리.
            if (tokens.Count >= 1)
            {
                // The first token is the prefix, and the last token is the suffix only when there
                // are two or more. With three bracketed texts, the middle one is dropped.
                ret.PrefixFormat = tokens.ToArray()[0];
            }

            if (tokens.Count >= 2)
            {
                ret.SuffixFormat = tokens.ToArray()[tokens.Count-1];
            }

            ret.NumberFormat = new NumSpecFormat();
            // What remains after the brackets are removed is the number pattern: "$[Ver : ]##.##"
            // leaves ##.##, with prefix "Ver : " and no suffix.
            ret.NumberFormat.Source = data;            

            return ret;
        }
        #endregion ==> !! FORMAT STRING PARSER !!
    }
}
