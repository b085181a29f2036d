/*
 * Models a block of 46 named device settings as variableInfo entries in one dictionary keyed by
 * name, and exposes them as typed properties grouped into categories for a WPF property grid. The
 * constructor calls init, which fills the dictionary in a fixed order. Each entry gets a running
 * value that starts at 0x2700 and grows by 2. init then builds two nested objects that share that
 * same dictionary. Every property getter and setter reads or writes its entry by string key, so
 * the grid, the nested DrivingOrder and KeySensingOrder objects, and any code walking items all
 * see one set of values. Two timing properties scale between stored and displayed values by a
 * factor of 10.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Main_App.CustomVariable
{
    /// <summary>
    /// Serializable covers the dictionary field and both nested order objects, which are marked
    /// Serializable as well; DisplayName gives the label shown for this type.
    /// </summary>
    [Serializable]
    [DisplayName("Library v1.1.x.x for SN310M")]
    public class Variable_SN310_1100 : VariableAttribute
    {
        /// <summary>
        /// Backing store for items. It is public, so outside code can replace it or set it to null;
        /// a null here makes the next read of items rebuild every entry through init.
        /// </summary>
        public Dictionary<string, variableInfo> internalitems;
        /// <summary>
        /// new hides any items member of the same name on VariableAttribute, so code holding this
        /// object through a base-typed reference reaches that member, not this dictionary.
        /// Browsable(false) keeps the raw dictionary off the grid.
        /// </summary>
        [Browsable(false)]
        public new Dictionary<string, variableInfo> items
        {
            get
            {
                // Lazy rebuild: when the field is null, for example after the setter was given
                // null, init creates a fresh dictionary with the values listed there and new
                // nested order objects.
                if (internalitems == null)
                {
                    this.init();
                }
                return internalitems;
            }
            set { internalitems = value; }
        }
        public Variable_SN310_1100()
        {
            // Filling the dictionary here means items already holds all 46 entries as soon as the
            // object exists.
            this.init();
        }

        /// <summary>
        /// The order of the Add calls decides which running value each entry receives, so
        /// inserting, removing or moving a line shifts the value of every later entry. With 46
        /// entries, PARAM0 gets 0x2700, DRIVING_ACTIVE_AREA gets 0x2702, and FIRMWARE_VERSION gets
        /// 0x2700 + 45 × 2 = 0x275A.
        /// </summary>
        void init()
        {
            // Must come before the Add calls, because they go through the items getter. If the
            // field were still null, that getter would call init again and recurse without end.
            internalitems = new Dictionary<string, variableInfo>();

            uint startAdd = 0x2700;
            // Dictionary.Add throws ArgumentException on a repeated key, so each name may appear
            // only once. The key strings must match the ones used by the properties and nested
            // classes below; the indexer throws KeyNotFoundException on any mismatch.
            items.Add("PARAM0", new variableInfo(startAdd, 2, 500, 0, 270)); startAdd += 2;
            // Float entries use a six-argument overload, and their properties go through
            // ValueFloat rather than Value.
            items.Add("DRIVING_ACTIVE_AREA", new variableInfo(startAdd, 2, 6000F, 0F, 94.4F, 10)); startAdd += 2;
            items.Add("SENSING_ACTIVE_AREA", new variableInfo(startAdd, 2, 6000F, 0F, 56.8F, 10)); startAdd += 2;
            items.Add("DRIVING_NUMBER", new variableInfo(startAdd, 2, 19, 1, 19)); startAdd += 2;
            items.Add("SENSING_NUMBER", new variableInfo(startAdd, 2, 12, 1, 12)); startAdd += 2;
            items.Add("DRIVING_RESOLUTION", new variableInfo(startAdd, 2, 4095, 0, 800)); startAdd += 2;
            items.Add("SENSING_RESOLUTION", new variableInfo(startAdd, 2, 4095, 0, 480)); startAdd += 2;
            items.Add("SCREEN_THRESHOLD", new variableInfo(startAdd, 2, 65535, 0, 30)); startAdd += 2;
            items.Add("NUMBER_OF_MULTITOUCH", new variableInfo(startAdd, 2, 10, 1, 5)); startAdd += 2;
            items.Add("EDGE_WEIGHT", new variableInfo(startAdd, 2, 65535, 0, 100)); startAdd += 2;
            items.Add("LIMIT_SIGNAL", new variableInfo(startAdd, 2, 65535, 0, 0x64)); startAdd += 2;
            items.Add("NODE_NUMBER_OF_PALM", new variableInfo(startAdd, 2, 65535, 0, 30)); startAdd += 2;
            // The three flag entries use a three-argument overload and are read through ValueBool,
            // yet they still advance startAdd by 2 like every other entry.
            items.Add("REVERSE_DRIVING_POINT", new variableInfo(startAdd, 2, false)); startAdd += 2;
            items.Add("REVERSE_SENSING_POINT", new variableInfo(startAdd, 2, false)); startAdd += 2;
            items.Add("EXCHANGE_X_Y", new variableInfo(startAdd, 2, false)); startAdd += 2;
            // Nineteen ordering entries, DRIVING_ORDERING0 to DRIVING_ORDERING18, each passed its
            // own index as the last argument, so that argument runs 0, 1, …, 18.
            items.Add("DRIVING_ORDERING0", new variableInfo(startAdd, 2, 18, 0, 0)); startAdd += 2;
            items.Add("DRIVING_ORDERING1", new variableInfo(startAdd, 2, 18, 0, 1)); startAdd += 2;
            items.Add("DRIVING_ORDERING2", new variableInfo(startAdd, 2, 18, 0, 2)); startAdd += 2;
            items.Add("DRIVING_ORDERING3", new variableInfo(startAdd, 2, 18, 0, 3)); startAdd += 2;
            items.Add("DRIVING_ORDERING4", new variableInfo(startAdd, 2, 18, 0, 4)); startAdd += 2;
            items.Add("DRIVING_ORDERING5", new variableInfo(startAdd, 2, 18, 0, 5)); startAdd += 2;
            items.Add("DRIVING_ORDERING6", new variableInfo(startAdd, 2, 18, 0, 6)); startAdd += 2;
            items.Add("DRIVING_ORDERING7", new variableInfo(startAdd, 2, 18, 0, 7)); startAdd += 2;
            items.Add("DRIVING_ORDERING8", new variableInfo(startAdd, 2, 18, 0, 8)); startAdd += 2;
            items.Add("DRIVING_ORDERING9", new variableInfo(startAdd, 2, 18, 0, 9)); startAdd += 2;
            items.Add("DRIVING_ORDERING10", new variableInfo(startAdd, 2, 18, 0, 10)); startAdd += 2;
            items.Add("DRIVING_ORDERING11", new variableInfo(startAdd, 2, 18, 0, 11)); startAdd += 2;
            items.Add("DRIVING_ORDERING12", new variableInfo(startAdd, 2, 18, 0, 12)); startAdd += 2;
            items.Add("DRIVING_ORDERING13", new variableInfo(startAdd, 2, 18, 0, 13)); startAdd += 2;
            items.Add("DRIVING_ORDERING14", new variableInfo(startAdd, 2, 18, 0, 14)); startAdd += 2;
            items.Add("DRIVING_ORDERING15", new variableInfo(startAdd, 2, 18, 0, 15)); startAdd += 2;
            items.Add("DRIVING_ORDERING16", new variableInfo(startAdd, 2, 18, 0, 16)); startAdd += 2;
            items.Add("DRIVING_ORDERING17", new variableInfo(startAdd, 2, 18, 0, 17)); startAdd += 2;
            items.Add("DRIVING_ORDERING18", new variableInfo(startAdd, 2, 18, 0, 18)); startAdd += 2;
            items.Add("NUMBER_OF_KEY", new variableInfo(startAdd, 2, 5, 0, 0)); startAdd += 2;
            // Five key ordering entries, KEY_SENSING_ORDER0 to KEY_SENSING_ORDER4, each passed its
            // own index as the last argument.
            items.Add("KEY_SENSING_ORDER0", new variableInfo(startAdd, 2, 11, 0, 0)); startAdd += 2;
            items.Add("KEY_SENSING_ORDER1", new variableInfo(startAdd, 2, 11, 0, 1)); startAdd += 2;
            items.Add("KEY_SENSING_ORDER2", new variableInfo(startAdd, 2, 11, 0, 2)); startAdd += 2;
            items.Add("KEY_SENSING_ORDER3", new variableInfo(startAdd, 2, 11, 0, 3)); startAdd += 2;
            items.Add("KEY_SENSING_ORDER4", new variableInfo(startAdd, 2, 11, 0, 4)); startAdd += 2;
            items.Add("KEY_THRESHOLD", new variableInfo(startAdd, 2, 65535, 0, 30)); startAdd += 2;
            items.Add("VDD_VOLTAGE", new variableInfo(startAdd, 2, 3.3F, 2.6F, 3.3F, 10)); startAdd += 2;
            items.Add("RESPONSE_TIME", new variableInfo(startAdd, 2, 500, 0, 100)); startAdd += 2;
            items.Add("ACTIVE_TO_IDLE_TIME", new variableInfo(startAdd, 2, 30000, 0, 3000)); startAdd += 2;
            items.Add("SLEEP_TIME_IN_IDLE", new variableInfo(startAdd, 2, 1000, 0, 320)); startAdd += 2;
            items.Add("FIRMWARE_VERSION", new variableInfo(startAdd, 2, 65535, 0, 0)); startAdd += 2;
            // The nested objects are built last and keep a reference to the dictionary that exists
            // at this moment. They store no values of their own, so an edit made through them
            // changes the same entries the flat properties read.
            this.dOrder = new DrivingOrder(this.items);
            this.keySOder = new KeySensingOrder(this.items);
        }

        /// <summary>
        /// Each property below is a thin view over one dictionary entry. Category groups it in the
        /// grid, and PropertyOrder sets its position within that group.
        /// </summary>
        [Category("SENSOR"), PropertyOrder(0)]
        public int PARAM0
        {
            get { return this.items["PARAM0"].Value; }
            set { this.items["PARAM0"].Value = value; }
        }

        [Category("SENSOR"), PropertyOrder(2)]
        public int DRIVING_NUMBER
        {
            get { return this.items["DRIVING_NUMBER"].Value; }
            set { this.items["DRIVING_NUMBER"].Value = value; }
        }
        [Category("SENSOR"), PropertyOrder(3)]
        public int SENSING_NUMBER
        {
            get { return this.items["SENSING_NUMBER"].Value; }
            set { this.items["SENSING_NUMBER"].Value = value; }
        }

        /// <summary>
        /// DisplayName changes only the grid label; the dictionary key and the property name stay
        /// DRIVING_ACTIVE_AREA.
        /// </summary>
        [DisplayName("DRIVING_ACTIVE_AREA (mm)")]
        [Category("SCREEN"), PropertyOrder(0)]
        public float DRIVING_ACTIVE_AREA
        {
            get { return this.items["DRIVING_ACTIVE_AREA"].ValueFloat; }
            set { this.items["DRIVING_ACTIVE_AREA"].ValueFloat = value; }
        }
        [DisplayName("SENSING_ACTIVE_AREA (mm)")]
        [Category("SCREEN"), PropertyOrder(1)]
        public float SENSING_ACTIVE_AREA
        {
            get { return this.items["SENSING_ACTIVE_AREA"].ValueFloat; }
            set { this.items["SENSING_ACTIVE_AREA"].ValueFloat = value; }
        }
        [Category("SCREEN"), PropertyOrder(2)]
        public int DRIVING_RESOLUTION
        {
            get { return this.items["DRIVING_RESOLUTION"].Value; }
            set { this.items["DRIVING_RESOLUTION"].Value = value; }
        }
        [Category("SCREEN"), PropertyOrder(3)]
        public int SENSING_RESOLUTION
        {
            get { return this.items["SENSING_RESOLUTION"].Value; }
            set { this.items["SENSING_RESOLUTION"].Value = value; }
        }
        [Category("SCREEN"), PropertyOrder(4)]
        public int SCREEN_THRESHOLD
        {
            get { return this.items["SCREEN_THRESHOLD"].Value; }
            set { this.items["SCREEN_THRESHOLD"].Value = value; }
        }
        [Category("SCREEN"), PropertyOrder(5)]
        public int NUMBER_OF_MULTITOUCH
        {
            get { return this.items["NUMBER_OF_MULTITOUCH"].Value; }
            set { this.items["NUMBER_OF_MULTITOUCH"].Value = value; }
        }
        [DisplayName("EDGE_WEIGHT (%)")]
        [Category("SCREEN"), PropertyOrder(6)]
        public int EDGE_WEIGHT
        {
            get { return this.items["EDGE_WEIGHT"].Value; }
            set { this.items["EDGE_WEIGHT"].Value = value; }
        }
        [Category("SCREEN"), PropertyOrder(7)]
        public int LIMIT_SIGNAL
        {
            get { return this.items["LIMIT_SIGNAL"].Value; }
            set { this.items["LIMIT_SIGNAL"].Value = value; }
        }
        [Category("SCREEN"), PropertyOrder(8)]
        public int NODE_NUMBER_OF_PALM
        {
            get { return this.items["NODE_NUMBER_OF_PALM"].Value; }
            set { this.items["NODE_NUMBER_OF_PALM"].Value = value; }
        }
        /// <summary>
        /// Bool properties use ValueBool, so the grid shows them as check boxes bound to the flag
        /// entries built with the three-argument overload.
        /// </summary>
        [Category("SCREEN"), PropertyOrder(9)]
        public bool REVERSE_DRIVING_POINT
        {
            get { return this.items["REVERSE_DRIVING_POINT"].ValueBool; }
            set { this.items["REVERSE_DRIVING_POINT"].ValueBool = value; }
        }
        [Category("SCREEN"), PropertyOrder(10)]
        public bool REVERSE_SENSING_POINT
        {
            get { return this.items["REVERSE_SENSING_POINT"].ValueBool; }
            set { this.items["REVERSE_SENSING_POINT"].ValueBool = value; }
        }
        [Category("SCREEN"), PropertyOrder(11)]
        public bool EXCHANGE_X_Y
        {
            get { return this.items["EXCHANGE_X_Y"].ValueBool; }
            set { this.items["EXCHANGE_X_Y"].ValueBool = value; }
        }
        /// <summary>
        /// ExpandableObject lets the grid open this row and edit the 19 DRIVING_ORDERINGxx
        /// properties of the shared DrivingOrder object. Because the property is get-only, the grid
        /// cannot swap the object itself.
        /// </summary>
        [Category("SCREEN"), PropertyOrder(12), ExpandableObject]
        public DrivingOrder DRIVING_ORDER => this.dOrder;

        /// <summary>
        /// Public field returned by DRIVING_ORDER; init assigns it every time the entries are
        /// rebuilt.
        /// </summary>
        public Variable_SN310_1100.DrivingOrder dOrder;

        [Category("KEYS"), PropertyOrder(0)]
        public int NUMBER_OF_KEY
        {
            get { return this.items["NUMBER_OF_KEY"].Value; }
            set { this.items["NUMBER_OF_KEY"].Value = value; }
        }
        /// <summary>
        /// Works like DRIVING_ORDER: the grid expands this row into the five KEY_SENSING_ORDERn
        /// properties, which write into the shared dictionary.
        /// </summary>
        [Category("KEYS"), PropertyOrder(1), ExpandableObject]
        public KeySensingOrder KEY_SENSING_ORDER => this.keySOder;
        /// <summary>
        /// Public field returned by KEY_SENSING_ORDER; init assigns it alongside dOrder.
        /// </summary>
        public Variable_SN310_1100.KeySensingOrder keySOder;
         [Category("KEYS"), PropertyOrder(2)]
        public int KEY_THRESHOLD
        {
            get { return this.items["KEY_THRESHOLD"].Value; }
            set { this.items["KEY_THRESHOLD"].Value = value; }
        }
        
        /// <summary>
        /// Read and written through ValueFloat, like the two active-area entries.
        /// </summary>
        [DisplayName("VDD_VOLTAGE (V)"),Category("OPERATING"), PropertyOrder(0)]
        public float VDD_VOLTAGE
        {
            get { return this.items["VDD_VOLTAGE"].ValueFloat; }
            set { this.items["VDD_VOLTAGE"].ValueFloat = value; }
        }
        /// <summary>
        /// Reads divide the stored value by 10 with integer truncation, and writes multiply by 10.
        /// A stored 100 shows as 10, entering 25 stores 250, and a stored 105 shows as 10 and is
        /// written back as 100 if the setter runs.
        /// </summary>
        [DisplayName("RESPONSE_TIME (mSec)"),Category("OPERATING"), PropertyOrder(1)]
        public int RESPONSE_TIME
        {
            get { return this.items["RESPONSE_TIME"].Value/10; }
            set { this.items["RESPONSE_TIME"].Value = value*10; }
        }
        /// <summary>
        /// No scaling here, unlike its neighbours: a stored 3000 shows as 3000.
        /// </summary>
        [DisplayName("ACTIVE_TO_IDLE_TIME (mSec)"),Category("OPERATING"), PropertyOrder(2)]
        public int ACTIVE_TO_IDLE_TIME
        {
            get { return this.items["ACTIVE_TO_IDLE_TIME"].Value; }
            set { this.items["ACTIVE_TO_IDLE_TIME"].Value = value; }
        }
        /// <summary>
        /// Same ×10 scaling as RESPONSE_TIME: the 320 set in init shows as 32, and entering 32
        /// stores 320 again.
        /// </summary>
        [DisplayName("SLEEP_TIME_IN_IDLE (mSec)"),Category("OPERATING"), PropertyOrder(3)]
        public int SLEEP_TIME_IN_IDLE
        {
            get { return this.items["SLEEP_TIME_IN_IDLE"].Value/10; }
            set { this.items["SLEEP_TIME_IN_IDLE"].Value = value*10; }
        }
        [Category("OPERATING"), PropertyOrder(4)]
        public int FIRMWARE_VERSION
        {
            get { return this.items["FIRMWARE_VERSION"].Value; }
            set { this.items["FIRMWARE_VERSION"].Value = value; }
        }

        /// <summary>
        /// Holds no values itself; each property forwards to an entry in the dictionary given to
        /// the constructor. Property names use two digits (DRIVING_ORDERING05) while keys use one
        /// (DRIVING_ORDERING5), so renaming either side must keep that mapping.
        /// </summary>
        [Serializable]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class DrivingOrder
        {
            private Dictionary<string, variableInfo> items;
            public int DRIVING_ORDERING00
            {
                get { return this.items["DRIVING_ORDERING0"].Value; }
                set { this.items["DRIVING_ORDERING0"].Value = value; }
            }
            public int DRIVING_ORDERING01
            {
                get { return this.items["DRIVING_ORDERING1"].Value; }
                set { this.items["DRIVING_ORDERING1"].Value = value; }
            }
            public int DRIVING_ORDERING02
            {
                get { return this.items["DRIVING_ORDERING2"].Value; }
                set { this.items["DRIVING_ORDERING2"].Value = value; }
            }
            public int DRIVING_ORDERING03
            {
                get { return this.items["DRIVING_ORDERING3"].Value; }
                set { this.items["DRIVING_ORDERING3"].Value = value; }
            }
            public int DRIVING_ORDERING04
            {
                get { return this.items["DRIVING_ORDERING4"].Value; }
                set { this.items["DRIVING_ORDERING4"].Value = value; }
            }
            public int DRIVING_ORDERING05
            {
                get { return this.items["DRIVING_ORDERING5"].Value; }
                set { this.items["DRIVING_ORDERING5"].Value = value; }
            }
            public int DRIVING_ORDERING06
            {
                get { return this.items["DRIVING_ORDERING6"].Value; }
                set { this.items["DRIVING_ORDERING6"].Value = value; }
            }
            public int DRIVING_ORDERING07
            {
                get { return this.items["DRIVING_ORDERING7"].Value; }
                set { this.items["DRIVING_ORDERING7"].Value = value; }
            }
            public int DRIVING_ORDERING08
            {
                get { return this.items["DRIVING_ORDERING8"].Value; }
                set { this.items["DRIVING_ORDERING8"].Value = value; }
            }
            public int DRIVING_ORDERING09
            {
                get { return this.items["DRIVING_ORDERING9"].Value; }
                set { this.items["DRIVING_ORDERING9"].Value = value; }
            }
            public int DRIVING_ORDERING10
            {
                get { return this.items["DRIVING_ORDERING10"].Value; }
                set { this.items["DRIVING_ORDERING10"].Value = value; }
            }
            public int DRIVING_ORDERING11
            {
                get { return this.items["DRIVING_ORDERING11"].Value; }
                set { this.items["DRIVING_ORDERING11"].Value = value; }
            }
            public int DRIVING_ORDERING12
            {
                get { return this.items["DRIVING_ORDERING12"].Value; }
                set { this.items["DRIVING_ORDERING12"].Value = value; }
            }
            public int DRIVING_ORDERING13
            {
                get { return this.items["DRIVING_ORDERING13"].Value; }
                set { this.items["DRIVING_ORDERING13"].Value = value; }
            }
            public int DRIVING_ORDERING14
            {
                get { return this.items["DRIVING_ORDERING14"].Value; }
                set { this.items["DRIVING_ORDERING14"].Value = value; }
            }
            public int DRIVING_ORDERING15
            {
                get { return this.items["DRIVING_ORDERING15"].Value; }
                set { this.items["DRIVING_ORDERING15"].Value = value; }
            }
            public int DRIVING_ORDERING16
            {
                get { return this.items["DRIVING_ORDERING16"].Value; }
                set { this.items["DRIVING_ORDERING16"].Value = value; }
            }
            public int DRIVING_ORDERING17
            {
                get { return this.items["DRIVING_ORDERING17"].Value; }
                set { this.items["DRIVING_ORDERING17"].Value = value; }
            }
            public int DRIVING_ORDERING18
            {
                get { return this.items["DRIVING_ORDERING18"].Value; }
                set { this.items["DRIVING_ORDERING18"].Value = value; }
            }
            /// <summary>
            /// Stores the caller's dictionary reference as is, which is why edits here and through
            /// the outer class's properties meet in the same entries.
            /// </summary>
            public DrivingOrder(Dictionary<string,variableInfo> item)
            {
                this.items = item;
            }
            /// <summary>
            /// Returns an empty string so the collapsed grid row for this expandable property shows
            /// no text instead of the type name.
            /// </summary>
            public override string ToString()
            {
                return "";
            }
        }
        /// <summary>
        /// Same pattern as DrivingOrder, but here each property name matches its dictionary key
        /// exactly.
        /// </summary>
        [Serializable]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class KeySensingOrder
        {
            private Dictionary<string, variableInfo> items;
            public int KEY_SENSING_ORDER0
            {
                get { return this.items["KEY_SENSING_ORDER0"].Value; }
                set { this.items["KEY_SENSING_ORDER0"].Value = value; }
            }

            public int KEY_SENSING_ORDER1
            {
                get { return this.items["KEY_SENSING_ORDER1"].Value; }
                set { this.items["KEY_SENSING_ORDER1"].Value = value; }
            }

            public int KEY_SENSING_ORDER2
            {
                get { return this.items["KEY_SENSING_ORDER2"].Value; }
                set { this.items["KEY_SENSING_ORDER2"].Value = value; }
            }

            public int KEY_SENSING_ORDER3
            {
                get { return this.items["KEY_SENSING_ORDER3"].Value; }
                set { this.items["KEY_SENSING_ORDER3"].Value = value; }
            }

            public int KEY_SENSING_ORDER4
            {
                get { return this.items["KEY_SENSING_ORDER4"].Value; }
                set { this.items["KEY_SENSING_ORDER4"].Value = value; }
            }
            /// <summary>
            /// Keeps the caller's dictionary reference, just as the DrivingOrder constructor does.
            /// </summary>
            public KeySensingOrder(Dictionary<string, variableInfo> item)
            {
                this.items = item;
            }
            /// <summary>
            /// Empty text for the collapsed KEY_SENSING_ORDER row, matching DrivingOrder.
            /// </summary>
            public override string ToString()
            {
                return "";
            }
        }
    }
}
