/*
 * Models a block of device registers as named entries, each with an address, a byte length, an
 * integer range and a stored value, and exposes them as typed properties for a property grid.
 * variableInfo holds one entry. Its integer value is clamped to Min..Max only when read, and bool,
 * scaled-float and length-limited string views are built on top of that integer.
 * Variable_SN310_1000 fills a dictionary with 47 entries at consecutive 2-byte addresses starting
 * at 0x2700, and each grid property reads or writes one entry by its key string. The nested
 * DrivingOrder and KeySensingOrder objects wrap that same dictionary, so edits made through them
 * and through the outer properties change the same entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
namespace Main_App.CustomVariable
{
    /// <summary>
    /// One register entry. Address, Length, Max and Min are fixed by the constructor, and after
    /// that only the integer value and the string change. The float scale is set only by the float
    /// constructor.
    /// </summary>
    [Serializable]
    public class variableInfo
    {
        public uint Address { get; private set; }
        /// <summary>
        /// Byte count of the entry. ValueString also uses it as the largest number of characters it
        /// keeps.
        /// </summary>
        public int Length { get; private set; }
        public int Max { get; private set; }
        public int Min { get; private set; }
        /// <summary>
        /// Raw stored value. Writing Value stores the number unchanged, so the field can hold
        /// something outside Min..Max; only reads are clamped.
        /// </summary>
        private int value;
        public int Value
        {
            // Clamps on every read. With Max 7 and Min 0, a stored 9 reads as 7 and a stored -3
            // reads as 0, while the field still holds 9 or -3.
            get
            {
                if (value > Max)
                    return Max;
                if (value < Min)
                    return Min;
                return value;
            }
            set
            {
                this.value = value;
            }
        }
        /// <summary>
        /// Bool view over the clamped integer. For an entry from the bool constructor (Min 0, Max
        /// 1), a stored 5 clamps to 1 and reads true, and a stored -2 clamps to 0 and reads false.
        /// </summary>
        public bool ValueBool
        {
            get
            {
                if (Value == 0)
                    return false;
                else return true;
            }
            set
            {
                // True writes 1 and false writes 0, both inside the 0..1 range the bool
                // constructor sets.
                if (value)
                    Value = 1;
                else Value = 0;
            }
        }
        /// <summary>
        /// Scale between the float view and the stored integer. Only the float constructor assigns
        /// it, so entries made by the other constructors keep 0.
        /// </summary>
        private float point;
        /// <summary>
        /// Fixed-point view in which the integer holds value times point. With point 10,
        /// VDD_VOLTAGE's 3.3 is stored as 33 and read back as 33 / 10 = 3.3. The division is a
        /// float division because point is a float.
        /// </summary>
        public float ValueFloat
        {
            get
            {
                return Value / point;
            }
            set
            {
                // Convert.ToInt32 rounds to the nearest integer (ties go to even) instead of
                // truncating, so 94.4 with point 10 becomes 944. Clamping still applies on read:
                // writing 7.0 to VDD_VOLTAGE stores 70, which reads back as Max 33, so the float
                // view gives 3.3.
                Value = Convert.ToInt32(value * point);
            }
        }
        /// <summary>
        /// String payload, kept apart from the integer value. Only the string constructor and the
        /// ValueString setter assign it.
        /// </summary>
        private string valueString;
        public string ValueString
        {
            get
            {
                return valueString;
            }
            set
            {
                // Keeps at most Length characters. With Length 2, "ABCD" is stored as "AB", and
                // shorter strings are kept as given.
                if (Length < value.Length)
                    value = value.Remove(Length);
                this.valueString = value;
            }
        }
        /// <summary>
        /// Integer constructor with the range and the initial value in raw units. Value goes
        /// through the property setter, so it is stored as passed even if it lies outside min..max.
        /// </summary>
        public variableInfo(uint address, int length, int max, int min, int value)
        {
            this.Address = address;
            this.Length = length;
            this.Max = max;
            this.Min = min;
            this.Value = value;
        }
        /// <summary>
        /// Turns a bool entry into an integer entry with Max 1, Min 0 and an initial value of 1 or
        /// 0.
        /// </summary>
        public variableInfo(uint address, int length, bool value) : this(address, length, 1, 0, value ? 1 : 0) { }
        /// <summary>
        /// Multiplies max, min and value by point before chaining, so the range is held in scaled
        /// integers. For example, 6000 with point 10 gives Max 60000, and 56.8 gives 568. point is
        /// assigned after the chained constructor runs, and that constructor does not read it.
        /// </summary>
        public variableInfo(uint address, int length, float max, float min, float value, float point) : this(address, length, Convert.ToInt32(max * point), Convert.ToInt32(min * point), Convert.ToInt32(value * point))
        {
            this.point = point;
        }
        /// <summary>
        /// Sets no range. Max, Min and the integer value stay 0, so Value reads 0 for a string
        /// entry.
        /// </summary>
        public variableInfo(uint address, int length, string value)
        {
            this.Address = address;
            this.Length = length;
            this.valueString = value;
        }
    }
    /// <summary>
    /// Property-grid model for one parameter set. Each public property is a typed view over one
    /// dictionary entry looked up by name. Category groups the properties, PropertyOrder orders
    /// them inside a group, and DisplayName sets the shown label.
    /// </summary>
    [Serializable]
    [DisplayName("Library v1.0.0.0 for SN310M")]
    public class Variable_SN310_1000: VariableAttribute
    {


        /// <summary>
        /// Backing store for items. Each call to init replaces it with a new dictionary.
        /// </summary>
        public Dictionary<string, variableInfo> internalitems;
        /// <summary>
        /// Hidden from the grid by Browsable(false). If the backing field is null when read, init
        /// rebuilds the whole default map, together with new DrivingOrder and KeySensingOrder
        /// objects, before the dictionary is returned.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, variableInfo> items
        {
            get
            {
                if (internalitems == null)
                    init();
                return internalitems;
            }
            // Stores the reference as given. dOrder and keySOder keep the dictionary they were
            // constructed with.
            set
            {
                internalitems=value;
            }
        }
        /// <summary>
        /// Every instance starts with the default map, so the keyed lookups in the properties find
        /// their entries.
        /// </summary>
        public Variable_SN310_1000()
        {
            init();
        }
        /// <summary>
        /// Builds the default map. Entries are added in address order, each is 2 bytes long, and
        /// the running address moves up by 2 after every Add. Reordering, inserting or removing an
        /// entry therefore shifts the address of every entry after it.
        /// </summary>
        void init()
        {
            // Assigned first because the Add calls below go through the items getter, which would
            // call init again if the field were still null.
            internalitems = new Dictionary<string, variableInfo>();

            // Address of the first entry; each later entry sits 2 above the one before it.
            uint nowAddress = 0x2700;

            // Dictionary.Add throws on a repeated key, so every name here must be unique, and the
            // properties below look up these exact strings. Range 0..500, initial 270.
            items.Add("PARAM0", new variableInfo(nowAddress, 2, 500, 0, 270));
            nowAddress += 2;

            items.Add("PARAM1", new variableInfo(nowAddress, 2, 7, 0, 2));
            nowAddress += 2;

            // Float entry with point 10: range 0..60000 raw, initial 94.4 stored as 944.
            items.Add("DRIVING_ACTIVE_AREA", new variableInfo(nowAddress, 2, 6000f, 0, 94.4f, 10));
            nowAddress += 2;

            items.Add("SENSING_ACTIVE_AREA", new variableInfo(nowAddress, 2, 6000f, 0, 56.8f, 10));
            nowAddress += 2;

            // Range 1..19. Nineteen DRIVING_ORDERING entries follow, each with range 0..18.
            items.Add("DRIVING_NUMBER", new variableInfo(nowAddress, 2, 19, 1, 19));
            nowAddress += 2;

            items.Add("SENSING_NUMBER", new variableInfo(nowAddress, 2, 12, 1, 12));
            nowAddress += 2;

            // 0xFFF caps the raw value at 4095; initial 800.
            items.Add("DRIVING_RESOLUTION", new variableInfo(nowAddress, 2, 0xFFF, 0, 800));
            nowAddress += 2;

            items.Add("SENSING_RESOLUTION", new variableInfo(nowAddress, 2, 0xFFF, 0, 480));
            nowAddress += 2;

            items.Add("SCREEN_THRESHOLD", new variableInfo(nowAddress, 2, 0xffff, 0, 30));
            nowAddress += 2;

            items.Add("NUMBER_OF_MULTITOUCH", new variableInfo(nowAddress, 2, 10, 1, 5));
            nowAddress += 2;

            items.Add("EDGE_WEIGHT", new variableInfo(nowAddress, 2, 0xffff, 0, 100));
            nowAddress += 2;

            items.Add("LIMIT_SIGNAL", new variableInfo(nowAddress, 2, 0xffff, 0, 100));
            nowAddress += 2;

            items.Add("NODE_NUMBER_OF_PALM", new variableInfo(nowAddress, 2, 0xffff, 0, 30));
            nowAddress += 2;

            // Bool entries: range 0..1, initial 0.
            items.Add("REVERSE_DRIVING_POINT", new variableInfo(nowAddress, 2, false));
            nowAddress += 2;

            items.Add("REVERSE_SENSING_POINT", new variableInfo(nowAddress, 2, false));
            nowAddress += 2;

            items.Add("EXCHANGE_X_Y", new variableInfo(nowAddress, 2, false));
            nowAddress += 2;

            // DRIVING_ORDERING0 through DRIVING_ORDERING18 take 0x2720 through 0x2744, and each
            // starts with its own index as its value.
            items.Add("DRIVING_ORDERING0",  new variableInfo(nowAddress, 2, 18, 0, 0));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING1",  new variableInfo(nowAddress, 2, 18, 0, 1));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING2",  new variableInfo(nowAddress, 2, 18, 0, 2));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING3",  new variableInfo(nowAddress, 2, 18, 0, 3));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING4",  new variableInfo(nowAddress, 2, 18, 0, 4));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING5",  new variableInfo(nowAddress, 2, 18, 0, 5));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING6",  new variableInfo(nowAddress, 2, 18, 0, 6));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING7",  new variableInfo(nowAddress, 2, 18, 0, 7));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING8",  new variableInfo(nowAddress, 2, 18, 0, 8));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING9",  new variableInfo(nowAddress, 2, 18, 0, 9));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING10", new variableInfo(nowAddress, 2, 18, 0, 10));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING11", new variableInfo(nowAddress, 2, 18, 0, 11));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING12", new variableInfo(nowAddress, 2, 18, 0, 12));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING13", new variableInfo(nowAddress, 2, 18, 0, 13));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING14", new variableInfo(nowAddress, 2, 18, 0, 14));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING15", new variableInfo(nowAddress, 2, 18, 0, 15));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING16", new variableInfo(nowAddress, 2, 18, 0, 16));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING17", new variableInfo(nowAddress, 2, 18, 0, 17));
            nowAddress += 2;
            items.Add("DRIVING_ORDERING18", new variableInfo(nowAddress, 2, 18, 0, 18));
            nowAddress += 2;

            // Range 0..5. Five KEY_SENSING_ORDER entries follow at 0x2748 through 0x2750, each
            // with range 0..11.
            items.Add("NUMBER_OF_KEY", new variableInfo(nowAddress, 2, 5, 0, 0));
            nowAddress += 2;

            items.Add("KEY_SENSING_ORDER0", new variableInfo(nowAddress, 2, 11, 0, 0));
            nowAddress += 2;
            items.Add("KEY_SENSING_ORDER1", new variableInfo(nowAddress, 2, 11, 0, 1));
            nowAddress += 2;
            items.Add("KEY_SENSING_ORDER2", new variableInfo(nowAddress, 2, 11, 0, 2));
            nowAddress += 2;
            items.Add("KEY_SENSING_ORDER3", new variableInfo(nowAddress, 2, 11, 0, 3));
            nowAddress += 2;
            items.Add("KEY_SENSING_ORDER4", new variableInfo(nowAddress, 2, 11, 0, 4));
            nowAddress += 2;

            // KEY_THRESHOLD takes 0x2752. The entries after it follow from there: VDD_VOLTAGE at
            // 0x2754, RESPONSE_TIME at 0x2756, ACTIVE_TO_IDLE_TIME at 0x2758, SLEEP_TIME_IN_IDLE
            // at 0x275A and FIRMWARE_VERSION, the last, at 0x275C.
            items.Add("KEY_THRESHOLD", new variableInfo(nowAddress, 2, 0xffff, 0, 30));
            nowAddress += 2;

            // Point 10 gives a raw range of 26..33 and an initial raw value of 33.
            items.Add("VDD_VOLTAGE", new variableInfo(nowAddress, 2, 3.3f, 2.6f, 3.3f, 10));
            nowAddress += 2;

            // Raw range 0..500, initial 100. The RESPONSE_TIME property shows one tenth of the raw
            // value.
            items.Add("RESPONSE_TIME", new variableInfo(nowAddress, 2, 0x1F4, 0, 100));
            nowAddress += 2;
            
            // 10000*3 gives a Max of 30000; initial 3000.
            items.Add("ACTIVE_TO_IDLE_TIME", new variableInfo(nowAddress, 2, 10000*3, 0, 3000));
            nowAddress += 2;

            // Raw range 0..1000, initial 320. The SLEEP_TIME_IN_IDLE property shows one tenth of
            // the raw value.
            items.Add("SLEEP_TIME_IN_IDLE", new variableInfo(nowAddress, 2, 1000, 0, 320));
            nowAddress += 2;

            items.Add("FIRMWARE_VERSION", new variableInfo(nowAddress, 2, 0xffff, 0, 0));
            nowAddress += 2;

            // Built after every entry exists. Both objects wrap this same dictionary, so their
            // properties and the outer ones share the same variableInfo objects.
            dOrder = new DrivingOrder(items);
            keySOder = new KeySensingOrder(items);

            

            //PARAM0			2700
            //PARAM1			2702
            //DRIVING_ACTIVE_AREA			2704
            //SENSING_ACTIVE_AREA			2706
            //DRIVING_NUMBER			2708
            //SENSING_NUMBER			270A
            //DRIVING_RESOLUTION			270C
            //SENSING_RESOLUTION			270E
            //SCREEN_THRESHOLD			2710
            //NUMBER_OF_MULTITOUCH			2712
            //EDGE_WEIGHT			2714
            //LIMIT_SIGNAL			2716
            //NODE_NUMBER_OF_PALM			2718
            //REVERSE_DRIVING_POINT			271A
            //REVERSE_SENSING_POINT			271C
            //EXCHANGE_X_Y			271E
            //DRIVING_ORDERING0			2720
            //DRIVING_ORDERING1			2722
            //DRIVING_ORDERING2			2724
            //DRIVING_ORDERING3			2726
            //DRIVING_ORDERING4			2728
            //DRIVING_ORDERING5			272A
            //DRIVING_ORDERING6			272C
            //DRIVING_ORDERING7			272E
            //DRIVING_ORDERING8			2730
            //DRIVING_ORDERING9			2732
            //DRIVING_ORDERING10			2734
            //DRIVING_ORDERING11			2736
            //DRIVING_ORDERING12			2738
            //DRIVING_ORDERING13			273A
            //DRIVING_ORDERING14			273C
            //DRIVING_ORDERING15			273E
            //DRIVING_ORDERING16			2740
            //DRIVING_ORDERING17			2742
            //DRIVING_ORDERING18			2744
            //NUMBER_OF_KEY			2746
            //KEY_SENSING_ORDER0			2748
            //KEY_SENSING_ORDER1			274A
            //KEY_SENSING_ORDER2			274C
            //KEY_SENSING_ORDER3			274E
            //KEY_SENSING_ORDER4			2750
            //VDD_VOLTAGE			2752
            //RESPONSE_TIME			2754
            //ACTIVE_TO_IDLE_TIME			2756
            //SLEEP_TIME_IN_IDLE			2758
            //FIRMWARE_VERSION			275A
        }


        /// <summary>
        /// Integer grid view over the PARAM0 entry. Reads return the value clamped to 0..500, and
        /// writes store the number unchecked. A key not added in init would throw
        /// KeyNotFoundException, so this string must match the one used there.
        /// </summary>
        [Category("SENSOR")]
        [PropertyOrder(0)]
        public int PARAM0
        {
            get
            {
                return items["PARAM0"].Value;
            }
            set
            {
                items["PARAM0"].Value = value;
            }
        }
        [Category("SENSOR")]
        [PropertyOrder(1)]
        public int PARAM1
        {
            get
            {
                return items["PARAM1"].Value;
            }
            set
            {
                items["PARAM1"].Value = value;
            }
        }

        /// <summary>
        /// Float view with a scale of 10. The grid shows 94.4 for the stored 944, and a typed 12.34
        /// is stored as 123 and reads back as 12.3.
        /// </summary>
        [Category("SCREEN")]
        [PropertyOrder(0)]
        [DisplayName("DRIVING_ACTIVE_AREA (mm)")]
        public float DRIVING_ACTIVE_AREA
        {
            get
            {
                return items["DRIVING_ACTIVE_AREA"].ValueFloat;
            }
            set
            {
                items["DRIVING_ACTIVE_AREA"].ValueFloat = value;
            }
        }

        /// <summary>
        /// Same scaling as DRIVING_ACTIVE_AREA: the initial 568 shows as 56.8.
        /// </summary>
        [Category("SCREEN")]
        [PropertyOrder(1)]
        [DisplayName("SENSING_ACTIVE_AREA (mm)")]
        public float SENSING_ACTIVE_AREA
        {
            get
            {
                return items["SENSING_ACTIVE_AREA"].ValueFloat;
            }
            set
            {
                items["SENSING_ACTIVE_AREA"].ValueFloat = value;
            }
        }

        /// <summary>
        /// Range 1..19. Writing 0 stores 0, but it reads back as 1.
        /// </summary>
        [Category("SENSOR")]
        [PropertyOrder(2)]
        public int DRIVING_NUMBER
        {
            get
            {
                return items["DRIVING_NUMBER"].Value;
            }
            set
            {
                items["DRIVING_NUMBER"].Value = value;
            }
        }


        /// <summary>
        /// Range 1..12; writing 20 stores 20, but it reads back as 12.
        /// </summary>
        [Category("SENSOR")]
        [PropertyOrder(3)]
        public int SENSING_NUMBER
        {
            get
            {
                return items["SENSING_NUMBER"].Value;
            }
            set
            {
                items["SENSING_NUMBER"].Value = value;
            }
        }

        /// <summary>
        /// Range 0..4095; a larger write is kept in the field but reads back as 4095.
        /// </summary>
        [Category("SCREEN")]
        [PropertyOrder(2)]
        public int DRIVING_RESOLUTION
        {
            get
            {
                return items["DRIVING_RESOLUTION"].Value;
            }
            set
            {
                items["DRIVING_RESOLUTION"].Value = value;
            }
        }

        [Category("SCREEN")]
        [PropertyOrder(3)]
        public int SENSING_RESOLUTION
        {
            get
            {
                return items["SENSING_RESOLUTION"].Value;
            }
            set
            {
                items["SENSING_RESOLUTION"].Value = value;
            }
        }

        /// <summary>
        /// Range 0..65535, initial 30.
        /// </summary>
        [Category("SCREEN")]
        [PropertyOrder(4)]
        public int SCREEN_THRESHOLD
        {
            get
            {
                return items["SCREEN_THRESHOLD"].Value;
            }
            set
            {
                items["SCREEN_THRESHOLD"].Value = value;
            }
        }

        /// <summary>
        /// Range 1..10, initial 5.
        /// </summary>
        [Category("SCREEN")]
        [PropertyOrder(5)]
        public int NUMBER_OF_MULTITOUCH
        {
            get
            {
                return items["NUMBER_OF_MULTITOUCH"].Value;
            }
            set
            {
                items["NUMBER_OF_MULTITOUCH"].Value = value;
            }
        }

        /// <summary>
        /// Range 0..65535 with no scaling, so the number shown is the raw stored value.
        /// </summary>
        [Category("SCREEN")]
        [PropertyOrder(6)]
        [DisplayName("EDGE_WEIGHT (%)")]
        public int EDGE_WEIGHT
        {
            get
            {
                return items["EDGE_WEIGHT"].Value;
            }
            set
            {
                items["EDGE_WEIGHT"].Value = value;
            }
        }

        [Category("SCREEN")]
        [PropertyOrder(7)]
        public int LIMIT_SIGNAL
        {
            get
            {
                return items["LIMIT_SIGNAL"].Value;
            }
            set
            {
                items["LIMIT_SIGNAL"].Value = value;
            }
        }

        [Category("SCREEN")]
        [PropertyOrder(8)]
        public int NODE_NUMBER_OF_PALM
        {
            get
            {
                return items["NODE_NUMBER_OF_PALM"].Value;
            }
            set
            {
                items["NODE_NUMBER_OF_PALM"].Value = value;
            }
        }

        /// <summary>
        /// Bool view: true writes 1 and false writes 0 into the shared entry.
        /// </summary>
        [Category("SCREEN")]
        [PropertyOrder(9)]
        public bool REVERSE_DRIVING_POINT
        {
            get
            {
                return items["REVERSE_DRIVING_POINT"].ValueBool;
            }
            set
            {
                items["REVERSE_DRIVING_POINT"].ValueBool = value;
            }
        }

        [Category("SCREEN")]
        [PropertyOrder(10)]
        public bool REVERSE_SENSING_POINT
        {
            get
            {
                return items["REVERSE_SENSING_POINT"].ValueBool;
            }
            set
            {
                items["REVERSE_SENSING_POINT"].ValueBool = value;
            }
        }

        [Category("SCREEN")]
        [PropertyOrder(11)]
        public bool EXCHANGE_X_Y
        {
            get
            {
                return items["EXCHANGE_X_Y"].ValueBool;
            }
            set
            {
                items["EXCHANGE_X_Y"].ValueBool = value;
            }
        }

        /// <summary>
        /// Expandable sub-object grouping the 19 driving-order entries for the grid. It holds a
        /// reference to the outer dictionary instead of copies, so its setters change the same
        /// entries that init created.
        /// </summary>
        [Serializable]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class DrivingOrder
        {
            private Dictionary<string, variableInfo> items;
            /// <summary>
            /// The property names are zero-padded (00 to 09) but the keys are not
            /// ("DRIVING_ORDERING0"), so keep the key strings exactly as written in init.
            /// </summary>
            public int DRIVING_ORDERING00
            {
                get
                {
                    return items["DRIVING_ORDERING0"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING0"].Value = value;
                }
            }
            public int DRIVING_ORDERING01
            {
                get
                {
                    return items["DRIVING_ORDERING1"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING1"].Value = value;
                }
            }
            public int DRIVING_ORDERING02
            {
                get
                {
                    return items["DRIVING_ORDERING2"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING2"].Value = value;
                }
            }
            public int DRIVING_ORDERING03
            {
                get
                {
                    return items["DRIVING_ORDERING3"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING3"].Value = value;
                }
            }
            public int DRIVING_ORDERING04
            {
                get
                {
                    return items["DRIVING_ORDERING4"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING4"].Value = value;
                }
            }
            public int DRIVING_ORDERING05
            {
                get
                {
                    return items["DRIVING_ORDERING5"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING5"].Value = value;
                }
            }
            public int DRIVING_ORDERING06
            {
                get
                {
                    return items["DRIVING_ORDERING6"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING6"].Value = value;
                }
            }
            public int DRIVING_ORDERING07
            {
                get
                {
                    return items["DRIVING_ORDERING7"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING7"].Value = value;
                }
            }
            public int DRIVING_ORDERING08
            {
                get
                {
                    return items["DRIVING_ORDERING8"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING8"].Value = value;
                }
            }
            public int DRIVING_ORDERING09
            {
                get
                {
                    return items["DRIVING_ORDERING9"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING9"].Value = value;
                }
            }
            public int DRIVING_ORDERING10
            {
                get
                {
                    return items["DRIVING_ORDERING10"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING10"].Value = value;
                }
            }
            public int DRIVING_ORDERING11
            {
                get
                {
                    return items["DRIVING_ORDERING11"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING11"].Value = value;
                }
            }
            public int DRIVING_ORDERING12
            {
                get
                {
                    return items["DRIVING_ORDERING12"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING12"].Value = value;
                }
            }
            public int DRIVING_ORDERING13
            {
                get
                {
                    return items["DRIVING_ORDERING13"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING13"].Value = value;
                }
            }
            public int DRIVING_ORDERING14
            {
                get
                {
                    return items["DRIVING_ORDERING14"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING14"].Value = value;
                }
            }
            public int DRIVING_ORDERING15
            {
                get
                {
                    return items["DRIVING_ORDERING15"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING15"].Value = value;
                }
            }
            public int DRIVING_ORDERING16
            {
                get
                {
                    return items["DRIVING_ORDERING16"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING16"].Value = value;
                }
            }
            public int DRIVING_ORDERING17
            {
                get
                {
                    return items["DRIVING_ORDERING17"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING17"].Value = value;
                }
            }
            public int DRIVING_ORDERING18
            {
                get
                {
                    return items["DRIVING_ORDERING18"].Value;
                }
                set
                {
                    items["DRIVING_ORDERING18"].Value = value;
                }
            }
            /// <summary>
            /// Keeps the reference it is given; nothing is copied.
            /// </summary>
            public DrivingOrder(Dictionary<string, variableInfo> item)
            {
                items = item;
            }
            /// <summary>
            /// Returns an empty string, so the text form of the collapsed object is empty.
            /// </summary>
            public override string ToString()
            {
                return "";
            }
        }

        /// <summary>
        /// Read-only. The grid can expand the object and edit its children but cannot replace it;
        /// this returns the instance init created.
        /// </summary>
        [Category("SCREEN")]
        [PropertyOrder(12)]
        [ExpandableObject]
        public DrivingOrder DRIVING_ORDER
        {
            get
            {
                return dOrder;
            }
        }
        /// <summary>
        /// Public field assigned by init and returned by DRIVING_ORDER.
        /// </summary>
        public DrivingOrder dOrder;

        /// <summary>
        /// Range 0..5, which matches the five KEY_SENSING_ORDER entries.
        /// </summary>
        [Category("KEYS")]
        [PropertyOrder(0)]
        public int NUMBER_OF_KEY
        {
            get
            {
                return items["NUMBER_OF_KEY"].Value;
            }
            set
            {
                items["NUMBER_OF_KEY"].Value = value;
            }
        }
        /// <summary>
        /// Same pattern as DrivingOrder for the five key-sensing entries, each with range 0..11 and
        /// sharing the outer dictionary.
        /// </summary>
        [Serializable]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class KeySensingOrder
        {
            private Dictionary<string, variableInfo> items;
            public int KEY_SENSING_ORDER0
            {
                get
                {
                    return items["KEY_SENSING_ORDER0"].Value;
                }
                set
                {
                    items["KEY_SENSING_ORDER0"].Value = value;
                }
            }
            public int KEY_SENSING_ORDER1
            {
                get
                {
                    return items["KEY_SENSING_ORDER1"].Value;
                }
                set
                {
                    items["KEY_SENSING_ORDER1"].Value = value;
                }
            }
            public int KEY_SENSING_ORDER2
            {
                get
                {
                    return items["KEY_SENSING_ORDER2"].Value;
                }
                set
                {
                    items["KEY_SENSING_ORDER2"].Value = value;
                }
            }
            public int KEY_SENSING_ORDER3
            {
                get
                {
                    return items["KEY_SENSING_ORDER3"].Value;
                }
                set
                {
                    items["KEY_SENSING_ORDER3"].Value = value;
                }
            }
            public int KEY_SENSING_ORDER4
            {
                get
                {
                    return items["KEY_SENSING_ORDER4"].Value;
                }
                set
                {
                    items["KEY_SENSING_ORDER4"].Value = value;
                }
            }

            public KeySensingOrder(Dictionary<string, variableInfo> item)
            {
                items = item;
            }
            /// <summary>
            /// An empty string again, so the collapsed row shows no text.
            /// </summary>
            public override string ToString()
            {
                return "";
            }
        }
        /// <summary>
        /// Read-only, and returns the instance init created.
        /// </summary>
        [Category("KEYS")]
        [PropertyOrder(1)]
        [ExpandableObject]
        public KeySensingOrder KEY_SENSING_ORDER
        {
            get
            {
                return keySOder;
            }
        }
        /// <summary>
        /// Public field assigned by init and returned by KEY_SENSING_ORDER.
        /// </summary>
        public KeySensingOrder keySOder;

        /// <summary>
        /// Range 0..65535, initial 30.
        /// </summary>
        [Category("KEYS")]
        [PropertyOrder(2)]
        public int KEY_THRESHOLD
        {
            get
            {
                return items["KEY_THRESHOLD"].Value;
            }
            set
            {
                items["KEY_THRESHOLD"].Value = value;
            }
        }

        /// <summary>
        /// Float view with a scale of 10. Writing 5.0 stores 50, which clamps to 33 and shows 3.3.
        /// Writing 2.0 stores 20, which clamps up to 26 and shows 2.6.
        /// </summary>
        [Category("OPERATING")]
        [PropertyOrder(0)]
        [DisplayName("VDD_VOLTAGE (V)")]
        public float VDD_VOLTAGE
        {
            get
            {
                return items["VDD_VOLTAGE"].ValueFloat;
            }
            set
            {
                items["VDD_VOLTAGE"].ValueFloat = value;
            }
        }

        [Category("OPERATING")]
        [PropertyOrder(1)]
        [DisplayName("RESPONSE_TIME (mSec)")]
        public int RESPONSE_TIME
        {
            // Shows the raw value divided by 10 with integer division. Raw 100 shows 10, and a raw
            // 105 would also show 10. Writing 60 stores 600, which clamps to 500 on read and shows
            // 50.
            get
            {
                return items["RESPONSE_TIME"].Value/10;
            }
            set
            {
                items["RESPONSE_TIME"].Value = value*10;
            }
        }
        /// <summary>
        /// No scaling: range 0..30000, initial 3000.
        /// </summary>
        [Category("OPERATING")]
        [PropertyOrder(2)]
        [DisplayName("ACTIVE_TO_IDLE_TIME (mSec)")]
        public int ACTIVE_TO_IDLE_TIME
        {
            get
            {
                return items["ACTIVE_TO_IDLE_TIME"].Value;
            }
            set
            {
                items["ACTIVE_TO_IDLE_TIME"].Value = value;
            }
        }
        [Category("OPERATING")]
        [PropertyOrder(3)]
        [DisplayName("SLEEP_TIME_IN_IDLE (mSec)")]
        public int SLEEP_TIME_IN_IDLE
        {
            // Same tenths scaling as RESPONSE_TIME. Raw 320 shows 32. Writing 150 stores 1500,
            // which clamps to 1000 and shows 100.
            get
            {
                return items["SLEEP_TIME_IN_IDLE"].Value/10;
            }
            set
            {
                items["SLEEP_TIME_IN_IDLE"].Value = value * 10;
            }
        }

        /// <summary>
        /// Range 0..65535, initial 0. It is writable like the other entries.
        /// </summary>
        [Category("OPERATING")]
        [PropertyOrder(4)]
        public int FIRMWARE_VERSION
        {
            get
            {
                return items["FIRMWARE_VERSION"].Value;
            }
            set
            {
                items["FIRMWARE_VERSION"].Value = value;
            }
        }



    }
}
