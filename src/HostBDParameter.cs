/*
 * Holds the host board's power settings and version numbers in a form a WPF property grid can show
 * and edit, and that can also be serialized and copied. The grid reads properties through the
 * custom type descriptor methods at the bottom. Those methods pass on the reflected properties but
 * switch the two version entries to read-only at run time. The three power setters notify
 * listeners under the single name "hostBDParam", so a listener learns that a power setting changed
 * but not which one. The version setters notify nobody, and the constructor runs Initialize to set
 * every default.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Main_App
{
    [Serializable()]
    public class HostBDParameter : ICustomTypeDescriptor, INotifyPropertyChanged, ICloneable
    {
        public enum OUT_SEL
        {
            OUT_SEL_IOVDD = 0,
            OUT_SEL_PVDD = 1,
        }
        /// <summary>
        /// Codes run from 0 to 15 with no gaps, so any code above 15 that is cast into this enum
        /// names no member.
        /// </summary>
        public enum OUT_VOLT
        {
            OUT_VOLT_0P000 = 0,
            OUT_VOLT_0P800 = 1,
            OUT_VOLT_1P000 = 2,
            OUT_VOLT_1P025 = 3,
            OUT_VOLT_1P050 = 4,

            OUT_VOLT_1P200 = 5,
            OUT_VOLT_1P250 = 6,
            OUT_VOLT_1P300 = 7,
            OUT_VOLT_1P500 = 8,
            OUT_VOLT_1P800 = 9,

            OUT_VOLT_2P200 = 10,
            OUT_VOLT_2P500 = 11,
            OUT_VOLT_2P600 = 12,
            OUT_VOLT_2P800 = 13,
            OUT_VOLT_3P000 = 14,

            OUT_VOLT_3P300 = 15,
        }


        // The RESET pins voltage depends on the level of connection
        OUT_SEL reset_level;
        // Screen IC PVDD voltage
        OUT_VOLT voltage_pvdd;
        // Screen IC IOVDD voltage
        OUT_VOLT voltage_iovdd;

        // Host Board Version
        UInt16 hostBDHWVer;
        UInt16 hostBDFWVer;

        /// <summary>
        /// MemberwiseClone copies each field. All five settings are value types, so the copy's
        /// settings are independent. The PropertyChanged delegate is copied too, so the clone
        /// starts with the same subscribers.
        /// </summary>
        public Object Clone()
        {
            return (HostBDParameter)this.MemberwiseClone();
        }

        public HostBDParameter()
        {
            Initialize();
        }

        /// <summary>
        /// Public so callers can restore defaults later: both versions go to 0, both supplies to
        /// OUT_VOLT_3P300 and the reset pin to the IOVDD level. It raises no PropertyChanged,
        /// because it writes the fields directly instead of going through the properties.
        /// </summary>
        public void Initialize()
        {
            /* Host Board version */
            hostBDFWVer = Convert.ToUInt16(0);
            hostBDHWVer = Convert.ToUInt16(0);

            /*  Host board power */
            voltage_iovdd = OUT_VOLT.OUT_VOLT_3P300;
            voltage_pvdd = OUT_VOLT.OUT_VOLT_3P300;
            reset_level = OUT_SEL.OUT_SEL_IOVDD;
        }

       
        [Category("Host Board Power"), PropertyOrder(0)]
        [DisplayName("Reset Level"), Description("Voltage level of Reset pin is connected to PVDD or IOVDD")]
        [Browsable(true), ReadOnly(false)]
        public OUT_SEL Reset_level
        {
            get { return reset_level; }
            set
            {
                reset_level = value;
                // The event is null when nobody has subscribed. The name sent is the shared
                // "hostBDParam", not "Reset_level".
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("hostBDParam"));
                }
            }
        }

        [Category("Host Board Power"), PropertyOrder(1)]
        [DisplayName("PVDD Voltage")]
        [Browsable(true), ReadOnly(false)]
        public OUT_VOLT Voltage_pvdd
        {
            get { return voltage_pvdd; }
            set
            {
                voltage_pvdd = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("hostBDParam"));
                }
            }
        }

        [Category("Host Board Power"), PropertyOrder(2)]
        [DisplayName("IOVDD Voltage")]
        [Browsable(true), ReadOnly(false)]
        public OUT_VOLT Voltage_iovdd
        {
            get { return voltage_iovdd; }
            set
            {
                voltage_iovdd = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("hostBDParam"));
                }
            }
        }

        /// <summary>
        /// ReadOnly(false) here is overridden by GetProperties, which sets it to true before the
        /// grid sees it. The setter still works when called from code.
        /// </summary>
        [Category("Host Board Version"), PropertyOrder(0)]
        [Browsable(true), ReadOnly(false)]
        [DisplayName("HostBoard H/W Ver")]
        [Description("HostBoard H/W revision number")]
        public UInt16 HostBDHWVer
        {
            get { return hostBDHWVer; }
            set
            {
                hostBDHWVer = value;
            }
        }

        [Category("Host Board Version"), PropertyOrder(1)]
        [Browsable(true), ReadOnly(false)]
        [DisplayName("HostBoard F/W Ver")]
        [Description("HostBoard F/W revision number")]
        public UInt16 HostBDFWVer
        {
            get { return hostBDFWVer; }
            set
            {
                hostBDFWVer = value;
            }
        }



        /// <summary>
        /// Copies each reflected property descriptor into a new collection. For the two version
        /// properties it first sets the private isReadOnly field of their ReadOnlyAttribute to true
        /// by reflection, so the grid shows them but refuses edits.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection collection = new PropertyDescriptorCollection(null);

            // Passing true skips this class's own descriptor, which keeps GetProperties from
            // calling itself.
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this, true))
            {
                if ((descriptor.Name == "HostBDFWVer" || descriptor.Name == "HostBDHWVer"))
                {                  
                    ReadOnlyAttribute myAttribute = (ReadOnlyAttribute)descriptor.Attributes[typeof(ReadOnlyAttribute)];
                    myAttribute.GetType().GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(myAttribute, true);
                }
                collection.Add(descriptor);
            }
            return collection;
        }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        /// <summary>
        /// Ignores the attribute filter and returns the same set as the parameterless overload.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        /// <summary>
        /// No editor is supplied for this object.
        /// </summary>
        public object GetEditor(Type editorBaseType) { return null; }
        public String GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public String GetComponentName() { return null; }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        /// <summary>
        /// Kept out of serialization so that subscribers, which may not be serializable, are not
        /// written along with the settings.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

    }



}
