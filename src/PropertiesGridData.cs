/*
 * Defines the data objects that an Xceed WPF PropertyGrid shows, where the attributes set each
 * row's category, order, label and editor. DisplayProperties creates its nested ByteInfo and
 * UnitInfo objects once and exposes them through getter-only properties, so the grid expands them
 * and edits their fields in place. Several setters clamp values into fixed ranges. SkinItemsSource
 * builds a choice list from folder names under a skins directory beside the application.
 */
using System;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using System.IO;

namespace Main_App
{
    /// <summary>
    /// Holds two strings, set by the constructor and writable afterwards through the public
    /// setters.
    /// </summary>
    public class OtherWindowData
    {
        public string data { get; set; }
        public string name { get; set; }
        public OtherWindowData(string d, string n)
        {
            data = d;
            name = n;
        }

    }
    #region Global property
    /// <summary>
    /// Carries the same general, communication and extension fields as DisplayProperties, but
    /// without order or editor attributes, so the grid uses its own default arrangement.
    /// </summary>
    class CommonProperties
    {
        #region Category = General
        [Category("General")]
        public string Name { get; set; }
        [Category("General")]    
        public UInt32 Address { get; set; }
        [Category("General")]
        public UInt16 Length { get; set; }
        [Category("General")]
        [DisplayName("Unit of length")]
        public NumberOfBytes UnitOfLength { get; set; }
        #endregion
        #region Category = Communications
        [Category("Communication")]
        [DisplayName("Priorty")]
        public Communication_Priorty Priorty { get; set; }

        #region Category = Extension Feature
        [Category("Extension Feature")]
        [DisplayName("Auto Running")]
        public bool AutoRunning { get; set; }

        #endregion
        #endregion
    }
    #endregion
    #region Display property
    [CategoryOrder("General", 0)]
    [CategoryOrder("Update Options", 1)]
    [CategoryOrder("Display Resolution", 2)]
    [CategoryOrder("Touch Protocol", 3)]
    [CategoryOrder("Skin", 4)]
    [CategoryOrder("Communications", 5)]
    class DisplayProperties : IPropertyGridCommonComplete
    {
        #region Category = General
        [Category("General")]
        [PropertyOrder(0)]
        public string Name { get; set; }
        /// <summary>
        /// Edited through UserControlHexEditor instead of the grid's default numeric editor;
        /// IntAddress uses the same editor.
        /// </summary>
        [Category("General")]
        [Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        [PropertyOrder(1)]
        public UInt32 Address { get; set; }
        [Category("General")]
        [PropertyOrder(2)]
        public UInt16 Length { get; set; }
        [Category("General")]
        [DisplayName("Unit of length")]
        [PropertyOrder(3)]
        public NumberOfBytes UnitOfLength { get; set; }
        #endregion
        #region Category = Update Options
        /// <summary>
        /// Property order values are compared among the rows of the grid, and the ones in this
        /// category restart at 1.
        /// </summary>
        [Category("Update Options")]
        [DisplayName("Interrupt Based")]
        [PropertyOrder(1)]
        public bool IntBased { get; set; }
        [Category("Update Options")]
        [DisplayName("Interrupt Address")]
        [Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        [PropertyOrder(2)]
        public UInt32 IntAddress { get; set; }
        #endregion
        #region Category = Display Resolution
        [Category("Display Resolution")]
        [PropertyOrder(4)]
        public int ResolutionX { get; set; }
        [Category("Display Resolution")]
        [PropertyOrder(5)]
        public int ResolutionY { get; set; }
        #endregion
        #region Category = Touch Protocol
        /// <summary>
        /// Created with the instance and never replaced, so the getters below always return the
        /// same objects and sub-field edits made in the grid persist.
        /// </summary>
        private ByteInfo touchCount = new ByteInfo();
        private ByteInfo keys = new ByteInfo();
        private ByteInfo id = new ByteInfo();
        private UnitInfo parser_x = new UnitInfo();
        private UnitInfo parser_y = new UnitInfo();
        private UnitInfo parser_z = new UnitInfo();
        /// <summary>
        /// Starts at 7; the setter raises negatives to 0, so -3 is stored as 0 while 12 is kept as
        /// 12.
        /// </summary>
        private int sizeOfPacket = 7;
        [Category("Touch Protocol")]
        [PropertyOrder(6)]
        [DisplayName("Touch Count")]
        [ExpandableObject]
        public ByteInfo TouchCount { get { return touchCount; } }
        [Category("Touch Protocol")]
        [PropertyOrder(7)]
        [DisplayName("Keys")]
        [ExpandableObject]
        public ByteInfo Keys { get { return keys; } }
        [Category("Touch Protocol")]
        [PropertyOrder(8)]
        [ExpandableObject]
        public ByteInfo ID { get { return id; } }
        [Category("Touch Protocol")]
        [PropertyOrder(9)]
        [DisplayName("X position")]
        [ExpandableObject]
        public UnitInfo Parser_x { get { return parser_x; } }
        [Category("Touch Protocol")]
        [PropertyOrder(10)]
        [DisplayName("Y position")]
        [ExpandableObject]
        public UnitInfo Parser_y { get { return parser_y; } }
        [Category("Touch Protocol")]
        [PropertyOrder(11)]
        [DisplayName("Z value")]
        [ExpandableObject]
        public UnitInfo Parser_z { get { return parser_z; } }
        [Category("Touch Protocol")]
        [PropertyOrder(12)]
        [DisplayName("Byte size of finger data")]
        public int ByteSizeOfTouchData { get { return sizeOfPacket; } set { sizeOfPacket = (value < 0 ? 0 : value); } }
        #endregion
        #region Category = Display Skin
        private string displaySkin;
        /// <summary>
        /// Browsable(false) keeps this row out of the grid, so the SkinItemsSource list only takes
        /// effect if the row is shown.
        /// </summary>
        [Category("Display Skin")]
        [PropertyOrder(13)]
        [Browsable(false)]
        [ItemsSource(typeof(SkinItemsSource))]
        public string DisplaySkin { get { return displaySkin; } set { displaySkin = value; } }
        #endregion

        #region Category = Communications
        [Category("Communications")]
        [DisplayName("Priorty")]
        public Communication_Priorty Priorty { get; set; }

        #region Category = Extension Feature
        [Category("Extension Feature")]
        [DisplayName("Auto Running")]
        public bool AutoRunning { get; set; }
        #endregion

        #endregion
        /// <summary>
        /// Groups a HighByte and a LowByte description, each expandable in the grid.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class UnitInfo
        {
            private ByteInfo highbyte = new ByteInfo();
            private ByteInfo lowbyte = new ByteInfo();
            [ExpandableObject]
            public ByteInfo HighByte { get { return highbyte; } }
            [ExpandableObject]
            public ByteInfo LowByte { get { return lowbyte; } }
            /// <summary>
            /// Returns an empty string, so the collapsed row shows no summary text beside its
            /// expander.
            /// </summary>
            public override string ToString()
            {
                return "";
            }
        }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ByteInfo
        {
            /// <summary>
            /// Index is floored at -1, so -5 is stored as -1. LSB and MSB are clamped to 0 through
            /// 7, so 9 is stored as 7 and -2 as 0.
            /// </summary>
            int index;
            int lsb;
            int msb;
            public int Index { get { return index; } set { index = (value < -1 ? -1 : value); } }
            public int LSB { get { return lsb; } set { lsb = (value > 7 ? 7 : (value < 0 ? 0 : value)); } }
            public int MSB { get { return msb; } set { msb = (value > 7 ? 7 : (value < 0 ? 0 : value)); } }
            /// <summary>
            /// Returns an empty string, for the same collapsed-row display as UnitInfo.
            /// </summary>
            public override string ToString()
            {
                return "";
            }
        }
    }
    public class SkinItemsSource : IItemsSource
    {
        public ItemCollection GetValues()
        {
            // Relies on BaseDirectory ending in a path separator, because "skins" is appended
            // without one.
            string curdir = AppDomain.CurrentDomain.BaseDirectory + "skins";
            ItemCollection ls = new ItemCollection();
            // Adds the first entry, which has an empty value and shows as "Default"; Add takes the
            // value first and the display text second.
            ls.Add("", "Default");
            // Strips the skins directory path plus a backslash from each subdirectory path, so
            // value and label are both the bare folder name. For example, a full path ending in
            // skins\Dark becomes "Dark". If the directory is missing, only Default is returned.
            if (Directory.Exists(curdir)) foreach (string s in Directory.GetDirectories(curdir)) ls.Add(s.Replace(curdir+"\\", ""), s.Replace(curdir+"\\", ""));
            return ls;

        }
    }
    #endregion
}
