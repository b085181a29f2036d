/*
 * Holds the settings of one on-screen content entry: its device address, name, operation mode and
 * size, plus display, screen, graph, node and list options, each given a default in the
 * constructor. Size is kept as a Length count of a Unit, and both setters recompute ByteLength
 * from the two, so it matches whichever was set last. FontSize and ExtraInfo replace unusable
 * stored values when read. The description property builds a two-line summary whose shape depends
 * on Op. UiContentItemMapV2 holds instances in order and may overwrite UserAccount.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// structure element of "UiContentItemV2"
    /// </summary>
    [Serializable]
    public class UiContentItemV2 : WindowSizeRegister
    {
        private ushort length;
        private NumberOfBytes unit;
        private int fontSize;
        public bool reOpenWindow { get; set; }

        public uint Address { get; set; }

        public string Name { get; set; }

        public ContentType fcType { get; set; }

        public ContentVisibility contentVisibility { get; set; }

        public DevOprMode Op { get; set; }

        public bool IsEnable { get; set; }

        /// <summary>
        /// Only the Length and Unit setters write this, as Length times the numeric value of Unit;
        /// Length 8 with a unit whose value is 4 gives 32.
        /// </summary>
        public int ByteLength { get; private set; } //register size within Window or device. in bytes

        public ushort Length
        {
            get { return length; }
            // Recomputed here and in Unit's setter, so the product is correct whichever of the two
            // is assigned last.
            set
            {
                length = value;
                ByteLength = length * (int)unit;
            }
        }
        public NumberOfBytes Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                ByteLength = length * (int)unit;
            }
        }
        public int FontSize
        {
            // A stored value below 2 can only come from a field never written through the setter,
            // such as the initial 0. It is replaced by 9 and kept, so reading can change state.
            get
            {
                //ensure not visible hided
                if (fontSize < 2)
                {
                    fontSize = 9;
                }
                return fontSize;
            }
            // Values below 2 are clamped to 2, not to the getter's 9: setting 1 or -5 stores 2 and
            // reads back 2.
            set
            {
                //ensure not visible hided
                if (value < 2)
                {
                    fontSize = 2;
                    return;
                }
                fontSize = value;
            }
        }

        public double Update_Interval { get; set; }

        public int Node_Row { get; set; }

        public int Node_Column { get; set; }

        /* The width of screen view */
        public int Screen_ResolutionX { get; set; }

        /* The height of screen view */
        public int Screen_ResolutionY { get; set; }

        public string Screen_Skin { get; set; }

        public bool Screen_KeyInfo { get; set; }

        public ScreenActionType Screen_Mode { get; set; }

        public CoordinateIndexer Screen_Indexer { get; set; }

        /* set & get the default setting value of touch display */
        public DisplayActionType DisplayOptionsDrawingMode { get; set; }

        public bool DisplayOptionsAutoClear { get; set; }

        public int DisplayOptionsSizeOfNib { get; set; }

        public bool DisplayOptionsShowingCoordinates { get; set; }

        public bool DisplayOptionsShowingGuidelines { get; set; }

        public bool DisplayOptionsShowingKeys { get; set; }

        public int DisplayOptionsResolutionX { get; set; }

        public int DisplayOptionsResolutionY { get; set; }

        /* "Default" means default skins and this option becomes same automatically when "DisplayOptionsCustomSkins" has blank string("") */
        public string DisplayOptionsCustomSkins { get; set; }

        /* setting for displaying point touch */
        public TouchCoordinateParser DisplayCoordinateParser { get; set; }

        public bool DisplayIntBased { get; set; }

        public uint DisplayIntAddress { get; set; }

        /* set & get limitation range of graph */
        public RangeInfoV2 Graph_Range { get; set; }

        public RangeInfoV2 Node_ColorRange { get; set; }

        /* set & get the kind of loggin graph */
        public GraphPrioty Graph_Type { get; set; }

        public TurnOfExpression NodeExp { get; set; }

        public int Graph_numberOfDataForTime { get; set; }

        public bool Graph_View3D { get; set; }

        public Visifire.Charts.RenderAs_MultiSeries Graph_KindOfGraph { get; set; }

        public bool Graph_IsShowLabel { get; set; }

        public Variables Register_List { get; set; }

        public ParameterVariables Parameter_List { get; set; }

        public PanelTestType PanelTest_Type { get; set; }

        public PanelTestParameterVariables PanelTestParameter_List { get; set; }

        public Dictionary<string, Visibility> RegItemVisibilitys { get; set; }

        public string Register_FileName { get; set; }

        public string Parameter_FileName { get; set; }

        public string PanelTestParameter_FileName { get; set; }

        public Sign Graph_sign { get; set; }

        public Sign Node_sign { get; set; }

        public NumberBase Node_numberBase { get; set; }

        /* set & get Sign type widget Signed and Unsigned */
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

        private Dictionary<int, string> extraInfo;
        public Dictionary<int, string> ExtraInfo
        {
            // Creates an empty dictionary on first read, or after null was assigned, so callers
            // can add entries without a null check.
            get
            {
                if (extraInfo == null)
                    extraInfo = new Dictionary<int, string>();
                return extraInfo;
            }
            set
            {
                extraInfo = value;
            }
        }

        /// <summary>
        /// For REGISTER the second line is Register_FileName; otherwise it gives Length, Unit, a
        /// byte count and the address as eight upper-case hex digits. Example: Name "Map", Op
        /// SIMPLE, Length 4, Address 0x1A0 gives "Map for SIMPLE", then "4 HWORD (N BYTE) from
        /// 0x000001A0.", where N is ByteLength.
        /// </summary>
        public string description
        {
            get
            {
                if (Op == DevOprMode.REGISTER)
                    return String.Format("{0:s} for {1:s}\n{2:s}", Name, Op.ToString(), Register_FileName);
                else
                {
                    string des = "";
                    // The byte count is left out only when Unit is BYTE; des then stays empty and
                    // the text runs straight into "from".
                    if (Unit != NumberOfBytes.BYTE)
                    {
                        des = String.Format("({0:G} BYTE) ", this.ByteLength);
                    }
                    return String.Format("{0:s} for {1:s}   \n{2:G} {3:s} {4:s}from 0x{5:X8}.", Name, Op.ToString(), Length, Unit.ToString(), des, Address);
                }
            }
        }

        public Communication_Priorty priorty { get; set; }

        public bool IsDownloadProp_EraseButtonEnable { get; set; }

        /// <summary>
        /// Returns false only when Name is exactly the "NULL" placeholder set by the constructor; a
        /// null or any other name returns true.
        /// </summary>
        public bool getCustomName()
        {
            if (Name == "NULL")
                return false;
            else
                return true;
        }

        /// <summary>
        /// Every value is set here, so a fresh entry is usable without further setup; Name "NULL"
        /// marks it as not yet custom-named for getCustomName.
        /// </summary>
        public UiContentItemV2()
        {
            this.Address = 0;
            this.Name = "NULL";
            this.Op = DevOprMode.SIMPLE;
            this.IsEnable = true;
            // Length is set before Unit, so the first ByteLength computation uses the enum's
            // default unit and the second recomputes with HWORD; both give 0 because Length is 0.
            this.Length = 0;
            this.Unit = NumberOfBytes.HWORD;
            this.fcType = ContentType.IS_DEFAULT;
            this.contentVisibility = ContentVisibility.VISIBLE;

            this.Node_Row = 46;
            this.Node_Column = 80;
            this.Node_sign = Sign.Signed;
            this.Node_numberBase = NumberBase.Decimal;
            this.NodeExp = TurnOfExpression.NUMBERS;
            // Node colour and graph ranges both span Byte.MinValue to Byte.MaxValue, that is 0 to
            // 255, and differ only in the first argument.
            this.Node_ColorRange = new RangeInfoV2(false, Byte.MinValue, Byte.MaxValue);
            this.NodeData_Enable = true;
            this.NodeOverlap_GroupArea = false;
            this.NodeOverlap_GroupMaxSignal = false;
            this.Node_Overlap_DrawView = false;
            this.PartialNodeView_Info = new PartialNodeViewInfo();

            this.DisplayOptionsResolutionX = 1920;
            this.DisplayOptionsResolutionY = 1080;
            this.DisplayOptionsAutoClear = true;
            this.DisplayOptionsCustomSkins = "Default";
            this.DisplayOptionsDrawingMode = DisplayActionType.DotDraw;
            this.DisplayOptionsShowingCoordinates = true;
            this.DisplayOptionsShowingGuidelines = true;
            this.DisplayOptionsShowingKeys = true;
            this.DisplayOptionsSizeOfNib = 3;
            this.DisplayCoordinateParser = new TouchCoordinateParser();

            this.Screen_ResolutionX = 32767;
            this.Screen_ResolutionY = 32767;
            this.Screen_Skin = "Default";
            this.Screen_Indexer = new CoordinateIndexer();

            this.Graph_Range = new RangeInfoV2(true, Byte.MinValue, Byte.MaxValue);
            this.Graph_Type = GraphPrioty.SERIES_GRAPH;
            this.Graph_numberOfDataForTime = 10;
            this.Graph_KindOfGraph = Visifire.Charts.RenderAs_MultiSeries.Line;
            this.Graph_IsShowLabel = true;
            this.Graph_View3D = false;
            this.Graph_sign = Sign.Unsigned;

            // Each entry gets its own list and dictionary instances here; two entries share one
            // only if a setter later assigns the same object to both.
            this.Register_List = new Variables();

            this.RegItemVisibilitys = new Dictionary<string, Visibility>();

            this.Parameter_List = new ParameterVariables();

            this.PanelTest_Type = PanelTestType.Reference_Gathering;

            this.PanelTestParameter_List = new PanelTestParameterVariables();

            this.Register_FileName = "";
            this.Parameter_FileName = "";
            this.PanelTestParameter_FileName = "";
            this.Simple_sign = Sign.Unsigned;
            this.Simple_numberBase = NumberBase.Decimal;
            this.Update_Interval = 5;
            this.priorty = Communication_Priorty.NORMAL;
            // Goes through the FontSize setter, which keeps 9 because it is not below 2.
            this.FontSize = 9;
            this.IsDownloadProp_EraseButtonEnable = false;
            // Starts every entry as ADMIN; UiContentItemMapV2.setUserAccount replaces this for
            // entries that are already in a map when it is called.
            this.UserAccount = UserAccount.ADMIN;
        }
    }
}
