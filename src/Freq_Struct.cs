/*
 * Turns a raw byte stream into frequency/sum pairs. FrequencyMonitorInfos splits each 32-bit word
 * into a FreqSelectionItem, and DebugString renders the list as one text line.
 */
using System.Collections.Generic;

namespace Main_App
{
    public class FreqSelectionItem
    {
        public int FreqValue { get; set; }
        public int SumValue { get; set; }
    }

    public class FrequencyMonitorInfos
    {
        public int FreqValue { get; set; }
        public int SumValue { get; set; }

        public List<FreqSelectionItem> InnerItems { get; set; } = new List<FreqSelectionItem>();

        DataParserClass dataParser = new DataParserClass();

        public FrequencyMonitorInfos(byte[] RawStream)
        {
            dataParser = new DataParserClass();
            List<int> resInfo = dataParser.ParsingByteToUnit(RawStream, NumberOfBytes.WORD);

            foreach (int data in resInfo)
            {
                FreqSelectionItem temp = new FreqSelectionItem() { };
                // The low 16 bits hold the frequency and the high 16 bits the sum; for example,
                // 0x00C80064 gives frequency 100 and sum 200.
                uint freq = (uint)(data & 0x0000FFFF);
                uint sum = (uint)((data & 0xFFFF0000) >> 16);
                temp.FreqValue = (int)(freq);
                temp.SumValue = (int)(sum);
                InnerItems.Add(temp);
            }
        }

        public string DebugString()
        {
            string resStr = "";

            if (InnerItems != null && InnerItems.Count > 0)
            {
                foreach (var infos in InnerItems)
                {
                    // D3 and D5 zero-pad the values, so frequency 7 with sum 42 prints
                    // "Freq:007,Sum:00042 / "; an empty list gives an empty string.
                    resStr += "Freq:" + string.Format("{0:D3}", infos.FreqValue) + ",Sum:"+ string.Format("{0:D5}",infos.SumValue) +" / ";
                }
            }

            return resStr;
        }
    }


}
