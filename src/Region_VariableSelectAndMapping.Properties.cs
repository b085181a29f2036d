/*
 * Defines three settings objects for an Xceed WPF property grid and a stub preparation worker. The
 * category, order, display-name and editor attributes decide where and how each value appears in
 * the grid. Each settings class implements ICustomTypeDescriptor, so the list of properties the
 * grid gets comes from its own GetProperties, which filters the reflected descriptors by the
 * object's current values each time it is called. Some setters raise PropertyChanged, and the
 * values they change are the same ones GetProperties tests. The final namespace holds progress-bar
 * constants and a worker whose Do reports success straight away.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Reflection;

#region Exported class
using System.Windows.Controls;


#region GraphProperties
namespace Main_App
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

    /// <summary>
    /// Categories are ordered by these indexes. PropertyOrder numbers run across categories, so the
    /// Extension Feature properties use 13 to 16 even though their category sorts third.
    /// </summary>
    [CategoryOrder("General", 0)]
    [CategoryOrder("Graph Type", 1)]
    [CategoryOrder("Extension Feature", 2)]
    [CategoryOrder("Range of axis", 3)]
    [CategoryOrder("Graph Option", 4)]
    [CategoryOrder("Communication", 5)]
    class GraphProperties : IPropertyGridCommonComplete, INotifyPropertyChanged, ICustomTypeDescriptor
    {
        #region General
        [Category("General")]
        [PropertyOrderAttribute(0)]
        public string Name { get; set; }

        [Category("General")]
        [PropertyOrderAttribute(1)]
        [Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public uint Address { get; set; }

        [Category("General")]
        [PropertyOrderAttribute(2)]
        public UInt16 Length { get; set; }

        [Category("General")]
        [PropertyOrderAttribute(3)]
        [DisplayName("Unit of length")]
        public Main_App.NumberOfBytes UnitOfLength { get; set; }

        [Category("General")]
        [PropertyOrderAttribute(4)]
        [DisplayName("Sign")]
        public Main_App.Sign sign { get; set; }
        #endregion

        #region Graph Type
        /// <summary>
        /// Backing field for GraphType. GetProperties reads it to drop NumberOfData when the graph
        /// type is Bar.
        /// </summary>
        GraphPrioty graphType;
        [Category("Graph Type")]
        [PropertyOrderAttribute(5)]
        [DisplayName("Graph Type")]

        public GraphPrioty GraphType
        {
            get
            {
                return graphType;
            }
            set
            {
                graphType = value;
                // Notifies after the field is written, so a listener that reads GraphType sees the
                // new value.
                OnPropertyChanged("GraphType");
            }
        }

        [Category("Graph Type")]
        [PropertyOrderAttribute(6)]
        [DisplayName("Number of data")]
        public int NumberOfData { get; set; }
        #endregion


        #region Extension Feature
        [Category("Extension Feature")]
        [PropertyOrderAttribute(13)]
        [DisplayName("Auto Running")]
        public bool AutoRunning { get; set; }


        /// <summary>
        /// Backing field for IsZigZag. While it is false, GetProperties drops both the axis-name
        /// prefix and suffix.
        /// </summary>
        bool isZigZag;
        [Category("Extension Feature")]
        [PropertyOrderAttribute(14)]
        [DisplayName("ZigZag View")]
        public bool IsZigZag
        {
            get
            {
                return isZigZag;
            }
            set
            {
                isZigZag = value;
                // Notifies under the name GraphType, the same name the GraphType and IsAuto
                // setters use, so a listener keyed on that one name hears changes to all three
                // properties.
                OnPropertyChanged("GraphType");
            }
        }

        /// <summary>
        /// Listed only while IsZigZag is true. Unlike IsZigZag, this setter and the suffix setter
        /// raise no change notification.
        /// </summary>
        string axisName_Prefix;
        [Category("Extension Feature")]
        [PropertyOrderAttribute(15)]
        [DisplayName("Prefix of Axis Name")]
        public string GraphProp_ZigzagAxisName_Prefix
        {
            get
            {
                return axisName_Prefix;
            }
            set
            {
                axisName_Prefix = value;
            }
        }

        string axisName_Suffix;
        [Category("Extension Feature")]
        [PropertyOrderAttribute(16)]
        [DisplayName("Suffix of Axis Name")]
        public string GraphProp_ZigzagAxisName_Suffix
        {
            get
            {
                return axisName_Suffix;
            }
            set
            {
                axisName_Suffix = value;
            }
        }
        #endregion
        

        #region Range of axis
        /// <summary>
        /// Backing field for IsAuto. While it is true, GetProperties drops Minimum and Maximum.
        /// </summary>
        bool isAuto;
        [Category("Range of axis")]
        [PropertyOrderAttribute(7)]
        [DisplayName("Auto")]
        public bool IsAuto
        {
            get
            {
                return isAuto;
            }
            set
            {
                isAuto = value;
                OnPropertyChanged("GraphType");
            }
        }

        /// <summary>
        /// Neither setter checks the value against the other bound, so Minimum may be set above
        /// Maximum.
        /// </summary>
        [Category("Range of axis")]
        [PropertyOrderAttribute(8)]
        public int Minimum { get; set; }

        [Category("Range of axis")]
        [PropertyOrderAttribute(9)]
        public int Maximum { get; set; }
        #endregion


        #region Graph Option
        [Category("Graph Option")]
        [PropertyOrderAttribute(10)]
        [DisplayName("Kind of graph")]
        public Visifire.Charts.RenderAs_MultiSeries KindOfChart { get; set; }


        [Category("Graph Option")]
        [PropertyOrderAttribute(11)]
        [DisplayName("Show Label")]
        public bool isShowLabel { get; set; }


        [Category("Graph Option")]
        [PropertyOrderAttribute(12)]
        [DisplayName("View 3D")]
        public bool isView3D { get; set; }
        #endregion
        
        #region Communication
        [Category("Communication")]
        [PropertyOrderAttribute(17)]
        [DisplayName("Priorty")]
        public Communication_Priorty Priorty { get; set; }
        #endregion


        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region ICustomTypeDescript Members

        /// <summary>
        /// Every TypeDescriptor call here passes true for noCustomTypeDesc, which makes
        /// TypeDescriptor ignore this object's own descriptor methods. Without it these methods
        /// would call themselves again.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            // Returning null means the object reports no component name.
            return null;
        }

        public System.ComponentModel.TypeConverter GetConverter()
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
            // No class-level editor is supplied. The per-property Editor attributes still travel
            // on each property descriptor.
            return null;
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
        /// The attribute filter is ignored, so callers get the same value-based list whatever
        /// attributes they pass.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {

            // Builds a new collection on every call, so the result follows the current values. For
            // example, GraphType Bar, IsAuto true and IsZigZag false drop NumberOfData, Minimum,
            // Maximum and both axis-name entries, and every other descriptor passes through.
            PropertyDescriptorCollection tmp = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this, true))
            {
                // The tests compare descriptor names as plain strings, so renaming any of these
                // properties makes its test stop matching and the property is then always shown.
                if (prop.Name == "NumberOfData" && GraphType == GraphPrioty.Bar)
                    continue;
                if (prop.Name == "Minimum" && IsAuto)
                    continue;
                if (prop.Name == "Maximum" && IsAuto)
                    continue;

                if (prop.Name == "GraphProp_ZigzagAxisName_Prefix" && IsZigZag == false)
                    continue;
                if (prop.Name == "GraphProp_ZigzagAxisName_Suffix" && IsZigZag == false)
                    continue;
                tmp.Add(prop);
            }
            return tmp;
        }

        /// <summary>
        /// Every descriptor acts on this same instance.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }

}
#endregion


#region NodesProperties
namespace Main_App
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows;
    using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

    /// <summary>
    /// AutoRunning's category, Extension Feature, has no CategoryOrder entry here, unlike the seven
    /// categories that are listed.
    /// </summary>
    [CategoryOrder("General", 0)]
    [CategoryOrder("Construction", 1)]
    [CategoryOrder("Color", 2)]
    [CategoryOrder("Communication", 3)]
    [CategoryOrder("Node Data Visibility", 4)]
    [CategoryOrder("Overlap View Control - Group", 5)]
    [CategoryOrder("Overlap View Control - Screen", 6)]
    class NodesProperties : IPropertyGridCommonComplete, INotifyPropertyChanged, ICustomTypeDescriptor
    {
        #region General
        [Category("General")]
        [PropertyOrderAttribute(0)]
        public string Name { get; set; }

        [Category("General")]
        [PropertyOrderAttribute(1)]
        [Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public uint Address { get; set; }

        [Category("General")]
        [PropertyOrderAttribute(2)]
        public UInt16 Length { get; set; }

        [Category("General")]
        [PropertyOrderAttribute(3)]
        [DisplayName("Unit of length")]
        public Main_App.NumberOfBytes UnitOfLength { get; set; }

        /// <summary>
        /// Backing field for numberbase. GetProperties shows sign only while this equals
        /// NumberBase.Decimal.
        /// </summary>
        NumberBase nBase;
        [Category("General")]
        [PropertyOrderAttribute(4)]
        [DisplayName("Number Base")]
        public Main_App.NumberBase numberbase
        {
            get
            {
                return nBase;
            }
            set
            {
                nBase = value;
                // Raises the event inline instead of through a helper method, which this class
                // does not have.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("numberbase"));
            }
        }

        [Category("General")]
        [PropertyOrderAttribute(5)]
        [DisplayName("Sign")]
        public Main_App.Sign sign { get; set; }
        #endregion

        #region Construction
        /// <summary>
        /// The Row and Column setters both clamp their input to at least 1 and then rewrite Length
        /// as row times column. Column starts at 0, so setting Row alone gives Length 0. For
        /// example, Row 4 and then Column 8 gives Length 32.
        /// </summary>
        int row;
        [Category("Construction")]
        [PropertyOrderAttribute(5)]
        public int Row
        {
            get
            {
                return row;
            }
            set
            {
                row = (value < 1) ? 1 : value;
                // The UInt16 cast keeps only the low 16 bits when not in a checked context. For
                // example, 300 times 300 is 90000, which becomes 24464.
                this.Length = (UInt16)(this.row * this.column);
            }
        }

        int column;
        [Category("Construction")]
        [PropertyOrderAttribute(6)]
        public int Column
        {
            get
            {
                return column;
            }
            set
            {
                column = (value < 1) ? 1 : value;
                // Uses the stored row, so a Column set before any Row gives Length 0 until Row is
                // set.
                this.Length = (UInt16)(this.row * this.column);
            }
        }

        [Category("Construction")]
        [PropertyOrderAttribute(7)]
        [DisplayName("Turn of expression")]
        public Main_App.TurnOfExpression exp { get; set; }

        #endregion

        #region Color
        [Category("Color")]
        [PropertyOrderAttribute(7)]
        public int Min { get; set; }

        [Category("Color")]
        [PropertyOrderAttribute(8)]
        public int Max { get; set; }
        #endregion

        #region Communication

        /// <summary>
        /// Without a PropertyOrder attribute, this property and AutoRunning are placed by the
        /// grid's default ordering within their categories.
        /// </summary>
        [Category("Communication")]
        [DisplayName("Priorty")]
        public Communication_Priorty Priorty { get; set; }
        #endregion

        #region Extended Function
        [Category("Extension Feature")]
        [DisplayName("Auto Running")]
        public bool AutoRunning { get; set; }
        #endregion

        #region <<<Visibility of Node Data>>>
        [Category("Node Data Visibility")]
        [DisplayName("Node Data Enable")]
        [PropertyOrderAttribute(8)]
        public bool nodeViewData_Enable { get; set; }
        #endregion

        #region Overlap View Control - Group
        [Category("Overlap View Control - Group")]
        [PropertyOrderAttribute(9)]
        [DisplayName("Group <Area>")]
        public bool Overlap_GroupArea { get; set; }

        [Category("Overlap View Control - Group")]
        [PropertyOrderAttribute(10)]
        [DisplayName("Group <Max Signal>")]
        public bool Overlap_GroupMaxSignal { get; set; }
        #endregion

        #region Overlap View Control - Screen

        [Category("Overlap View Control - Screen")]
        [DisplayName("DrawView")]
        [PropertyOrderAttribute(11)]
        public bool overlap_DrawView { get; set; }
        #endregion


        #region ICustomTypeDescript Members
        public event PropertyChangedEventHandler PropertyChanged;

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return null;
        }

        public System.ComponentModel.TypeConverter GetConverter()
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
            return null;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Starts empty and keeps only the descriptors that pass both name tests below.
            PropertyDescriptorCollection tmp = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this, true))
            {
                // A numberbase of anything other than Decimal hides sign. The sign value itself is
                // kept.
                if (prop.Name == "sign" && this.numberbase != NumberBase.Decimal)
                    continue;
                // Length is never listed, so the grid cannot edit it directly. Its value comes
                // from the Row and Column setters or from code that sets it.
                if (prop.Name == "Length")
                    continue;
                tmp.Add(prop);
            }
            return tmp;
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }


        #endregion

    }


}
#endregion

#region RegisterProperties
namespace Main_App
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows;
    using System.Runtime.CompilerServices;
    using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

    /// <summary>
    /// Holds register settings. Whether a default document or a manually picked Excel file is
    /// offered depends on DefaultDocEnable and on the current user account, both checked in
    /// GetProperties.
    /// </summary>
    class RegisterProperties : INotifyPropertyChanged, ICustomTypeDescriptor, ICustomDefaultDocSelectFunc
    {
        #region Property Define

        #region General
        [Category("General")]
        public string Name { get; set; }
        #endregion

        #region Register
        #region Default Doc Enable
        /// <summary>
        /// The starting value comes from the helper when the object is built, not from the
        /// attribute metadata.
        /// </summary>
        private bool _defaultDocEnable = DEFAULT_DOC_FEATURE_UTIL.GetDefaultDocEnableInitValue();

        [Category("Register")]
        [DisplayName("Default Document")]
        [PropertyOrderAttribute(0)]
        public bool DefaultDocEnable
        {
            get { return _defaultDocEnable; }
            set
            {
                _defaultDocEnable = value;
                // CallerMemberName fills in DefaultDocEnable as the notified name.
                OnPropertyChanged();
            }
        }
        #endregion

        #region Select Default Doc
        /// <summary>
        /// Starts from the DocFileType.UNKNOWN default information until a selection replaces it.
        /// </summary>
        private DefaultDocFileInformation _defaultDocInfo =
            DocFileInfoMethod.GetDefault(DocFileType.UNKNOWN);

        /// <summary>
        /// This property and ManualSelectedFilePath carry no Category attribute, unlike the
        /// Register-category flag above them.
        /// </summary>
        [DisplayName("Default Document")]
        [PropertyOrderAttribute(1)]
        [Editor(typeof(UC_PropertyGridStringComboBox), typeof(UC_PropertyGridStringComboBox))]
        public DefaultDocFileInformation DefaultDocInfo
        {
            get { return _defaultDocInfo; }
            set
            {
                _defaultDocInfo = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Select Doc when Register
        /// <summary>
        /// Starts as an empty string, so readers get "" rather than null before a file is chosen.
        /// </summary>
        string file = "";
        [DisplayName("Manual Load (Excel)")]
        [Editor(typeof(UserControlFileEditor), typeof(UserControlFileEditor))]
        [PropertyOrderAttribute(2)]

        public string ManualSelectedFilePath
        {
            get
            {
                return file;
            }
            set
            {
                file = value;
                OnPropertyChanged();
            }
        }
        #endregion
        #endregion

        #region Communication
        [Category("Communication")]
        [DisplayName("Priorty")]
        public Communication_Priorty Priorty { get; set; }
        #endregion

        #endregion


        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CompareExchange with null as both the new value and the comparand never changes the
            // field. It only reads the delegate into a local, so the null test and the call use
            // the same handler even if subscribers change in between.
            PropertyChangedEventHandler handler = System.Threading.Interlocked
                .CompareExchange(ref PropertyChanged, null, null);
            if (handler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }
        }
        #endregion

        #region ICustomTypeDescript Members
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return null;
        }

        public System.ComponentModel.TypeConverter GetConverter()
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
            return null;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetProperties();
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // The entry shown depends on the branch taken. For an admin with DefaultDocEnable
            // true, ManualSelectedFilePath is dropped. With it false, DefaultDocInfo is dropped.
            // Name and Priorty are never filtered.
            var tmp = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this, true))
            {
                // The account is fetched again for each descriptor, so every test uses the current
                // account.
                UserAccount currAccount = UserAccountDef.getCurrAccount();
                // The name from GetMemberName is compared with the descriptor name, so the test
                // follows the property symbol rather than a hard-coded string.
                if (currAccount != UserAccount.ADMIN &&
                    UtilityMethod.GetMemberName<bool>(() => DefaultDocEnable)
                    .Equals(prop.Name))
                {
                    // Listing properties as a non-admin clears DefaultDocEnable and raises
                    // PropertyChanged through the setter. Descriptors examined after that point in
                    // this same loop take the false branch and drop DefaultDocInfo.
                    if (DefaultDocEnable)
                    {
                        /* disable --> hidden */
                        DefaultDocEnable = false;
                    }
                    // Non-admin users never see the flag itself.
                    continue;
                }
                else if (DefaultDocEnable)
                {
                    // While the default document is enabled, the manual file path is hidden.
                    if (UtilityMethod.GetMemberName<string>(() => ManualSelectedFilePath)
                        .Equals(prop.Name))
                    {
                        continue;
                    }
                }
                else /* !DefaultDocEnable */
                {
                    // While the default document is disabled, the default document selector is
                    // hidden instead.
                    if (UtilityMethod.GetMemberName<DefaultDocFileInformation>(() => DefaultDocInfo)
                        .Equals(prop.Name))
                    {
                        continue;
                    }
                }

                tmp.Add(prop);
            }
            return tmp;

        }
        #endregion
    }
}


#endregion
#endregion


namespace Main_App
{
    public static class PROG_BAR
    {
        #region Common    
        /// <summary>
        /// Both constants are 10, so a bar set to this value with this maximum is at its maximum.
        /// </summary>
        public static readonly double PREPARE_FAIL_VALUE = 10;
        public static readonly double PREPARE_FAIL_MAXIMUM = 10;
        #endregion
    }

    public class WorkerProcessPrepareWork : BaseDownloader
    {
        public override event EventHandler OnWorkerComplete;

        /// <summary>
        /// Does no download work. It reports SUCCESS with a null second argument synchronously, on
        /// the caller's thread, during the call to Do.
        /// </summary>
        public override void Do()
        {
            // Nothing is raised when no handler is attached, so the success result is then lost.
            if (OnWorkerComplete != null)
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
        }
    }
}
