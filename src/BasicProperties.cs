/*
 * Holds settings shown in a property grid under the General, Communication and Extension Feature
 * categories, and exposes them through a custom type descriptor. Most descriptor queries go to
 * TypeDescriptor's default reflection. The property list, however, drops sign unless numberbase is
 * Decimal. The numberbase setter raises PropertyChanged so listeners can react when that visible
 * set changes.
 */
using System;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Main_App
{
    class BasicProperties : IPropertyGridCommonComplete, ICustomTypeDescriptor, INotifyPropertyChanged
    {
        #region name
        [Category("General"), PropertyOrder(0)]
        public string Name { get; set; }
        #endregion

        #region name option
        /// <summary>
        /// Carries the same PropertyOrder value as Name.
        /// </summary>
        [Category("General"), DisplayName("Option for Name"), PropertyOrder(0)]
        public bool NameOption { get; set; }
        #endregion

        #region Address
        [Category("General"), PropertyOrder(1)]
        [Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public uint Address { get; set; }
        #endregion

        #region Length
        [Category("General"), PropertyOrder(2)]
        public ushort Length { get; set; }
        #endregion

        #region Length unit
        [Category("General"), DisplayName("Unit of length"), PropertyOrder(3)]
        public NumberOfBytes UnitOfLength { get; set; }
        #endregion       

        #region Number Base
        /// <summary>
        /// Backing field for numberbase, read by GetProperties to decide whether sign is listed.
        /// </summary>
        NumberBase nBase;
        [Category("General"), DisplayName("Number Base"), PropertyOrder(4)]
        public NumberBase numberbase
        {
            get { return nBase; }

            set
            {
                nBase = value;
                // Only this setter raises PropertyChanged, because changing the base changes which
                // properties GetProperties returns.
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("numberbase"));
            }
        }
        #endregion
       

        #region Sign
        [Category("General"), PropertyOrder(5), DisplayName("Sign")]
        public Sign sign { get; set; }
        #endregion

        [Category("Communication"), DisplayName("Priorty")]
        public Communication_Priorty Priorty { get; set; }

        [Category("Extension Feature"), DisplayName("Auto Running")]
        public bool AutoRunning { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;


        #region ICustomTypeDescriptor
        public AttributeCollection GetAttributes()
        {
            // Passing true skips this type's own custom descriptor, so the call uses default
            // reflection instead of calling back into these methods.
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
        /// The attribute filter is ignored, so every caller gets the same filtered set as the
        /// parameterless overload.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection filtered = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this, true))
            {
                // With numberbase set to Decimal, sign is kept; with any other base it is skipped
                // and left out of the returned collection.
                if (pd.Name == "sign" && numberbase != NumberBase.Decimal)
                    continue;

                filtered.Add(pd);
            }

            return filtered;
        }

        /// <summary>
        /// Every descriptor is resolved against this same instance.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion
    }
}
