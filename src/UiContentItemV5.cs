/*
 * Holds the settings of one content item: the address, length and unit of the data it covers, the
 * operation it performs, and display, screen, graph, node, register, parameter and panel-test
 * options, each given a default by the constructor. Length and Unit both feed ByteLength, which is
 * recomputed whenever either one is set, and description builds a summary string from these
 * values. Some accessors guard their stored values: FontSize clamps writes and repairs low raw
 * values on read, and ExtraInfo creates its dictionary on first use. The class extends
 * WindowSizeRegister and is marked serializable.
 */
using System;
using System.Collections.Generic;
using Visifire.Charts;


namespace Main_App
{
    [Serializable]
    public class UiContentItemV5 : WindowSizeRegister
    {
        #region Definitions
        private ushort length;
        public ushort Length
        {
            get { return length; }
            // ByteLength is Length times the numeric value of Unit; for a unit whose value is 2,
            // Length 10 gives 20.
            set { length = value; ByteLength = length * (int)unit; }
        }
        private NumberOfBytes unit;
        public NumberOfBytes Unit
        {
            get { return unit; }
            // Recomputes with the current length, so the order in which Length and Unit are
            // assigned does not affect the final ByteLength.
            set { unit = value; ByteLength = length * (int)unit; }
        }
        /// <summary>
        /// Only the Length and Unit setters change this, so after either is assigned it always
        /// equals their product.
        /// </summary>
        public int ByteLength { get; private set; }
        private int fontSize;
        /// <summary>
        /// Writes below 2 are stored as 2, so setting 1 reads back as 2; only a raw field below 2,
        /// such as zero before any write, reads as 9, and that 9 is stored.
        /// </summary>
        public int FontSize { get { if (fontSize < 2) { fontSize = 9; } return fontSize; } set { if (value < 2) { fontSize = 2; } else { fontSize = value; } } }
        public bool reOpenWindow { get; set; }
        public UInt32 Address { get; set; }
        public string Name { get; set; }
        public ContentType fcType { get; set; }
        public ContentVisibility contentVisibility { get; set; }
        public DevOprMode Op { get; set; }
        public bool IsEnable { get; set; }
        public double Update_Interval { get; set; }
        public Int32 Node_Row { get; set; }
        public Int32 Node_Column { get; set; }
        public Int32 Screen_ResolutionX { get; set; }
        public Int32 Screen_ResolutionY { get; set; }
        public string Screen_Skin { get; set; }
        public bool Screen_KeyInfo { get; set; }
        public ScreenActionType Screen_Mode { get; set; }
        public CoordinateIndexer Screen_Indexer { get; set; }
        public DisplayActionType DisplayOptionsDrawingMode { get; set; }
        public Int32 DisplayOptionsResolutionX { get; set; }
        public Int32 DisplayOptionsResolutionY { get; set; }
        public String DisplayOptionsCustomSkins { get; set; }
        public bool DisplayOptionsAutoClear { get; set; }
        public Int32 DisplayOptionsSizeOfNib { get; set; }
        public bool DisplayOptionsShowingCoordinates { get; set; }
        public bool DisplayOptionsShowingGuidelines { get; set; }
        public bool DisplayOptionsShowingKeys { get; set; }
        public TouchCoordinateParser DisplayCoordinateParser { get; set; }
        public bool DisplayIntBased { get; set; }
        public UInt32 DisplayIntAddress { get; set; }
        //Range info.
        public RangeInfoV2 Graph_Range { get; set; }
        public RangeInfoV2 Node_ColorRange { get; set; }
        public GraphPrioty Graph_Type { get; set; }
        public TurnOfExpression NodeExp { get; set; }
        public int Graph_numberOfDataForTime { get; set; }
        public bool Graph_View3D { get; set; }
        public RenderAs_MultiSeries Graph_KindOfGraph { get; set; }
        public bool Graph_IsShowLabel { get; set; }
        public RegisterVariables Register_List { get; set; }
        public ParameterVariables Parameter_List { get; set; }
        public PanelTestType PanelTest_Type { get; set; }
        public PanelTestParameterVariables PanelTestParameter_List { get; set; }
        /// <summary>
        /// Created empty by the constructor so callers can add entries without a null check.
        /// </summary>
        public Dictionary<string, System.Windows.Visibility> RegItemVisibilitys { get; set; }
        public String Register_FileName { get; set; }
        public String Parameter_FileName { get; set; }
        public String PanelTestParameter_FileName { get; set; }
        public Sign Graph_sign { get; set; }
        public Sign Node_sign { get; set; }
        public NumberBase Node_numberBase { get; set; }
        public Sign Simple_sign { get; set; }
        public NumberBase Simple_numberBase { get; set; }
        public double Simple_NameWidth { get; set; }
        public bool Simple_NameOption { get; set; }
        public bool NodeData_Enable { get; set; }

        public bool NodeOverlap_GroupArea { get; set; }
        public bool NodeOverlap_GroupMaxSignal { get; set; }
        public bool Node_Overlap_DrawView { get; set; }
        public PartialNodeViewInfo PartialNodeView_Info { get; set; }
        public bool AutoRunning { get; set; }
        public UserAccount UserAccount { get; set; }
        public ContentItemFileManagement ContentSetFileMgmt { get; set; }
        /// <summary>
        /// Setting null is allowed; the next read creates a new empty dictionary.
        /// </summary>
        public Dictionary<int, string> ExtraInfo { get { if (extraInfo == null) { extraInfo = new Dictionary<int, string>(); } return extraInfo; } set { extraInfo = value; } }
        private Dictionary<int, string> extraInfo;

        #endregion
        
        /// <summary>
        /// REGISTER items show their name, operation and register file name; all others show
        /// length, unit, optional byte count and start address.
        /// </summary>
        public string description
        {
            get
            {
                if (Op == DevOprMode.REGISTER)
                {
                    return String.Format("{0:s} for {1:s}\n{2:s}",
                                                                               Name,
                                                                               Op.ToString(),
                                                                               Register_FileName);
                }
                else
                {
                    string numberOfBytes = "";
                    // For BYTE units the byte count would equal Length, so the clause is left
                    // empty; its trailing space keeps the spacing correct when present.
                    if (Unit != NumberOfBytes.BYTE)
                    {
                        numberOfBytes = String.Format("({0:G} BYTE) ", ByteLength);
                    }
                    // Address is printed as eight uppercase hex digits, so 0x1A appears as
                    // 0x0000001A.
                    return String.Format("{0:s} for {1:s}   \n{2:G} {3:s} {4:s}from 0x{5:X8}.",
                                                                               Name,
                                                                               Op.ToString(),
                                                                               Length,
                                                                               Unit.ToString(),
                                                                               numberOfBytes,
                                                                               Address);
                }
            }
        }
        public Communication_Priorty priorty { get; set; }
        public Boolean IsDownloadProp_EraseButtonEnable { get; set; }
        public bool Graph_ZigZag_Enable { get; set; }
        public string Graph_ZigzagAxisName_Prefix { get; set; }
        public string Graph_ZigzagAxisName_Suffix { get; set; }
        public int SelectedDevInterfaceID { get; set; }
        /// <summary>
        /// Gives every property a starting value, so reference-type settings on a new item are not
        /// null until something assigns null to them.
        /// </summary>
        public UiContentItemV5()
        {
            Address = 0x00;
            // "NULL" is the placeholder that getCustomName treats as no name set.
            Name = "NULL";
            Op = DevOprMode.SIMPLE;
            IsEnable = true;
            // Length is set before Unit, so ByteLength is computed twice; with length 0 it ends at
            // 0 in both cases.
            Length = 0x00;
            Unit = NumberOfBytes.HWORD;
            fcType = ContentType.IS_DEFAULT;
            contentVisibility = ContentVisibility.VISIBLE;
            Node_Row = 46;
            Node_Column = 80;
            Node_sign = Sign.Signed;
            Node_numberBase = NumberBase.Decimal;
            NodeExp = TurnOfExpression.NUMBERS;
            Node_ColorRange = new RangeInfoV2(false, 0, 255);
            NodeData_Enable = true;
            NodeOverlap_GroupArea = false;
            NodeOverlap_GroupMaxSignal = false;
            Node_Overlap_DrawView = false;
            PartialNodeView_Info = new PartialNodeViewInfo();
            DisplayOptionsResolutionX = 1920;
            DisplayOptionsResolutionY = 1080;
            DisplayOptionsAutoClear = true;
            DisplayOptionsCustomSkins = "Default";
            DisplayOptionsDrawingMode = DisplayActionType.DotDraw;
            DisplayOptionsShowingCoordinates = true;
            DisplayOptionsShowingGuidelines = true;
            DisplayOptionsShowingKeys = true;
            DisplayOptionsSizeOfNib = 3;
            DisplayCoordinateParser = new TouchCoordinateParser();
            Screen_ResolutionX = 32767;
            Screen_ResolutionY = 32767;
            Screen_Skin = "Default";
            Screen_Indexer = new CoordinateIndexer();
            Graph_Range = new RangeInfoV2(true, 0, 255); ;
            Graph_Type = GraphPrioty.SERIES_GRAPH;
            Graph_numberOfDataForTime = 10;
            Graph_KindOfGraph = RenderAs_MultiSeries.osc;
            Graph_IsShowLabel = true;
            Graph_View3D = false;
            Graph_sign = Sign.Unsigned;
            Register_List = new RegisterVariables();
            RegItemVisibilitys = new Dictionary<string, System.Windows.Visibility>();
            Parameter_List = new ParameterVariables();
            PanelTest_Type = PanelTestType.Reference_Gathering;
            PanelTestParameter_List = new PanelTestParameterVariables();
            Register_FileName = "";
            Parameter_FileName = "";
            PanelTestParameter_FileName = "";
            Simple_sign = Sign.Unsigned;
            Simple_numberBase = NumberBase.Decimal;
            Update_Interval = 5;
            priorty = Communication_Priorty.NORMAL;
            FontSize = 9;
            IsDownloadProp_EraseButtonEnable = false;
            // New items start with the ADMIN account until a caller assigns another one.
            UserAccount = UserAccount.ADMIN;
            AutoRunning = false;
            ContentSetFileMgmt = new ContentItemFileManagement();
            Graph_ZigZag_Enable = false;
            Graph_ZigzagAxisName_Prefix = "";
            Graph_ZigzagAxisName_Suffix = "kHz";
            SelectedDevInterfaceID = 0;
        }
        /// <summary>
        /// True for any Name other than the "NULL" placeholder, including a null Name.
        /// </summary>
        public bool getCustomName()
        {
            if (Name != "NULL") { return true; }
            return false;
        }
    }
}
