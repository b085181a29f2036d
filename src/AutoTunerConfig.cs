/*
 * Holds a serializable set of device, test-limit, panel and channel-ordering settings and presents
 * them to an Xceed WPF PropertyGrid through ICustomTypeDescriptor, so the rows shown depend on the
 * chosen device model, test mode and ConfigWriteMode. The constructor calls Initialize for every
 * default, and the setters clamp numeric input: negatives become zero, and the screen channel
 * counts are capped at a ceiling for each model group. The grid gets its rows from GetProperties,
 * which filters by TestMode and DeviceModel and re-clamps the channel counts while it does so.
 * Device models fall into four groups, and each group has its own pair of nested Rx/Tx ordering
 * tables keyed by channel index. The Get/Set order methods and the list getters route to the table
 * of the current group, and a separate pair of five-entry tables serves the key channels.
 */
using System;
using System.Collections.Generic;

namespace Main_App
{
    /// <summary>
    /// Serializable, so runtime serialization writes every instance field, private ones included,
    /// except the event field marked NonSerialized below. The CategoryOrder attributes fix the
    /// order in which the grid lays out the named categories. ICustomTypeDescriptor lets
    /// GetProperties decide which properties the grid sees. INotifyPropertyChanged is raised by
    /// only four setters, DeviceModel, TestMode, RefFile and FwFile, and always with the name
    /// "tunerConfig" rather than the property's own name.
    /// </summary>
    [System.Serializable]
    [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.CategoryOrderAttribute("Device Model", 0)]
    [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.CategoryOrderAttribute("Test Mode", 1)]
    [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.CategoryOrderAttribute("Reference Data", 2)]
    [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.CategoryOrderAttribute("TSP Information", 3)]
    [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.CategoryOrderAttribute("Test Specification", 4)]
    [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.CategoryOrderAttribute("General Setting", 5)]
    [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.CategoryOrderAttribute("UiContentItemV6 Setting", 6)]
    public class AutoTunerConfig : System.ComponentModel.ICustomTypeDescriptor, System.ComponentModel.INotifyPropertyChanged, System.ICloneable
    {
        /// <summary>
        /// MemberwiseClone makes a shallow copy. Value fields, enums and strings are independent in
        /// the clone, but refData, fwData and every ordering table (with its dictionary) are the
        /// same objects in both instances. Editing a channel order or a byte of fwData through
        /// either one therefore shows in the other. The PropertyChanged delegate field is copied as
        /// well, so the clone starts with the original's subscribers.
        /// </summary>
        public object Clone() { return (AutoTunerConfig)this.MemberwiseClone(); } // for safe operation

        /// <summary>
        /// Being a const, this value is compiled into any caller that reads it. TunerConfigVer
        /// holds the per-instance copy that gets serialized.
        /// </summary>
        public const ushort ConfigVerNum = 8; // Config Version : 3 => 6 => 7 => 8

        /// <summary>
        /// The code sorts these values into four groups: SN270M/SN310M, SN240M/SN280M/SN340M,
        /// SN400M/SN480M, and everything else (SN420M, SN460M, SN580M). The same grouping is
        /// repeated in RxChannelNum, TxChannelNum, every channel-order routing method and
        /// IsHiddenByDeviceModel. A newly added value lands in the last group everywhere unless all
        /// of those places are changed together.
        /// </summary>
        public enum eDeviceModel
        {
            SN240M,
            SN270M,
            SN280M,
            SN310M,
            SN340M,
            SN400M,
            SN420M,
            SN460M,
            SN480M,
            SN580M,
        };

        /// <summary>
        /// Selects which Test Specification limits IsHiddenByTestMode removes from the grid.
        /// MassProductionTest hides two limits, SampleTest hides three, and InitialTest hides all
        /// ten.
        /// </summary>
        public enum eTestMode
        {
            SampleTest,
            MassProductionTest,
            InitialTest,
        };

        /// <summary>
        /// A public field rather than a property, so TypeDescriptor never lists it and the grid
        /// never shows it. It is serialized with the object, so a loaded instance carries the
        /// number it was saved with. Initialize overwrites it with ConfigVerNum.
        /// </summary>
        public ushort TunerConfigVer = ConfigVerNum; // Config Version : 3 => 6 => 7 => 8
        /// <summary>
        /// Picks the branch in GetProperties. When true, every property that neither test mode nor
        /// device model hides is listed. When false, only DeviceModel, TestMode and the visible
        /// test limits are listed. Initialize does not reset it, so it keeps whatever the caller
        /// set.
        /// </summary>
        public bool ConfigWriteMode = true;

        /// <summary>
        /// Backing fields. The clamping, routing and hiding code reads deviceModel directly, so a
        /// change written straight to the field (as Initialize does) raises no PropertyChanged.
        /// </summary>
        private eDeviceModel        deviceModel;
        private eTestMode           testmode;

        /// <summary>
        /// Path shown in the grid. The RefFile getter reallocates refData if it has become null,
        /// and Initialize empties this path but leaves refData's contents alone.
        /// </summary>
        private string refFile = "";
        /// <summary>
        /// Fixed buffer of 792 ints, allocated by the field initializer before the constructor body
        /// runs. Being a public field, it is not a grid row.
        /// </summary>
        public int[] refData = new int[792];

        /// <summary>
        /// Firmware path. The FwFile getter reallocates fwData when it is null, the same way
        /// RefFile does for refData.
        /// </summary>
        private string fwFile = "";
        /// <summary>
        /// 32 * 1024 = 32,768 bytes, allocated at construction. Like refData it is a public field,
        /// so the grid never lists it.
        /// </summary>
        public byte[] fwData = new byte[32 * 1024];

        /// <summary>
        /// Free-text panel descriptors. Each getter replaces a null or empty value with "unknown"
        /// and writes that back into the field before returning.
        /// </summary>
        private string panel_ConfigVer;
        private string panel_Type;
        private string panel_TPRevNum;
        private string panel_Size;
        private string panel_RxChannelNum;
        private string panel_TxChannelNum;
        private string panel_RxChannelPitch;
        private string panel_TxChannelPitch;
        private string panel_Rsh;

        /// <summary>
        /// Test limit backing fields. Every matching setter stores zero for a negative value and
        /// has no upper cap.
        /// </summary>
        private int short_PassForRange;
        private int open_PassForRange;
        private int rTop_PassForRange;
        private int rBottom_PassForRange;
        private int offsetTop_PassForRange;
        private int offsetBottom_PassForRange;
        private int freq_Reference;
        private int freq_PassForRange;
        private int noiseLevel_PassForRange;
        private int neighborRatio_PassForRange;
        
        /// <summary>
        /// General settings backing fields. Their setters also floor negatives at zero.
        /// </summary>
        private int drivingFrequency;
        private int drivingTime;
        private int freq_NearTxLine;
        private int freq_FarTxLine;
    
        /// <summary>
        /// Stored screen Rx count. The setter caps it at the ceiling of the current model group,
        /// and the getter caps it again against whatever model is current at read time.
        /// </summary>
        private int rxChannelNum;
        /// <summary>
        /// One Rx ordering table per device group. Only the table of the current group is used by
        /// GetRxChannelOrder and GetRxChannelList, but all four are built and serialized.
        /// </summary>
        private RxChannelOrderingForPicasso rxChannelOrderForPicasso;
        private RxChannelOrderingForDavinci rxChannelOrderForDavinci;
        private RxChannelOrderingForComando rxChannelOrderForComando;
        private RxChannelOrderingForRambo rxChannelOrderForRambo;

        /// <summary>
        /// Stored screen Tx count, capped the same two-sided way as rxChannelNum but with its own
        /// ceilings per group.
        /// </summary>
        private int txChannelNum;
        /// <summary>
        /// One Tx ordering table per device group, chosen by GetTxChannelOrder, SetTxChannelOrder
        /// and GetTxChannelList.
        /// </summary>
        private TxChannelOrderingForPicasso txChannelOrderForPicasso;
        private TxChannelOrderingForDavinci txChannelOrderForDavinci;
        private TxChannelOrderingForComando txChannelOrderForComando;
        private TxChannelOrderingForRambo txChannelOrderForRambo;

        /// <summary>
        /// Key channel counts are only floored at zero. Their ordering tables always hold exactly
        /// five entries, whatever these counts say.
        /// </summary>
        private int rxChannelNumForKey;
        private RxChannelOrderingForKey rxChannelOrderForKey;

        private int txChannelNumForKey;
        private TxChannelOrderingForKey txChannelOrderForKey;

        /// <summary>
        /// Field initializers run before this body, so refData and fwData already exist when
        /// Initialize runs. All other defaults come from Initialize.
        /// </summary>
        public AutoTunerConfig()
        {
            Initialize();
        }

        /// <summary>
        /// The field target puts NonSerialized on the compiler-generated delegate field.
        /// Serializing a config therefore does not try to serialize its subscribers.
        /// </summary>
        [field: System.NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Resets every default and can be called on a live instance. deviceModel is written first
        /// because the later TxChannelNum and RxChannelNum setters clamp against it. With SN310M,
        /// 18 Tx ≤ 21 and 12 Rx ≤ 12, so both are stored as given. deviceModel, testmode and
        /// refFile are written as fields, so no PropertyChanged fires. All eight screen tables and
        /// both key tables are rebuilt as identity maps, discarding any custom channel orders.
        /// ConfigWriteMode and the contents of refData and fwData are left as they were.
        /// </summary>
        public void Initialize()
        {
            TunerConfigVer = ConfigVerNum;

            // default
            deviceModel = eDeviceModel.SN310M;
            testmode = eTestMode.SampleTest;
            refFile = "";

            // These go through the Panel_* setters. "unknown" is also what each getter substitutes
            // for an empty value.
            Panel_ConfigVer = "unknown";
            Panel_Type = "unknown";
            Panel_Size = "unknown";
            Panel_RxChannelNum = "unknown";
            Panel_TxChannelNum = "unknown";
            Panel_RxChannelPitch = "unknown";
            Panel_TxChannelPitch = "unknown";
            Panel_Rsh = "unknown";
            Panel_TPRevNum = "unknown";

            //PassForRange default
            RTop_PassForRange = 30;
            // Each of these passes through a setter that only floors negatives at zero. Every
            // default here is positive, so it is stored exactly as written.
            RBottom_PassForRange = 30;
            Short_PassForRange = 50;
            Open_PassForRange = 50;
            OffsetTop_PassForRange = 30;
            OffsetBottom_PassForRange = 30;
            NoiseLevel_PassForRange = 60;
            Freq_PassForRange = 25;
            Freq_Reference = 100;
            NeighborRatio_PassForRange = 25;

            // General Setting default
            DrivingFrequency = 100;
            // The display name gives the unit as 10 ns, so 10000 × 10 ns = 100 µs.
            DrivingTime = 10000;
            Freq_NearTxLine = 0;
            Freq_FarTxLine = 0;
            UseChipOffset = true;
            UseKeyOnlySensing = false;
            KeyOnlyGain = 1;
            // This must follow the deviceModel assignment above. Under SN310M the Tx ceiling is 21
            // and the Rx ceiling is 12.
            TxChannelNum = 18;
            RxChannelNum = 12;
            // All eight screen tables are built regardless of the current model, so switching
            // DeviceModel later finds its group's table ready with an identity order.
            InitTxOrderForDavinci();
            InitTxOrderForPicasso();
            InitTxOrderForRambo();
            InitRxOrderForDavinci();
            InitRxOrderForPicasso();
            InitRxOrderForRambo();
            InitTxOrderForComando();
            InitRxOrderForComando();
            // The key channel counts start at zero, while their tables are still built with five
            // identity entries.
            CommonSensingScreenKey = true;
            RxChannelNumForKey = 0;
            TxChannelNumForKey = 0;
            InitRxOrderForKey();
            InitTxOrderForKey();

            // UiContentItemV6 setting default
            Anacon_TxDsSel = 0x01;
            // Read against the bit table in Anacon_TxDsSel's description, the 0x01 default above
            // is LLLH, the x1 strength. 0x00 here is the L setting.
            Anacon_TxPwrBypass = 0x00;
            Anacon_AfeGainCtl = 1;
            Anacon_AfeAddCfb = 0x00;
            // 0x1F = 31, all five low bits set, which matches the maximum named in this property's
            // description.
            Anacon_AfeCfbCtl = 0x1F;
            // Start 0 and end 15 satisfy the "end greater than start" rule in TZS_DelayEnd's
            // description. No setter checks that rule.
            TZS_DelayStart = 0;
            TZS_DelayEnd = 15;
            IsNewFilterCoeff = true;
            // 0x0F is the top of the 0x0–0xF range the description gives for the 310/580/480
            // series, and it lies within the 0x0–0x1F range given for the 340 series.
            Anacon_AfeRfbCtl = 0x0F;
            // 5 lies inside the 0x0–0x7 range stated in the description.
            Anacon_HPWRVC = 5;

            // Clears the firmware path and status fields. The bytes in fwData are not cleared.
            fwFile = "";
            fwFileVersion = 0x0000;
            fwWriteEnable = false;
            fwLoadingOK = false;

            // Additional Setting default
            IsHwResetUsed = false;
            // Zero for both reference values. By the descriptions of OpenRefValue and
            // OffsetRefValue, only a non-zero value is used.
            OpenRefValue = 0;
            OffsetRefValue = 0;
            IsAdvancedChipOffsetApplied = false;
            IsIIRFilterUsed = false;
            IsHybridPatternUsed = false;
            IsNeighborNodeRatioUsed = false;
        }

        /// <summary>
        /// Writes the model and notifies "tunerConfig" even when the value does not change. The
        /// setter does not re-clamp the stored channel counts; the RxChannelNum/TxChannelNum
        /// getters and GetProperties apply the new group's ceilings the next time they run.
        /// </summary>
        [System.ComponentModel.Category("Device Model")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        public eDeviceModel     DeviceModel {
            get
            {
                return deviceModel;
            }
            set
            {
                deviceModel = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("tunerConfig"));
                }
            }
        }

        /// <summary>
        /// Changing it changes which limits GetProperties returns. The new value is stored and
        /// "tunerConfig" is raised on every set.
        /// </summary>
        [System.ComponentModel.Category("Test Mode")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Description("The panel test method")]
        public eTestMode     TestMode
        {
            get
            {
                return testmode;
            }
            set
            {
                testmode = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("tunerConfig"));
                }
            }
        }

        /// <summary>
        /// Uses UserControlFileEditor in the grid. The getter has a side effect: any read,
        /// including the grid's, restores a 792-int refData if that field is null. The setter
        /// stores the path and notifies; it does not touch refData.
        /// </summary>
        [System.ComponentModel.Category("Reference Data")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Reference file (Excel)")]
        [System.ComponentModel.Editor(typeof(UserControlFileEditor), typeof(UserControlFileEditor))]
        public string RefFile
        {
            get
            {
                if (this.refData == null)
                {
                    this.refData = new int[792];
                }
                return refFile;
            }
            set
            {
                refFile = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("tunerConfig"));
                }
            }
        }

        /// <summary>
        /// The getter normalises null or "" to "unknown" and stores it, so setting "" reads back as
        /// "unknown". A whitespace-only string is kept as is. The setter accepts any value and
        /// raises no PropertyChanged. Every Panel_* property below follows this same pattern.
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Config Ver.")]
        [System.ComponentModel.Description("Configuration Version\n")]
        public string Panel_ConfigVer
        {
            get
            {
                if (panel_ConfigVer == null || panel_ConfigVer == "")
                {
                    panel_ConfigVer = "unknown";
                }

                return panel_ConfigVer;
            }
            set
            {
                panel_ConfigVer = value;
            }
        }
        /// <summary>
        /// Same null/empty-to-"unknown" rule as Panel_ConfigVer. The example values live only in
        /// the description text; the setter does not check against them.
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Type")]
        [System.ComponentModel.Description("write to panel type\n e.g.) GFF, PFF, GF1, P1, etc...")]
        public string Panel_Type
        {
            get
            {
                if (panel_Type == null || panel_Type == "")
                {
                    panel_Type = "unknown";
                }

                return panel_Type;
            }
            set
            {
                panel_Type = value;
            }
        }
        /// <summary>
        /// Stored as text, so a value such as "1.0" is never parsed or range-checked here.
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("TP Rev. Num")]
        [System.ComponentModel.Description("write to TP Revision Number\n e.g.) 1.0 1.1 etc...")]
        public string Panel_TPRevNum
        {
            get
            {
                if (panel_TPRevNum == null || panel_TPRevNum == "")
                {
                    panel_TPRevNum = "unknown";
                }

                return panel_TPRevNum;
            }
            set
            {
                panel_TPRevNum = value;
            }
        }
        /// <summary>
        /// Text despite the inch unit in the display name. Anything typed, including non-numbers,
        /// is stored.
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(3)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Size(inch)")]
        public string Panel_Size
        {
            get
            {
                if (panel_Size == null || panel_Size == "")
                {
                    panel_Size = "unknown";
                }

                return panel_Size;
            }
            set
            {
                panel_Size = value;
            }
        }
        /// <summary>
        /// A descriptive string only. It is independent of the numeric RxChannelNum that drives
        /// channel clamping and routing.
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(4)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Rx Channel Num")]
        public string Panel_RxChannelNum
        {
            get
            {
                if (panel_RxChannelNum == null || panel_RxChannelNum == "")
                {
                    panel_RxChannelNum = "unknown";
                }

                return panel_RxChannelNum;
            }
            set
            {
                panel_RxChannelNum = value;
            }
        }
        /// <summary>
        /// A descriptive string independent of TxChannelNum. Empty input reads back as "unknown".
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(5)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Tx Channel Num")]
        public string Panel_TxChannelNum
        {
            get
            {
                if (panel_TxChannelNum == null || panel_TxChannelNum == "")
                {
                    panel_TxChannelNum = "unknown";
                }

                return panel_TxChannelNum;
            }
            set
            {
                panel_TxChannelNum = value;
            }
        }
        /// <summary>
        /// Text with a millimetre unit in the display name. It is never converted to a number here.
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(6)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Rx Channel Pitch(mm)")]
        public string Panel_RxChannelPitch
        {
            get
            {
                if (panel_RxChannelPitch == null || panel_RxChannelPitch == "")
                {
                    panel_RxChannelPitch = "unknown";
                }

                return panel_RxChannelPitch;
            }
            set
            {
                panel_RxChannelPitch = value;
            }
        }
        /// <summary>
        /// Same pattern as the other panel strings: null or "" becomes "unknown" on read.
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(7)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Tx Channel Pitch(mm)")]
        public string Panel_TxChannelPitch
        {
            get
            {
                if (panel_TxChannelPitch == null || panel_TxChannelPitch == "")
                {
                    panel_TxChannelPitch = "unknown";
                }

                return panel_TxChannelPitch;
            }
            set
            {
                panel_TxChannelPitch = value;
            }
        }
        /// <summary>
        /// The sheet-resistance text follows the same null/empty rule. Its display name carries the
        /// unit symbol.
        /// </summary>
        [System.ComponentModel.Category("TSP Information")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(8)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Sheet Resistance(□/Ω)")]
        public string Panel_Rsh
        {
            get
            {
                if (panel_Rsh == null || panel_Rsh == "")
                {
                    panel_Rsh = "unknown";
                }

                return panel_Rsh;
            }
            set
            {
                panel_Rsh = value;
            }
        }

        /// <summary>
        /// A percentage by its display name. The setter floors it at zero but sets no maximum, so
        /// 150 is stored as 150. It is hidden in InitialTest only. Initialize sets 50.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(10)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Short : PassForRange(%)")]
        public int Short_PassForRange
        {
            get
            {
                return short_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    short_PassForRange = 0;
                }
                else
                {
                    short_PassForRange = value;
                }
            }
        }

        /// <summary>
        /// Same zero floor as Short_PassForRange and also shown unless TestMode is InitialTest.
        /// Initialize sets 50.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(11)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Open : PassForRange(%)")]
        public int Open_PassForRange
        {
            get
            {
                return open_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    open_PassForRange = 0;
                }
                else
                {
                    open_PassForRange = value;
                }
            }
        }

        /// <summary>
        /// Shown as "R-Open". IsHiddenByTestMode hides it in MassProductionTest and InitialTest, so
        /// only SampleTest displays it. A negative input such as -5 is stored as 0.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(15)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("R-Open : PassForRange(%)")]
        public int RTop_PassForRange
        {
            get
            {
                return rTop_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    rTop_PassForRange = 0;
                }
                else
                {
                    rTop_PassForRange = value;
                }
            }
        }

        /// <summary>
        /// Shown as "R-Short", with the same visibility as RTop_PassForRange: visible in SampleTest
        /// only. Floored at zero, default 30.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(16)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("R-Short : PassForRange(%)")]
        public int RBottom_PassForRange
        {
            get
            {
                return rBottom_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    rBottom_PassForRange = 0;
                }
                else
                {
                    rBottom_PassForRange = value;
                }
            }
        }

        /// <summary>
        /// Hidden in SampleTest and InitialTest, so only MassProductionTest shows it. Negatives
        /// become 0.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(20)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("OffsetTop : PassForRange(%)")]
        public int OffsetTop_PassForRange
        {
            get
            {
                return offsetTop_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    offsetTop_PassForRange = 0;
                }
                else
                {
                    offsetTop_PassForRange = value;
                }
            }
        }

        /// <summary>
        /// Same visibility as OffsetTop_PassForRange, MassProductionTest only. Default 30.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(21)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("OffsetBottom : PassForRange(%)")]
        public int OffsetBottom_PassForRange
        {
            get
            {
                return offsetBottom_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    offsetBottom_PassForRange = 0;
                }
                else
                {
                    offsetBottom_PassForRange = value;
                }
            }
        }

        /// <summary>
        /// Measured in kHz rather than percent. It is hidden in SampleTest and InitialTest. The
        /// zero floor is the only check; Initialize sets 100.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(30)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Freq. : Reference(kHz)")]
        public int Freq_Reference
        {
            get
            {
                return freq_Reference;
            }
            set
            {
                if (value < 0)
                {
                    freq_Reference = 0;
                }
                else
                {
                    freq_Reference = value;
                }
            }
        }

        /// <summary>
        /// A percentage shown in SampleTest and MassProductionTest. Negatives are stored as 0, and
        /// the default is 25.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(31)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Freq. : PassForRange(%)")]
        public int Freq_PassForRange
        {
            get
            {
                return freq_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    freq_PassForRange = 0;
                }
                else
                {
                    freq_PassForRange = value;
                }
            }
        }

        /// <summary>
        /// Its display name carries no unit, unlike the other limits. It is hidden only in
        /// InitialTest. Default 60, floored at zero.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(40)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("NoiseLevel : PassForRange")]
        public int NoiseLevel_PassForRange
        {
            get
            {
                return noiseLevel_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    noiseLevel_PassForRange = 0;
                }
                else
                {
                    noiseLevel_PassForRange = value;
                }
            }
        }
        /// <summary>
        /// A percentage shown except in InitialTest. Its presence in the grid does not depend on
        /// IsNeighborNodeRatioUsed. Default 25.
        /// </summary>
        [System.ComponentModel.Category("Test Specification")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(41)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("NeighborRatio : PassForRange(%)")]
        public int NeighborRatio_PassForRange
        {
            get
            {
                return neighborRatio_PassForRange;
            }
            set
            {
                if (value < 0)
                {
                    neighborRatio_PassForRange = 0;
                }
                else
                {
                    neighborRatio_PassForRange = value;
                }
            }
        }

        /// <summary>
        /// In kHz by the display name. Zero floor only, default 100, and no device model hides it.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Driving Frequency(kHz)")]
        public int DrivingFrequency
        {
            get
            {
                return drivingFrequency;
            }
            set
            {
                if (value < 0)
                {
                    drivingFrequency = 0;
                }
                else
                {
                    drivingFrequency = value;
                }
            }
        }

        /// <summary>
        /// Counted in 10 ns steps per the display name. Negatives become 0, with no upper cap.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Driving Time(10ns)")]
        public int DrivingTime
        {
            get
            {
                return drivingTime;
            }
            set
            {
                if (value < 0)
                {
                    drivingTime = 0;
                }
                else
                {
                    drivingTime = value;
                }
            }
        }
        /// <summary>
        /// Floored at zero and defaulting to 0. It is visible for every device model and test mode
        /// while ConfigWriteMode is true.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(10)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Freq. NearTxLine")]
        public int Freq_NearTxLine
        {
            get
            {
                return freq_NearTxLine;
            }
            set
            {
                if (value < 0)
                {
                    freq_NearTxLine = 0;
                }
                else
                {
                    freq_NearTxLine = value;
                }
            }
        }

        /// <summary>
        /// Same treatment as Freq_NearTxLine: zero floor, default 0.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(11)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Freq. FarTxLine")]
        public int Freq_FarTxLine
        {
            get
            {
                return freq_FarTxLine;
            }
            set
            {
                if (value < 0)
                {
                    freq_FarTxLine = 0;
                }
                else
                {
                    freq_FarTxLine = value;
                }
            }
        }

        /// <summary>
        /// Auto-property with no checks. Initialize sets it to true.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(20)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("UseChipOffset")]
        public bool UseChipOffset { get; set; }

        /// <summary>
        /// Auto-property, default false. Nothing in this class ties it to KeyOnlyGain or to the key
        /// channel counts.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(25)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("UseKeyOnlySensing")]
        public bool UseKeyOnlySensing { get; set; }

        /// <summary>
        /// Stored without range checks as a ushort. Initialize sets 1.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(26)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Gain for Key nodes")]
        [System.ComponentModel.Description("This value is designated for key only sensing.")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public ushort KeyOnlyGain { get; set; }

        /// <summary>
        /// Effective ceilings per group: 12 for SN270M/SN310M, 12 for SN240M/SN280M/SN340M, 18 for
        /// SN400M/SN480M, and 36 otherwise. These equal the sizes of the Rx tables each group
        /// routes to. The getter clamps against the model current at read time and writes the
        /// result back. Example: set 30 under SN460M (ceiling 36), so 30 is stored; switch to
        /// SN310M, and the next read returns 12 and leaves 12 in the field.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(30)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : RxChannelNum")]
        public int RxChannelNum
        {
            get
            {
                if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
                {
                    if (12 < rxChannelNum)
                    {
                        rxChannelNum = 12;
                    }
                }
                else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
                {
                    if (12 < rxChannelNum)
                    {
                        rxChannelNum = 12;
                    }
                }
                else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
                {
                    if (18 < rxChannelNum)
                    {
                        rxChannelNum = 18;
                    }
                }
                else
                {
                    if (36 < rxChannelNum)
                    {
                        rxChannelNum = 36;
                    }
                }
                return rxChannelNum;
            }
            set
            {
                // The ceiling is applied first, then the floor. Example under SN400M: 25 becomes
                // 18 and 10 stays 10. For -3, the ceiling branch stores -3 (since 18 < -3 is
                // false), and the check below then turns it into 0.
                if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
                {
                    if (12 < value)
                    {
                        rxChannelNum = 12;
                    }
                    else
                    {
                        rxChannelNum = value;
                    }
                }
                else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
                {
                    if (12 < value)
                    {
                        rxChannelNum = 12;
                    }
                    else
                    {
                        rxChannelNum = value;
                    }
                }
                else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
                {
                    if (18 < value)
                    {
                        rxChannelNum = 18;
                    }
                    else
                    {
                        rxChannelNum = value;
                    }
                }
                else
                {
                    if (36 < value)
                    {
                        rxChannelNum = 36;
                    }
                    else
                    {
                        rxChannelNum = value;
                    }
                }

                // Tests the incoming value, not the field. It comes after the ceiling so that a
                // negative input always ends as 0, whatever branch ran above.
                if (value < 0)
                {
                    rxChannelNum = 0;
                }
            }
        }

        /// <summary>
        /// Get-only, so the grid edits the returned object's RxChannelOrder_XX rows, which change
        /// its dictionary in place. A null field is rebuilt as an identity order.
        /// IsHiddenByDeviceModel lists this name in every branch, so it never shows as a row, yet
        /// GetRxChannelOrder still reads it for SN270M/SN310M.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(31)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : RxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public RxChannelOrderingForPicasso RxChannelOrderForPicasso
        {
            get
            {
                if (rxChannelOrderForPicasso == null)
                {
                    InitRxOrderForPicasso();
                }
                return rxChannelOrderForPicasso;
            }
        }

        /// <summary>
        /// Same lazy rebuild as the other order getters, with a 36-entry identity map. It is shown
        /// only for the last model group (SN420M, SN460M, SN580M), which routes Rx lookups here.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(31)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : RxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public RxChannelOrderingForDavinci RxChannelOrderForDavinci
        {
            get
            {
                if (rxChannelOrderForDavinci == null)
                {
                    InitRxOrderForDavinci();
                }
                return rxChannelOrderForDavinci;
            }
        }

        /// <summary>
        /// Lazily rebuilt as an 18-entry identity map when null. The grid shows it only for
        /// SN400M/SN480M, whose Rx ceiling of 18 matches its size.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(31)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : RxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public RxChannelOrderingForComando RxChannelOrderForComando
        {
            get
            {
                if (rxChannelOrderForComando == null)
                {
                    InitRxOrderForComando();
                }
                return rxChannelOrderForComando;
            }
        }

        /// <summary>
        /// A 12-entry table used by GetRxChannelOrder for SN240M/SN280M/SN340M. Every branch of
        /// IsHiddenByDeviceModel names it, so it never appears in the grid.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(31)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : RxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public RxChannelOrderingForRambo RxChannelOrderForRambo
        {
            get
            {
                if (rxChannelOrderForRambo == null)
                {
                    InitRxOrderForRambo();
                }
                return rxChannelOrderForRambo;
            }
        }

        /// <summary>
        /// Effective ceilings per group: 21 for SN270M/SN310M, 22 for SN240M/SN280M/SN340M, 30 for
        /// SN400M/SN480M, and 22 otherwise. These match the sizes of the Tx tables (21, 22, 30,
        /// 22). As with RxChannelNum, the getter re-clamps against the current model and stores the
        /// result.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(32)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : TxChannelNum")]
        public int TxChannelNum
        {
            get
            {
                if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
                {
                    if (21 < txChannelNum)
                    {
                        txChannelNum = 21;
                    }
                }
                else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
                {
                    if (22 < txChannelNum)
                    {
                        txChannelNum = 22;
                    }
                }
                else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
                {
                    if (30 < txChannelNum)
                    {
                        txChannelNum = 30;
                    }
                }
                else
                {
                    if (22 < txChannelNum)
                    {
                        txChannelNum = 22;
                    }
                }
                return txChannelNum;
            }
            set
            {
                // Ceiling first, then the zero floor below. Example under SN270M: 25 is stored as
                // 21. Under SN400M the same 25 is stored as is.
                if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
                {
                    if (21 < value)
                    {
                        txChannelNum = 21;
                    }
                    else
                    {
                        txChannelNum = value;
                    }
                }
                else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
                {
                    if (22 < value)
                    {
                        txChannelNum = 22;
                    }
                    else
                    {
                        txChannelNum = value;
                    }
                }
                else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
                {
                    if (30 < value)
                    {
                        txChannelNum = 30;
                    }
                    else
                    {
                        txChannelNum = value;
                    }
                }
                else
                {
                    if (22 < value)
                    {
                        txChannelNum = 22;
                    }
                    else
                    {
                        txChannelNum = value;
                    }
                }

                // Same ordering reason as in RxChannelNum: a negative input passes the ceiling
                // check unchanged and is zeroed here.
                if (value < 0)
                {
                    txChannelNum = 0;
                }
            }
        }

        /// <summary>
        /// A 21-entry table that is lazily rebuilt. The grid shows it only for SN270M/SN310M; every
        /// other branch of IsHiddenByDeviceModel hides it.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(33)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : TxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public TxChannelOrderingForPicasso TxChannelOrderForPicasso
        {
            get
            {
                if (txChannelOrderForPicasso == null)
                {
                    InitTxOrderForPicasso();
                }
                return txChannelOrderForPicasso;
            }
        }

        /// <summary>
        /// A 22-entry table shown only for the last model group. It shares the display name and
        /// order slot 33 with the other Tx tables, and the hiding rules leave at most one of them
        /// visible.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(33)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : TxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public TxChannelOrderingForDavinci TxChannelOrderForDavinci
        {
            get
            {
                if (txChannelOrderForDavinci == null)
                {
                    InitTxOrderForDavinci();
                }
                return txChannelOrderForDavinci;
            }
        }

        /// <summary>
        /// A 30-entry table, visible only for SN400M/SN480M, matching that group's Tx ceiling of
        /// 30.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(33)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : TxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public TxChannelOrderingForComando TxChannelOrderForComando
        {
            get
            {
                if (txChannelOrderForComando == null)
                {
                    InitTxOrderForComando();
                }
                return txChannelOrderForComando;
            }
        }
        /// <summary>
        /// A 22-entry table, visible only for SN240M/SN280M/SN340M.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(33)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen : TxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public TxChannelOrderingForRambo TxChannelOrderForRambo
        {
            get
            {
                if (txChannelOrderForRambo == null)
                {
                    InitTxOrderForRambo();
                }
                return txChannelOrderForRambo;
            }
        }

        /// <summary>
        /// An auto-property defaulting to true. It is hidden for SN270M/SN310M and
        /// SN240M/SN280M/SN340M, and shown for the other two groups.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(34)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Screen & Key : Common Sensing")]
        public bool CommonSensingScreenKey { get; set; }

        /// <summary>
        /// Floored at zero and otherwise unbounded. A value of 8 is stored even though
        /// RxChannelOrderForKey only holds indices 0–4.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(35)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Key : RxChannelNum")]
        public int RxChannelNumForKey
        {
            get
            {
                return rxChannelNumForKey;
            }
            set
            {
                if (value < 0)
                {
                    rxChannelNumForKey = 0;
                }
                else
                {
                    rxChannelNumForKey = value;
                }
            }
        }

        /// <summary>
        /// The key table is never hidden by device model. Its five rows set dictionary entries
        /// without any clamp.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(36)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Key : RxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public RxChannelOrderingForKey RxChannelOrderForKey
        {
            get
            {
                if (rxChannelOrderForKey == null)
                {
                    InitRxOrderForKey();
                }
                return rxChannelOrderForKey;
            }
        }

        /// <summary>
        /// Same zero-only floor as RxChannelNumForKey. It is independent of the five fixed Tx key
        /// entries.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(37)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Key : TxChannelNum")]
        public int TxChannelNumForKey
        {
            get
            {
                return txChannelNumForKey;
            }
            set
            {
                if (value < 0)
                {
                    txChannelNumForKey = 0;
                }
                else
                {
                    txChannelNumForKey = value;
                }
            }
        }

        /// <summary>
        /// Always visible while ConfigWriteMode is true. A null field is rebuilt as a five-entry
        /// identity map.
        /// </summary>
        [System.ComponentModel.Category("General Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(38)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Key : TxChannelOrder")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public TxChannelOrderingForKey TxChannelOrderForKey
        {
            get
            {
                if (txChannelOrderForKey == null)
                {
                    InitTxOrderForKey();
                }
                return txChannelOrderForKey;
            }
        }

        /// <summary>
        /// Edited in the grid through UserControlHexEditor. As an auto-property it stores any
        /// ushort, and no bit width is enforced.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Anacon : TxDsSel")]
        [System.ComponentModel.Description("Tx buffer(inverter) strength control (default : HL)\n<3:0>\t= LLLL : Tx buffer power down\n\t= LLLH : min strength(x1)\n\t\t...\n\t= HHHH : max strength(x15)")]
        [System.ComponentModel.Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public ushort Anacon_TxDsSel { get; set; }

        /// <summary>
        /// Hidden for every model except SN270M/SN310M, which is the only group whose
        /// IsHiddenByDeviceModel branch leaves it out.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Anacon : TxPwrBypass")]
        [System.ComponentModel.Description("Tx power control - bypass mode(default : L)\n<0:0>\t= L : AVDD (REGA power)\n\t= H : VDD (External battery)")]
        [System.ComponentModel.Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public ushort Anacon_TxPwrBypass { get; set; }

        /// <summary>
        /// Initialize does not assign this one, so a new instance starts at the field default of 0.
        /// No device model hides it.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Anacon : EXVDD_MODE")]
        [System.ComponentModel.Description("AVDD_PWR power bypass mode(default : L)\n<0:0>\t= 0 : Regulated AVDD power\n\t= 1 : Bypass AVDD power\n * recommend setting : 2.8V < VDD : 0, VDD <= 2.8V : 1")]
        [System.ComponentModel.Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public ushort Anacon_ExVddMode { get; set; }

        /// <summary>
        /// An int, unlike its ushort neighbours. It is stored without checks, and Initialize sets
        /// 1.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(3)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Anacon : AFE_GAIN")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public int Anacon_AfeGainCtl { get; set; }

        /// <summary>
        /// Hidden for SN270M/SN310M and visible for every other group. Default 0x00.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(4)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Anacon : AFE_ADD_CFB")]
        [System.ComponentModel.Description("Add PIP cap for large Cfb(default : L)\n<0:0>\t= L : default MIM Cfb value\n\t= H : Add 10pF PIP CAP")]
        [System.ComponentModel.Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public ushort Anacon_AfeAddCfb { get; set; }

        /// <summary>
        /// Stored as any ushort through the hex editor. Nothing masks it to the five bits the
        /// default 0x1F fills.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(5)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Anacon : AFE_CFB_CTL")]
        [System.ComponentModel.Description("control bits for feedback cap (default (MAX): 0x1F )")]
        [System.ComponentModel.Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public ushort Anacon_AfeCfbCtl { get; set; }

        /// <summary>
        /// The range and the start-before-end rule named in the two descriptions are not checked by
        /// these auto-properties. Start 20 with end 10 would be stored as given.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(6)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Delay : Start")]
        [System.ComponentModel.Description("Start count for delay correction.\nDefault value is 0 (Max 63).")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public ushort TZS_DelayStart { get; set; }

        /// <summary>
        /// Default 15 pairs with TZS_DelayStart's default of 0.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(7)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Delay : End")]
        [System.ComponentModel.Description("End count for delay correction.\nThis value must be greater than start count.\nDefalt value is 15 (Max 63).")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public ushort TZS_DelayEnd { get; set; }

        /// <summary>
        /// An auto-property, default true. It is visible for every device model.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(8)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("New Filter Coefficient")]
        [System.ComponentModel.Description("If checked, then new filter coefficient is applied.")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public Boolean IsNewFilterCoeff { get; set; }

        /// <summary>
        /// The two ranges in the description are not applied here. Any ushort the hex editor
        /// produces is stored.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(9)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Anacon : AFE_RFB_CTL")]
        [System.ComponentModel.Description("Filter pole frequency control.\nValid Range: 310/580/480 series(0x0 ~ 0xF) or 340 series(0x0 ~ 0x1F)")]
        [System.ComponentModel.Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public ushort Anacon_AfeRfbCtl { get; set; }

        /// <summary>
        /// Stored without a check against the 0x0–0x7 range. Default 5.
        /// </summary>
        [System.ComponentModel.Category("UiContentItemV6 Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(10)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Anacon : HPWR_VC")]
        [System.ComponentModel.Description("ChargePump Volatage control\nValid Range: 0x0~0x7, 580 series(4~5.75V) or 340 series(3.75~5.50V)")]
        [System.ComponentModel.Editor(typeof(UserControlHexEditor), typeof(UserControlHexEditor))]
        public ushort Anacon_HPWRVC { get; set; }

        /// <summary>
        /// An auto-property with a lowercase name, reset to false by Initialize. FwFile and fwData
        /// are not gated on it here.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(0)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Firmware write enable")]
        public bool fwWriteEnable { get; set; }

        /// <summary>
        /// Uses UserControlBinFileEditor. Reading the path restores a 32,768-byte fwData if that
        /// field is null. Setting it stores the path and raises "tunerConfig" without loading any
        /// bytes.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(1)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Firmware file (.bin)")]
        [System.ComponentModel.Editor(typeof(UserControlBinFileEditor), typeof(UserControlBinFileEditor))]
        public string FwFile
        {
            get
            {
                if(this.fwData == null)
                {
                    this.fwData = new byte[32 * 1024];
                }

                return fwFile;
            }
            set
            {
                fwFile = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("tunerConfig"));
                }
            }
        }
        /// <summary>
        /// An auto-property, default false. It is shown for every device model.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(2)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("H/W reset enable")]
        [System.ComponentModel.Description("If checked, then H/W reset is used during Panel Test.\n Don't use it if you don't have new HostBoard")]
        public Boolean IsHwResetUsed { get; set; }

        /// <summary>
        /// A ushort defaulting to 0. The non-zero rule in its description is for whatever consumes
        /// the value; this class stores it as given.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(3)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Reference Value for Open")]
        [System.ComponentModel.Description("If non-zero, then it is used as the reference value for open detection during Panel Test.")]
        public ushort OpenRefValue { get; set; }

        /// <summary>
        /// Default 0, stored as given, and visible for every model.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(4)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Reference Value for Offset")]
        [System.ComponentModel.Description("If non-zero, then it is used during Panel Test.")]
        public ushort OffsetRefValue { get; set; }

        /// <summary>
        /// Hidden for SN270M/SN310M and for the last group (which includes SN580M), matching the
        /// exclusion in its description. It is shown for SN240M/SN280M/SN340M and SN400M/SN480M.
        /// The prerequisites in the description are not checked here.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(5)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Apply Advanced Chip Offset")]
        [System.ComponentModel.Description("SN310 & SN580 series are not applicable.\nBefore enable it, delay correction and UseChipOffset MUST be used together.")]
        public Boolean IsAdvancedChipOffsetApplied { get; set; }

        /// <summary>
        /// IsHiddenByDeviceModel does not list it, so the grid shows it for every model; the
        /// SN340-only note lives in the description alone.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(6)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Apply IIR Filter")]
        [System.ComponentModel.Description("SN340 series are only applicable.")]
        public Boolean IsIIRFilterUsed { get; set; }

        /// <summary>
        /// Shown for all models, with default false. Nothing here stops it being set together with
        /// IsNeighborNodeRatioUsed.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(7)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Check ratio of the hybrid")]
        [System.ComponentModel.Description("SN340 series w/ the Hybrid pattern are only valid.")]
        public Boolean IsHybridPatternUsed { get; set; }

        /// <summary>
        /// An auto-property defaulting to false, visible for every model and test mode while
        /// ConfigWriteMode is true.
        /// </summary>
        [System.ComponentModel.Category("Additional Setting")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.PropertyOrder(8)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Check ratio of neighbors")]
        [System.ComponentModel.Description("the ratio of right neighbors is tested for sample and mass test.\nDon't use it with hybrid ratio")]
        public Boolean IsNeighborNodeRatioUsed { get; set; }

        /// <summary>
        /// Builds a new identity map, 0→0 through 11→11, and wraps it. Each call replaces the field
        /// with a fresh table and dictionary, so an object obtained earlier keeps the old
        /// dictionary and no longer affects this config.
        /// </summary>
        private void InitRxOrderForPicasso()
        {
            Dictionary<int, int> rxChannelList = new Dictionary<int,int>();

            for (int x = 0; x < 12; x++)
            {
                rxChannelList.Add(x, x);
            }

            this.rxChannelOrderForPicasso = new RxChannelOrderingForPicasso(rxChannelList);
        }

        /// <summary>
        /// Identity map with 21 entries, 0→0 through 20→20. That matches the 21 TxChannelOrder_XX
        /// properties and the SN270M/SN310M Tx ceiling.
        /// </summary>
        private void InitTxOrderForPicasso()
        {
            Dictionary<int, int> txChannelList = new Dictionary<int,int>();

            for (int x = 0; x < 21; x++)
            {
                txChannelList.Add(x,x);
            }

            this.txChannelOrderForPicasso = new TxChannelOrderingForPicasso(txChannelList);
        }

        /// <summary>
        /// Identity map with 36 entries, 0 through 35, one per RxChannelOrder_XX property of the
        /// Davinci class.
        /// </summary>
        private void InitRxOrderForDavinci()
        {
            Dictionary<int, int> rxChannelList = new Dictionary<int, int>();

            for (int x = 0; x < 36; x++)
            {
                rxChannelList.Add(x, x);
            }

            this.rxChannelOrderForDavinci = new RxChannelOrderingForDavinci(rxChannelList);
        }

        /// <summary>
        /// Identity map with 22 entries, indices 0 to 21.
        /// </summary>
        private void InitTxOrderForDavinci()
        {
            Dictionary<int, int> txChannelList = new Dictionary<int, int>();

            for (int x = 0; x < 22; x++)
            {
                txChannelList.Add(x, x);
            }

            this.txChannelOrderForDavinci = new TxChannelOrderingForDavinci(txChannelList);
        }

        /// <summary>
        /// Identity map with 18 entries, 0 through 17, matching the SN400M/SN480M Rx ceiling of 18.
        /// </summary>
        private void InitRxOrderForComando()
        {
            Dictionary<int, int> rxChannelList = new Dictionary<int, int>();

            for (int x = 0; x < 18; x++)
            {
                rxChannelList.Add(x, x);
            }

            this.rxChannelOrderForComando = new RxChannelOrderingForComando(rxChannelList);
        }

        /// <summary>
        /// Identity map with 30 entries, 0 through 29.
        /// </summary>
        private void InitTxOrderForComando()
        {
            Dictionary<int, int> txChannelList = new Dictionary<int, int>();

            for (int x = 0; x < 30; x++)
            {
                txChannelList.Add(x, x);
            }

            this.txChannelOrderForComando = new TxChannelOrderingForComando(txChannelList);
        }

        /// <summary>
        /// Identity map with 12 entries, 0 through 11, for the SN240M/SN280M/SN340M Rx table.
        /// </summary>
        private void InitRxOrderForRambo()
        {
            Dictionary<int, int> rxChannelList = new Dictionary<int, int>();

            for (int x = 0; x < 12; x++)
            {
                rxChannelList.Add(x, x);
            }

            this.rxChannelOrderForRambo = new RxChannelOrderingForRambo(rxChannelList);
        }

        /// <summary>
        /// Identity map with 22 entries, 0 through 21.
        /// </summary>
        private void InitTxOrderForRambo()
        {
            Dictionary<int, int> txChannelList = new Dictionary<int, int>();

            for (int x = 0; x < 22; x++)
            {
                txChannelList.Add(x, x);
            }

            this.txChannelOrderForRambo = new TxChannelOrderingForRambo(txChannelList);
        }

        /// <summary>
        /// Routes by model group to the matching Rx table and returns the mapped channel for index.
        /// It goes through the lazy getters, so the table is never null. Valid indices are 0–11,
        /// 0–11, 0–17 and 0–35 by group; an index outside the dictionary throws
        /// KeyNotFoundException. Example: SN310M with index 12 throws, while SN460M with index 20
        /// returns 20 under the default identity order.
        /// </summary>
        public int GetRxChannelOrder(int index)
        {
            if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
            {
                return RxChannelOrderForPicasso.GetChannelOrder(index);
            }
            else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
            {
                return RxChannelOrderForRambo.GetChannelOrder(index);
            }
            else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
            {
                return RxChannelOrderForComando.GetChannelOrder(index);
            }
            else
            {
                return RxChannelOrderForDavinci.GetChannelOrder(index);
            }
        }

        /// <summary>
        /// Same routing for Tx. The table sizes 21, 22, 30 and 22 equal the TxChannelNum ceilings,
        /// so any index below TxChannelNum is present in a table built by Initialize.
        /// </summary>
        public int GetTxChannelOrder(int index)
        {
            if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
            {
                return TxChannelOrderForPicasso.GetChannelOrder(index);
            }
            else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
            {
                return TxChannelOrderForRambo.GetChannelOrder(index);
            }
            else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
            {
                return TxChannelOrderForComando.GetChannelOrder(index);
            }
            else
            {
                return TxChannelOrderForDavinci.GetChannelOrder(index);
            }
        }
        /// <summary>
        /// Writes through SetChannelOrder, which skips the upper clamp that the TxChannelOrder_XX
        /// properties apply. Under SN270M, setting 40 stores 40. An index not yet in the dictionary
        /// is added as a new entry rather than rejected.
        /// </summary>
        public void SetTxChannelOrder(int index, int value)
        {
            if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
            {
                TxChannelOrderForPicasso.SetChannelOrder(index, value);
            }
            else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
            {
                TxChannelOrderForRambo.SetChannelOrder(index, value);
            }
            else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
            {
                TxChannelOrderForComando.SetChannelOrder(index, value);
            }
            else
            {
                TxChannelOrderForDavinci.SetChannelOrder(index, value);
            }
        }

        /// <summary>
        /// Returns the live dictionary of the current group, not a copy, so changes the caller
        /// makes show up in this config and in its serialized form.
        /// </summary>
        public Dictionary<int, int> GetTxChannelList()
        {
            if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
            {
                return TxChannelOrderForPicasso.GetTxChannelList();
            }
            else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
            {
                return TxChannelOrderForRambo.GetTxChannelList();
            }
            else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
            {
                return TxChannelOrderForComando.GetTxChannelList();
            }
            else
            {
                return TxChannelOrderForDavinci.GetTxChannelList();
            }
        }

        /// <summary>
        /// Also returns the live dictionary. For SN270M/SN310M and SN240M/SN280M/SN340M this is a
        /// table the grid never shows.
        /// </summary>
        public Dictionary<int, int> GetRxChannelList()
        {
            if (deviceModel == eDeviceModel.SN270M || deviceModel == eDeviceModel.SN310M)
            {
                return RxChannelOrderForPicasso.GetRxChannelList();
            }
            else if (deviceModel == eDeviceModel.SN240M || deviceModel == eDeviceModel.SN280M || deviceModel == eDeviceModel.SN340M)
            {
                return RxChannelOrderForRambo.GetRxChannelList();
            }
            else if (deviceModel == eDeviceModel.SN400M || deviceModel == eDeviceModel.SN480M)
            {
                return RxChannelOrderForComando.GetRxChannelList();
            }
            else
            {
                return RxChannelOrderForDavinci.GetRxChannelList();
            }
        }

        /// <summary>
        /// Five identity entries, 0 through 4, matching RxChannelOrder_00 to _04 of the key class.
        /// </summary>
        private void InitRxOrderForKey()
        {
            Dictionary<int, int> rxChannelList = new Dictionary<int, int>();

            for (int x = 0; x < 5; x++)
            {
                rxChannelList.Add(x, x);
            }

            this.rxChannelOrderForKey = new RxChannelOrderingForKey(rxChannelList);
        }

        /// <summary>
        /// Valid indices are 0–4 regardless of RxChannelNumForKey. A larger index throws
        /// KeyNotFoundException.
        /// </summary>
        public int GetRxChannelOrderForKey(int index)
        {
            return RxChannelOrderForKey.GetChannelOrder(index);
        }
        /// <summary>
        /// The value is stored without a clamp, and an index beyond 4 adds a new dictionary entry.
        /// </summary>
        public void SetRxChannelOrderForKey(int index, int value)
        {
            RxChannelOrderForKey.SetChannelOrder(index, value);
        }
        /// <summary>
        /// Returns the live Tx key dictionary.
        /// </summary>
        public Dictionary<int, int> GetTxChannelListForKey()
        {
            return TxChannelOrderForKey.GetTxChannelList();
        }

        /// <summary>
        /// Five identity entries, 0 through 4, for the Tx key table.
        /// </summary>
        private void InitTxOrderForKey()
        {
            Dictionary<int, int> txChannelList = new Dictionary<int, int>();

            for (int x = 0; x < 5; x++)
            {
                txChannelList.Add(x, x);
            }

            this.txChannelOrderForKey = new TxChannelOrderingForKey(txChannelList);
        }

        /// <summary>
        /// Indices 0–4 are present after Initialize; any other index throws.
        /// </summary>
        public int GetTxChannelOrderForKey(int index)
        {
            return TxChannelOrderForKey.GetChannelOrder(index);
        }
        /// <summary>
        /// Unclamped write. An unseen index adds an entry.
        /// </summary>
        public void SetTxChannelOrderForKey(int index, int value)
        {
            TxChannelOrderForKey.SetChannelOrder(index, value);
        }
        /// <summary>
        /// Returns the live Rx key dictionary.
        /// </summary>
        public Dictionary<int, int> GetRxChannelListForKey()
        {
            return RxChannelOrderForKey.GetRxChannelList();
        }
        #region ICustomTypeDescriptor explicit interface definitions
        /// <summary>
        /// Passing true tells TypeDescriptor to ignore this class's own ICustomTypeDescriptor and
        /// use reflection. Without it, these methods would call back into themselves.
        /// </summary>
        public System.ComponentModel.AttributeCollection GetAttributes()
        {
            return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Reflection-based class name, obtained with the same non-recursive flag.
        /// </summary>
        public string GetClassName()
        {
            return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Null means the instance reports no component name.
        /// </summary>
        public string GetComponentName()
        {
            return null;
        }

        /// <summary>
        /// Returns the reflected type converter, bypassing the custom descriptor to avoid re-entry.
        /// </summary>
        public System.ComponentModel.TypeConverter GetConverter()
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// No custom handling; defers to the reflected default event.
        /// </summary>
        public System.ComponentModel.EventDescriptor GetDefaultEvent()
        {
            return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Defers to reflection. The filtering in GetProperties does not apply to the default
        /// property.
        /// </summary>
        public System.ComponentModel.PropertyDescriptor GetDefaultProperty()
        {
            return System.ComponentModel.TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// No editor at the class level. The per-property Editor attributes are still read from the
        /// property descriptors.
        /// </summary>
        public object GetEditor(System.Type editorBaseType)
        {
            return null;
        }

        /// <summary>
        /// Event lookup passes the attribute filter through to reflection.
        /// </summary>
        public System.ComponentModel.EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Unfiltered reflected events.
        /// </summary>
        public System.ComponentModel.EventDescriptorCollection GetEvents()
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// The attribute filter is ignored, so callers that pass one (the grid may pass Browsable
        /// filters) get the same list as the parameterless overload.
        /// </summary>
        public System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds the grid's row list on every call. It reads the reflected properties with the
        /// non-recursive flag, so public fields never appear, and then filters them by
        /// ConfigWriteMode. Calling IsHiddenByDeviceModel has a side effect: it re-clamps
        /// TxChannelNum and RxChannelNum once per property examined, so a grid query can change
        /// stored counts after a model switch.
        /// </summary>
        public System.ComponentModel.PropertyDescriptorCollection GetProperties()
        {
            System.ComponentModel.PropertyDescriptorCollection propertys = new System.ComponentModel.PropertyDescriptorCollection(null);

            // Write mode drops a property if either the test-mode rule or the device-model rule
            // hides it. The test-mode check comes first, but both are pure filters apart from the
            // clamping, so their order does not change the result.
            if (ConfigWriteMode)
            {
                foreach (System.ComponentModel.PropertyDescriptor p in System.ComponentModel.TypeDescriptor.GetProperties(this, true))
                {
                    if (IsHiddenByTestMode(p.Name))
                    {
                        continue;
                    }

                    if (IsHiddenByDeviceModel(p.Name))
                    {
                        continue;
                    }

                    propertys.Add(p);
                }
            }
            else
            {
                // Read mode keeps only a whitelist, re-checked against the test mode. DeviceModel
                // and TestMode appear in no hide list, so they always pass. In InitialTest they
                // are the only two rows, and device-model hiding and its clamping are not run here
                // at all.
                foreach (System.ComponentModel.PropertyDescriptor p in System.ComponentModel.TypeDescriptor.GetProperties(this, true))
                {
                    if (p.Name == "DeviceModel" || p.Name == "TestMode" ||
                        p.Name == "Short_PassForRange" || p.Name == "Open_PassForRange" ||
                        p.Name == "RTop_PassForRange" || p.Name == "RBottom_PassForRange" ||
                        p.Name == "OffsetTop_PassForRange" || p.Name == "OffsetBottom_PassForRange" ||
                        p.Name == "Freq_Reference" || p.Name == "Freq_PassForRange" ||
                        p.Name == "NoiseLevel_PassForRange" || p.Name == "NeighborRatio_PassForRange")
                    {
                        if (!IsHiddenByTestMode(p.Name))
                        {
                            propertys.Add(p);
                        }
                    }
                }
            }

            return propertys;
        }

        /// <summary>
        /// Tells descriptors to read and write properties on this instance itself.
        /// </summary>
        public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Reads TestMode through its getter. MassProductionTest hides RTop/RBottom, SampleTest
        /// hides OffsetTop/OffsetBottom/Freq_Reference, and InitialTest hides all ten Test
        /// Specification limits. Any name outside these lists is never hidden here.
        /// </summary>
        private bool IsHiddenByTestMode(string name)
        {
            if (TestMode == eTestMode.MassProductionTest)
            {
                return name == "RTop_PassForRange" || name == "RBottom_PassForRange";
            }
            else if (TestMode == eTestMode.SampleTest)
            {
                return name == "OffsetTop_PassForRange" || name == "OffsetBottom_PassForRange" || name == "Freq_Reference";
            }
            else
            {
                return name == "Short_PassForRange" || name == "Open_PassForRange" ||
                    name == "RTop_PassForRange" || name == "RBottom_PassForRange" ||
                    name == "OffsetTop_PassForRange" || name == "OffsetBottom_PassForRange" ||
                    name == "Freq_Reference" || name == "Freq_PassForRange" ||
                    name == "NoiseLevel_PassForRange" || name == "NeighborRatio_PassForRange";
            }
        }

        /// <summary>
        /// For the current group, this first brings TxChannelNum and RxChannelNum down to the group
        /// ceilings through the setters, then reports whether the name is one this group hides. The
        /// visible channel-order pair per group is: SN270M/SN310M Tx Picasso only;
        /// SN240M/SN280M/SN340M Tx Rambo only; SN400M/SN480M Tx and Rx Comando; all others Tx and
        /// Rx Davinci. The key tables are never hidden.
        /// </summary>
        private bool IsHiddenByDeviceModel(string name)
        {
            if (DeviceModel == eDeviceModel.SN270M || DeviceModel == eDeviceModel.SN310M)
            {
                if (21 < TxChannelNum)
                {
                    TxChannelNum = 21;
                }
                if (12 < RxChannelNum)
                {
                    RxChannelNum = 12;
                }
                return name == "TxChannelOrderForRambo" || name == "RxChannelOrderForRambo" ||
                    name == "TxChannelOrderForDavinci" || name == "RxChannelOrderForDavinci" ||
                    name == "TxChannelOrderForComando" || name == "RxChannelOrderForComando" ||
                    name == "RxChannelOrderForPicasso" ||
                    name == "CommonSensingScreenKey" ||
                    name == "Anacon_AfeAddCfb" || name == "IsAdvancedChipOffsetApplied";
            }
            else if (DeviceModel == eDeviceModel.SN240M || DeviceModel == eDeviceModel.SN280M || DeviceModel == eDeviceModel.SN340M)
            {
                if (22 < TxChannelNum)
                {
                    TxChannelNum = 22;
                }
                if (12 < RxChannelNum)
                {
                    RxChannelNum = 12;
                }
                return name == "TxChannelOrderForDavinci" || name == "RxChannelOrderForDavinci" ||
                    name == "TxChannelOrderForComando" || name == "RxChannelOrderForComando" ||
                    name == "TxChannelOrderForPicasso" || name == "RxChannelOrderForPicasso" ||
                    name == "RxChannelOrderForRambo" ||
                    name == "Anacon_TxPwrBypass" ||
                    name == "CommonSensingScreenKey";
            }
            else if (DeviceModel == eDeviceModel.SN400M || DeviceModel == eDeviceModel.SN480M)
            {
                if (30 < TxChannelNum)
                {
                    TxChannelNum = 30;
                }
                if (18 < RxChannelNum)
                {
                    RxChannelNum = 18;
                }
                return name == "TxChannelOrderForDavinci" || name == "RxChannelOrderForDavinci" ||
                    name == "TxChannelOrderForPicasso" || name == "RxChannelOrderForPicasso" ||
                    name == "TxChannelOrderForRambo" || name == "RxChannelOrderForRambo" ||
                    name == "Anacon_TxPwrBypass";
            }
            else
            {
                if (22 < TxChannelNum)
                {
                    TxChannelNum = 22;
                }
                if (36 < RxChannelNum)
                {
                    RxChannelNum = 36;
                }
                return name == "TxChannelOrderForComando" || name == "RxChannelOrderForComando" ||
                    name == "TxChannelOrderForRambo" || name == "RxChannelOrderForRambo" ||
                    name == "TxChannelOrderForPicasso" || name == "RxChannelOrderForPicasso" ||
                    name == "Anacon_TxPwrBypass" || name == "IsAdvancedChipOffsetApplied";
            }
        }

        #region Serializable class for RxChannelOrderingFor
        /// <summary>
        /// Wraps the dictionary passed in without copying it, so whoever built that dictionary
        /// shares it. ExpandableObjectConverter makes the grid show the twelve RxChannelOrder_XX
        /// properties as child rows of the parent property.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class RxChannelOrderingForPicasso
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Each setter caps the value at 11, the highest key in this table, and does not raise
            /// a lower bound: 15 is stored as 11 and -1 is stored as -1. A null dictionary makes
            /// these accessors throw, unlike GetChannelOrder.
            /// </summary>
            public int RxChannelOrder_00 { get { return items[0]; } set { items[0] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_01 { get { return items[1]; } set { items[1] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_02 { get { return items[2]; } set { items[2] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_03 { get { return items[3]; } set { items[3] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_04 { get { return items[4]; } set { items[4] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_05 { get { return items[5]; } set { items[5] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_06 { get { return items[6]; } set { items[6] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_07 { get { return items[7]; } set { items[7] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_08 { get { return items[8]; } set { items[8] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_09 { get { return items[9]; } set { items[9] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_10 { get { return items[10]; } set { items[10] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_11 { get { return items[11]; } set { items[11] = value > 11 ? 11 : value; } }

            /// <summary>
            /// Keeps the reference. Initialize always passes a freshly built identity map.
            /// </summary>
            public RxChannelOrderingForPicasso(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// An empty string makes the collapsed row show no value text instead of the type name.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// Unlike the RxChannelOrder_XX setters, this stores value without the cap of 11. A
            /// null dictionary makes it do nothing, and a new index adds an entry.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// Returns 0 when the dictionary is null and throws KeyNotFoundException for an index
            /// it does not hold.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Hands out the wrapped dictionary itself.
            /// </summary>
            public Dictionary<int, int> GetRxChannelList()
            {
                return items;
            }
        }

        /// <summary>
        /// Same design as the Picasso Rx class, with 36 child rows. Its dictionary is shared, not
        /// copied.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class RxChannelOrderingForDavinci
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Caps each entry at 35, the highest index in the 36-entry table. For example, 40
            /// becomes 35, and negatives are stored unchanged.
            /// </summary>
            public int RxChannelOrder_00 { get { return items[0]; } set { items[0] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_01 { get { return items[1]; } set { items[1] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_02 { get { return items[2]; } set { items[2] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_03 { get { return items[3]; } set { items[3] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_04 { get { return items[4]; } set { items[4] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_05 { get { return items[5]; } set { items[5] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_06 { get { return items[6]; } set { items[6] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_07 { get { return items[7]; } set { items[7] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_08 { get { return items[8]; } set { items[8] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_09 { get { return items[9]; } set { items[9] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_10 { get { return items[10]; } set { items[10] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_11 { get { return items[11]; } set { items[11] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_12 { get { return items[12]; } set { items[12] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_13 { get { return items[13]; } set { items[13] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_14 { get { return items[14]; } set { items[14] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_15 { get { return items[15]; } set { items[15] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_16 { get { return items[16]; } set { items[16] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_17 { get { return items[17]; } set { items[17] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_18 { get { return items[18]; } set { items[18] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_19 { get { return items[19]; } set { items[19] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_20 { get { return items[20]; } set { items[20] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_21 { get { return items[21]; } set { items[21] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_22 { get { return items[22]; } set { items[22] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_23 { get { return items[23]; } set { items[23] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_24 { get { return items[24]; } set { items[24] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_25 { get { return items[25]; } set { items[25] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_26 { get { return items[26]; } set { items[26] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_27 { get { return items[27]; } set { items[27] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_28 { get { return items[28]; } set { items[28] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_29 { get { return items[29]; } set { items[29] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_30 { get { return items[30]; } set { items[30] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_31 { get { return items[31]; } set { items[31] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_32 { get { return items[32]; } set { items[32] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_33 { get { return items[33]; } set { items[33] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_34 { get { return items[34]; } set { items[34] = value > 35 ? 35 : value; } }
            public int RxChannelOrder_35 { get { return items[35]; } set { items[35] = value > 35 ? 35 : value; } }

            /// <summary>
            /// Stores the caller's dictionary by reference.
            /// </summary>
            public RxChannelOrderingForDavinci(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// An empty display text for the collapsed grid row.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// An unclamped write; it adds a key for an unseen index and is a no-op on a null
            /// dictionary.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// Null dictionary gives 0; a missing index throws.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Returns the live dictionary used by GetRxChannelList for the last model group.
            /// </summary>
            public Dictionary<int, int> GetRxChannelList()
            {
                return items;
            }
        }

        /// <summary>
        /// An 18-row expandable wrapper around a shared dictionary, used for SN400M/SN480M.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class RxChannelOrderingForComando
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Caps at 17, the top index of the 18-entry table, so 20 is stored as 17. There is no
            /// lower bound.
            /// </summary>
            public int RxChannelOrder_00 { get { return items[0]; } set { items[0] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_01 { get { return items[1]; } set { items[1] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_02 { get { return items[2]; } set { items[2] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_03 { get { return items[3]; } set { items[3] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_04 { get { return items[4]; } set { items[4] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_05 { get { return items[5]; } set { items[5] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_06 { get { return items[6]; } set { items[6] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_07 { get { return items[7]; } set { items[7] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_08 { get { return items[8]; } set { items[8] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_09 { get { return items[9]; } set { items[9] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_10 { get { return items[10]; } set { items[10] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_11 { get { return items[11]; } set { items[11] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_12 { get { return items[12]; } set { items[12] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_13 { get { return items[13]; } set { items[13] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_14 { get { return items[14]; } set { items[14] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_15 { get { return items[15]; } set { items[15] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_16 { get { return items[16]; } set { items[16] = value > 17 ? 17 : value; } }
            public int RxChannelOrder_17 { get { return items[17]; } set { items[17] = value > 17 ? 17 : value; } }

            /// <summary>
            /// Keeps the passed dictionary by reference.
            /// </summary>
            public RxChannelOrderingForComando(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// An empty string keeps the collapsed row blank.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// No cap here, unlike the per-row setters. A null dictionary is ignored.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// Returns 0 for a null dictionary; an index outside 0–17 throws after Initialize's
            /// table.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// The live dictionary, returned as is.
            /// </summary>
            public Dictionary<int, int> GetRxChannelList()
            {
                return items;
            }
        }

        /// <summary>
        /// A 12-row expandable wrapper for SN240M/SN280M/SN340M. Its rows never reach the grid,
        /// because every device group hides RxChannelOrderForRambo.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class RxChannelOrderingForRambo
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Caps at 11, the highest key. 12 becomes 11, and negatives stay as given.
            /// </summary>
            public int RxChannelOrder_00 { get { return items[0]; } set { items[0] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_01 { get { return items[1]; } set { items[1] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_02 { get { return items[2]; } set { items[2] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_03 { get { return items[3]; } set { items[3] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_04 { get { return items[4]; } set { items[4] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_05 { get { return items[5]; } set { items[5] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_06 { get { return items[6]; } set { items[6] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_07 { get { return items[7]; } set { items[7] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_08 { get { return items[8]; } set { items[8] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_09 { get { return items[9]; } set { items[9] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_10 { get { return items[10]; } set { items[10] = value > 11 ? 11 : value; } }
            public int RxChannelOrder_11 { get { return items[11]; } set { items[11] = value > 11 ? 11 : value; } }

            /// <summary>
            /// Shares the caller's dictionary.
            /// </summary>
            public RxChannelOrderingForRambo(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// Blank summary text for the grid.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// Writes without the cap, adds unseen keys, and skips a null dictionary.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// 0 on a null dictionary; KeyNotFoundException for an absent index.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Returns the wrapped dictionary.
            /// </summary>
            public Dictionary<int, int> GetRxChannelList()
            {
                return items;
            }
        }
        #endregion
        #region Serializable class for TxChannelOrderingFor
        /// <summary>
        /// A 21-row expandable wrapper for the SN270M/SN310M Tx order. It is the only ordering
        /// table that group shows.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class TxChannelOrderingForPicasso
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Caps at 20, the highest of the 21 keys. 25 is stored as 20, and negatives pass
            /// through.
            /// </summary>
            public int TxChannelOrder_00 { get { return items[0]; } set { items[0] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_01 { get { return items[1]; } set { items[1] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_02 { get { return items[2]; } set { items[2] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_03 { get { return items[3]; } set { items[3] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_04 { get { return items[4]; } set { items[4] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_05 { get { return items[5]; } set { items[5] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_06 { get { return items[6]; } set { items[6] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_07 { get { return items[7]; } set { items[7] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_08 { get { return items[8]; } set { items[8] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_09 { get { return items[9]; } set { items[9] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_10 { get { return items[10]; } set { items[10] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_11 { get { return items[11]; } set { items[11] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_12 { get { return items[12]; } set { items[12] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_13 { get { return items[13]; } set { items[13] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_14 { get { return items[14]; } set { items[14] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_15 { get { return items[15]; } set { items[15] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_16 { get { return items[16]; } set { items[16] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_17 { get { return items[17]; } set { items[17] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_18 { get { return items[18]; } set { items[18] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_19 { get { return items[19]; } set { items[19] = value > 20 ? 20 : value; } }
            public int TxChannelOrder_20 { get { return items[20]; } set { items[20] = value > 20 ? 20 : value; } }

            /// <summary>
            /// Holds the given dictionary by reference.
            /// </summary>
            public TxChannelOrderingForPicasso(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// Empty text for the collapsed row.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// SetTxChannelOrder reaches this for SN270M/SN310M. The value is written as given, so
            /// the cap of 20 in the row setters is bypassed.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// Returns 0 if there is no dictionary. Index 21 or above throws with the table
            /// Initialize builds.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Returns the live dictionary for GetTxChannelList.
            /// </summary>
            public Dictionary<int, int> GetTxChannelList()
            {
                return items;
            }
        }

        /// <summary>
        /// A 22-row expandable wrapper used by the last model group, sharing its dictionary with
        /// the caller.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class TxChannelOrderingForDavinci
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Caps at 21, the highest key of the 22-entry table. 30 becomes 21, and negative
            /// values are kept.
            /// </summary>
            public int TxChannelOrder_00 { get { return items[0]; } set { items[0] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_01 { get { return items[1]; } set { items[1] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_02 { get { return items[2]; } set { items[2] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_03 { get { return items[3]; } set { items[3] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_04 { get { return items[4]; } set { items[4] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_05 { get { return items[5]; } set { items[5] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_06 { get { return items[6]; } set { items[6] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_07 { get { return items[7]; } set { items[7] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_08 { get { return items[8]; } set { items[8] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_09 { get { return items[9]; } set { items[9] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_10 { get { return items[10]; } set { items[10] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_11 { get { return items[11]; } set { items[11] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_12 { get { return items[12]; } set { items[12] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_13 { get { return items[13]; } set { items[13] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_14 { get { return items[14]; } set { items[14] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_15 { get { return items[15]; } set { items[15] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_16 { get { return items[16]; } set { items[16] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_17 { get { return items[17]; } set { items[17] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_18 { get { return items[18]; } set { items[18] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_19 { get { return items[19]; } set { items[19] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_20 { get { return items[20]; } set { items[20] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_21 { get { return items[21]; } set { items[21] = value > 21 ? 21 : value; } }

            /// <summary>
            /// Reference kept, not copied.
            /// </summary>
            public TxChannelOrderingForDavinci(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// Blank grid summary.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// Unclamped write used by SetTxChannelOrder for the last group. It adds unseen keys
            /// and ignores a null dictionary.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// 0 for a null dictionary; a missing index throws.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Returns the live dictionary.
            /// </summary>
            public Dictionary<int, int> GetTxChannelList()
            {
                return items;
            }
        }

        /// <summary>
        /// A 30-row expandable wrapper used for SN400M/SN480M.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class TxChannelOrderingForComando
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Caps at 29, the highest of the 30 keys. 35 is stored as 29, with no lower bound.
            /// </summary>
            public int TxChannelOrder_00 { get { return items[0]; } set { items[0] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_01 { get { return items[1]; } set { items[1] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_02 { get { return items[2]; } set { items[2] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_03 { get { return items[3]; } set { items[3] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_04 { get { return items[4]; } set { items[4] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_05 { get { return items[5]; } set { items[5] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_06 { get { return items[6]; } set { items[6] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_07 { get { return items[7]; } set { items[7] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_08 { get { return items[8]; } set { items[8] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_09 { get { return items[9]; } set { items[9] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_10 { get { return items[10]; } set { items[10] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_11 { get { return items[11]; } set { items[11] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_12 { get { return items[12]; } set { items[12] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_13 { get { return items[13]; } set { items[13] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_14 { get { return items[14]; } set { items[14] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_15 { get { return items[15]; } set { items[15] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_16 { get { return items[16]; } set { items[16] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_17 { get { return items[17]; } set { items[17] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_18 { get { return items[18]; } set { items[18] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_19 { get { return items[19]; } set { items[19] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_20 { get { return items[20]; } set { items[20] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_21 { get { return items[21]; } set { items[21] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_22 { get { return items[22]; } set { items[22] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_23 { get { return items[23]; } set { items[23] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_24 { get { return items[24]; } set { items[24] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_25 { get { return items[25]; } set { items[25] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_26 { get { return items[26]; } set { items[26] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_27 { get { return items[27]; } set { items[27] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_28 { get { return items[28]; } set { items[28] = value > 29 ? 29 : value; } }
            public int TxChannelOrder_29 { get { return items[29]; } set { items[29] = value > 29 ? 29 : value; } }

            /// <summary>
            /// Stores the passed reference.
            /// </summary>
            public TxChannelOrderingForComando(Dictionary<int, int> item)
            {
                this.items = item;
            }
            /// <summary>
            /// An empty summary string for the grid row.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// Writes the value uncapped. New indices become new entries, and a null dictionary is
            /// skipped.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// 0 when the dictionary is null; otherwise the stored entry, or KeyNotFoundException.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Returns the live dictionary for GetTxChannelList.
            /// </summary>
            public Dictionary<int, int> GetTxChannelList()
            {
                return items;
            }
        }

        /// <summary>
        /// A 22-row expandable wrapper for SN240M/SN280M/SN340M, the only ordering table that group
        /// shows.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class TxChannelOrderingForRambo
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Caps at 21, the top key of the 22-entry table. 22 becomes 21, and negatives are
            /// unchanged.
            /// </summary>
            public int TxChannelOrder_00 { get { return items[0]; } set { items[0] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_01 { get { return items[1]; } set { items[1] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_02 { get { return items[2]; } set { items[2] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_03 { get { return items[3]; } set { items[3] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_04 { get { return items[4]; } set { items[4] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_05 { get { return items[5]; } set { items[5] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_06 { get { return items[6]; } set { items[6] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_07 { get { return items[7]; } set { items[7] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_08 { get { return items[8]; } set { items[8] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_09 { get { return items[9]; } set { items[9] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_10 { get { return items[10]; } set { items[10] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_11 { get { return items[11]; } set { items[11] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_12 { get { return items[12]; } set { items[12] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_13 { get { return items[13]; } set { items[13] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_14 { get { return items[14]; } set { items[14] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_15 { get { return items[15]; } set { items[15] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_16 { get { return items[16]; } set { items[16] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_17 { get { return items[17]; } set { items[17] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_18 { get { return items[18]; } set { items[18] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_19 { get { return items[19]; } set { items[19] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_20 { get { return items[20]; } set { items[20] = value > 21 ? 21 : value; } }
            public int TxChannelOrder_21 { get { return items[21]; } set { items[21] = value > 21 ? 21 : value; } }

            /// <summary>
            /// Keeps the dictionary by reference.
            /// </summary>
            public TxChannelOrderingForRambo(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// Blank summary in the grid.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// SetTxChannelOrder writes here for SN240M/SN280M/SN340M, with no cap. An unseen index
            /// adds an entry.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// 0 on a null dictionary; an absent index throws.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Hands back the wrapped dictionary itself.
            /// </summary>
            public Dictionary<int, int> GetTxChannelList()
            {
                return items;
            }
        }
        #endregion

        #region Serializable class for RxChannelOrderingForKey
        /// <summary>
        /// A five-row expandable wrapper for the key Rx order. It has no clamp of any kind, on the
        /// rows or in SetChannelOrder.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class RxChannelOrderingForKey
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Each row reads or writes one of keys 0–4 directly. Any int, including negatives or
            /// values above 4, is stored as given.
            /// </summary>
            public int RxChannelOrder_00 { get { return items[0]; } set { items[0] = value; } }
            public int RxChannelOrder_01 { get { return items[1]; } set { items[1] = value; } }
            public int RxChannelOrder_02 { get { return items[2]; } set { items[2] = value; } }
            public int RxChannelOrder_03 { get { return items[3]; } set { items[3] = value; } }
            public int RxChannelOrder_04 { get { return items[4]; } set { items[4] = value; } }

            /// <summary>
            /// Shares the caller's dictionary, which Initialize fills with 0–4.
            /// </summary>
            public RxChannelOrderingForKey(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// An empty string keeps the collapsed row blank.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// Used by SetRxChannelOrderForKey. It adds a key for an index outside 0–4 and does
            /// nothing on a null dictionary.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// Returns 0 for a null dictionary and throws for an index that is not present.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Returns the live dictionary to GetRxChannelListForKey.
            /// </summary>
            public Dictionary<int, int> GetRxChannelList()
            {
                return items;
            }
        }
        #endregion
        #region Serializable class for TxChannelOrderingForKey
        /// <summary>
        /// The Tx counterpart of the key Rx wrapper: five unclamped rows over a shared dictionary.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class TxChannelOrderingForKey
        {
            private Dictionary<int, int> items;

            /// <summary>
            /// Stores any int at keys 0–4 with no bounds.
            /// </summary>
            public int TxChannelOrder_00 { get { return items[0]; } set { items[0] = value; } }
            public int TxChannelOrder_01 { get { return items[1]; } set { items[1] = value; } }
            public int TxChannelOrder_02 { get { return items[2]; } set { items[2] = value; } }
            public int TxChannelOrder_03 { get { return items[3]; } set { items[3] = value; } }
            public int TxChannelOrder_04 { get { return items[4]; } set { items[4] = value; } }

            /// <summary>
            /// Keeps the dictionary reference passed by InitTxOrderForKey.
            /// </summary>
            public TxChannelOrderingForKey(Dictionary<int, int> item)
            {
                this.items = item;
            }

            /// <summary>
            /// Blank grid summary text.
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// The target of SetTxChannelOrderForKey. It writes unclamped, adds unseen keys and
            /// skips a null dictionary.
            /// </summary>
            public void SetChannelOrder(int index, int value)
            {
                if (this.items != null)
                {
                    this.items[index] = value;
                }
            }

            /// <summary>
            /// 0 when the dictionary is null; otherwise the stored value, or an exception for a
            /// missing key.
            /// </summary>
            public int GetChannelOrder(int index)
            {
                if (this.items != null)
                {
                    return this.items[index];
                }
                else
                {
                    return 0;
                }
            }


            /// <summary>
            /// Returns the live dictionary used by GetTxChannelListForKey.
            /// </summary>
            public Dictionary<int, int> GetTxChannelList()
            {
                return items;
            }
        }
        #endregion

        /// <summary>
        /// A public field, so it is serialized but never listed by GetProperties. Initialize resets
        /// it to 0x0000.
        /// </summary>
        public ushort fwFileVersion;
        /// <summary>
        /// Also a field outside the grid, reset to false by Initialize. Nothing in this class sets
        /// it to true.
        /// </summary>
        public bool fwLoadingOK;
        #endregion
    }
}
