/*
 * Exposes a panel test's settings to a property grid and, through ICustomTypeDescriptor, decides
 * on each property query which descriptors the grid sees. Most descriptor calls pass straight to
 * TypeDescriptor with the custom-descriptor lookup skipped. GetProperties filters the reflected
 * list by the current account and the DefaultDocEnable flag. The setters of the three document
 * properties raise PropertyChanged, so a bound grid can refresh and query again.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Main_App
{
    class PanelTestParamProperties : INotifyPropertyChanged, ICustomTypeDescriptor, ICustomDefaultDocSelectFunc
    {
        
        /// <summary>
        /// Starts from the feature utility's initial value; a GetProperties call made under any
        /// account other than ADMIN resets it to false.
        /// </summary>
        private bool _defaultDocEnable = DEFAULT_DOC_FEATURE_UTIL.GetDefaultDocEnableInitValue();
        private DefaultDocFileInformation _defaultDocInfo = DocFileInfoMethod.GetDefault(DocFileType.UNKNOWN);
        /// <summary>
        /// Backs ManualSelectedFilePath and starts empty rather than null.
        /// </summary>
        private string file = "";

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local before the null test means a handler removed on
            // another thread between the test and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler.Invoke(this, e);
            }
        }

        [Category("General")]
        public string Name
        {
            get;
            set;
        }

        [Category("General")]
        [DisplayName("Test Type")]
        public PanelTestType TestType
        {
            get;
            set;
        }

        [Category("PanelTestParameter")]
        [DisplayName("Default Document")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        public bool DefaultDocEnable
        {
            get{ return _defaultDocEnable; }
            set
            {
                _defaultDocEnable = value;
                OnPropertyChanged(nameof(DefaultDocEnable));
            }
        }

        [DisplayName("Default Document")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        [Editor(typeof(UC_PropertyGridStringComboBox), typeof(UC_PropertyGridStringComboBox))]
        public DefaultDocFileInformation DefaultDocInfo
        {
            get { return _defaultDocInfo; }
            set 
            {
                _defaultDocInfo = value;
                OnPropertyChanged(nameof(DefaultDocInfo));
            }
        }

        [DisplayName("Manual Load (Excel)")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
        [Editor(typeof(UserControlFileEditor), typeof(UserControlFileEditor))]
        public string ManualSelectedFilePath
        {
            get
            {
                return file;
            }
            set
            {
                file = value;
                OnPropertyChanged(nameof(ManualSelectedFilePath));
            }
        }

        [Category("Communication")]
        [DisplayName("Priorty")]
        public Communication_Priorty Priorty
        {
            get;
            set;
        }

        /// <summary>
        /// The true argument skips the custom type descriptor, so these calls read reflected
        /// metadata instead of calling back into this class.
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
            return null;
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
        /// The attribute filter is ignored, so this returns the same filtered list as the
        /// parameterless overload.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Every descriptor belongs to this instance; no property is delegated to another object.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            var prop = new PropertyDescriptorCollection(null);
            // Passing true bypasses this descriptor; without it, GetProperties would call itself.
            var basePropCollection = TypeDescriptor.GetProperties(this, true);

            foreach (PropertyDescriptor pd in basePropCollection)
            {
                // ADMIN sees DefaultDocEnable plus either DefaultDocInfo (when the flag is true)
                // or ManualSelectedFilePath (when it is false). Any other account never has
                // DefaultDocEnable added, and the flag is forced off.
                var acc = UserAccountDef.getCurrAccount();
                if (acc != UserAccount.ADMIN && UtilityMethod.GetMemberName(() => DefaultDocEnable).Equals(pd.Name))
                {

                    // Writing through the setter raises PropertyChanged while the list is still
                    // being built. Later iterations read the flag as it stands at that moment, so
                    // DefaultDocEnable's place in the reflected order decides whether
                    // DefaultDocInfo is hidden in this same pass.
                    if (DefaultDocEnable == true)
                    {
                        DefaultDocEnable = false;
                    }
                }
                else if (DefaultDocEnable == true && UtilityMethod.GetMemberName(() => ManualSelectedFilePath).Equals(pd.Name))
                {
                    //do nothing to skip the property added below.
                    continue;
                }
                else if (DefaultDocEnable == false && UtilityMethod.GetMemberName(() => DefaultDocInfo).Equals(pd.Name))
                {
                    continue;
                }
                else
                {
                    // Every descriptor not caught above lands here, including Name, TestType,
                    // Priorty and, for ADMIN, DefaultDocEnable.
                    prop.Add(pd);
                }
            }

            // A new collection is built on every call, so the grid must query again after the flag
            // changes to show the new set.
            return prop;
        }
    }
}
