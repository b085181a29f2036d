/*
 * Holds application settings as serializable classes, plus a map object that owns them.
 * WindowSizeRegister supplies window position, size and state, and the simulator, variable and
 * writer settings and the content item UiContentItemV3 inherit it. UiContentItemMapV3 keeps a list
 * of UiContentItemV3 entries and one instance of each settings class. Its getters create any
 * settings object whose field is null, so callers always receive an object. Variables exposes a
 * name-keyed dictionary of CustomProperty values through ICustomTypeDescriptor, so
 * TypeDescriptor-based consumers such as property grids see each entry as a separate property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using Main_App.CustomVariable;
using RegReadTable = System.Collections.Generic.List<Main_App.UiContentItemV1>;


namespace Main_App
{
    //____________________________________________________________Register List old compare______________________________________________________
    public class RegisterComparer_byAddress : IComparer<UiContentItemV1>
    {
        /// <summary>
        /// Orders items by Address in ascending order using the numeric CompareTo, so a List.Sort
        /// with this comparer puts lower addresses first; for example 0x10 sorts before 0x20.
        /// </summary>
        public int Compare(UiContentItemV1 x, UiContentItemV1 y)
        {
            return x.Address.CompareTo(y.Address);
        }
    }

    //__________________________________________________________________ Simulator Register _______________________________________________
    [Serializable]
    public class SimulatorRegister : WindowSizeRegister
    {
        public int NumOfColumn { get; set; }
        public int NumOfRow { get; set; }
        public double SizeOfColumn { get; set; }
        public double SizeOfRow { get; set; }

        /// <summary>
        /// The base constructor runs before these defaults, so the window fields start as NaN and
        /// IsWindowSizeValid reports false until a real position and size are stored.
        /// </summary>
        public SimulatorRegister()
        {
            NumOfColumn = 12;
            NumOfRow = 19;
            SizeOfColumn = 20;
            SizeOfRow = 90;
        }
    }

    //__________________________________________________________________ Code Analyzer Register _______________________________________________
    // [OLD] global setting Item of Code Analyzer
    [Serializable]
    public class CodeAnalRegister : UiContentItemV6
    {
        public int RunCount { get; set; }

        public CodeAnalRegister()
        {
            // RunCount starts at 1 rather than the int default of 0.
            RunCount = 1;
        }
    }

    //__________________________________________________________________ AutoFreeRunner Register _______________________________________________
    // [OLD] global setting Item of Auto FreeRunner
    [Serializable]
    public class FreeRunnerRegister : UiContentItemV6
    {

    }
    //__________________________________________________________________ Gesture Tuner Register _______________________________________________
    // [OLD] global setting Item of Gesture Auto Tunner
    [Serializable]
    public class TunerRegister : UiContentItemV6
    {
        private AutoTunerConfig tunerConfig;

        public TunerRegister()
        {
            // The constructor fills the field at once, and the property getter below refills it
            // whenever it is null.
            tunerConfig = new AutoTunerConfig();
        }

        /// <summary>
        /// Never returns null: if the backing field is null when read, for example after null was
        /// assigned, the getter builds a fresh AutoTunerConfig and keeps it. The setter stores the
        /// value as given, so a null assignment is replaced only on the next read.
        /// </summary>
        public AutoTunerConfig TunerConfig
        {
            get { if (tunerConfig == null)
                    tunerConfig = new AutoTunerConfig();
                return tunerConfig;
            }
            set
            {
                if (tunerConfig == null)
                    tunerConfig = new AutoTunerConfig();
                tunerConfig = value;
            }
        }
    }

    //__________________________________________________________________ Variable Menu Register _______________________________________________
    [Serializable]
    public class VariableRegister : WindowSizeRegister
    {
        /// <summary>
        /// Filename and recentTargetFilename are public fields rather than properties; the
        /// constructor sets both to empty strings.
        /// </summary>
        public string Filename;

        public string recentTargetFilename;


        //=======================================================================================================
        Variable_SN310_1000 sn310M_1000;
        /// <summary>
        /// Uses the same lazy pattern as the two properties below. A null backing field is replaced
        /// by a new instance on read, so readers never see null even after null is assigned through
        /// the setter.
        /// </summary>
        public Variable_SN310_1000 SN310M_1000
        {
            get
            {
                if (sn310M_1000 == null)
                    sn310M_1000 = new Variable_SN310_1000();
                return sn310M_1000;
            }
            set {  sn310M_1000 = value; }
        }

        Variable_SN310_1100 sn310M_1100;
        public Variable_SN310_1100 SN310M_1100
        {
            get
            {
                if (sn310M_1100 == null)
                    sn310M_1100 = new Variable_SN310_1100();
                return sn310M_1100;
            }
            set { sn310M_1100 = value; }
        }

        Variable_SN310_1130 sn310M_1130;
        public Variable_SN310_1130 SN310M_1130
        {
            get
            {
                if (sn310M_1130 == null)
                    sn310M_1130 = new Variable_SN310_1130();
                return sn310M_1130;
            }
            set { sn310M_1130 = value; }
        }

        //=======================================================================================================

        public VariableRegister() : base()
        {
            // The constructor assigns these values through the property setters. By this point the
            // base constructor has already set the window fields to NaN.
            Filename = "";
            recentTargetFilename = "";
            SN310M_1000 = new Variable_SN310_1000();
            SN310M_1100 = new Variable_SN310_1100();
            SN310M_1130 = new Variable_SN310_1130();
        }

       

    }

    //__________________________________________________________________ Writer Register _______________________________________________
    [Serializable]
    public class WriterRegister : WindowSizeRegister
    {
        public MemoryType MemType { get; set; }
        public bool IsEraseAtWrite { get; set; }
        public bool IsVerifyAtWrite { get; set; }
        public bool IsDeviceChecked { get; set; }

        public string Filename { get; set; }

        /// <summary>
        /// addressSpecific is a uint but lengthSpecific is a ushort, so the length held here can be
        /// at most 65535.
        /// </summary>
        public uint addressSpecific { get; set; }
        public ushort lengthSpecific { get; set; }

        /// <summary>
        /// A new writer setting defaults to FLASH memory, with verify and device check on and erase
        /// off. The specific address and length both start at zero.
        /// </summary>
        public WriterRegister()
        {
            IsEraseAtWrite = false;
            IsVerifyAtWrite = true;
            IsDeviceChecked = true;
            MemType = MemoryType.FLASH;
            Filename = "";
            addressSpecific = 0x00;
            lengthSpecific = 0;
        }
    }
    //__________________________________________________________________ Parameter Register _______________________________________________
    [Serializable]
    public class ParameterRegister : UiContentItemV6
    {
        private string filename;
        /// <summary>
        /// Reading never yields null: a null field is turned into an empty string on the first get
        /// and kept.
        /// </summary>
        public string Filename
        {
            get { if (filename == null)
                    filename = "";
                return filename; }
            set { filename = value; }
        }

        public ParameterRegister() 
        {
            Filename = "";
        }
    }

    //___________________________WindowSizeRegister____________________________________________
    [Serializable]
    public class WindowSizeRegister
    {
        /// <summary>
        /// Each of the four coordinates holds NaN until a real value is stored, and NaN marks a
        /// window that has no recorded placement.
        /// </summary>
        public double _windowTop { get; set; }
        public double _windowLeft { get; set; }
        public double _windowHeight { get; set; }
        public double _windowWidth { get; set; }

        public WindowState _windowState { get; set; }

        public WindowSizeRegister()
        {
            _windowTop = double.NaN;
            _windowLeft = double.NaN;
            _windowHeight = double.NaN;
            _windowWidth = double.NaN;
            _windowState = WindowState.Normal;

        }

        /// <summary>
        /// Returns true only when height, width, top and left all hold a number. The code uses
        /// Equals because double.NaN.Equals(double.NaN) is true, whereas NaN == NaN is false, so an
        /// == test could never detect the unset state. _windowState is not part of this check.
        /// </summary>
        public bool IsWindowSizeValid()
        {
            if (_windowHeight.Equals(double.NaN) || _windowWidth.Equals(double.NaN) || _windowTop.Equals(double.NaN) || _windowLeft.Equals(double.NaN))
                return false;
            else
                return true;
        }
    }

    //__________________________________________________________________ Host BD Register _______________________________________________
    [Serializable]
    public class HostBDRegister : UiContentItemV6
    {
        private HostBDParameter hostBDParam;

        public HostBDRegister()
        {
            // The constructor creates the parameter object, and the getter below recreates it
            // whenever the field is null.
            hostBDParam = new HostBDParameter();
        }

        /// <summary>
        /// Uses the same lazy pattern as TunerConfig: the getter replaces a null field with a new
        /// HostBDParameter. The setter stores whatever it is given, including null.
        /// </summary>
        public HostBDParameter HostBDParam
        {
            get { if (hostBDParam == null)
                    hostBDParam = new HostBDParameter();
                return hostBDParam;
                }
            set { if (hostBDParam == null)
                    hostBDParam = new HostBDParameter();
                hostBDParam = value;
                }
        }
    }


    //_________________________
    //sample custom cellvalue class
    [Serializable]
    public class Variables : ICustomTypeDescriptor
    {
        /// <summary>
        /// Each entry is keyed by its Name. Dictionary.Add throws ArgumentException when that name
        /// is already present, so a name can be added only once until it is removed.
        /// </summary>
        public void Add(CustomProperty Value)
        {
            items.Add(Value.Name, Value);
        }

        /// <summary>
        /// Removing a name that is not present leaves the dictionary unchanged and raises no error.
        /// </summary>
        public void Remove(string Name)
        {
            items.Remove(Name);
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so entries the caller adds or removes
        /// show up in the next GetProperties result.
        /// </summary>
        public Dictionary<string, CustomProperty> getList()
        {
            return items;
        }

        #region ICustomTypeDescriptor implementation

        /// <summary>
        /// These standard members delegate to TypeDescriptor with noCustomTypeDesc set to true.
        /// That makes TypeDescriptor read the class's own metadata instead of calling back into
        /// this implementation, which would otherwise recurse.
        /// </summary>
        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// The attribute filter is ignored, so every dictionary entry is returned no matter which
        /// attributes the caller asks for.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds one CustomPropertyDescriptor for each CustomProperty, in the dictionary's
        /// enumeration order, so the exposed properties are exactly the dictionary entries. An
        /// empty dictionary gives an empty collection; null is returned only when items itself is
        /// null.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            if (items == null)
                return null;
            PropertyDescriptor[] props = new PropertyDescriptor[items.Count];

            int i = 0;
            foreach (CustomProperty cp in items.Values)
            {
                // The array is sized from items.Count before enumeration, and this check stops any
                // write past its end if the enumerated values outnumber that count.
                if (props.Length <= i) break;
                props[i] = new CustomPropertyDescriptor(cp, (Attribute[])null);
                i++;
            }

            return new PropertyDescriptorCollection(props);
        }

        /// <summary>
        /// Every descriptor reports this object as the owner, so property values are read and
        /// written through this instance.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// The field initializer runs before any constructor body, so Add and Remove work on a new
        /// instance without further setup.
        /// </summary>
        private Dictionary<string, CustomProperty> items = new Dictionary<string, CustomProperty>();

        #endregion
    }

    //__________________________________________________________________ 동글 Register _______________________________________________
    [Serializable]
    public class UiContentItemV3 : WindowSizeRegister
    {
        public uint Address { get; set; } // default address parameter
        public string Name { get; set; }
        /// <summary>
        /// Both the Length and Unit setters recompute ByteLength as length times the numeric value
        /// of unit. They can therefore be assigned in either order, and ByteLength follows the
        /// latest change. For example, with a Unit whose value is 2, a Length of 10 gives a
        /// ByteLength of 20.
        /// </summary>
        public ushort Length
        {
            get { return length; }
            set
            {
                length = value;
                ByteLength = (int)(length * (int)unit);           // calculate byte length
            }
        }
        public NumberOfBytes Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                ByteLength = (int)(length * (int)unit);           // calculate byte length
            }
        }

        /// <summary>
        /// ByteLength has a private setter and is changed only by the Length and Unit setters, so
        /// it always matches them and cannot be set on its own.
        /// </summary>
        public int ByteLength { get; private set; }

        public ContentType fcType { get; set; }
        public ContentVisibility contentVisibility { get; set; }
        public DevOprMode Op { get; set; }  // "0" : HRD, Ax985용, "1" : Golden 용 Simulator, "2" : Host BD Task
        public bool IsEnable { get; set; }
        public double Update_Interval { get; set; } // in seconds

        // NODE
        public int Node_Row { get; set; } // default - 46
        public int Node_Column { get; set; } // default - 80
        public Sign Node_sign { get; set; }
        public NumberBase Node_numberBase { get; set; }

        public TurnOfExpression NodeExp { get; set; }  // text mode / nums mode

        public RangeInfoV2 Node_ColorRange { get; set; }

        public bool NodeData_Enable { get; set; }
        public bool NodeOverlap_GroupArea { get; set; }
        public bool NodeOverlap_GroupMaxSignal { get; set; }

        // Node_Overlap 전, Multi는 3D viewer만 지원하고, Single Ch. 만 2D에 supporting
        public bool Node_Overlap_DrawView { get; set; }
        public PartialNodeViewInfo PartialNodeView_Info { get; set; }

        // Screen
        public int Screen_ResolutionX { get; set; }
        public int Screen_ResolutionY { get; set; }
        public string Screen_Skin { get; set; }
        public bool Screen_KeyInfo { get; set; }
        public ScreenActionType Screen_Mode { get; set; } // "0" : Single Draw, "1" : Multi Draw
        public CoordinateIndexer Screen_Indexer { get; set; }

        // Draw Option
        public DisplayActionType DisplayOptionsDrawingMode { get; set; }
        public bool DisplayOptionsAutoClear { get; set; }
        public int DisplayOptionsSizeOfNib { get; set; }
        public bool DisplayOptionsShowingCoordinates { get; set; }
        public bool DisplayOptionsShowingGuidelines { get; set; }
        public bool DisplayOptionsShowingKeys { get; set; }
        public int DisplayOptionsResolutionX { get; set; }
        public int DisplayOptionsResolutionY { get; set; }
        public string DisplayOptionsCustomSkins { get; set; }
        public TouchCoordinateParser DisplayCoordinateParser { get; set; }
        public bool DisplayIntBased { get; set; }
        public uint DisplayIntAddress { get; set; }


        // Simple
        public Sign Simple_sign { get; set; }
        public NumberBase Simple_numberBase { get; set; }
        public double Simple_NameWidth { get; set; }
        public bool Simple_NameOption { get; set; }

        // AutoRunning
        public bool AutoRunning { get; set; }

        // Graph
        public RangeInfoV2 Graph_Range { get; set; }
        public GraphPrioty Graph_Type { get; set; }

        public int Graph_numberOfDataForTime { get; set; }
        public bool Graph_View3D { get; set; }
        public Visifire.Charts.RenderAs_MultiSeries Graph_KindOfGraph { get; set; }
        public bool Graph_IsShowLabel { get; set; }
        public Sign Graph_sign { get; set; }

        // Register Item Menu
        public Variables Register_List { get; set; }
        public Dictionary<string, System.Windows.Visibility> RegItemVisibilitys { get; set; }

        // HOST_BD_SETTING
        public ParameterVariables Parameter_List { get; set; }
        public PanelTestType PanelTest_Type { get; set; }
        public PanelTestParameterVariables PanelTestParameter_List { get; set; }


        public string Register_FileName { get; set; }
        public string Parameter_FileName { get; set; }
        public string PanelTestParameter_FileName { get; set; }

        // Custom UI FileManagement
        public UserAccount UserAccount { get; set; }
        public ContentItemFileManagement ContentSetFileMgmt { get; set; }

        // Ex. Information
        private Dictionary<int, string> extraInfo;
        /// <summary>
        /// Reading never returns null: a null dictionary is replaced by an empty one on get, while
        /// the setter stores whatever it receives.
        /// </summary>
        public Dictionary<int, string> ExtraInfo
        {
            get { if (extraInfo == null)
                extraInfo = new Dictionary<int, string>();
                return extraInfo;
            }
            set { extraInfo = value; }
        }

        /// <summary>
        /// Builds a two-line display text. For REGISTER items it gives the name, the operation, and
        /// Register_FileName on the second line. For all other items the second line holds Length,
        /// the unit name, and the start address as eight hex digits, so Address 0x1234 prints as
        /// 0x00001234. When Unit is not BYTE, the byte count in parentheses is added before the
        /// address.
        /// </summary>
        public string description
        {
            get
            {
                if (this.Op == DevOprMode.REGISTER)
                {
                    return String.Format("{0:s} for {1:s}\n{2:s}", this.Name, Op.ToString(), Register_FileName);
                }
                else
                {
                    string byteInfo = "";

                    if (Unit != NumberOfBytes.BYTE)
                        byteInfo = String.Format("({0:G} BYTE) ", ByteLength);

                    return String.Format("{0:s} for {1:s}   \n{2:G} {3:s} {4:s}from 0x{5:X8}.", Name, Op.ToString(), Length, Unit.ToString(), byteInfo, Address);
                }
            }
        }
        public Communication_Priorty priorty { get; set; }
        public bool IsDownloadProp_EraseButtonEnable { get; set; }

        public UiContentItemV3()
        {
            Address = 0x00000000;
            Name = "NULL";
            // Length is assigned before Unit, so the first ByteLength uses the enum default of
            // unit. It is then recomputed once Unit is set on the next line but one.
            Op = DevOprMode.SIMPLE;
            IsEnable = true;
            Length = 0x0000;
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

            Screen_ResolutionX = 0x7FFF;
            Screen_ResolutionY = 0x7FFF;
            Screen_Skin = "Default";
            Screen_Indexer = new CoordinateIndexer();

            Graph_Range = new RangeInfoV2(true, 0, 255);
            Graph_Type = GraphPrioty.SERIES_GRAPH;
            Graph_numberOfDataForTime = 10;
            Graph_KindOfGraph = Visifire.Charts.RenderAs_MultiSeries.Line;
            Graph_IsShowLabel = true;
            Graph_View3D = false;
            Graph_sign = Sign.Unsigned;

            Register_List = new Variables();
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
            // FontSize is assigned through its setter, which accepts 9 unchanged because it is not
            // below 2.
            FontSize = 9;
            IsDownloadProp_EraseButtonEnable = false;

            UserAccount = UserAccount.ADMIN;
            AutoRunning = false;
            ContentSetFileMgmt = new ContentItemFileManagement();

        }

        /// <summary>
        /// Returns false only while Name still holds the constructor default "NULL"; any other name
        /// counts as given by the user.
        /// </summary>
        public bool getCustomName() // 사용자로부터 입력 or Default 여부
        {

            if (this.Name == "NULL")
                return false;
            else
                return true;
        }

        /// <summary>
        /// Backing field for Length; it is read only through the property, and any write goes
        /// through the setter so that ByteLength stays in step.
        /// </summary>
        private ushort length;      // 읽어오는 length. Unit에 따라 변하는 사이즈.

        private NumberOfBytes unit; // 읽어오는 단위 (1, 2, 4 Bytes)

        private int fontSize;

        public bool reOpenWindow { get; set; }

        /// <summary>
        /// font size.
        /// </summary>
        public int FontSize
        {
            // Reads and writes clamp differently. A stored value below 2, such as the field's
            // initial 0 if it was never assigned, is reset to 9 on read, while the setter turns
            // any value below 2 into 2. So setting 1 and then reading gives 2, but a raw field of
            // 0 reads as 9.
            get
            {
                if (fontSize < 2)
                {
                    fontSize = 9;
                }
                return fontSize;
            }
            set
            {
                if (value < 2)
                {
                    fontSize = 2;
                }
                else
                {
                    fontSize = value;
                }
            }
        }

    }

    /// <summary>
    /// UiContentItem이 저장되어 있는 List.
    /// </summary>
    [Serializable]
    public class UiContentItemMapV3
    {
        /// <summary>
        /// Left null by the constructor; getMainWindowSizeRegister creates it on first use.
        /// </summary>
        private WindowSizeRegister mainWindowSize;
        public MainItemFileManagement MainFileMgmt { get; set; }
        private string owner = "";
        private List<UiContentItemV3> iList;
        private WriterRegister wRegister;
        private SimulatorRegister sRegister;
        private CodeAnalRegister cRegister;
        private TunerRegister tRegister;
        private HostBDRegister hRegister;
        private VariableRegister vRegister;
        private FreeRunnerRegister fRegister;
        private ParameterRegister parameterRegister;
        private UserAccount userAccount;

        /// <summary>
        /// The constructor creates only the item list, the writer, simulator and parameter
        /// registers, and MainFileMgmt. The main window size and the other registers stay null
        /// until their getters first run.
        /// </summary>
        public UiContentItemMapV3(UserAccount usrAcc)
        {
            iList = new List<UiContentItemV3>();
            wRegister = new WriterRegister();
            sRegister = new SimulatorRegister();
            parameterRegister = new ParameterRegister();
            userAccount = usrAcc;
            MainFileMgmt = new MainItemFileManagement();
        }

        /// <summary>
        /// Stores the account and copies it to every item currently in the list. Items added later
        /// keep whatever UserAccount they already carry.
        /// </summary>
        public void setUserAccount(UserAccount account)
        {
            userAccount = account;
            foreach (UiContentItemV3 item in iList)
            {
                item.UserAccount = account;
            }
        }

        public UserAccount getUserAccount()
        {
            return userAccount;
        }

        public void setOwner(string name)
        {
            owner = name;
        }

        public string getOwner()
        {
            return owner;
        }

        /// <summary>
        /// Each get...Register method creates its register on the first call when the field is
        /// null, then returns that same instance afterwards. Changes a caller makes to the returned
        /// object therefore stay in this map.
        /// </summary>
        public SimulatorRegister getSimulatorRegister()
        {
            if (sRegister == null)
            {
                sRegister = new SimulatorRegister();
            }

            return sRegister;

        }

        public WriterRegister getWriterRegister()
        {
            if (wRegister == null)
            {
                wRegister = new WriterRegister();
            }

            return wRegister;

        }
        public void setWriterRegister(WriterRegister newItem)
        {
            // Accepts null; the next getWriterRegister then creates a fresh default
            // WriterRegister.
            wRegister = newItem;
        }

        public VariableRegister getVariableRegister()
        {
            if (vRegister == null)
            {
                vRegister = new VariableRegister();
            }

            return vRegister;
        }

        public CodeAnalRegister getCodeAnaRegister()
        {
            if (cRegister == null)
            {
                cRegister = new CodeAnalRegister();
            }

            return cRegister;
        }

        public TunerRegister getTunerRegister()
        {
            if (tRegister == null)
            {
                tRegister =new TunerRegister();
            }

            return tRegister;
        }

        public HostBDRegister getHostBDRegister()
        {
            if (hRegister == null)
            {
                hRegister = new HostBDRegister();
            }
            return hRegister;
        }

        public FreeRunnerRegister getFreeRunnerRegister()
        {
            if (fRegister == null)
            {
                fRegister = new FreeRunnerRegister();
            }
            return fRegister;
        }

        public ParameterRegister getParameterWindowRegister()
        {
            if (parameterRegister == null)
            {
                parameterRegister = new ParameterRegister();
            }
            return parameterRegister;
        }

        public WindowSizeRegister getMainWindowSizeRegister()
        {
            if (mainWindowSize == null)
            {
                mainWindowSize = new WindowSizeRegister();
            }
            return mainWindowSize;
        }

        public void setMainWindowSizeRegister(WindowSizeRegister newSize)
        {
            // The incoming object replaces the field, so a later getMainWindowSizeRegister returns
            // that same instance, or a new default one if null was passed.
            mainWindowSize = new WindowSizeRegister();
            mainWindowSize = newSize;
        }

        /// <summary>
        /// glb_ui_collector에 있는 data를 가져옵니다.
        /// </summary>
        /// <returns></returns>
        public List<UiContentItemV3> GetiListCollector()
        {
            // Returns the internal list itself rather than a copy, so callers that add or remove
            // items change this map directly.
            return iList;
        }

        /// <summary>
        /// list를 대체합니다. 
        /// </summary>
        /// <param name="newList"></param>
        public void SetiListCollector(List<UiContentItemV3> newList)
        {
            // The map keeps the caller's list object, so later changes through either reference
            // affect both.
            iList = newList;
        }

        /// <summary>
        /// list의 갯수를 반환합니다.
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            return iList.Count;
        }

        /// <summary>
        /// list의 제일 마지막에 하나 추가합니다.
        /// </summary>
        /// <param name="register"></param>
        public void AddItem(UiContentItemV3 register)
        {
            iList.Add(register);
        }

        /// <summary>
        /// list의 index 자리에 register을 끼워 넣습니다.
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="register">끼워 넣고 싶은 Register</param>
        public void InsterItem(int index, UiContentItemV3 register)
        {
            // As with List.Insert, an index equal to the current count appends at the end.
            iList.Insert(index, register);
        }

        /// <summary>
        /// list의 index가 가리키는 UiContentItem을 register으로 대체합니다.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="register"></param>
        public void ModifyItem(int index, UiContentItemV3 register)
        {
            // An index at or past the end is ignored rather than appended, so ModifyItem can only
            // replace existing entries.
            if (index < iList.Count)
            {
                iList[index] = register;
            }
        }

        /// <summary>
        /// list의 index 자리를 제거합니다.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveItem(int index)
        {
            iList.RemoveAt(index);
        }

        /// <summary>
        /// list에 저장된 Item중 내가 원하는 Item을 입력으로 받아 같은 이름의 Item을 제거하는 함수.
        /// </summary>
        /// <param name="r"></param>
        public void RemoveItem(UiContentItemV3 r)
        {
            // Iterates over a copy so that removing from iList inside the loop does not invalidate
            // the enumerator. Items match by Name only, and only the first match is removed.
            foreach (UiContentItemV3 rg in new List<UiContentItemV3>(iList))
            {
                if (r.Name == rg.Name)
                {
                    iList.Remove(rg);
                    return;
                }
            }
        }

        /// <summary>
        /// list에 저장된 Item중 내가 원하는 Item OP을 입력으로 받아 같은 OP의 Item을 모두 제거하는 함수.
        /// </summary>
        /// <param name="selOp"></param>
        public void SelectedOp_Remove(DevOprMode selOp)
        {
            // Also loops over a copy, but continues after a match, so every item with the given Op
            // is removed; for example, three FW_DOWNLOAD items all go in one call.
            foreach (UiContentItemV3 orSelItem in new List<UiContentItemV3>(iList))
            {
                if (orSelItem.Op == selOp)
                {
                    iList.Remove(orSelItem);
                }
            }
        }

        /// <summary>
        /// Returns the first item in list order whose Op is FW_DOWNLOAD, or null when there is
        /// none. The copy is not needed for reading, but it keeps the loop independent of later
        /// list changes.
        /// </summary>
        public UiContentItemV3 getDownloadContentItem()
        {
            UiContentItemV3 contentData = null;
            foreach (UiContentItemV3 rg in new List<UiContentItemV3>(iList))
            {
                if (rg.Op == DevOprMode.FW_DOWNLOAD)
                {
                    contentData = rg;
                    break;
                }
            }
            return contentData;
        }

        /// <summary>
        /// list에 저장된 Item중 이름과 일치하는 item의 이름을 바꾸는 함수.
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        public void RenameItem(string oldName, string newName)
        {
            // Renames only the first item named oldName. If newName is already in use, two items
            // then share it, and the name-based RemoveItem will remove the earlier one.
            foreach (UiContentItemV3 rg in iList)
            {
                if (rg.Name == oldName)
                {
                    rg.Name = newName;
                    return;
                }
            }
        }

        /// <summary>
        /// list에 저장된 Item중 주소와 일치하는 item의 Enable 설정하는 함수.
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="en"></param>
        public void EnableItem(ushort addr, bool en)
        {
            // Goes through FindAddress, so only the first item at that address changes. Because
            // addr is a ushort, only items whose Address fits in 16 bits can be matched here.
            int i = FindAddress(addr);
            if (i >= 0)
            {
                iList[i].IsEnable = en;
            }
        }

        /// <summary>
        /// list에서 해당 index에 존재하는 데이터를 반환합니다.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public UiContentItemV3 GetItem(int index)
        {
            // Like List indexing, throws ArgumentOutOfRangeException for an index outside 0 to
            // Count minus 1.
            return iList[index];
        }

        /// <summary>
        /// list에서 해당 index를 제거합니다.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // Does the same as RemoveItem(int) and follows the same index rules.
            iList.RemoveAt(index);
        }

        /// <summary>
        /// list를 제거합니다.
        /// </summary>
        public void Clear()
        {
            iList.Clear();
        }

        /// <summary>
        /// list에서 HRD주소에 해당하는 index를 찾습니다.
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public int FindAddress(ushort addr)
        {
            // Widens addr to uint and returns the index of the first item whose Address equals it,
            // or -1 when none does. That is why EnableItem checks for i >= 0.
            return iList.FindIndex(rg => rg.Address == addr);
        }

    }
}
