/*
 * A plain settings bag for one chart: data width, sign, value range, chart style, zigzag axis
 * labels and sizes. GetFreqGraphProp fills it for the frequency graph.
 */
using Visifire.Charts;

namespace Main_App
{
    // Graph Infomation 
    public class ManualGraphProperties
    {
        public Communication_Priorty Priorty { get; set; } = Communication_Priorty.NORMAL;
        /// <summary>
        /// Starts false unless set; GetFreqGraphProp sets it to true.
        /// </summary>
        public bool PROPERTIES_SET_SUCCESS { get; set; }

        public NumberOfBytes UnitOfLength { get; set; } = NumberOfBytes.HWORD;
        public Sign sign { get; set; } = Sign.Unsigned;
        public int NumberOfData { get; set; } = 10;

        public bool IsAuto { get; set; } = true;

        public int Minimum { get; set; } = 0;
        public int Maximum { get; set; } = 255;
        public RenderAs_MultiSeries KindOfChart { get; set; } = RenderAs_MultiSeries.StepLine;
        public bool isShowLabel { get; set; } = true;
        public bool isView3D { get; set; } = false;
        public bool AutoRunning { get; set; } = false;

        /// <summary>
        /// Has no initializer, so it holds the enum's default value until set.
        /// </summary>
        public GraphPrioty GraphType { get; set; }

        //Zigzag Properties
        public bool IsZigZag { get; set; }
        public string ZigzagAxisName_Prefix { get; set; } = "";

        public string ZigzagAxisName_Suffix { get; set; } = "";
        /* zigzagFreq 만 적용
              - Number Of Unit : Freq Count * 2 
              - Unit Of Length : HWORD 로 고정
         */
        public int UnitCount { get; set; }
        /// <summary>
        /// Total bytes of the graph data; GetFreqGraphProp sets it to the HWORD size times
        /// UnitCount.
        /// </summary>
        public int ByteLength { get; set; }

        public string Description { get; set; } = "";
    }
}
