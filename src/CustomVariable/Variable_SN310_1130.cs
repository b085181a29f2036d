/*
 * Builds a name-keyed table of settings, each with a fixed address and size, and exposes each
 * entry as a typed property that Xceed's WPF property grid can group by Category and sort by
 * PropertyOrder. Every public property, including those on the two nested ordering views, reads
 * and writes through one shared dictionary, so an edit made through any path shows through all the
 * others. The constructor must run init before any property is touched, because init both fills
 * the dictionary and creates the nested views. Two timing properties scale values by ten between
 * the grid and the stored entry.
 */
using System;
using System.Collections.Generic;

namespace Main_App.CustomVariable
{
    /// <summary>
    /// DisplayName supplies the label shown for this class by UI that reads System.ComponentModel
    /// attributes, in place of the class name.
    /// </summary>
    [Serializable]
    [System.ComponentModel.DisplayName("Library v1.1.x.x for SN310M")]
    public class Variable_SN310_1130 : VariableAttribute
    {
        /// <summary>
        /// Backing store for items; being public it can be replaced or nulled directly, and a null
        /// here is repaired lazily by the items getter.
        /// </summary>
        public Dictionary<string, variableInfo> internalitems;
        /// <summary>
        /// Browsable(false) keeps the raw dictionary out of the property grid, so only the typed
        /// properties below appear there.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, variableInfo> items
        {
            get
            {
                // A missing table is rebuilt with construction defaults; this also replaces dOrder
                // and keySOder with new views over the new dictionary.
                if (internalitems == null)
                {
                    init();
                }
                return internalitems;
            }
            // Assigning a new dictionary does not touch dOrder or keySOder, which keep reading the
            // dictionary they were constructed with.
            set
            {
                internalitems = value;
            }
        }
        /// <summary>
        /// Runs init so the dictionary and both nested views exist before any getter is called.
        /// </summary>
        public Variable_SN310_1130()
        {
            init();
        }

        /// <summary>
        /// Fills the table in a fixed order, giving each entry an address equal to the start plus
        /// the sizes of all entries before it, then builds the nested views over the finished
        /// dictionary. A second call discards all current values and resets every entry to its
        /// construction defaults.
        /// </summary>
        private void init()
        {
            // Must be assigned before the first items access below: if it were still null, the
            // items getter would call init again, which would reach the getter again and recurse
            // without end.
            internalitems = new Dictionary<string, variableInfo>();
            // Starting address; each Add is followed by advancing currentBase by that entry's
            // size, so the layout has no gaps. Example: PARAM0 sits at 0x2700, DRIVING_ACTIVE_AREA
            // at 0x2702, SENSING_ACTIVE_AREA at 0x2704.
            uint currentBase = 0x2700;
            // Dictionary.Add throws ArgumentException on a repeated key, so every name here must
            // be unique. Inserting, removing or resizing an entry shifts the address of every
            // entry after it.
            items.Add("PARAM0", new variableInfo(currentBase, (ushort)2, 500  , 0   , 270));						currentBase += 2;
            // Float entries use the overload that takes one more number than the integer entries,
            // and their properties go through ValueFloat rather than Value.
            items.Add("DRIVING_ACTIVE_AREA" , new variableInfo(currentBase, (ushort)2, 6000f, 0.0f  , 94.4f, 10.0f));		currentBase += 2;
            items.Add("SENSING_ACTIVE_AREA"  , new variableInfo(currentBase, (ushort)2, 6000f, 0.0f  , 56.8f, 10.0f));		currentBase += 2;
            items.Add("DRIVING_NUMBER"      , new variableInfo(currentBase, (ushort)2, 19  , 1     , 19  ));		currentBase += 2;
            items.Add("SENSING_NUMBER"      , new variableInfo(currentBase, (ushort)2, 12  , 1     , 12  ));		currentBase += 2;
            items.Add("DRIVING_RESOLUTION"  , new variableInfo(currentBase, (ushort)2, 4095 , 0     , 800 ));		currentBase += 2;
            items.Add("SENSING_RESOLUTION"  , new variableInfo(currentBase, (ushort)2, 4095 , 0     , 480 ));		currentBase += 2;
            items.Add("SCREEN_THRESHOLD"    , new variableInfo(currentBase, (ushort)2, 65535 , 0     , 30  ));		currentBase += 2;
            items.Add("NUMBER_OF_MULTITOUCH", new variableInfo(currentBase, (ushort)2, 10   , 1     , 5     ));   currentBase += 2;
            items.Add("EDGE_WEIGHT"         , new variableInfo(currentBase, (ushort)2, 65535, 0     , 100));       currentBase += 2;
            items.Add("LIMIT_SIGNAL"        , new variableInfo(currentBase, (ushort)2, 65535, 0     , 100));       currentBase += 2;
            items.Add("NODE_NUMBER_OF_PALM" , new variableInfo(currentBase, (ushort)2, 65535, 0     , 30));        currentBase += 2;
            // Boolean entries take a size of 2 like the numeric ones and are given only an initial
            // flag; their properties read them through ValueBool.
            items.Add("REVERSE_DRIVING_POINT", new variableInfo(currentBase, (ushort)2, false));      currentBase += 2;
            items.Add("REVERSE_SENSING_POINT", new variableInfo(currentBase, (ushort)2, false));      currentBase += 2;
            items.Add("EXCHANGE_X_Y"         , new variableInfo(currentBase, (ushort)2, false));      currentBase += 2;
            // Nineteen ordering entries with suffixes 0 through 18. Each is given 18 and 0, then
            // its own index as the last argument, so DRIVING_ORDERING7 is created with 7. These
            // keys have no zero padding, unlike the DrivingOrder property names.
            items.Add("DRIVING_ORDERING0" , new variableInfo(currentBase, (ushort)2, 18, 0, 0));       currentBase += 2;
            items.Add("DRIVING_ORDERING1" , new variableInfo(currentBase, (ushort)2, 18, 0, 1));       currentBase += 2;
            items.Add("DRIVING_ORDERING2" , new variableInfo(currentBase, (ushort)2, 18, 0, 2));       currentBase += 2;
            items.Add("DRIVING_ORDERING3" , new variableInfo(currentBase, (ushort)2, 18, 0, 3));       currentBase += 2;
            items.Add("DRIVING_ORDERING4" , new variableInfo(currentBase, (ushort)2, 18, 0, 4));       currentBase += 2;
            items.Add("DRIVING_ORDERING5" , new variableInfo(currentBase, (ushort)2, 18, 0, 5));       currentBase += 2;
            items.Add("DRIVING_ORDERING6" , new variableInfo(currentBase, (ushort)2, 18, 0, 6));       currentBase += 2;
            items.Add("DRIVING_ORDERING7" , new variableInfo(currentBase, (ushort)2, 18, 0, 7));       currentBase += 2;
            items.Add("DRIVING_ORDERING8" , new variableInfo(currentBase, (ushort)2, 18, 0, 8));       currentBase += 2;
            items.Add("DRIVING_ORDERING9" , new variableInfo(currentBase, (ushort)2, 18, 0, 9));       currentBase += 2;
            items.Add("DRIVING_ORDERING10" , new variableInfo(currentBase, (ushort)2, 18, 0, 10));     currentBase += 2;
            items.Add("DRIVING_ORDERING11" , new variableInfo(currentBase, (ushort)2, 18, 0, 11));     currentBase += 2;
            items.Add("DRIVING_ORDERING12" , new variableInfo(currentBase, (ushort)2, 18, 0, 12));     currentBase += 2;
            items.Add("DRIVING_ORDERING13" , new variableInfo(currentBase, (ushort)2, 18, 0, 13));     currentBase += 2;
            items.Add("DRIVING_ORDERING14" , new variableInfo(currentBase, (ushort)2, 18, 0, 14));     currentBase += 2;
            items.Add("DRIVING_ORDERING15" , new variableInfo(currentBase, (ushort)2, 18, 0, 15));     currentBase += 2;
            items.Add("DRIVING_ORDERING16" , new variableInfo(currentBase, (ushort)2, 18, 0, 16));     currentBase += 2;
            items.Add("DRIVING_ORDERING17" , new variableInfo(currentBase, (ushort)2, 18, 0, 17));     currentBase += 2;
            items.Add("DRIVING_ORDERING18" , new variableInfo(currentBase, (ushort)2, 18, 0, 18));     currentBase += 2;
            // Five key-ordering entries follow, with suffixes 0 through 4. Each is given 11 and 0
            // and then its own index, the same pattern as the driving entries.
            items.Add("NUMBER_OF_KEY"         , new variableInfo(currentBase, (ushort)2, 5, 0, 0));		currentBase += 2;
            items.Add("KEY_SENSING_ORDER0", new variableInfo(currentBase, (ushort)2, 11, 0, 0));		currentBase += 2;
            items.Add("KEY_SENSING_ORDER1", new variableInfo(currentBase, (ushort)2, 11, 0, 1));		currentBase += 2;
            items.Add("KEY_SENSING_ORDER2", new variableInfo(currentBase, (ushort)2, 11, 0, 2));		currentBase += 2;
            items.Add("KEY_SENSING_ORDER3", new variableInfo(currentBase, (ushort)2, 11, 0, 3));		currentBase += 2;
            items.Add("KEY_SENSING_ORDER4", new variableInfo(currentBase, (ushort)2, 11, 0, 4));		currentBase += 2;
            items.Add("KEY_THRESHOLD"   , new variableInfo(currentBase, (ushort)2, 65535, 0, 30));				  currentBase += 2;
            items.Add("VDD_VOLTAGE"    , new variableInfo(currentBase, (ushort)2, 3.3f, 2.6f , 3.3f, 10.0f));        currentBase += 2;
            items.Add("RESPONSE_TIME"  , new variableInfo(currentBase, (ushort)2, 500 , 0    , 100 ));				  currentBase += 2;
            items.Add("ACTIVE_TO_IDLE_TIME"  , new variableInfo(currentBase, (ushort)2, 30000 , 0    , 3000 ));		  currentBase += 2;
            items.Add("SLEEP_TIME_IN_IDLE"   , new variableInfo(currentBase, (ushort)2, 1000 , 0     , 320 ));		  currentBase += 2;
            items.Add("FIRMWARE_VERSION"     , new variableInfo(currentBase, (ushort)2, 65535 , 0    , 0));		  currentBase += 2;
            // The only string entry and the only one of size 8. It follows 46 entries of size 2,
            // so it starts at 0x2700 + 92 = 0x275C, and the layout ends at 0x2764.
            items.Add("PROJECT_NAME"         , new variableInfo(currentBase, (ushort)8, "Touch"));			  currentBase += 8;
            // Built last so both views wrap this freshly filled dictionary; each stores a
            // reference to it, not copies of its entries.
            dOrder = new DrivingOrder(items);
            keySOder = new KeySensingOrder(items);
        }

        /// <summary>
        /// Most properties below are thin typed wrappers that index items by a literal key equal to
        /// their own name. Renaming a key in init without changing it here throws
        /// KeyNotFoundException on first access. Category and PropertyOrder decide only grouping
        /// and position in the grid.
        /// </summary>
        [System.ComponentModel.Category("SENSOR")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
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
        [System.ComponentModel.Category("SENSOR")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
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
        [System.ComponentModel.Category("SENSOR")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(3)]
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
        /// DisplayName adds the unit label shown in the grid, while the dictionary key stays
        /// "DRIVING_ACTIVE_AREA", so the label can change without touching init.
        /// </summary>
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        [System.ComponentModel.DisplayName("DRIVING_ACTIVE_AREA (mm)")]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        [System.ComponentModel.DisplayName("SENSING_ACTIVE_AREA (mm)")]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(3)]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(4)]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(5)]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(6)]
        [System.ComponentModel.DisplayName("EDGE_WEIGHT (%)")]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(7)]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(8)]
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
        /// Boolean flags go through ValueBool, matching the boolean overload used for these entries
        /// in init.
        /// </summary>
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(9)]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(10)]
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
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(11)]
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
        /// Expandable view over the nineteen driving-ordering entries; it holds no values of its
        /// own. ExpandableObjectConverter lets the grid show its properties as children of
        /// DRIVING_ORDER.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class DrivingOrder
        {
            /// <summary>
            /// The dictionary passed in at construction, shared with the outer object, so a write
            /// here changes the same entry the outer class sees.
            /// </summary>
            private Dictionary<string, variableInfo> items; 
            /// <summary>
            /// Property names are zero-padded from 00 to 18, so they sort as text in numeric order,
            /// but they map to unpadded keys such as "DRIVING_ORDERING0".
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
            /// Stores the argument as given; a null would only fail when a property is first read
            /// or written.
            /// </summary>
            public DrivingOrder(Dictionary<string, variableInfo> item)
            {
                items = item;
            }
            /// <summary>
            /// Returns an empty string, so any display that calls ToString on the collapsed view
            /// shows nothing instead of the type name that object.ToString would give.
            /// </summary>
            public override string ToString()
            {
                return("");
            }
        }
        /// <summary>
        /// Read-only: the grid can edit ordering entries through the returned view but cannot
        /// replace the view itself.
        /// </summary>
        [System.ComponentModel.Category("SCREEN")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(12)]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public DrivingOrder DRIVING_ORDER
        {
            get
            {
                return dOrder;
            }
        }

        [System.ComponentModel.Category("KEYS")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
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
        /// Same pattern as DrivingOrder, for the five key-ordering entries; here the property names
        /// match their keys exactly.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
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
            /// <summary>
            /// Keeps the shared dictionary as given, as the DrivingOrder constructor does.
            /// </summary>
            public KeySensingOrder(Dictionary<string, variableInfo> item)
            {
                items = item;
            }
            /// <summary>
            /// Empty text for the collapsed row, as in DrivingOrder.
            /// </summary>
            public override string ToString()
            {
                return ("");
            }
        }
        /// <summary>
        /// Set by init, which replaces both with new views each time it runs; DRIVING_ORDER and
        /// KEY_SENSING_ORDER simply return these fields.
        /// </summary>
        public DrivingOrder dOrder;
        public KeySensingOrder keySOder;
        [System.ComponentModel.Category("KEYS")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public KeySensingOrder KEY_SENSING_ORDER
        {
            get
            {
                return keySOder;
            }
        }
        [System.ComponentModel.Category("KEYS")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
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
        [System.ComponentModel.Category("OPERATING")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        [System.ComponentModel.DisplayName("VDD_VOLTAGE (V)")]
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

        /// <summary>
        /// Values are scaled by ten between the grid and the stored entry. Example: the default
        /// stored value 100 reads as 10, and entering 25 stores 250.
        /// </summary>
        [System.ComponentModel.Category("OPERATING")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        [System.ComponentModel.DisplayName("RESPONSE_TIME (mSec)")]
        public int RESPONSE_TIME
        {
            get
            {
                // Integer division truncates, so a stored 105 reads back as 10, and writing that
                // back stores 100.
                return items["RESPONSE_TIME"].Value/10;
            }
            set
            {
                items["RESPONSE_TIME"].Value = value*10;
            }
        }

        [System.ComponentModel.Category("OPERATING")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
        [System.ComponentModel.DisplayName("ACTIVE_TO_IDLE_TIME (mSec)")]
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

        [System.ComponentModel.Category("OPERATING")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(3)]
        [System.ComponentModel.DisplayName("SLEEP_TIME_IN_IDLE (mSec)")]
        public int SLEEP_TIME_IN_IDLE
        {
            get
            {
                // Same scaling by ten as RESPONSE_TIME: the default stored 320 reads as 32, and
                // any remainder below ten is dropped on read.
                return items["SLEEP_TIME_IN_IDLE"].Value/10;
            }
            set
            {
                items["SLEEP_TIME_IN_IDLE"].Value = value*10;
            }
        }

        /// <summary>
        /// Reads and writes the size-8 string entry through ValueString; this property does no
        /// length check of its own.
        /// </summary>
        [System.ComponentModel.Category("VERSION")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        public string PROJECT_NAME
        {
            get
            {
                return items["PROJECT_NAME"].ValueString;
            }
            set
            {
                items["PROJECT_NAME"].ValueString = value;
            }
        }

        /// <summary>
        /// Backed by the last entry of size 2, which init places at 0x2700 + 45 * 2 = 0x275A.
        /// </summary>
        [System.ComponentModel.Category("VERSION")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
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
