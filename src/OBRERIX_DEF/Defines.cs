/*
 * Holds configuration for a touch controller model as static fields: filter and clock choices, a
 * memory and peripheral address map, feature switches, thresholds and driving-time selections.
 * Most fields are static readonly and are set once, in textual order, when the class is first
 * initialized, so a field derived from others must stay below them. A few values read
 * TuningParameter, and TuningParameter reads back several of these, so initializing either class
 * reaches into the other. The four clock fields are plain statics and can be reassigned at run
 * time.
 */
using System;
using System.Windows.Interop;

namespace Main_App.OBRERIX_DEF
{
    public static class Defines
    {
        // Driving/Sensing configuration
        public static readonly SAMPLE_AVG_CNT_t TCH_SAMPLE_AVG_CNT = SAMPLE_AVG_CNT_t.SAMPLE_AVG_CNT_01;
        public static readonly FLT_DECIMATION TCH_FLT_DECIMATION = FLT_DECIMATION.FLT_DEC_8;
        public static readonly FIR_COEF_TYPE TCH_FIR_COEF_TYPE = FIR_COEF_TYPE.TCH_FIR_COEF_TYPE_A;
        public static readonly ADCCLK_DIVIDER_t TCH_FLT_CLK_DIVIDE_CNT = ADCCLK_DIVIDER_t.ADCCLK_DIV6;
        public static readonly byte TCH_DLY_MEM_BEGIN_TAP = 0;
        /// <summary>
        /// The tap window runs from 0 through 63 inclusive, which is 64 positions.
        /// </summary>
        public static readonly byte TCH_DLY_MEM_END_TAP = (63);
        public static readonly byte TCH_ADC_OFFSET_INIT_VAL = 0;

        // Package configuration
        public static readonly en_PACKAGE_TYPE PACKAGE_TYPE = en_PACKAGE_TYPE.PACKAGE_QFN42;

        // System Clock Configuration
        public static readonly uint SYSTEM_FREQ_H = 24000000;
        public static readonly uint SYSTEM_FREQ_L = 32000;
        /// <summary>
        /// 24000000 / 1000000 = 24, the number of high-clock cycles per microsecond; integer
        /// division would drop any fraction for a frequency that is not a whole number of
        /// megahertz.
        /// </summary>
        public static readonly uint SYSTEM_TIMER_CVT_CLK = SYSTEM_FREQ_H / 1000000;

        /// <summary>
        /// Unlike the readonly fields these can be changed; TouchADCClock is computed once as
        /// 24000000 / 4 = 6000000 and does not follow later changes to SystemCoreClock or
        /// TouchCoreClock.
        /// </summary>
        public static uint SystemCoreClock = SYSTEM_FREQ_H;
        public static uint SlowClock = SYSTEM_FREQ_L;
        public static uint TouchCoreClock = SYSTEM_FREQ_H;
        public static uint TouchADCClock = SYSTEM_FREQ_H / 4;

        // Memory Configuration
        public static readonly uint EMEM_ADDR_BASE = 0x20000000;
        /// <summary>
        /// 0x20000000 + 0x8000 = 0x20008000, the same address that DMEM_ADDR_BASE gets as the EMEM
        /// base plus EMEM_SIZE.
        /// </summary>
        public static readonly uint EMEM_REMAP_ADDR_BASE = EMEM_ADDR_BASE + 0x0008000;
        /// <summary>
        /// 0x8000 bytes is 32 KiB; DMEM_SIZE below, 0x2000, is 8 KiB.
        /// </summary>
        public static readonly uint EMEM_SIZE = 0x00008000;

        public static readonly uint DMEM_ADDR_BASE = EMEM_ADDR_BASE + EMEM_SIZE;
        public static readonly uint DMEM_SIZE = 0x00002000;

        // Touch Core Address Configuration
        public static readonly uint TCH_CORE_ADDR_BASE = EMEM_ADDR_BASE + 0xC000;
        /// <summary>
        /// Each base is chained from the one before, so moving one shifts all that follow: analog
        /// control is at 0x2000F000, then SYS_CON at 0x2000F100 through WDT at 0x2000F700 in 0x100
        /// steps.
        /// </summary>
        public static readonly uint ANA_CON_ADDR_BASE = EMEM_ADDR_BASE + 0xF000;
        public static readonly uint SYS_CON_ADDR_BASE = ANA_CON_ADDR_BASE + 0x100;
        public static readonly uint HOST_I2C_ADDR_BASE = SYS_CON_ADDR_BASE + 0x100;
        public static readonly uint DMA_ADDR_BASE = HOST_I2C_ADDR_BASE + 0x100;
        public static readonly uint EMEM_CTRL_ADDR_BASE = DMA_ADDR_BASE + 0x100;
        public static readonly uint EMEM_XUM_ADDR_BASE = EMEM_CTRL_ADDR_BASE + 0x100;
        public static readonly uint GPIO_ADDR_BASE = EMEM_XUM_ADDR_BASE + 0x100;
        public static readonly uint WDT_ADDR_BASE = GPIO_ADDR_BASE + 0x100;
        public static readonly uint UART_ADDR_BASE = WDT_ADDR_BASE + 0x100;
        /// <summary>
        /// PWM is UART + 0x80 = 0x2000F880, inside UART's 0x100 step; TIMER0 is WDT + 0x200 =
        /// 0x2000F900, TIMER1 is 0x2000F910 and APB_I2C is 0x2000FA00.
        /// </summary>
        public static readonly uint PWM_ADDR_BASE = UART_ADDR_BASE + 0x80;
        public static readonly uint TIMER0_ADDR_BASE = WDT_ADDR_BASE + 0x200;
        public static readonly uint TIMER1_ADDR_BASE = TIMER0_ADDR_BASE + 0x10;
        public static readonly uint APB_I2C_ADDR_BASE = TIMER0_ADDR_BASE + 0x100;

        // System Limits
        public static readonly int MAX_DRIVING_NUM = 16;
        public static readonly int MAX_SENSING_NUM = 12;
        public static readonly int MAX_FREQ_LIMIT = 1000;

        // Power Configuration
        public static readonly int TX_PWR_IS_HVDD = 0;
        public static readonly int TX_PWR_IS_PVDD = 1;
        public static readonly int TX_PWR_IS_AVDD = 2;
        /// <summary>
        /// Auto sensing uses TX_PWR_IS_AVDD (2), while normal sensing uses TX_PWR_IS_HVDD (0).
        /// </summary>
        public static readonly int AUTO_SENSING_TX_POWER_MODE = TX_PWR_IS_AVDD;
        public static readonly int NORMAL_SENSING_TX_POWER_MODE = TX_PWR_IS_HVDD;

        // Timing and Watchdog
        public static readonly int MANUAL_FRAME_TIME = 5000;
        public static readonly bool USE_WDT_FUNCTION = true;
        public static readonly int SET_WDT_TIME = 3000;
        public static readonly bool USE_UART_FUNCTION = false;
        public static readonly bool USE_AUTO_DELAY = false;

        // Interrupt Configuration
        public static readonly bool USE_TOUCH_CORE_INTERRUPT = false;

        // Communication Configuration
        public static readonly bool USE_UART_COMMUNIACTION = true;

        // Gain Control
        public static readonly bool USE_AAF_GAIN_CONTROL = false;
        public static readonly bool ANA_AAF_AUTO_GAIN_EN = false;
        public static readonly bool TCH_CIC_FILTER_AUTO_GAIN_EN = false;

        // Firmware Configuration
        public static readonly bool USE_FIR_FILTER_DEFAULT_FIX = true;

        // Frequency and Pole Settings
        public static readonly bool USE_DRV_FREQ_HPF_POLE_CUSTOM_MANUAL = true;

        // Multi Driving Configuration
        public static readonly bool USE_CDM_MULTI_DRIVING = false;

        /// <summary>
        /// TuningParameter copies these: DEFINE_TH (150) becomes SCREEN_TH and DEFINE_CHATTERING_TH
        /// (170) becomes CHATTERING_THRESHOLD.
        /// </summary>
        public static readonly int DEFINE_TH = 150;
        public static readonly int DEFINE_CHATTERING_TH = 170;
        public static readonly int DEFINE_ANA_AAF_GAIN = 4;
        /// <summary>
        /// The three pre-amp CF values (8, 6, 4) and their realtime copies are read by the
        /// PRE_AMP_CF fields in TuningParameter.
        /// </summary>
        public static readonly int DEFINE_PRE_AMP_CF_1st = 8;
        public static readonly int DEFINE_PRE_AMP_CF_2nd = 6;
        public static readonly int DEFINE_PRE_AMP_CF_3rd = 4;
        public static readonly int DEFINE_REALTIME_HOPPING_PRE_AMP_CF_1st = 8;
        public static readonly int DEFINE_REALTIME_HOPPING_PRE_AMP_CF_2nd = 6;
        public static readonly int DEFINE_REALTIME_HOPPING_PRE_AMP_CF_3rd = 4;
        public static readonly int ADD_DELAY_OFFSET = 0;

        public static readonly bool USE_GET_SIGNAL_DELTA = true;

        // Noise Processing Configuration
        public static readonly bool USE_NOISE_LEVELER_PARALLEL_PROCESSING = true;

        // Buffer and Filtering Configuration
        public static readonly bool BUF_SHARE_ENABLE = true;

        // Signal Processing Methods
        public static readonly bool USE_CODE_SUMATION = false;         // RAWDATA_CODE_SUM_METHOD
        /// <summary>
        /// Copies the flag, so it is true exactly when USE_CODE_SUMATION is; the same copying ties
        /// USE_ALL_RX_NOISE_SHORT_SENSING_OPTIMIZE to its source below.
        /// </summary>
        public static readonly bool USE_ADAPTIVE_FILTER_MEDIAN = USE_CODE_SUMATION;
        public static readonly bool USE_MASK_FILTER = false;
        public static readonly bool USE_HISTOGRAM_FILTER = false;
        public static readonly bool USE_NOISE_CHESS_PATTERN_CHECK = false;
        public static readonly int CHESS_PATTTERN_REPEAT_VALUE = 10;

        // TOUCH ID OPTIMIZE
        public static readonly bool USE_TOUCH_ID_FIND_COMPETITOR = true;

        // Noise Monitoring
        public static readonly bool NOISE_MONITORING = true;
        public static readonly bool USE_ALL_RX_NOISE_SHORT_SENSING = false;
        public static readonly bool USE_ALL_RX_NOISE_SHORT_SENSING_OPTIMIZE = USE_ALL_RX_NOISE_SHORT_SENSING;
        public static readonly bool PALM_REJECTION_ALL_AREA_WHILE_TOUCH_OFF = false;
        public static readonly bool PALM_REJECTION_ALL_AREA_INCLUDE_OTHER_GROUP = true;
        public static readonly bool USE_NOISE_LEVELER_MINIMUM_LINE = false;

        // Base Scan Configuration
        public static readonly bool BASE_UPDATE_CAL_ENABLE = false;
        public static readonly bool AUTO_RELOAD_BASE_REF = true;

        public static readonly int FORCE_BASE_TRACE_CNT = 1;

        // Reference Type Definitions
        public static readonly int FIX_REFERENCE = 0;
        public static readonly int REALTIME_REFERENCE = 1;
        public static readonly int BUFFERING_REFERENCE = 2;
        public static readonly int INITIAL_REFERENCE = 3;
        /// <summary>
        /// Hopping reference updates use the buffering type, value 2.
        /// </summary>
        public static readonly int HOPPING_REF_UPDATE = BUFFERING_REFERENCE;

        // Filter Selection
        public static readonly int FLT_SELECT_IS_VERY_FAST_ONLY = 0;
        public static readonly int FLT_SELECT_IS_FAST_ONLY = 1;
        public static readonly int FLT_SELECT_IS_BEST_ONLY = 2;
        public static readonly int FLT_SELECT_IS_ADAPTIVE = 3;
        /// <summary>
        /// The chosen filter strategy is adaptive (3); the three conditional chains below switch on
        /// it.
        /// </summary>
        public static readonly int TCH_FIR_FIL_TYPE = FLT_SELECT_IS_ADAPTIVE;

        // Driving Time Configuration
        public static readonly int DEFINE_INIT_DRIVING_TIME_NS = TuningParameter.INIT_DRV_FILTER_SELECT ==
            TuningParameter.DRV_FILTER_MODE_IS_FAST ?
            TuningParameter.FAST_FILTER_MODE_DRIVING_TIME_NS :
            TuningParameter.BEST_FILTER_MODE_DRIVING_TIME_NS;

        /// <summary>
        /// DEFINE_INIT_DRIVING_TIME_NS above picks the fast or best driving time in TuningParameter
        /// according to INIT_DRV_FILTER_SELECT, reading that class while this one initializes.
        /// These chains map each strategy to a time: with adaptive, the fast time is 100000 and the
        /// best time is 150000, and an unmatched type falls to the same defaults.
        /// </summary>
        public static readonly int DEFINE_FAST_DRIVING_TIME = TCH_FIR_FIL_TYPE == FLT_SELECT_IS_VERY_FAST_ONLY ? 80000 :
            TCH_FIR_FIL_TYPE == FLT_SELECT_IS_FAST_ONLY ? 100000 :
            TCH_FIR_FIL_TYPE == FLT_SELECT_IS_BEST_ONLY ? 150000 :
            TCH_FIR_FIL_TYPE == FLT_SELECT_IS_ADAPTIVE ? 100000 : 100000;

        public static readonly int DEFINE_BEST_DRIVING_TIME = TCH_FIR_FIL_TYPE == FLT_SELECT_IS_VERY_FAST_ONLY ? 80000 :
            TCH_FIR_FIL_TYPE == FLT_SELECT_IS_FAST_ONLY ? 100000 :
            TCH_FIR_FIL_TYPE == FLT_SELECT_IS_BEST_ONLY ? 150000 :
            TCH_FIR_FIL_TYPE == FLT_SELECT_IS_ADAPTIVE ? 150000 : 150000;

        /// <summary>
        /// Adaptive, like very-fast-only and fast-only, starts in the fast mode of TuningParameter;
        /// only best-only starts in best mode.
        /// </summary>
        public static readonly int DEFINE_INIT_DRV_FILTER_SELECT = TCH_FIR_FIL_TYPE == FLT_SELECT_IS_VERY_FAST_ONLY ? TuningParameter.DRV_FILTER_MODE_IS_FAST :
                                                                  TCH_FIR_FIL_TYPE == FLT_SELECT_IS_FAST_ONLY ? TuningParameter.DRV_FILTER_MODE_IS_FAST :
                                                                  TCH_FIR_FIL_TYPE == FLT_SELECT_IS_BEST_ONLY ? TuningParameter.DRV_FILTER_MODE_IS_BEST :
                                                                  TCH_FIR_FIL_TYPE == FLT_SELECT_IS_ADAPTIVE ? TuningParameter.DRV_FILTER_MODE_IS_FAST : TuningParameter.DRV_FILTER_MODE_IS_FAST;

        /// <summary>
        /// Packs the filter control word by shifting each field to its bit position from
        /// OBRERIX_REG.TCH_CORE_MASK and OR-ing them together: the decimation setting goes into the
        /// DEC field, and the IIR, CIC_M and IIR_M bits are set to 1. The zero terms add no bits
        /// but show where each field lives; the final cast to ushort keeps only the low 16 bits.
        /// </summary>
        public static readonly ushort FILTERCON_DEFAULT =
            (ushort)((((ushort)((int)TCH_FLT_DECIMATION << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_DEC_Pos))) |
            (((ushort)(0 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_CIC_Pos))) |
            (((ushort)(1 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_IIR_Pos))) |
            (((ushort)(0 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_FIR_Pos))) |
            (((ushort)(1 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_CIC_M_Pos))) |
            (((ushort)(1 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_IIR_M_Pos))) |
            (((ushort)(0 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_FIR_M_Pos))) |
            (((ushort)(0 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_CON_FIR_DEC_Pos))) |
            (((ushort)(0 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_INIT_MODE_Pos))) |
            (((ushort)(0 << (int)OBRERIX_REG.TCH_CORE_MASK.TCH_FLT_IIR_SKIP_Pos))));
    }
}
