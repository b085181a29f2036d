/*
 * Holds the settings of one on-screen content entry: device address, name, operation mode and
 * size, display, screen, graph, node, zig-zag axis and list options, three document managers and a
 * selected interface ID, all given defaults when constructed. The Length and Unit setters keep
 * ByteLength equal to their product. FontSize and ExtraInfo replace unusable stored values on
 * read. The description property summarizes the entry in two lines whose shape depends on Op. The
 * three DefaultDocManager properties are built by initializers, one per DocFileType, before the
 * constructor body runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// structure element of "UiContentItemV6"
    /// </summary>
    [Serializable]
    public class UiContentItemV6 : WindowSizeRegister
    {
        private ushort length;
        private NumberOfBytes unit;
        private int fontSize;
        public ushort Length
        {
            get { return length; }
            set
            {
                length = value;
                // ByteLength is Length times the numeric value of Unit and is written only by this
                // setter and Unit's, so it matches whichever is assigned last; Length 8 with a
                // unit valued 2 gives 16.
                this.ByteLength = length * (int)unit;
            }
        }

        public NumberOfBytes Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                this.ByteLength = length * (int)unit;
            }
        }

        /// <summary>
        /// Reads 0 while either Length or the numeric value of Unit is 0, as right after
        /// construction, where Length is 0.
        /// </summary>
        public int ByteLength { get; private set; } //register size within Window or device. in bytes

        public int FontSize
        {
            // A field below 2 can only be one never written through the setter, such as the
            // initial 0. It is turned into 9 and kept, so the first read changes the stored value.
            get
            {
                //ensure not visible hided
                if (fontSize < 2)
                {
                    fontSize = 9;
                }
                return fontSize;
            }
            // Values below 2 become 2, not 9: setting 0 stores 2, and the getter then returns 2
            // unchanged.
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

        public bool reOpenWindow { get; set; }

        public uint Address { get; set; }

        public string Name { get; set; }

        public ContentType fcType { get; set; }

        public ContentVisibility contentVisibility { get; set; }

        public DevOprMode Op { get; set; }

        public bool IsEnable { get; set; }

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

        public RegisterVariables Register_List { get; set; }

        public ParameterVariables Parameter_List { get; set; }

        public PanelTestType PanelTest_Type { get; set; }

        public PanelTestParameterVariables PanelTestParameter_List { get; set; }

        public Dictionary<string, Visibility> RegItemVisibilitys { get; set; }

        public string ManualPropSourceFile_Register { get; set; }

        public string ManualPropSourceFile_TuningParam { get; set; }

        public string ManualPropSourceFile_PanelTestParam { get; set; }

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

        /// <summary>
        /// For REGISTER the second line is ManualPropSourceFile_Register; otherwise it lists
        /// Length, Unit, the byte count when Unit isn't BYTE, and Address as eight upper-case hex
        /// digits. Example: Name "Panel", Op SIMPLE, Length 2, Address 255 yields "Panel for
        /// SIMPLE" and "2 HWORD (N BYTE) from 0x000000FF.", where N is ByteLength.
        /// </summary>
        public string description
        {
            get
            {
                if (Op == DevOprMode.REGISTER)
                    return String.Format("{0:s} for {1:s}\n{2:s}", Name, Op.ToString(), ManualPropSourceFile_Register);
                else
                {
                    // Stays empty when Unit is BYTE, so the {4:s} slot adds nothing before "from".
                    string des = "";
                    if (Unit != NumberOfBytes.BYTE)
                    {
                        des = String.Format("({0:G} BYTE) ", this.ByteLength);
                    }
                    return String.Format("{0:s} for {1:s}   \n{2:G} {3:s} {4:s}from 0x{5:X8}.", Name, Op.ToString(), Length, Unit.ToString(), des, Address);
                }
            }
        }

        public Communication_Priorty priorty { get; set; }
        public bool AutoRunning { get; set; }
        public UserAccount UserAccount { get; set; }

        public ContentItemFileManagement ContentSetFileMgmt { get; set; }

        public bool IsDownloadProp_EraseButtonEnable { get; set; }

        private Dictionary<int, string> extraInfo;
        public Dictionary<int, string> ExtraInfo
        {
            // Built empty on first read, or on the next read after null is assigned, so callers
            // can add keys without checking for null.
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
        /// Each initializer creates a separate manager for one DocFileType before the base and
        /// derived constructors run, so the constructor below doesn't set them.
        /// </summary>
        public DefaultDocManager DefDocInfo_TuningParam { get; set; } = new DefaultDocManager(DocFileType.TUNING_PARAM);

        public DefaultDocManager DefDocInfo_Register { get; set; } = new DefaultDocManager(DocFileType.REGISTER);

        public DefaultDocManager DefDocInfo_PanelTest { get; set; } = new DefaultDocManager(DocFileType.PANEL_TEST);

        public bool Graph_ZigZag_Enable { get; set; }

        public string Graph_ZigzagAxisName_Prefix { get; set; }

        public string Graph_ZigzagAxisName_Suffix { get; set; }

        public int SelectedDevInterfaceID { get; set; }

        /// <summary>
        /// False only for the exact "NULL" placeholder the constructor assigns; a null or any other
        /// Name gives true.
        /// </summary>
        public bool getCustomName()
        {
            if (Name == "NULL")
                return false;
            else
                return true;
        }

        /// <summary>
        /// Assigns a default to nearly every property, so a new entry can be shown without further
        /// setup; Name "NULL" marks it as not yet custom-named.
        /// </summary>
        public UiContentItemV6()
        {
            this.Address = 0;
            this.Name = "NULL";
            this.Op = DevOprMode.SIMPLE;
            this.IsEnable = true;
            // Length goes first while Unit still holds the enum's default, then Unit = HWORD
            // recomputes; both products are 0 because Length is 0.
            this.Length = 0;
            this.Unit = NumberOfBytes.HWORD;
            this.fcType = ContentType.IS_DEFAULT;
            this.contentVisibility = ContentVisibility.VISIBLE;

            this.Node_Row = 46;
            this.Node_Column = 80;
            this.Node_sign = Sign.Signed;
            this.Node_numberBase = NumberBase.Decimal;
            this.NodeExp = TurnOfExpression.NUMBERS;
            // The node colour range and the graph range both span Byte.MinValue to Byte.MaxValue,
            // 0 to 255, and differ only in the leading flag.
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
            this.Graph_KindOfGraph = Visifire.Charts.RenderAs_MultiSeries.StackedArea;
            this.Graph_IsShowLabel = true;
            this.Graph_View3D = false;
            this.Graph_sign = Sign.Unsigned;

            // Each collection here is a new instance per entry, so two entries share one only if a
            // setter later assigns the same object to both.
            this.Register_List = new RegisterVariables();

            this.RegItemVisibilitys = new Dictionary<string, Visibility>();

            this.Parameter_List = new ParameterVariables();

            this.PanelTest_Type = PanelTestType.Reference_Gathering;

            this.PanelTestParameter_List = new PanelTestParameterVariables();

            this.ManualPropSourceFile_Register = "";
            this.ManualPropSourceFile_TuningParam = "";
            this.ManualPropSourceFile_PanelTestParam = "";
            this.Simple_sign = Sign.Unsigned;
            this.Simple_numberBase = NumberBase.Decimal;
            this.Update_Interval = 5;
            this.priorty = Communication_Priorty.NORMAL;
            // Runs through the FontSize setter, which stores 9 unchanged because it is at least 2.
            this.FontSize = 9;
            this.IsDownloadProp_EraseButtonEnable = false;
            // The account is read from UserAccountDef at construction time, so entries built under
            // different current accounts start with different values.
            this.UserAccount = UserAccountDef.getCurrAccount();
            this.AutoRunning = false;
            this.ContentSetFileMgmt = new ContentItemFileManagement();
            this.Graph_ZigZag_Enable = false;
            this.Graph_ZigzagAxisName_Prefix = "";
            this.Graph_ZigzagAxisName_Suffix = "kHz";

            this.SelectedDevInterfaceID = 0;
        }
    }
}
