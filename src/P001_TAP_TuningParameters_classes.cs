using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;


namespace Main_App
{
    public class PropertygridAdapter_AttributeClass
    {
        public string Category { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public bool IsReadOnly { get; set; }
    }

    [Serializable]
    public class TuningParamSheetVersion : ICloneable
    {
        private const int PARAM_SHEET_NAME_BYTE_SIZE    = 4;
        private const string PARAM_SHEET_INITIAL_VER_NAME = "unknown";

        public string TuningParamVer { get; set; }
        private byte[] InitialVerRaw;

        public TuningParamSheetVersion()
        {
            TuningParamVer = PARAM_SHEET_INITIAL_VER_NAME;
            InitialVerRaw  = Enumerable.Repeat<byte>(0xFF, PARAM_SHEET_NAME_BYTE_SIZE).ToArray();
            Console.WriteLine("");
        }

        public void UpdateTuningParamVersion(List<byte> rawVal)
        {
            byte[] parseVal = new byte[PARAM_SHEET_NAME_BYTE_SIZE];
            DataParserClass DataParser = new DataParserClass();
            int convVal = 0;

            string prevVerName = "";

            // Any length other than eight leaves TuningParamVer unchanged. rawVal must be
            // non-null, because Count is read outside the try.
            if (rawVal.Count == (PARAM_SHEET_NAME_BYTE_SIZE * 2))
            {
                try
                {
                    // Only the last four of the eight bytes are used, and in reverse order:
                    // rawVal[7] goes to parseVal[0], down to rawVal[4] into parseVal[3]. The first
                    // four bytes never affect the result.
                    parseVal[0] = rawVal.ToArray()[PARAM_SHEET_NAME_BYTE_SIZE * 2 - 1];
                    parseVal[1] = rawVal.ToArray()[PARAM_SHEET_NAME_BYTE_SIZE * 2 - 2];
                    parseVal[2] = rawVal.ToArray()[PARAM_SHEET_NAME_BYTE_SIZE * 2 - 3];
                    parseVal[3] = rawVal.ToArray()[PARAM_SHEET_NAME_BYTE_SIZE * 2 - 4];

                    // Four 0xFF bytes, the pattern held in InitialVerRaw, map to the initial name
                    // instead of being converted to characters.
                    if (InitialVerRaw.SequenceEqual(parseVal))
                    {
                        prevVerName = PARAM_SHEET_INITIAL_VER_NAME;
                    }
                    else
                    {
                        // convert array to integer
                        convVal = DataParser.ParsingByteToUnitSingle(parseVal, NumberOfBytes.WORD);
                        // convert integer to string on ASCII code
                        prevVerName = "";
                        for (int i = 0; i < PARAM_SHEET_NAME_BYTE_SIZE; i++)
                        {
                            // Each pass takes the next byte up from the least significant one and
                            // prepends it, so the most significant byte ends up first. For convVal
                            // 0x41424344 the passes give "D", "CD", "BCD", then "ABCD".
                            prevVerName = (((char)((convVal >> (8 * i)) & 0xFF)).ToString()) + prevVerName;
                        }
                    }
                    
                    TuningParamVer = prevVerName;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Parameter sheet name Read Error ::>> " + ex.Message);
                    // Any failure while parsing resets the version to the initial name rather than
                    // keeping the previous one.
                    TuningParamVer = PARAM_SHEET_INITIAL_VER_NAME;
                }
                Console.WriteLine("");
            }
        }

        public object Clone()
        {
            // Only the version string needs copying, because the default constructor already fills
            // InitialVerRaw with the same comparison bytes.
            TuningParamSheetVersion CloneInstance = new TuningParamSheetVersion()
            {
                TuningParamVer = TuningParamVer
            };

            return CloneInstance;
        }
    }

    [Serializable]
    public class AddressInfo : ICloneable
    {
        public UInt32 Default { get; set; }
        public UInt32 Store { get; set; }
        public UInt32 Apply { get; set; }

        public AddressInfo()
        {
            Default = 0;
            Store = 0;
            Apply = 0;
        }

        public object Clone()
        {
            AddressInfo CloneInstance = new AddressInfo()
            {
                Default = Default,
                Store = Store,
                Apply = Apply
            };

            return CloneInstance;
        }
    }

    [Serializable]
    public class PropAdditionalValue
    {
        public AddValType StoreType { get; set; }
        public object StoreVal { get; set; }
        public AddValType ApplyType { get; set; }
        public object ApplyVal { get; set; }
    }

    public static class PropDictionaryNameMethod
    {
        // 0 ~ 999 name pool.
        public static readonly string Header = "(";
        public static readonly int NumberWidth = 3;
        public static readonly string Tail = ")_";
        public static readonly int INVALID_INDEX = int.MaxValue;

        public static int PrefixIdxStrLength
        {
            get
            {
                // Length of a prefix whose index fits in three digits: 1 + 3 + 2 = 6. Wider
                // indices make a longer prefix.
                return Header.Length + NumberWidth + Tail.Length;
            }
        }

        /// <summary>
        /// Prefixes the name with the zero-padded index, so idx 5 and "Gain" give "(005)_Gain".
        /// NumberWidth is only a minimum width: 1234 gives "(1234)_Gain", which still parses back.
        /// </summary>
        public static string BuildPropKeyName(int idx, string paramName)
        {
            string retVal = "";
            try
            {
                string insertParamString = "{0:D";
                insertParamString += NumberWidth.ToString();
                insertParamString += "}";

                string sTempString = Header;
                sTempString += string.Format(insertParamString, idx);
                sTempString += Tail;
                retVal = paramName.Insert(0, sTempString);
            }
            catch
            {
                // Reached when paramName is null. The index here is not padded, so 5 gives
                // "(5)_UnknownName".
                string sOrgIdxString = idx.ToString();
                retVal = Header + sOrgIdxString + Tail;
                retVal += "UnknownName";
            }

            return retVal;
        }

        public static bool IsValidPropKeyName(string propName)
        {
            bool bIsValid = false;

            // Uses the first "(" and the first ")_". A built key always starts with its prefix, so
            // parentheses that came from brackets in the original name do not disturb it. A null
            // name throws.
            if (propName.Contains(Header))
            {
                if (propName.Contains(Tail))
                {
                    int indexHeader = propName.IndexOf(Header);
                    int indexTail = propName.IndexOf(Tail);

                    if (indexHeader < indexTail)
                    {
                        bIsValid = true;
                    }
                }
            }

            return bIsValid;
        }

        public static string GetOrgNameFromPropKeyName(string propName)
        {
            string retVal = propName;

            if (IsValidPropKeyName(propName))
            { 
                int indexHeader = propName.IndexOf(Header);
                int indexTail = propName.IndexOf(Tail);

                // Number of characters between the parentheses, e.g. 3 for "(005)_Gain" (header at
                // 0, tail at 4).
                int indexInterval = indexTail - indexHeader - 1;
                // For "(005)_Gain" this is 1 + 3 + 2 = 6, so Substring(6) gives "Gain". It counts
                // from the start of the string, which matches keys whose prefix begins at position
                // 0.
                int sTotalRemoveString = Header.Length + indexInterval + Tail.Length;

                // A key with nothing after the prefix is returned whole rather than as an empty
                // name.
                if (propName.Length > sTotalRemoveString)
                {
                    retVal = propName.Substring(sTotalRemoveString);
                }
            }

            return retVal;
        }

        public static int GetPropIndexFromPropKeyName(string propName)
        {
            int retVal = PropDictionaryNameMethod.INVALID_INDEX;

            if (IsValidPropKeyName(propName))
            {
                int indexHeader = propName.IndexOf(Header);
                int indexTail = propName.IndexOf(Tail);

                int indexInterval = indexTail - indexHeader - 1;
                string sPropIndex = propName.Substring(indexHeader + Header.Length, indexInterval);

                try
                {
                    // NumberStyles.Integer also accepts surrounding white space and a leading
                    // sign. Anything else, such as "(abc)_X", yields INVALID_INDEX.
                    retVal = Int32.Parse(sPropIndex, System.Globalization.NumberStyles.Integer);
                }
                catch
                {
                    retVal = PropDictionaryNameMethod.INVALID_INDEX;
                }
            }

            return retVal;
        }
    }

    [Serializable]
    public class ParamStream
    {
        private int _paramIndex = 0;
        private string _paramOriginalName = "";
        private string _paramPropKeyName = "";

        public ParamValueType   Type        { get; set; }
        public ParamSpecialString SpecialForm { get; set; }
        public int              ByteSize    { get; set; }
        public int ParamIndex
        {
            get { return _paramIndex; }
            set { 
                _paramIndex = value;
                // Setting either the index or the name rebuilds the key from both, so the key
                // follows whichever was set last. Until a name is set, the key is just the prefix,
                // e.g. "(000)_".
                _paramPropKeyName = PropDictionaryNameMethod.BuildPropKeyName(_paramIndex, _paramOriginalName);
            }
        }
        public String ParamOriginalName
        {
            get { return _paramOriginalName; }
            set {
                // The name is trimmed and has its square brackets turned into parentheses before
                // the key is built. A null name throws here.
                _paramOriginalName = modified_param_string(value);
                _paramPropKeyName = PropDictionaryNameMethod.BuildPropKeyName(_paramIndex, _paramOriginalName);
            }
        }
        public String ParamPropKeyName
        {
            get { return _paramPropKeyName; }
            set { 
                // Sets the key directly without touching the index or the name. The next change to
                // either one overwrites it.
                _paramPropKeyName = value;
            }
        }
        private string modified_param_string(string rawName)
        {
            return rawName.Trim()
                          .Replace("[", "(")
                          .Replace("]", ")");
        }
        public RW_Option        RW_Prop     { get; set; }
        public object           objVal      { get; set; }
        public object           ValRange_Min { get; set; }
        public object           ValRange_Max { get; set; }
        public string Usertype  { get; set; } = "";
        public PropAdditionalValue AddValue { get; set; } = new PropAdditionalValue();
        public AddressInfo      Addr        { get; set; } = new AddressInfo();
        public String Desc      { get; set; } = "";
        public string Note { get; set; } = "";

        public ParamStream(ParamValueType type)
        {
            Type = type;
        }
    }

    [Serializable]
    public class ParameterVariables
    {
        public int ItemCount
        {
            get
            {
                if (SelectedItems == null)
                {
                    return 0;
                }
                return SelectedItems.Count;
            }
        }
        public int VariablesTotalByteSize
        {
            get
            {
                int iTotalBytes = 0;
                // Sums the byte sizes of the selected sheet only, not of every stored sheet.
                foreach (KeyValuePair<string, ParamStream> item in SelectedItems)
                {
                    iTotalBytes += item.Value.ByteSize;
                }
                return iTotalBytes;
            }
        }
        public PARAM_AREA_SEL   ReadSelector        { get; set; }
        public string           SelectedSheetName   { get; set; }
        public List<String>     AllSheetNames       { get; set; }
        private Dictionary<String, Dictionary<string, ParamStream>> ParamSheets     = new Dictionary<String, Dictionary<string, ParamStream>>();
        private Dictionary<String, ParamStream>                     SelectedItems   = new Dictionary<string, ParamStream>();

        public ParameterVariables()
        {
            ReadSelector = PARAM_AREA_SEL.Default;
            ParamSheets = new Dictionary<String, Dictionary<string, ParamStream>>();
            AllSheetNames = new List<string>();
            SelectedSheetName = "";
        }

        public int getParamSheetCount()
        {
            return ParamSheets.Count;
        }
        /// <summary>
        /// Stores a copy of the dictionary, so adding or removing keys in additionalSheet later
        /// does not change the stored sheet. The ParamStream objects themselves are shared.
        /// </summary>
        public void InsertParamSheet(string sheetName, Dictionary<String, ParamStream> additionalSheet)
        {
            if (ParamSheets.ContainsKey(sheetName))
            {
                // Inserting an existing name replaces that sheet wholesale.
                ParamSheets[sheetName] = new Dictionary<String, ParamStream>(additionalSheet);
            }
            else
            {
                ParamSheets.Add(sheetName, new Dictionary<string, ParamStream>(additionalSheet));
            }

            if (!AllSheetNames.Contains(sheetName))
            {
                AllSheetNames.Add(sheetName);
            }

            // The inserted sheet becomes the selection only while the current selection has no
            // items. If an empty sheet is inserted first, the next insert is the one selected.
            if (SelectedItems.Count == 0)
            {
                SelectedSheetName = sheetName;
                SelectedItems = new Dictionary<String, ParamStream>(additionalSheet);
            }
        }
        /// <summary>
        /// Returns the newly selected name, or the current name unchanged when sheetName is not a
        /// stored sheet.
        /// </summary>
        public string SelectParamItem(string sheetName)
        {
            string prevSheetName = SelectedSheetName;
            if (ParamSheets.ContainsKey(sheetName))
            {
                SelectedSheetName = sheetName;
                // The selection is a copy of the sheet's dictionary, which is why SetParamStream
                // copies it back to keep both key sets alike.
                SelectedItems = new Dictionary<String, ParamStream>(ParamSheets[sheetName]);
                prevSheetName = sheetName;
            }

            return prevSheetName;
        }
        public Dictionary<String, ParamStream> getList()
        {
            if (SelectedItems == null)
            {
                SelectedItems = new Dictionary<String, ParamStream>();
            }

            // Callers get a new dictionary, so adding or removing entries does not alter the
            // selection. Edits to the ParamStream objects still do.
            return new Dictionary<String, ParamStream>(SelectedItems);
        }
        public AddressInfo getStartAddress()
        {
            AddressInfo AddrInfo = new AddressInfo();
            if (SelectedItems != null)
            {
                // Takes the first entry in dictionary enumeration order and returns a clone of its
                // addresses, so changes to the result do not reach the stored entry.
                ParamStream addrInfo = SelectedItems.Values.ToArray()[0];
                AddrInfo = addrInfo.Addr.Clone() as AddressInfo;
            }
            return AddrInfo;
        }
        public void SetParamStream(string keyVal, object setValue)
        {
            if ((SelectedItems != null) && SelectedItems.ContainsKey(keyVal))
            {
                // This changes the shared ParamStream object, so the new value is visible through
                // the stored sheet and through any dictionary handed out earlier by getList.
                SelectedItems[keyVal].objVal = setValue;
                ParamSheets[SelectedSheetName] = new Dictionary<String, ParamStream>(SelectedItems);    // for sync.
            }
        }
        public ParamStream GetParamStream(string keyVal)
        {
            if ((SelectedItems != null) && SelectedItems.ContainsKey(keyVal))
            {
                return SelectedItems[keyVal] as ParamStream;
            }

            return null;
        }
    }

    [Serializable]
    public class CustomProperty
    {
        private int propertyOrder = 0;

        public UInt32 address { get; private set; }

        private string sName = string.Empty;
        private string sCategory = string.Empty;
        private bool bReadOnly = false;
        private bool bVisible = true;
        private object objValue;
        private string desc = string.Empty;

        private object minValue;
        private object maxValue;

        public object readedValue;
        private string originalDataType;

        /// <summary>
        /// This form leaves both bounds null, so Value is never clamped.
        /// </summary>
        public CustomProperty(UInt32 addr, string sName, string sCategory, object value, bool bReadOnly, bool bVisible, string sDesc)
        {
            this.sName = sName;
            this.sCategory = sCategory;
            this.objValue = value;
            this.bReadOnly = bReadOnly;
            this.bVisible = bVisible;
            this.desc = sDesc;
            this.address = addr;
            this.readedValue = value;
        }

        public CustomProperty(UInt32 addr, string sName, string sCategory, object value, object minValue, object maxValue, bool bReadOnly, bool bVisible, string sDesc, int propertyOrder, string oDataType)
        {
            this.sName = sName;
            this.sCategory = sCategory;
            this.objValue = value;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.bReadOnly = bReadOnly;
            this.bVisible = bVisible;
            this.desc = sDesc;
            this.address = addr;
            this.readedValue = value;
            this.propertyOrder = propertyOrder;
            this.originalDataType = oDataType;
        }

        public bool ReadOnly
        {
            get
            {
                return this.bReadOnly;
            }
        }

        public string Description
        {
            get
            {
                return this.desc;
            }
        }

        public string Name
        {
            get
            {
                return this.sName;
            }
        }

        public string Category
        {
            get
            {
                return this.sCategory;
            }
        }
        public int PropertyOrder
        {
            get
            {
                return this.propertyOrder;
            }
        }

        public bool Visible
        {
            get
            {
                return this.bVisible;
            }
        }

        public string OriganalDataType
        {
            get
            {
                return this.originalDataType;
            }
        }

        public object Value
        {
            // Reading also clamps: a stored value outside the range is replaced by the bound, and
            // the bound is kept. Clamping applies only to int, double and uint values, and only
            // when both bounds are set. Other types pass through.
            get
            {
                if (this.minValue != null && this.maxValue != null)
                {

                    // The bounds must box the same type as the value, because unboxing to a
                    // different type throws. An int value needs int bounds.
                    if (this.objValue.GetType() == typeof(int))
                    {
                        if ((int)this.objValue < (int)this.minValue)
                        {
                            this.objValue = this.minValue;

                        }
                        else if ((int)this.objValue > (int)this.maxValue)
                        {
                            this.objValue = this.maxValue;
                        }

                        return this.objValue;
                    }
                    else if (this.objValue.GetType() == typeof(double))
                    {
                        if ((double)this.objValue < (double)this.minValue)
                        {
                            this.objValue = this.minValue;
                        }
                        else if ((double)this.objValue > (double)this.maxValue)
                        {
                            this.objValue = this.maxValue;
                        }

                        return this.objValue;
                    }
                    else if (this.objValue.GetType() == typeof(uint))
                    {
                        if ((uint)this.objValue < (uint)this.minValue)
                        {
                            this.objValue = this.minValue;
                        }
                        else if ((uint)this.objValue > (uint)this.maxValue)
                        {
                            this.objValue = this.maxValue;
                        }

                        return this.objValue;
                    }
                    else
                    {
                        return this.objValue;
                    }
                }
                else
                {
                    return this.objValue;
                }
            }
            // Writes are clamped the same way: with bounds 0 and 100, writing 150 stores 100.
            // readedValue keeps the construction value and is not changed here.
            set
            {
                if (this.minValue != null && this.maxValue != null)
                {
                    if (value.GetType() == typeof(int))
                    {
                        if ((int)value < (int)this.minValue)
                        {
                            this.objValue = this.minValue;
                        }
                        else if ((int)value > (int)this.maxValue)
                        {
                            this.objValue = this.maxValue;
                        }
                        else
                        {
                            this.objValue = value;
                        }
                    }
                    else if (value.GetType() == typeof(double))
                    {
                        if ((double)value < (double)this.minValue)
                        {
                            this.objValue = this.minValue;
                        }
                        else if ((double)value > (double)this.maxValue)
                        {
                            this.objValue = this.maxValue;
                        }
                        else
                        {
                            this.objValue = value;
                        }
                    }
                    else if (value.GetType() == typeof(uint))
                    {
                        if ((uint)value < (uint)this.minValue)
                        {
                            this.objValue = this.minValue;
                        }
                        else if ((uint)value > (uint)this.maxValue)
                        {
                            this.objValue = this.maxValue;
                        }
                        else
                        {
                            this.objValue = value;
                        }
                    }
                    else
                    {
                        this.objValue = value;
                    }
                }
                else
                {
                    this.objValue = value;
                }
            }
        }

        public object MinValue
        {
            get
            {
                return this.minValue;
            }
        }

        public object MaxValue
        {
            get
            {
                return this.maxValue;
            }
        }
    }

    [Serializable]
    public class CustomPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        private CustomProperty m_Property;

        public CustomPropertyDescriptor(CustomProperty myProperty, Attribute[] attrs) : base(myProperty.Name, attrs)
        {
            m_Property = myProperty;
        }

        public CustomPropertyDescriptor(CustomProperty myProperty) : base(myProperty.Name, null)
        {
            m_Property = myProperty;
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override System.Type ComponentType
        {
            get
            {
                return typeof(CustomPropertyDescriptor);
            }
        }

        public override object GetValue(object component)
        {
            return m_Property.Value;
        }

        public override string Description
        {
            get
            {
                return m_Property.Description;
            }
        }

        public override string Category
        {
            get
            {
                return m_Property.Category;
            }
        }

        public override string DisplayName
        {
            get
            {
                // The address is padded to eight hex digits, so address 0x1A with the name "Gain"
                // shows as "0x0000001A : Gain".
                return string.Format("0x{0:X08} : ", m_Property.address) + m_Property.Name;
            }
        }
        public UInt32 Address
        {
            get
            {
                return m_Property.address;
            }
        }

        public object Value
        {
            get
            {
                return m_Property.Value;
            }
        }

        public override bool IsReadOnly
        {
            get { return m_Property.ReadOnly; }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Returning false means the grid never marks a value as changed from its default.
            return false;
        }

        public override void SetValue(object component, object value)
        {
            m_Property.Value = value;
        }

        public override System.Type PropertyType
        {
            // Taken from the current value's runtime type, so the value must not be null.
            get { return m_Property.Value.GetType(); }
        }

        public override bool IsBrowsable
        {
            get { return m_Property.Visible; }
        }

        protected override void FillAttributes(System.Collections.IList attributeList)
        {
            attributeList.Add(new DisplayNameAttribute(string.Format("0x{0:X08} : ", m_Property.address) + m_Property.Name));
            attributeList.Add(new CategoryAttribute(m_Property.Category));
            attributeList.Add(new DescriptionAttribute(m_Property.Description));
            attributeList.Add(new EditorAttribute(typeof(RegisterHexPropertyValueEditor), typeof(RegisterHexPropertyValueEditor)));
            // Makes the grid re-read all properties after an edit, so a value clamped by
            // CustomProperty shows what was actually stored.
            attributeList.Add(new RefreshPropertiesAttribute(RefreshProperties.All));
        }
    }

    [Serializable]
    public class SimpleNameVariable : ICloneable
    {
        public Dictionary<int, String> NameList { get; set; }

        public SimpleNameVariable()
        {
            NameList = new Dictionary<int, string>();
            NameList.Clear();
        }

        public void InsertList(Dictionary<int, string> newItems)
        {
            // Replaces the whole list with a copy of newItems rather than merging.
            NameList = new Dictionary<int, string>(newItems);
        }

        public object Clone()
        {
            SimpleNameVariable CloneInstance = new SimpleNameVariable()
            {
                NameList = new Dictionary<int, string>(this.NameList)
            };

            return CloneInstance;
        }
    }
}
