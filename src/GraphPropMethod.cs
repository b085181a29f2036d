/*
 * Produces test data and chart settings for the frequency graph. Random sums are attached to the
 * given frequencies and packed into words in the layout that FrequencyMonitorInfos reads back, and
 * GetFreqGraphProp builds the matching ManualGraphProperties.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using Visifire.Charts;

namespace Main_App
{
    public static class GraphPropMethod
    {
        public static int RendomSumValue()
        {
            Random r = new Random();

            // Min and Max of 0 and 200 reduce to Next(0, 200), so the result is 0 through 199.
            return r.Next(Math.Min(0, 200), Math.Max(0, 200));
        }

        public static List<byte> RandomFreqGroupToByteArray(List<RandomFreqGroup> freqGroup)
        {
            List<RandomFreqGroup> freqChartInfo = new List<RandomFreqGroup>();
            // One Random serves the whole loop, so the sums do not repeat a clock seed.
            Random r = new Random();
            foreach (RandomFreqGroup _group in freqGroup)
            {
                // Keeps each frequency and replaces its sum with a random value from 0 to 199; the
                // input list itself is left unchanged.
                freqChartInfo.Add(new RandomFreqGroup(_group.Freq, r.Next(Math.Min(0, 200), Math.Max(0, 200))));
                System.Threading.Thread.Sleep(10);
            }

            List<int> wordArrayTmp = new List<int>();
            foreach (RandomFreqGroup item in freqChartInfo)
            {
                uint tmp = 0x00000000;
                tmp = (uint)item.Freq;
                // The sum goes to the high 16 bits and the frequency to the low 16, so Freq 100
                // with SumVal 150 packs to 0x00960064.
                tmp = (uint)((item.SumVal << 16) & 0xFFFF0000) | tmp;
                wordArrayTmp.Add((int)tmp);
            }

            DataParser = new DataParserClass();
            return new List<byte>(DataParser.ParsingUnitToByte(wordArrayTmp, NumberOfBytes.WORD));
        }



        /// <summary>
        /// Uses two half-word units per frequency: freqCount 3 gives UnitCount 6, a ByteLength of
        /// six times the HWORD size, and Description "FreqGraph_3".
        /// </summary>
        public static ManualGraphProperties GetFreqGraphProp(int freqCount)
        {
            var resultValue = new ManualGraphProperties()
            {
                UnitOfLength = NumberOfBytes.HWORD,
                Priorty = Communication_Priorty.NORMAL,
                AutoRunning = false,
                sign = Sign.Unsigned,
                GraphType = GraphPrioty.SERIES_GRAPH,
                NumberOfData = 10,
                IsAuto = true,
                Minimum = 0,
                Maximum = 255,
                KindOfChart = RenderAs_MultiSeries.StepLine,
                isShowLabel = true,
                isView3D = false,
                IsZigZag = true,
                ZigzagAxisName_Prefix = "",
                ZigzagAxisName_Suffix = "kHz",
                UnitCount = freqCount * 2,
                ByteLength = (int)NumberOfBytes.HWORD * freqCount * 2,
                Description = "FreqGraph_" + string.Format("{0}",freqCount),
                PROPERTIES_SET_SUCCESS = true
            };

            return resultValue;
        }


        /// <summary>
        /// Shared by every call to RandomFreqGroupToByteArray, which also replaces it on each call.
        /// </summary>
        public static DataParserClass DataParser = new DataParserClass();
    }

}
