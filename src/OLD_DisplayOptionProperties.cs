using System;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Main_App
{
    //Display setting
    [DisplayName("Display Options")]
    [ParenthesizePropertyName(false)]
    class DisplayOptionProperties : INotifyPropertyChanged, ICustomTypeDescriptor
    {
        [Category("Drawing")]
        [PropertyOrder(0)]
        [DisplayName("Drawing Mode")]
        public DisplayActionType DrawingMode
        {
            get { return drawingMode; }
            // Changing the drawing mode changes whether SizeOfNib and AutoClear are listed.
            set
            {
                drawingMode = value;
                OnPropertyChanged("DrawingMode");
            }
        }
        [Category("Drawing")]
        [PropertyOrder(1)]
        [DisplayName("Auto Clear")]
        public bool AutoClear
        {
            get { return autoClear; }
            set
            {
                autoClear = value;
                OnPropertyChanged("AutoClear");
            }
        }
        [Category("Drawing")]
        [PropertyOrder(2)]        
        [DisplayName("Tip size of Pen ")]
        [NotifyParentProperty(true)]
        public int SizeOfNib
        {
            get { return sizeOfNib; }
            set
            {
                // Values below 2 are raised to 2. For example, 0 or -5 become 2, while 5 stays 5.
                // The field starts at 3.
                sizeOfNib = value < 2 ? 2 : value;
                OnPropertyChanged("SizeOfNib");
            }
        }
       
        [Category("Drawing")]
        [PropertyOrder(4)]
        [DisplayName("Show Guidelines")]
        [NotifyParentProperty(true)]
        public bool GuideLines
        {
            get { return guidelines; }
            set
            {
                guidelines = value;
                OnPropertyChanged("GuideLines");
            }
        }
        [Category("Drawing")]
        [PropertyOrder(5)]
        [DisplayName("Show Coordinates")]
        [NotifyParentProperty(true)]
        public bool Coordinates
        {
            get { return coordinates; }
            set
            {
                coordinates = value;
                OnPropertyChanged("Coordinates");
            }
        }
        [Category("Drawing")]
        [PropertyOrder(6)]
        [DisplayName("Show Keys")]
        [NotifyParentProperty(true)]
        public bool Keys
        {
            get { return keys; }
            set
            {
                keys = value;
                OnPropertyChanged("Keys");
            }
        }
        [Category("Drawing")]
        [PropertyOrder(7)]
        [DisplayName("Mouse Control")]
        [NotifyParentProperty(true)]
        public bool MouseControl
        {
            get { return mouseControl; }
            // Changing this changes whether MouseMode is listed.
            set
            {
                mouseControl = value;
                OnPropertyChanged("MouseControl");
            }
        }
        [Category("Drawing")]
        [PropertyOrder(8)]
        [DisplayName("Mouse Mode")]
        [NotifyParentProperty(true)]
        public MouseMode MouseMode
        {
            get { return mouseMode; }
            set
            {
                mouseMode = value;
                OnPropertyChanged("MouseMode");
            }
        }
        [Category("Resolution")]
        [PropertyOrder(0)]
        public int ResolutionX
        {
            get { return resolutionX; }
            set
            {
                resolutionX = value;
                OnPropertyChanged("ResolutionX");
            }
        }
        [Category("Resolution")]
        [PropertyOrder(1)]
        public int ResolutionY
        {
            get { return resolutionY; }
            set
            {
                resolutionY = value;
                OnPropertyChanged("ResolutionY");
            }
        }
        [Category("Skin")]
        [PropertyOrder(0)]
        [Browsable(false)]
        [ItemsSource(typeof(SkinItemsSource))]
        public string Skin
        {
            get { return skin; }
            set
            {
                skin = value;
                OnPropertyChanged("Skin");
            }
        }




        /// <summary>
        /// Defaults: DotDraw mode, so the pen size and Auto Clear start hidden. Guidelines and keys
        /// start on, and the rest keep their type defaults (false, zero or null).
        /// </summary>
        DisplayActionType drawingMode = DisplayActionType.DotDraw;
        bool autoClear, coordinates, mouseControl;
        MouseMode mouseMode;
        int sizeOfNib = 3, resolutionX, resolutionY;
        bool guidelines = true,  keys = true;
        string skin;


        #region Notify 
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter calls this, even when the value is unchanged, and nothing is raised when no
        /// handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region ICustomTypeDescriptor variable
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
        /// Ignores the attribute filter and returns the same set as the parameterless overload.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds the visible list from the current values. SizeOfNib and AutoClear show only for
        /// PixelDraw or LineDraw, MouseMode only while MouseControl is true, and Skin never. All
        /// other properties pass through unchanged.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection filtered = new PropertyDescriptorCollection(null);

            // Passing true bypasses this class's own descriptor, since otherwise this method would
            // call itself without end.
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this, true))
            {
                if ((pd.Name == "SizeOfNib"))
                {
                    // DotDraw and any drawing mode not named here hide the pen size. Only
                    // PixelDraw and LineDraw keep it listed.
                    switch (DrawingMode)
                    {
                        case DisplayActionType.DotDraw: continue;
                        case DisplayActionType.PixelDraw:
                        case DisplayActionType.LineDraw:
                            { }
                            break;
                        default: continue;
                    }
                }
                else if (pd.Name == "AutoClear")
                {
                    // Same rule as the pen size: shown for PixelDraw and LineDraw only.
                    switch (DrawingMode)
                    {
                        case DisplayActionType.DotDraw: continue;
                        case DisplayActionType.PixelDraw:
                        case DisplayActionType.LineDraw:
                            { }
                            break;
                        default: continue;
                    }
                }
                else if (pd.Name == "MouseMode")
                {                    
                    // MouseMode stays hidden until MouseControl is true.
                    if (!MouseControl)
                        continue;
                }
                else if (pd.Name == "Skin")
                {
                    // Skin is always left out here, on top of Browsable(false) on the property
                    // itself.
                    continue;
                }

                filtered.Add(pd);
            }
            return filtered;
        }

        /// <summary>
        /// Descriptors read and write on this instance itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion
    }
}
