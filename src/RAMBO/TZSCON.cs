/*
 * Holds a fixed table of integer addresses from 0xC000 to 0xC086 in steps of two, grouped by the
 * names of the values they address. The struct has no instance fields and serves only as a named
 * container for compile-time constants. Callers using these values get them copied in at compile
 * time, so changing an entry needs those callers to be rebuilt.
 */
namespace Main_App.RAMBO
{
    public struct TZSCON
    {
        /* TZS CON */
        public const int MAIN_CTRL = 0xC000; 
        /// <summary>
        /// Clear, status and mask come as a triplet here and again at 0xC008 to 0xC00C for the AB
        /// set; keep each triplet's order if addresses move.
        /// </summary>
        public const int TZS_INTR_CLR = 0xC002; 
        public const int TZS_INTR_STS = 0xC004; 
        public const int TZS_INTR_MASK = 0xC006; 
        public const int TZS_AB_INTR_CLR = 0xC008; 
        public const int TZS_AB_INTR_STS = 0xC00A; 
        public const int TZS_AB_INTR_MASK = 0xC00C; 
        public const int X_NUM = 0xC00E; 
        public const int Y_NUM = 0xC010; 
        public const int X_PULSE_PRD = 0xC012; 
        public const int X_PULSE_CNT = 0xC014; 
        public const int FILTER_START_CNT = 0xC016;
        public const int RESET_PRD = 0xC018;
        public const int DELAY_CON = 0xC01A;
        public const int Y_DLY_MUX = 0xC01C;
        public const int X_CTRL = 0xC01E;
        public const int TEST_MODE = 0xC020;
        public const int TEST_X_CH = 0xC022;
        public const int TEST_Y_CH = 0xC024;
        /// <summary>
        /// The 22 X_INDEX entries follow the rule 0xC026 + 2n; for example, X_INDEX_10 = 0xC026 +
        /// 20 = 0xC03A, and X_INDEX_21 lands on 0xC050.
        /// </summary>
        public const int X_INDEX_00 = 0xC026;
        public const int X_INDEX_01 = 0xC028;
        public const int X_INDEX_02 = 0xC02A;
        public const int X_INDEX_03 = 0xC02C;
        public const int X_INDEX_04 = 0xC02E;
        public const int X_INDEX_05 = 0xC030;
        public const int X_INDEX_06 = 0xC032;
        public const int X_INDEX_07 = 0xC034;
        public const int X_INDEX_08 = 0xC036;
        public const int X_INDEX_09 = 0xC038;
        public const int X_INDEX_10 = 0xC03A;
        public const int X_INDEX_11 = 0xC03C;
        public const int X_INDEX_12 = 0xC03E;
        public const int X_INDEX_13 = 0xC040;
        public const int X_INDEX_14 = 0xC042;
        public const int X_INDEX_15 = 0xC044;
        public const int X_INDEX_16 = 0xC046;
        public const int X_INDEX_17 = 0xC048;
        public const int X_INDEX_18 = 0xC04A;
        public const int X_INDEX_19 = 0xC04C;
        public const int X_INDEX_20 = 0xC04E;
        public const int X_INDEX_21 = 0xC050;
        public const int FILTER_CON = 0xC052;
        public const int FILTER_MAN_INIT = 0xC054;
        /// <summary>
        /// The coefficients follow 0xC056 + 2k for k from 0 to 3, ending at 0xC05C.
        /// </summary>
        public const int FILTER_COEF_0 = 0xC056;
        public const int FILTER_COEF_1 = 0xC058;
        public const int FILTER_COEF_2 = 0xC05A;
        public const int FILTER_COEF_3 = 0xC05C;
        public const int BASE_CAL_CON = 0xC05E;
        public const int OUT_AVG_DIVIDE = 0xC060;
        public const int BASE_CH_SEL = 0xC062;
        public const int SAT_DET_MASK = 0xC064;
        public const int FREE_RUN_MODE = 0xC066;
        public const int FREE_RUN_ENABLE = 0xC068;
        public const int FREE_ADC_RST_CNT = 0xC06A;
        public const int SELF_MODE = 0xC06C;
        public const int SELF_OP_CNT = 0xC06E;
        public const int FLT_MAN_INIT_VALUE = 0xC070;
        public const int FRM_MEM_BASE = 0xC072;
        public const int FREQ_CNT = 0xC074;
        /// <summary>
        /// The entries ending in _MON run contiguously from here to the end of the table.
        /// </summary>
        public const int MAIN_STATE_MON = 0xC076;
        public const int NORMAL_STATE_MON = 0xC078;
        public const int DELAY_STATE_MON = 0xC07A;
        public const int FREQ_STATE_MON = 0xC07C;
        public const int TCON_STATE_MON = 0xC07E;
        public const int BASE_STATE_MON = 0xC080;
        public const int MEM_STATE_MON = 0xC082;
        public const int SELF_STATE_MON = 0xC084;
        /// <summary>
        /// This is the last address, so the block holds 68 entries: (0xC086 - 0xC000) / 2 + 1.
        /// </summary>
        public const int SET_DET_CH_MON = 0xC086;
    }
}
