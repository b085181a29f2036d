/*
 * Keeps the settings a UI content window remembers: the file names last used for each view's
 * imports and exports, numeric ranges, and the full configuration of one content item. Each
 * file-name record is a small serializable class. Its Clone returns a new object with the same
 * strings, and the two grouping classes clone every member so a copy shares no objects with its
 * source. UiContentItemV1 keeps ByteLength in step with Length and Unit, and clamps a few values
 * through its setters. UiContentItemInfoV1 owns the list of items plus per-window registers, which
 * are created on first request, and edits that list by index, name, mode or address.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Visifire.Charts;
using System.Windows.Ink;
using System.Dynamic;
using System.Management;


namespace Main_App
{
    /// <summary>
    /// Holds one remembered file name. Clone builds a new record that holds the same string, and
    /// because strings are immutable the copy can be changed without affecting the original.
    /// </summary>
    [Serializable]
    public class NodeExportFileName : ICloneable
    {
        public String NodeCapture { get; set; }
        public NodeExportFileName()
        {
            NodeCapture = "";
        }
        public Object Clone()
        {
            return new NodeExportFileName() { NodeCapture = this.NodeCapture };
        }
    }

    /// <summary>
    /// Import record for the register view. It pairs a file with a sheet name, and Clone copies
    /// both so the pair stays together.
    /// </summary>
    [Serializable]
    public class RegisterImportFileName : ICloneable
    {
        public String RegisterFile { get; set; }
        public String RegisterSheet { get; set; }
        public RegisterImportFileName()
        {
            RegisterFile = "";
            RegisterSheet = "";
        }
        public Object Clone()
        {
            return new RegisterImportFileName() { RegisterFile = this.RegisterFile, RegisterSheet = this.RegisterSheet };
        }
    }

    [Serializable]
    public class RegisterExportFileName : ICloneable
    {
        public String RegisterFile { get; set; }
        public RegisterExportFileName()
        {
            RegisterFile = "";
        }
        public Object Clone()
        {
            return new RegisterExportFileName() { RegisterFile = this.RegisterFile };
        }
    }

    [Serializable]
    public class ScreenImportFileName : ICloneable
    {
        public String BackgroundImage { get; set; }
        public ScreenImportFileName()
        {
            BackgroundImage = "";
        }
        public Object Clone()
        {
            return new ScreenImportFileName() { BackgroundImage = this.BackgroundImage };
        }
    }

    [Serializable]
    public class ScreenExportFileName : ICloneable
    {
        public String ScreenCapture { get; set; }
        public String Log { get; set; }
        public ScreenExportFileName()
        {
            ScreenCapture = "";
            Log = "";
        }
        public Object Clone()
        {
            return new ScreenExportFileName() { ScreenCapture = this.ScreenCapture, Log = this.Log };
        }
    }


    [Serializable]
    public class GraphExportFileName : ICloneable
    {
        public String ScreenCapture { get; set; }
        public GraphExportFileName()
        {
            ScreenCapture = "";
        }
        public Object Clone()
        {
            return new GraphExportFileName() { ScreenCapture = this.ScreenCapture};
        }
    }
    /// <summary>
    /// Tuning-parameter import record. The property name TunningParamVariable is kept as spelled
    /// because serialized data and callers refer to it by that name.
    /// </summary>
    [Serializable]
    public class TuningParamImportFileName : ICloneable
    {
        public String     TunningParamVariable { get; set; }
        public String   ParamSheet { get; set; }
        public TuningParamImportFileName()
        {
            TunningParamVariable = "";
            ParamSheet = "";
        }
        public Object Clone()
        {
            return new TuningParamImportFileName() { TunningParamVariable = this.TunningParamVariable, ParamSheet = this.ParamSheet };
        }
    }

    [Serializable]
    public class TuningParamExportFileName : ICloneable
    {
        public String TunningParamVariable { get; set; }
        public TuningParamExportFileName()
        {
            TunningParamVariable = "";
        }
        public Object Clone()
        {
            return new TuningParamExportFileName() { TunningParamVariable = this.TunningParamVariable};
        }
    }
    /// <summary>
    /// Panel-test import record with three independent names. Every constructor starts them as
    /// empty strings rather than null, so callers can read them without a null check.
    /// </summary>
    [Serializable]
    public class PanelTestImportFileName : ICloneable
    {
        public String PanelTestParamVariable { get; set; }
        public String PanelRefGather { get; set; }
        public String ParamSheet { get; set; }
        public PanelTestImportFileName()
        {
            PanelTestParamVariable = "";
            PanelRefGather = "";
            ParamSheet = "";
        }
        public Object Clone()
        {
            return new PanelTestImportFileName() { PanelTestParamVariable = this.PanelTestParamVariable, PanelRefGather = this.PanelRefGather, ParamSheet= this.ParamSheet };
        }
    }

    [Serializable]
    public class PanelTestExportFileName : ICloneable
    {
        public String PanelTestParamVariable { get; set; }
        public String PanelRefInsert { get; set; }
        public String PanelTestResult { get; set; }
        public PanelTestExportFileName()
        {
            PanelTestParamVariable = "";
            PanelRefInsert = "";
            PanelTestResult = "";
        }
        public Object Clone()
        {
            return new PanelTestExportFileName() { PanelTestParamVariable = this.PanelTestParamVariable, PanelRefInsert = this.PanelRefInsert, PanelTestResult = this.PanelTestResult };
        }
    }

    [Serializable]
    public class DownloaderImportFileName : ICloneable
    {
        public String Binary { get; set; }
        public DownloaderImportFileName()
        {
            Binary = "";
        }
        public Object Clone()
        {
            return new DownloaderImportFileName() { Binary = this.Binary };
        }
    }
    /// <summary>
    /// Downloader export record. Binary and BinaryToHeader are separate names, and Clone copies
    /// each one.
    /// </summary>
    [Serializable]
    public class DownloaderExportFileName : ICloneable
    {
        public String Binary { get; set; }
        public String BinaryToHeader { get; set;}
        public DownloaderExportFileName()
        {
            Binary = "";
            BinaryToHeader = "";
        }
        public Object Clone()
        {
            return new DownloaderExportFileName() { Binary = this.Binary, BinaryToHeader = this.BinaryToHeader };
        }
    }
    /// <summary>
    /// Sheet names used when generating content. Each field starts empty and is copied by Clone.
    /// </summary>
    [Serializable]
    public class ContentGenerateImportFileName : ICloneable
    {
        public String RegisterMapSheet { get; set; }
        public String TunningParamSheet { get; set; }
        public String PanelTestParamSheet { get; set; }

        public ContentGenerateImportFileName()
        {
            RegisterMapSheet = "";
            TunningParamSheet = "";
            PanelTestParamSheet = "";
        }
        public Object Clone()
        {
            return new ContentGenerateImportFileName() { RegisterMapSheet = this.RegisterMapSheet, TunningParamSheet = this.TunningParamSheet, PanelTestParamSheet = this.PanelTestParamSheet };
        }
    }

    [Serializable]
    public class LayoutContentImportFileName : ICloneable
    {
        public String LayoutConfig { get; set; }

        public LayoutContentImportFileName()
        {
            LayoutConfig = "";
        }
        public Object Clone()
        {
            return new LayoutContentImportFileName() { LayoutConfig = this.LayoutConfig};
        }
    }

    [Serializable]
    public class LayoutContentExportFileName : ICloneable
    {
        public String LayoutConfig { get; set; }

        public LayoutContentExportFileName()
        {
            LayoutConfig = "";
        }
        public Object Clone()
        {
            return new LayoutContentExportFileName() { LayoutConfig = this.LayoutConfig };
        }
    }


    /// <summary>
    /// Groups the per-view import and export records for one content item. The fields come in
    /// pairs, one import and one export, for each view that has both.
    /// </summary>
    [Serializable]
    public class ContentItemFileManagement : ICloneable
    {
        public SimpleImportFileName             SimpleViewImport { get; set; }
        public SimpleExportFileName             SimpleViewExport { get; set; }
        public NodeExportFileName               NodeViewExport { get; set; }

        public RegisterImportFileName           RegViewImport { get; set; }
        public RegisterExportFileName           RegViewExport { get; set; }

        public ScreenImportFileName             ScreenViewImport { get; set; }
        public ScreenExportFileName             ScreenViewExport { get; set; }

        public GraphExportFileName              GraphViewExport { get; set; }

        public TuningParamImportFileName        TunningParamViewImport { get; set; }
        public TuningParamExportFileName        TunningParamViewExport { get; set; }

        public PanelTestImportFileName          PanelTestViewImport { get; set; }
        public PanelTestExportFileName          PanelTestViewExport { get; set; }

        public DownloaderImportFileName         DownloadViewImport{ get; set; }
        public DownloaderExportFileName         DownloadViewExport{ get; set; }

        /// <summary>
        /// Every member is created here, so a freshly built instance has no null records. Clone
        /// depends on that, because it calls Clone on each member.
        /// </summary>
        public ContentItemFileManagement()
        {
            SimpleViewImport                = new SimpleImportFileName();
            SimpleViewExport                = new SimpleExportFileName();
            NodeViewExport                  = new NodeExportFileName();
            RegViewImport                   = new RegisterImportFileName();
            RegViewExport                   = new RegisterExportFileName();
            ScreenViewImport                = new ScreenImportFileName();
            ScreenViewExport                = new ScreenExportFileName();
            GraphViewExport                 = new GraphExportFileName();
            TunningParamViewImport          = new TuningParamImportFileName();
            TunningParamViewExport          = new TuningParamExportFileName();
            PanelTestViewImport             = new PanelTestImportFileName();
            PanelTestViewExport             = new PanelTestExportFileName();
            DownloadViewImport              = new DownloaderImportFileName();
            DownloadViewExport              = new DownloaderExportFileName();
        }
        /// <summary>
        /// Deep copy made by cloning each record. If a member was set to null after construction,
        /// the Clone call on it throws a NullReferenceException. The "as" casts cannot yield null
        /// here, because each record's Clone returns its own type.
        /// </summary>
        public Object Clone()
        {
            return new ContentItemFileManagement()
            {
                SimpleViewImport = this.SimpleViewImport.Clone() as SimpleImportFileName,
                SimpleViewExport = this.SimpleViewExport.Clone() as SimpleExportFileName,
                NodeViewExport = this.NodeViewExport.Clone() as NodeExportFileName,
                RegViewImport = this.RegViewImport.Clone() as RegisterImportFileName,
                RegViewExport = this.RegViewExport.Clone() as RegisterExportFileName,
                ScreenViewImport = this.ScreenViewImport.Clone() as ScreenImportFileName,
                ScreenViewExport = this.ScreenViewExport.Clone() as ScreenExportFileName,
                GraphViewExport = this.GraphViewExport.Clone() as GraphExportFileName,
                TunningParamViewImport = this.TunningParamViewImport.Clone() as TuningParamImportFileName,
                TunningParamViewExport = this.TunningParamViewExport.Clone() as TuningParamExportFileName,
                PanelTestViewImport = this.PanelTestViewImport.Clone() as PanelTestImportFileName,
                PanelTestViewExport  = this.PanelTestViewExport.Clone() as PanelTestExportFileName,
                DownloadViewImport = this.DownloadViewImport.Clone() as DownloaderImportFileName,
                DownloadViewExport = this.DownloadViewExport.Clone() as DownloaderExportFileName
        };
        }
    }

    /// <summary>
    /// Groups the file records used by the main window's content creation and layout. It is built
    /// and cloned the same way as ContentItemFileManagement.
    /// </summary>
    [Serializable]
    public class MainItemFileManagement : ICloneable
    {
        public ContentGenerateImportFileName CreateContentImport { get; set; }
        public LayoutContentImportFileName LayoutContentImport { get; set; }
        public LayoutContentExportFileName LayoutContentExport { get; set; }
        public MainItemFileManagement()
        {
            CreateContentImport = new ContentGenerateImportFileName();
            LayoutContentImport = new LayoutContentImportFileName();
            LayoutContentExport = new LayoutContentExportFileName();
        }
        
        /// <summary>
        /// Each member is cloned, so editing the copy's records leaves this instance unchanged.
        /// </summary>
        public Object Clone()
        {
            return new MainItemFileManagement()
            {
                CreateContentImport = this.CreateContentImport.Clone() as ContentGenerateImportFileName,
                LayoutContentImport = this.LayoutContentImport.Clone() as LayoutContentImportFileName,
                LayoutContentExport = this.LayoutContentExport.Clone() as LayoutContentExportFileName,
            };
        }

    }

    /// <summary>
    /// A range with an auto flag and margin percentages. Unlike RangeInfo, it can be cloned and it
    /// clamps its margins.
    /// </summary>
    [Serializable]
    public class RangeInfoV2 : ICloneable
    {
        /// <summary>
        /// The backing fields start at 0. The getters map any value of 0 or less to 1, so readers
        /// never see a non-positive margin.
        /// </summary>
        private double _minMarginPer = 0;
        private double _maxMarginPer = 0;
        public Boolean IsAuto { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public double MinMarginPercent
        {
            get
            {
                // The getter also rewrites the field. A stored value of 0 or below that did not
                // pass through the setter is reported as 1 and stays 1 from then on.
                _minMarginPer = _minMarginPer <= 0 ? 1 : _minMarginPer;
                return _minMarginPer; 
            }
            set
            {
                // Setting 0 or a negative value stores 1. For example, -5 becomes 1, while 2.5 is
                // kept unchanged.
                _minMarginPer = (value <= 0) ? 1 : value;
            }
        }
        public double MaxMarginPercent
        {
            get
            {
                _maxMarginPer = _maxMarginPer <= 0 ? 1 : _maxMarginPer;
                return _maxMarginPer ;
            }
            set
            {
                _maxMarginPer = (value <= 0) ? 1 : value;
            }
        }
        /// <summary>
        /// Both margins start at 1 through the setters, whatever range is passed in.
        /// </summary>
        public RangeInfoV2(Boolean isAuto, int min, int max)
        {
            IsAuto = isAuto;
            Min = min;
            Max = max;
            MinMarginPercent = 1;
            MaxMarginPercent = 1;
        }
        /// <summary>
        /// The placeholder arguments (false, 0, 0) are overwritten by the initializer. The margins
        /// go through the setters again, and since they are already positive they are copied
        /// unchanged.
        /// </summary>
        public Object Clone()
        {
            return new RangeInfoV2(false,0,0)
            { 
                IsAuto = this.IsAuto,
                Min = this.Min,
                Max = this.Max,
                MinMarginPercent = this.MinMarginPercent,
                MaxMarginPercent = this.MaxMarginPercent,
            };
        }

    }

    /// <summary>
    /// A plain range with an auto flag. It has no margins and no Clone, so copies of it share the
    /// same object.
    /// </summary>
    [Serializable]
    public class RangeInfo
    {
        public Boolean IsAuto { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }

        public RangeInfo(Boolean isAuto, int min, int max)
        {
            IsAuto = isAuto;
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// All settings of one content item, covering every view kind (simple, node, screen, display,
    /// graph, register, parameter, panel test, download). Op selects which group of settings
    /// applies.
    /// </summary>
    [Serializable]
    public class UiContentItemV1 : WindowSizeRegister
    {
        public bool reOpenWindow { get; set; }
        public UInt32 Address { get; set; }
        
        public String Name { get; set; }
        public ContentType fcType { get; set; }
        public ContentVisibility contentVisibility { get; set; }
        public DevOprMode Op { get; set; }
        public Boolean IsEnable { get; set; }

        /// <summary>
        /// Length counts units, not bytes. ByteLength is derived from Length and Unit, and only
        /// these two setters write it.
        /// </summary>
        private ushort length = 0;
        private NumberOfBytes unit = NumberOfBytes.HWORD;
        /// <summary>
        /// The setter is private, so ByteLength changes only when Length or Unit is assigned.
        /// </summary>
        public Int32 ByteLength { get; private set; } = 0;
        
        public ushort Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
                // ByteLength is Length times the integer value of Unit. For example, a Unit whose
                // value is 4 with a Length of 10 gives 40.
                this.ByteLength = this.length * (Int32)this.unit;
            }
        }
        public NumberOfBytes Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                this.unit = value;
                // This recomputes with the new unit, so the result is the same whether Length or
                // Unit is set first.
                this.ByteLength = this.length * (Int32)this.unit;
            }
        }

        private Int32 fontSize = 9;
        /// <summary>
        /// The getter and the setter handle small values differently. The setter clamps anything
        /// below 2 up to 2, so setting 1 stores 2. The getter turns a stored value below 2, which
        /// can only arrive by bypassing the setter, into the default of 9.
        /// </summary>
        public Int32 FontSize   { get {
                if(this.fontSize < 2)
                {
                    this.fontSize = 9;
                }
                return this.fontSize; 
            }
            set
            {
                if (value < 2)
                    this.fontSize = 2;
                else
                    this.fontSize = value; 
            }
        }
        public Double Update_Interval { get; set; }

        // Node_
        public int Node_Row { get; set; }
        public int Node_Column { get; set; }

        public int Screen_ResolutionX { get; set; }
        public int Screen_ResolutionY { get; set; }
        public String Screen_Skin { get; set; }

        public Boolean Screen_KeyInfo { get; set; }

        public ScreenActionType Screen_Mode { get; set; }

        public CoordinateIndexer Screen_Indexer { get; set; }

        public DisplayActionType DisplayOptionsDrawingMode { get; set; }
        public bool DisplayOptionsAutoClear { get; set; }
        public int DisplayOptionsSizeOfNib { get; set; }
        public bool DisplayOptionsShowingCoordinates { get; set; }
        public bool DisplayOptionsShowingGuidelines { get; set; }
        public bool DisplayOptionsShowingKeys { get; set; }
        public int DisplayOptionsResolutionX { get; set; }
        public int DisplayOptionsResolutionY { get; set; }
        public String DisplayOptionsCustomSkins { get; set; }

        public TouchCoordinateParser DisplayCoordinateParser { get; set; }

        public bool DisplayIntBased { get; set; }
        public UInt32 DisplayIntAddress { get; set; }

        public RangeInfo Graph_Range { get; set; }
        public RangeInfo Node_ColorRange { get; set; }
        public GraphPrioty Graph_Type { get; set; }

        public TurnOfExpression NodeExp { get; set; }
        public int Graph_numberOfDataForTime { get; set; }

        public Boolean Graph_View3D { get; set; }
        public RenderAs_MultiSeries Graph_KindOfGraph { get; set; }
     
        public Boolean Graph_IsShowLabel { get; set; }

   

        public Variables Register_List { get; set; }
        public ParameterVariables Parameter_List { get; set; }
        public PanelTestType PanelTest_Type { get; set; }
        public PanelTestParameterVariables PanelTestParameter_List { get; set; }

        public Dictionary<String, Visibility> RegItemVisibilitys { get; set; }
        public String Register_FileName { get; set; }
        public String Parameter_FileName { get; set; }
        public String PanelTestParameter_FileName { get; set; }
        public Sign Graph_sign { get; set; } 
        public Sign Node_sign { get; set; } 
        public NumberBase Node_numberBase { get; set; }
        public Sign Simple_sign { get; set; }
        public NumberBase Simple_numberBase { get; set; }
        public Double Simple_NameWidth{ get; set; }
        public Boolean Simple_NameOption { get; set; }
        public Boolean NodeData_Enable { get; set; }
        public Boolean NodeOverlap_GroupArea { get; set; }
        public Boolean NodeOverlap_GroupMaxSignal { get; set; }
        public Boolean Node_Overlap_DrawView { get; set; }
        public PartialNodeViewInfo PartialNodeView_Info { get; set; }

        public Boolean AutoRunning { get; set; }
        
        public UserAccount UserAccount { get; set; }

        /// <summary>
        /// The dictionary is created on first read, so ExtraInfo never returns null. Assigning null
        /// is allowed, and the next read then gives a new empty dictionary.
        /// </summary>
        private Dictionary<Int32, String> extraInfo = null;
        public Dictionary<Int32, String> ExtraInfo { 
            get {
                if(extraInfo == null)
                {
                    extraInfo = new Dictionary<int, string>();
                }
                return extraInfo;
            }
            set { extraInfo = value; }
        }

        /// <summary>
        /// Builds a two-line caption. In REGISTER mode it shows the register file name. In every
        /// other mode it shows the length, the unit and the start address.
        /// </summary>
        public String description {
            get{
                if (this.Op == DevOprMode.REGISTER)
                {
                    return String.Format("{0:s} for {1:s}\n{2:s}", Name, Op.ToString(), Register_FileName);
                }
                else
                {
                    String bytes = "";
                    // A byte count in parentheses is added only when the unit is not BYTE, because
                    // for BYTE the length already is the byte count.
                    if (Unit != NumberOfBytes.BYTE)
                    {
                        bytes = String.Format("({0:G} BYTE) ", ByteLength);
                    }
                    // X8 pads the address to eight hex digits, so an address of 0x1F prints as
                    // "from 0x0000001F.". The {4} slot already carries its trailing space when it
                    // is not empty.
                    return String.Format("{0:s} for {1:s}   \n{2:G} {3:s} {4:s}from 0x{5:X8}.", Name, Op.ToString(), Length, Unit.ToString(), bytes, Address);
                }
            }
        }
        public Communication_Priorty priorty { get; set; }
        public Boolean IsDownloadProp_EraseButtonEnable { get; set; }

        /// <summary>
        /// Returns false only when Name is still the constructor default "NULL", which shows that
        /// no custom name has been given.
        /// </summary>
        public Boolean getCustomName()
        {
            if (Name == "NULL")
                return false;
            return true;
        }

        /// <summary>
        /// Length is assigned before Unit, and both setters recompute ByteLength, which is 0 here
        /// because Length is 0.
        /// </summary>
        public UiContentItemV1()
        {
            Address = 0x0;
            Name = "NULL";
            Op = DevOprMode.SIMPLE;
            IsEnable = true;
            Length = 0;
            Unit = NumberOfBytes.HWORD;
            this.fcType = ContentType.IS_DEFAULT;
            this.contentVisibility = ContentVisibility.VISIBLE;

            Node_Row = 46;
            Node_Column = 80;
            Node_sign = Sign.Signed;
            Node_numberBase = NumberBase.Decimal;
            NodeExp = TurnOfExpression.NUMBERS;
            // The node color range is fixed (IsAuto false) over 0 to 255. The graph range below
            // uses the same bounds but with auto turned on.
            Node_ColorRange = new RangeInfo(false, 0, 255);
            NodeData_Enable = true;
            NodeOverlap_GroupArea = false;
            NodeOverlap_GroupMaxSignal = false;
            Node_Overlap_DrawView = false;
            PartialNodeView_Info = new PartialNodeViewInfo();

            //screen
            DisplayOptionsResolutionX = 1920;
            DisplayOptionsResolutionY = 1080;
            DisplayOptionsAutoClear = true;
            DisplayOptionsCustomSkins = "Default";
            DisplayOptionsDrawingMode = DisplayActionType.DotDraw;
            DisplayOptionsShowingCoordinates = true;
            DisplayOptionsShowingGuidelines = true;
            DisplayOptionsShowingKeys = true;
            DisplayOptionsSizeOfNib = 3;
            // The display options and the Screen_ settings are separate sets with their own
            // defaults. The display resolution starts at 1920 by 1080.
            DisplayCoordinateParser = new TouchCoordinateParser();
            
            Screen_ResolutionX = 32767;
            Screen_ResolutionY = 32767;
            Screen_Skin = "Default"; 
            Screen_Indexer = new CoordinateIndexer();

            Graph_Range = new RangeInfo(true, 0, 255);
            Graph_Type = GraphPrioty.SERIES_GRAPH;
            Graph_numberOfDataForTime = 10;
            Graph_KindOfGraph = RenderAs_MultiSeries.NormalLine;
            Graph_IsShowLabel = true;
            Graph_View3D = false;
            Graph_sign = Sign.Unsigned;

            Register_List = new Variables();
            // Collections and sub-objects are created here so that a new item never exposes null
            // lists or dictionaries.
            RegItemVisibilitys = new Dictionary<string, Visibility>();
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

            // This goes through the FontSize setter, which keeps the value at 9 because 9 is above
            // the clamp of 2.
            FontSize = 9;
            IsDownloadProp_EraseButtonEnable = false;
            this.UserAccount = UserAccount.ADMIN;
        }
    }

    /// <summary>
    /// Holds the content-item list along with window and feature registers. The account and owner
    /// fields apply to the whole collection.
    /// </summary>
    [Serializable]
    public class UiContentItemInfoV1
    {
        /// <summary>
        /// Left null until getMainWindowSizeRegister first runs, or until a size is stored.
        /// </summary>
        private WindowSizeRegister mainWindowSize = null;
        private List<UiContentItemV1> iList;
        private WriterRegister wRegister;
        private SimulatorRegister sRegister;
        private CodeAnalRegister cRegister;
        private TunerRegister tRegister;
        private HostBDRegister hRegister;
        private VariableRegister vRegister;
        private FreeRunnerRegister fRegister;
        private ParameterRegister parameterRegister;

        private UserAccount userAccount;

        private String owner = "";

        /// <summary>
        /// Only the writer, simulator and parameter registers are created here. The rest stay null
        /// until their get method builds them on first call.
        /// </summary>
        public UiContentItemInfoV1(UserAccount usrAcc)
        {
            iList = new List<UiContentItemV1>();
            wRegister = new WriterRegister();
            sRegister = new SimulatorRegister();
            parameterRegister = new ParameterRegister();

            this.userAccount = usrAcc;
        }

        /// <summary>
        /// Pushes the account to every item now in the list. Items added afterwards keep whatever
        /// account they already carry.
        /// </summary>
        public void setUserAccount(UserAccount account)
        {
            this.userAccount = account;
            foreach (UiContentItemV1 item in iList)
            {
                item.UserAccount = account;
            }
        }

        public UserAccount getUserAccount()
        {
           return this.userAccount;
        }

        public void setOwner(String name)
        {
            this.owner = name;
        }
        public String getOwner()
        {
            return this.owner;
        }

        /// <summary>
        /// Each get method here creates its register when the field is null. So it returns an
        /// object even for a field that was never set or was reset through a setter.
        /// </summary>
        public SimulatorRegister getSimulatorRegister()
        {
            if (this.sRegister == null)
                this.sRegister = new SimulatorRegister();
            return this.sRegister;
        }
        public WriterRegister getWriterRegister()
        {
            if (this.wRegister == null)
                this.wRegister = new WriterRegister();
            return this.wRegister;
        }
        /// <summary>
        /// Passing null is accepted, and the next getWriterRegister call then replaces it with a
        /// new default register.
        /// </summary>
        public void setWriterRegister(WriterRegister newItem)
        {
            this.wRegister = newItem;
        }
        public VariableRegister getVariableRegister()
        {
            if (this.vRegister == null)
                this.vRegister = new VariableRegister();
            return this.vRegister;
        }
        public CodeAnalRegister getCodeAnaRegister()
        {
            if (this.cRegister == null)
                this.cRegister = new CodeAnalRegister();
            return this.cRegister;
        }
        public TunerRegister getTunerRegister()
        {
            if (this.tRegister == null)
                this.tRegister = new TunerRegister();
            return this.tRegister;
        }
        public HostBDRegister getHostBDRegister()
        {
            if (this.hRegister == null)
                this.hRegister = new HostBDRegister();
            return this.hRegister;
        }
        
        public FreeRunnerRegister getFreeRunnerRegister()
        {
            if (this.fRegister == null)
                this.fRegister = new FreeRunnerRegister();
            return this.fRegister;
        }
        public ParameterRegister getParameterWindowRegister()
        {
            if (this.parameterRegister == null) this.parameterRegister = new ParameterRegister();
            return this.parameterRegister;
        }
        public WindowSizeRegister getMainWindowSizeRegister()
        {
            if (this.mainWindowSize == null) this.mainWindowSize = new WindowSizeRegister();
            return this.mainWindowSize;
        }
        public void setMainWindowSizeRegister(WindowSizeRegister newSize)
        {
            // Keeps the caller's object. If null is stored, the next getMainWindowSizeRegister
            // call creates a default one.
            this.mainWindowSize = new WindowSizeRegister();
            this.mainWindowSize = newSize;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller's additions or removals change
        /// this collection directly.
        /// </summary>
        public List<UiContentItemV1> GetiListCollector()
        {
            return iList;
        }
        /// <summary>
        /// Replaces the whole list. The items in the new list keep their own UserAccount values
        /// until setUserAccount runs again.
        /// </summary>
        public void SetiListCollector(List<UiContentItemV1> newList)
        {
            iList = newList;
        }

        public int GetCount()
        {
            return iList.Count;
        }

        public void AddItem(UiContentItemV1 register)
        {
            iList.Add(register);
        }

        /// <summary>
        /// Orders the list in place with the address comparer. List.Sort is not stable, so items
        /// the comparer ranks as equal may change their relative order.
        /// </summary>
        public void sortItem()
        {
            RegisterComparer_byAddress comp = new RegisterComparer_byAddress();
            iList.Sort(comp);
        }

        /// <summary>
        /// List.Insert accepts 0 to Count, and Count appends. Any index outside that range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void InsterItem(int index, UiContentItemV1 register)
        {
            iList.Insert(index, register);
        }

        /// <summary>
        /// An index at or past Count is ignored without any error. A negative index still throws
        /// from the list indexer.
        /// </summary>
        public void ModifyItem(int index, UiContentItemV1 register)
        {
            if (index < iList.Count)
            {
                iList[index] = register;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the index is outside the list.
        /// </summary>
        public void RemoveItem(int index)
        {
            iList.RemoveAt(index);
        }

        /// <summary>
        /// Matches by Name, not by reference, and removes only the first item with that name. A
        /// list with duplicate names keeps the later items.
        /// </summary>
        public void RemoveItem(UiContentItemV1 r)
        {
            List<UiContentItemV1> target = new List<UiContentItemV1>(iList);
            foreach (UiContentItemV1 item in target)
            {
                if (r.Name == item.Name)
                {
                    iList.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Loops over a snapshot because removing from iList while enumerating iList itself would
        /// throw InvalidOperationException. Every item whose Op equals selOp is removed.
        /// </summary>
        public void SelectedOp_Remove(DevOprMode selOp)
        {
            List<UiContentItemV1> target = new List<UiContentItemV1>(iList);
            foreach (UiContentItemV1 item in target)
            {
                if (item.Op == selOp)
                {
                    iList.Remove(item);
                }
            }
        }

        /// <summary>
        /// Returns the first item in FW_DOWNLOAD mode in list order, or null when there is none.
        /// </summary>
        public UiContentItemV1 getDownloadContentItem()
        {
            UiContentItemV1 downContent = null;
            List<UiContentItemV1> target = new List<UiContentItemV1>(iList);
            foreach (UiContentItemV1 item in target)
            {
                if (item.Op == DevOprMode.FW_DOWNLOAD)
                {
                    downContent = item;
                    break;
                }
            }
            return downContent;

        }

        /// <summary>
        /// Renames only the first item whose name equals oldName. If no item has that name, nothing
        /// changes.
        /// </summary>
        public void RenameItem(String oldName, String newName)
        {
            foreach (UiContentItemV1 item in iList)
            {
                if (item.Name == oldName)
                {
                    item.Name = newName;
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the item by address through FindAddress and does nothing when the address is not
        /// in the list.
        /// </summary>
        public void EnableItem(ushort addr, Boolean en)
        {
            int index = FindAddress(addr);
            if (index >= 0)
            {
                iList[index].IsEnable = en;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside the list.
        /// </summary>
        public UiContentItemV1 GetItem(int index)
        {
            return iList[index];
        }

        public void RemoveAt(int index)
        {
            iList.RemoveAt(index);
        }

        public void Clear()
        {
            iList.Clear();
        }

        /// <summary>
        /// Returns the index of the first item whose Address equals addr, or -1 when none does.
        /// addr is a ushort that widens to the UInt32 Address, so items at addresses above 0xFFFF
        /// can never be found this way.
        /// </summary>
        public int FindAddress(ushort addr)
        {
            return iList.FindIndex(rg => rg.Address == addr);
        }
    }
}
