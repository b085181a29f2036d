/*
 * Enums and structs for the BELVEVEX024 target, covering filter stages, ADC clock, sample
 * averaging, GPIO, sensing and multi-driving settings. The structs also hold system information,
 * channel layout, frequency settings and noise measurement. The structs nest: Debugging_info holds
 * a SystemInformation_t, which holds a CDM_MULTI_DRV_MODE_t. FrequenceInformation_t holds
 * FrequenceSetting_t values, each with a NOISE_LEVELER that holds NOISE_MEASURE entries. Where an
 * enum member has no written value, it is the previous member plus one.
 */
namespace Main_App.OBRERIX_DEF
{

    /// <summary>
    /// Values 0 to 3 pick one of four FIR coefficient sets. B to D differ in order, cut-off and
    /// sample-rate range, as their comments give.
    /// </summary>
    public enum FIR_COEF_TYPE
    {
        TCH_FIR_COEF_TYPE_A = 0, // ANA RX Filter default setting of AN110 
        TCH_FIR_COEF_TYPE_B, // order : 127, cut-off : 120khz, TCON : 
        TCH_FIR_COEF_TYPE_C, // order : 127, cut-off : 400khz, TCON : sr>=800k
        TCH_FIR_COEF_TYPE_D, // order : 73(4pow 6pow 10) cut-off : 200khz, TCON : sr>=400k, filter skip : sr>=1200k,
    }

    /// <summary>
    /// Both named tags have the value 0x01. Converting 0x01 back to a name yields only one of them,
    /// and one switch cannot hold cases for both.
    /// </summary>
    public enum ACC_TIMER_TAG_TYPE_e
    {
        ACC_TIMER_TAG_RESERVED = 0,
        ACC_TINER_TAG_MAIN_START = 0x01,
        ACC_TINER_TAG_SLEEP_ACCUMULATION = 0x01,
    }

    /// <summary>
    /// Counting starts at 1, so each value is the divisor minus one: ADCCLK_DIV2 = 1 and
    /// ADCCLK_DIV8 = 7.
    /// </summary>
    public enum ADCCLK_DIVIDER_t
    {
        ADCCLK_DIV2 = 1,
        ADCCLK_DIV3,
        ADCCLK_DIV4,
        ADCCLK_DIV5,
        ADCCLK_DIV6,
        ADCCLK_DIV7,
        ADCCLK_DIV8
    }

    /// <summary>
    /// Value n stands for an averaging count of 2^n. For example, SAMPLE_AVG_CNT_16 = 4 because 2^4
    /// = 16.
    /// </summary>
    public enum SAMPLE_AVG_CNT_t
    {
        SAMPLE_AVG_CNT_01 = 0,
        SAMPLE_AVG_CNT_02 = 1,
        SAMPLE_AVG_CNT_04 = 2,
        SAMPLE_AVG_CNT_08 = 3,
        SAMPLE_AVG_CNT_16 = 4,
        SAMPLE_AVG_CNT_32 = 5
    }

    public enum CDM_MULTI_DRV_STATE_e
    {
        CDM_DRV_STATE_STANDBY = 0,
        CDM_DRV_STATE_DOING_1ST,
        CDM_DRV_STATE_DOING_2ND
    }

    public enum CDM_MULTI_DRV_MODE_e
    {
        CDM_DRV_MODE_SINGLE_DRV = 0,
        CDM_DRV_MODE_MULTI_DRV_SINGLE_RUN,
        CDM_DRV_MODE_MULTI_DRV_RUN_TWICE
    }

    /// <summary>
    /// A default CDM_MULTI_DRV_MODE_t holds CDM_DRV_MODE_SINGLE_DRV and CDM_DRV_STATE_STANDBY,
    /// since both are 0.
    /// </summary>
    public struct CDM_MULTI_DRV_MODE_t
    {
        public CDM_MULTI_DRV_MODE_e mode;
        public CDM_MULTI_DRV_STATE_e state;
    };

    /// <summary>
    /// Each value is a single bit (1, 2, 4), so values can be combined with OR, such as NORMAL |
    /// CANCEL = 5. The enum has no [Flags] attribute, so such a combined value prints as the number
    /// 5.
    /// </summary>
    public enum SENSING_Type
    {
        SENSING_NORMAL = 0x01,
        SENSING_DELAYCAL = 0x02,
        SENSING_CANCEL = 0x04
    }

    public enum TCH_DLY_MODE_t
    {
        TCH_DLY_MODE_AUTO = 0,
        TCH_DLY_MODE_OFFSET,
        TCH_DLY_MODE_MENUAL_OFFSET,
        TCH_DLY_MODE_MEM,
    }

    public enum FLT_CIC
    {
        FLT_CIC_M_OUT_ZERO = 0,
        FLT_CIC_M_OUT_BYPASS,
    }

    public struct FreqSelMonitoring_t
    {
        public int Frequency;
        public int SumValue;
    }

    /// <summary>
    /// Value n names decimation by 2^n, so FLT_DEC_8 = 3. FLT_DEC_NO = 0 means no decimation.
    /// </summary>
    public enum FLT_DECIMATION
    {
        FLT_DEC_NO = 0,
        FLT_DEC_2,
        FLT_DEC_4,
        FLT_DEC_8
    }

    public enum FLT_FIR_IN
    {
        FLT_FIR_IN_BYPASS = 0,
        FLT_FIR_IN_DEC_2
    }

    public enum FLT_FIR_OUT
    {
        FLT_FIR_M_OUT_BYPASS = 0,
        FLT_FIR_M_OUT_INV
    }

    public enum FLT_IIR
    {
        FLT_IIR_OUT_D2 = 0,
        FLT_IIR_OUT_M1,
        FLT_IIR_OUT_M2,
        FLT_IIR_OUT_M4
    }

    public enum FLT_IIR_OUT
    {
        FLT_IIR_M_OUT_ZERO = 0,
        FLT_IIR_M_OUT_BYPASS,
    }

    public enum FLT_IIR_SKIP
    {
        FLT_IIR_SKIP_OFF = 0,
        FLT_IIR_SKIP_ON
    }

    public enum FLT_INIT
    {
        FLT_INIT_MODE_OFF = 0,
        FLT_INIT_MODE_ON
    }

    /// <summary>
    /// FLT_OUT and FLT_OUT_TYPE declare the same four names and values. They are distinct types, so
    /// turning a value of one into the other needs a cast.
    /// </summary>
    public enum FLT_OUT
    {
        FLT_OUT_M1 = 0,
        FLT_OUT_M2,
        FLT_OUT_M4,
        FLT_OUT_M8
    }

    public enum FLT_OUT_TYPE
    {
        FLT_OUT_M1 = 0,
        FLT_OUT_M2,
        FLT_OUT_M4,
        FLT_OUT_M8
    }

    /// <summary>
    /// GPIO_CNT = 4 follows the last pin and equals the number of pins, GPIO0 to GPIO3.
    /// </summary>
    public enum GPIO_NO_Type
    {
        GPIO0 = 0,
        GPIO1,
        GPIO2,
        GPIO3,
        GPIO_CNT
    }

    public enum GPIO_PULL_e
    {
        PULL_DOWN = 0,
        PULL_UP
    }

    /// <summary>
    /// A plain value holder: no field here is computed from another, including timeOfFrame and
    /// FrameRate.
    /// </summary>
    public struct SystemInformation_t
    {
        public int timeOfGetTouch;
        public int timeOfAlgorithm;
        public int timeOfScan;
        public int timeOfFrame; //				: timeOfGetTouch + timeOfAlgorithm + timeOfScan

        public int FrameRate; //					: 1/timeOfFrame
        public int DrivingFrequency;
        public int DrivingTime;
        public int PreAmpCf;
        public int Delay;
        public int AAF_Gain;
        public int CIC_Gain;
        public int ScreenThreshold; //				: dummy
        public int nextThreshold; //				: dummy
        public int minSignalNext; //				: dummy

        public int PositiveSigMax;
        public int NegativeSigMax;

        public int TouchTimeAccumulatorMin;

        public int TouchTimeAccumulatorMs;
        public int UnTouchTimeAccumulatorMs;

        public int NoiseHoppingFrequency;
        /// <summary>
        /// Noise, HoppingUntouchTime and DebugBuf have no fixed length here. They stay null in a
        /// default struct until an array is assigned.
        /// </summary>
        public int[] Noise;
        public int NoiseLevelMax; // : dummy
        public int NoiseLevelMin; // : dummy
        public int ReturnNoise;

        public int BaseTraceDecision;
        public int BasePerDummy;
        public int BasePerDummyBestFilter;
        public int NoiseRefSensingCnt; // : dummy
        public int FilterChangeTime;
        public int FilterChangeFlag;
        public int ForceBaseTraceCnt;

        public int Palm_positive_nodes;
        public int Palm_negative_nodes;
        public int ReleaseDownCount;

        public int BaseFlatness;
        public int BaseFlatnessThreshold;
        public int NumberOfBaseFlatness;

        //TCON		
        public int isHoppingFlag;
        public int isHoppingCheckBaseTrace;
        public int abnormal_Data_count;

        public int[] HoppingUntouchTime;

        //Group Count
        public int GroupCount;
        public int ischeckPalmDetect;

        public int isAdaptive_hopping;

        public int chessPatternNoise_SkipCnt;
        public int Freq_Prefer_Driving;

        //Multi driving mode
        public CDM_MULTI_DRV_MODE_t CDMMultiDrivingMode;
        public int CDMMultiDriving1stDrv;
        public int CDMMultiDriving2ndDrv;


        public int DrvDelay_Max;
        public int TxPowerMode;
        public int Accumulator_Time;
        public int Ref_initial_delay_time;

        public int[] DebugBuf;
    }

    /// <summary>
    /// NodeNum is a separate field and is not derived from DrivingNum and SensingNum here.
    /// </summary>
    public struct TCH_ChannelSet_t
    {
        public int NodeNum;
        public int DrivingNum;
        public int SensingNum;
        public int DrivingResolution;
        public int SensingResolution;
        public int DrivingArea;
        public int SensingArea;
        public int NumberOfMulti;
    };


    public struct Frequencyupdated
    {
        public int FilterType;
        public bool IsUpdated;
    };

    /// <summary>
    /// Copying this struct copies noise_leveler and Status by value. The arrays inside
    /// noise_leveler are still shared, because arrays are reference types.
    /// </summary>
    public struct FrequenceSetting_t
    {
        public int frequency;
        public int cfb;
        public int driving_time;
        public int delay;
        public uint base_reference;
        public NOISE_LEVELER noise_leveler;
        public Frequencyupdated Status;
    };

    public struct FrequenceInformation_t
    {
        public int currentFreqIndex;
        /// <summary>
        /// Nothing in this struct checks currentFreqIndex against the length of this array, which
        /// is null until assigned.
        /// </summary>
        public FrequenceSetting_t[] frequences;
        public FrequenceSetting_t Returnfrequences;
    };

    public struct NOISE_MEASURE
    {
        public int avgValue;
        public int minValue;
        public int maxValue;
    };

    public struct NOISE_LEVELER
    {
        public int stableCountLimit;
        public int isInitialized;
        public int isNotBoot;
        public int OnChattering;
        public int StateStableCount;
        public int State;
        public int prevState;

        public NOISE_MEASURE[] noise;

        public int sensingOffset;
        public int offsetNoiseLevel;
        public int noiseSum;
        public int SumNoiseLevel;
        public int p2pNoiseLevel;
        public int currentSum;

        public int[] ref_sensing_result;

        public int[] noise_sensing_result;
    };

    /**************************** DEBUGGING SPACE *****************************/

    public struct Debugging_info
    {
        /// <summary>
        /// The system information snapshot is the only field of Debugging_info.
        /// </summary>
        public SystemInformation_t SystemInfo;
    }
}
