/*
 * Gives names to a block of 16-bit register addresses from 0xC000 to 0xC0FA as constants on a
 * single struct that holds no instance state. Each entry sits exactly 2 above the one before it,
 * so the 126 names cover the range with no gaps and no overlaps. The address of the k-th entry is
 * therefore 0xC000 + 2*k. Callers read the constants and pass them wherever a register address is
 * needed; nothing here performs an access itself.
 */
using System;

namespace   Main_App.DAVINCI
{
    /// <summary>
    /// The struct only serves as a container for constants, so creating an instance gives nothing
    /// useful. Because these are C# const fields, their values are copied into each calling
    /// assembly at compile time, and a changed address takes effect elsewhere only after those
    /// assemblies are rebuilt. A struct with the same name exists in Main_App.PICASSO with
    /// different addresses, so a file that imports both namespaces has to qualify the name.
    /// </summary>
    public struct     TZSCON
    {
        /// <summary>
        /// From here the addresses rise in steps of 2. Each value is an independent literal, so
        /// inserting or removing an entry in the middle moves no other address, and every later
        /// literal would have to be edited by hand to keep the step.
        /// </summary>
        public const Int32      MAIN_CTRL      = 0xC000;
        public const Int32      TZS_INTR_CLR   = 0xC002;
        public const Int32      TZS_INTR_STS   = 0xC004;
        public const Int32      TZS_INTR_MASK  = 0xC006;
        public const Int32      TZS_AB_INTR_CLR = 0xC008;
        public const Int32      TZS_AB_INTR_STS = 0xC00A;
        public const Int32      TZS_AB_INTR_MASK = 0xC00C;
        public const Int32      X_NUM          = 0xC00E;
        public const Int32      Y_NUM          = 0xC010;
        /// <summary>
        /// The three Y_CH_EN words carry the suffixes 15_00, 31_16 and 35_32. Together these span 0
        /// to 35, the same range as Y_INDEX_00 to Y_INDEX_35 further down.
        /// </summary>
        public const Int32      Y_CH_EN_15_00  = 0xC012;
        public const Int32      Y_CH_EN_31_16  = 0xC014;
        public const Int32      Y_CH_EN_35_32  = 0xC016;
        public const Int32      Y_MUX_END      = 0xC018;
        public const Int32      X_PULSE_PRD    = 0xC01A;
        public const Int32      X_PULSE_CNT    = 0xC01C;
        public const Int32      FILTER_START_CNT = 0xC01E;
        public const Int32      RESET_PRD      = 0xC020;
        public const Int32      DELAY_CON      = 0xC022;
        public const Int32      X_CTRL         = 0xC024;
        public const Int32      TEST_MODE      = 0xC026;
        public const Int32      TEST_X_CH      = 0xC028;
        public const Int32      TEST_Y_CH      = 0xC02A;
        public const Int32      ADC_DUMP_CH    = 0xC02C;
        /// <summary>
        /// X_INDEX_nn lies at 0xC02E + 2*nn for nn from 0 to 21, giving 22 entries. For example,
        /// X_INDEX_21 = 0xC02E + 42 = 0xC058, and the next address, 0xC05A, starts the Y table.
        /// </summary>
        public const Int32      X_INDEX_00     = 0xC02E;
        public const Int32      X_INDEX_01     = 0xC030;
        public const Int32      X_INDEX_02     = 0xC032;
        public const Int32      X_INDEX_03     = 0xC034;
        public const Int32      X_INDEX_04     = 0xC036;
        public const Int32      X_INDEX_05     = 0xC038;
        public const Int32      X_INDEX_06     = 0xC03A;
        public const Int32      X_INDEX_07     = 0xC03C;
        public const Int32      X_INDEX_08     = 0xC03E;
        public const Int32      X_INDEX_09     = 0xC040;
        public const Int32      X_INDEX_10     = 0xC042;
        public const Int32      X_INDEX_11     = 0xC044;
        public const Int32      X_INDEX_12     = 0xC046;
        public const Int32      X_INDEX_13     = 0xC048;
        public const Int32      X_INDEX_14     = 0xC04A;
        public const Int32      X_INDEX_15     = 0xC04C;
        public const Int32      X_INDEX_16     = 0xC04E;
        public const Int32      X_INDEX_17     = 0xC050;
        public const Int32      X_INDEX_18     = 0xC052;
        public const Int32      X_INDEX_19     = 0xC054;
        public const Int32      X_INDEX_20     = 0xC056;
        public const Int32      X_INDEX_21     = 0xC058;
        /// <summary>
        /// Y_INDEX_nn lies at 0xC05A + 2*nn for nn from 0 to 35. The table holds 36 entries and
        /// ends at 0xC05A + 70 = 0xC0A0, directly before FILTER_CON.
        /// </summary>
        public const Int32      Y_INDEX_00     = 0xC05A;
        public const Int32      Y_INDEX_01     = 0xC05C;
        public const Int32      Y_INDEX_02     = 0xC05E;
        public const Int32      Y_INDEX_03     = 0xC060;
        public const Int32      Y_INDEX_04     = 0xC062;
        public const Int32      Y_INDEX_05     = 0xC064;
        public const Int32      Y_INDEX_06     = 0xC066;
        public const Int32      Y_INDEX_07     = 0xC068;
        public const Int32      Y_INDEX_08     = 0xC06A;
        public const Int32      Y_INDEX_09     = 0xC06C;
        public const Int32      Y_INDEX_10     = 0xC06E;
        public const Int32      Y_INDEX_11     = 0xC070;
        public const Int32      Y_INDEX_12     = 0xC072;
        public const Int32      Y_INDEX_13     = 0xC074;
        public const Int32      Y_INDEX_14     = 0xC076;
        public const Int32      Y_INDEX_15     = 0xC078;
        public const Int32      Y_INDEX_16     = 0xC07A;
        public const Int32      Y_INDEX_17     = 0xC07C;
        public const Int32      Y_INDEX_18     = 0xC07E;
        public const Int32      Y_INDEX_19     = 0xC080;
        public const Int32      Y_INDEX_20     = 0xC082;
        public const Int32      Y_INDEX_21     = 0xC084;
        public const Int32      Y_INDEX_22     = 0xC086;
        public const Int32      Y_INDEX_23     = 0xC088;
        public const Int32      Y_INDEX_24     = 0xC08A;
        public const Int32      Y_INDEX_25     = 0xC08C;
        public const Int32      Y_INDEX_26     = 0xC08E;
        public const Int32      Y_INDEX_27     = 0xC090;
        public const Int32      Y_INDEX_28     = 0xC092;
        public const Int32      Y_INDEX_29     = 0xC094;
        public const Int32      Y_INDEX_30     = 0xC096;
        public const Int32      Y_INDEX_31     = 0xC098;
        public const Int32      Y_INDEX_32     = 0xC09A;
        public const Int32      Y_INDEX_33     = 0xC09C;
        public const Int32      Y_INDEX_34     = 0xC09E;
        public const Int32      Y_INDEX_35     = 0xC0A0;
        public const Int32      FILTER_CON     = 0xC0A2;
        public const Int32      FILTER_MAN_INIT = 0xC0A4;
        /// <summary>
        /// The four FILTER_COEF entries are consecutive from 0xC0A6 to 0xC0AC, so coefficient i is
        /// at FILTER_COEF_0 + 2*i.
        /// </summary>
        public const Int32      FILTER_COEF_0  = 0xC0A6;
        public const Int32      FILTER_COEF_1  = 0xC0A8;
        public const Int32      FILTER_COEF_2  = 0xC0AA;
        public const Int32      FILTER_COEF_3  = 0xC0AC;
        public const Int32      BASE_CAL_CON   = 0xC0AE;
        public const Int32      OUT_AVG_DIVIDE = 0xC0B0;
        public const Int32      PWR_MODE       = 0xC0B2;
        public const Int32      FREQ_SEL_CNT   = 0xC0B4;
        /// <summary>
        /// FREQ_SEL_00 to FREQ_SEL_07 form an eight-entry run at 0xC0B6 + 2*n, immediately after
        /// FREQ_SEL_CNT, and FREQ_SEL_07 at 0xC0C4 closes it.
        /// </summary>
        public const Int32      FREQ_SEL_00    = 0xC0B6;
        public const Int32      FREQ_SEL_01    = 0xC0B8;
        public const Int32      FREQ_SEL_02    = 0xC0BA;
        public const Int32      FREQ_SEL_03    = 0xC0BC;
        public const Int32      FREQ_SEL_04    = 0xC0BE;
        public const Int32      FREQ_SEL_05    = 0xC0C0;
        public const Int32      FREQ_SEL_06    = 0xC0C2;
        public const Int32      FREQ_SEL_07    = 0xC0C4;
        public const Int32      BASE_CH_SEL    = 0xC0C6;
        public const Int32      SAT_DET_MASK   = 0xC0C8;
        public const Int32      FREE_RUN_MODE  = 0xC0CA;
        public const Int32      FREE_RUN_ENABLE = 0xC0CC;
        public const Int32      FREE_ADC_RST_CNT = 0xC0CE;
        public const Int32      SELF_MODE      = 0xC0D0;
        /// <summary>
        /// The self X-channel enable is split over two words whose suffixes cover 0 to 21, the same
        /// span as the 22 X_INDEX entries.
        /// </summary>
        public const Int32      SELF_X_CH_EN_15_00 = 0xC0D2;
        public const Int32      SELF_X_CH_EN_21_16 = 0xC0D4;
        public const Int32      SELF_OP_CNT    = 0xC0D6;
        public const Int32      FLT_MAN_INIT_VALUE = 0xC0D8;
        /// <summary>
        /// FREQ_nn_CNT sits at 0xC0DA + 2*nn, so each one lies 0x24 above the FREQ_SEL_nn with the
        /// same suffix. For nn = 3, 0xC0BC + 0x24 = 0xC0E0.
        /// </summary>
        public const Int32      FREQ_00_CNT    = 0xC0DA;
        public const Int32      FREQ_01_CNT    = 0xC0DC;
        public const Int32      FREQ_02_CNT    = 0xC0DE;
        public const Int32      FREQ_03_CNT    = 0xC0E0;
        public const Int32      FREQ_04_CNT    = 0xC0E2;
        public const Int32      FREQ_05_CNT    = 0xC0E4;
        public const Int32      FREQ_06_CNT    = 0xC0E6;
        public const Int32      FREQ_07_CNT    = 0xC0E8;
        /// <summary>
        /// The entries from MAIN_STATE_MON to SET_DET_CH_MON close the block, and SET_DET_CH_MON at
        /// 0xC0FA is the highest address defined here.
        /// </summary>
        public const Int32      MAIN_STATE_MON = 0xC0EA;
        public const Int32      NORMAL_STATE_MON = 0xC0EC;
        public const Int32      DELAY_STATE_MON = 0xC0EE;
        public const Int32      FREQ_STATE_MON = 0xC0F0;
        public const Int32      TCON_STATE_MON = 0xC0F2;
        public const Int32      BASE_STATE_MON = 0xC0F4;
        public const Int32      MEM_STATE_MON  = 0xC0F6;
        public const Int32      SELF_STATE_MON = 0xC0F8;
        public const Int32      SET_DET_CH_MON = 0xC0FA;
    }
}
