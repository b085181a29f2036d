/*
 * Gives the addresses of a TCH core register block starting at 0x2000C000 and the Pos/Msk pairs
 * for fields inside those registers. Each mask is its width in ones shifted by Pos and cast to
 * ushort, so every field lies in the low 16 bits and reads as (reg & Msk) >> Pos. TCH_CORE_REG
 * also carries one Pos/Msk pair whose value equals the matching pair in TCH_CORE_MASK. Like the
 * other tables, these values are static readonly, not const.
 */
namespace Main_App.OBRERIX_REG
{
    public static class TCH_CORE_REG
    {

        /// <summary>
        /// Most addresses climb in 4-byte steps, and each one is written out in full rather than
        /// derived from a base.
        /// </summary>
        public static readonly uint MAIN_CTRL = 0x2000C000;
        public static readonly uint INTR_CLR = 0x2000C004;
        public static readonly uint INTR_STS = 0x2000C008;
        public static readonly uint INTR_MASK = 0x2000C00C;
        public static readonly uint AB_INTR_CLR = 0x2000C010;
        public static readonly uint AB_INTR_STS = 0x2000C014;
        public static readonly uint AB_INTR_MASK = 0x2000C018;
        public static readonly uint CAP_MODE = 0x2000C01C;
        public static readonly uint X_NUM = 0x2000C020;
        public static readonly uint Y_NUM = 0x2000C024;
        public static readonly uint X_PULSE_PRD = 0x2000C028;
        public static readonly uint X_PULSE_CNT = 0x2000C02C;
        public static readonly uint X_START_CNT = 0x2000C030;
        public static readonly uint RESET_PRD = 0x2000C034;
        public static readonly uint RESET_CON = 0x2000C038;
        public static readonly uint DELAY_CON = 0x2000C03C;
        public static readonly uint DELAY_APPROX = 0x2000C040;
        public static readonly uint X_CTRL = 0x2000C044;
        public static readonly uint TEST_MODE = 0x2000C048;
        public static readonly uint X_INDEX_3210 = 0x2000C04C;
        public static readonly uint X_INDEX_7654 = 0x2000C050;
        public static readonly uint X_INDEX_BA98 = 0x2000C054;
        public static readonly uint X_INDEX_FEDC = 0x2000C058;
        public static readonly uint Y_CH_EN = 0x2000C05C;
        public static readonly uint Y_MUX_END = 0x2000C060;
        public static readonly uint FILTER_CON = 0x2000C064;
        /// <summary>
        /// The fourteen F coefficients F00-F13 are contiguous from 0x2000C07C, so F(n) = 0x2000C07C
        /// + 4n. For example, F05 = 0x2000C090.
        /// </summary>
        public static readonly uint FLT_COEF_A01 = 0x2000C068;
        public static readonly uint FLT_COEF_A02 = 0x2000C06C;
        public static readonly uint FLT_COEF_B00 = 0x2000C070;
        public static readonly uint FLT_COEF_B01 = 0x2000C074;
        public static readonly uint FLT_COEF_B02 = 0x2000C078;
        public static readonly uint FLT_COEF_F00 = 0x2000C07C;
        public static readonly uint FLT_COEF_F01 = 0x2000C080;
        public static readonly uint FLT_COEF_F02 = 0x2000C084;
        public static readonly uint FLT_COEF_F03 = 0x2000C088;
        public static readonly uint FLT_COEF_F04 = 0x2000C08C;
        public static readonly uint FLT_COEF_F05 = 0x2000C090;
        public static readonly uint FLT_COEF_F06 = 0x2000C094;
        public static readonly uint FLT_COEF_F07 = 0x2000C098;
        public static readonly uint FLT_COEF_F08 = 0x2000C09C;
        public static readonly uint FLT_COEF_F09 = 0x2000C0A0;
        public static readonly uint FLT_COEF_F10 = 0x2000C0A4;
        public static readonly uint FLT_COEF_F11 = 0x2000C0A8;
        public static readonly uint FLT_COEF_F12 = 0x2000C0AC;
        public static readonly uint FLT_COEF_F13 = 0x2000C0B0;
        public static readonly uint BASE_CAL_CON = 0x2000C0B4;
        public static readonly uint OUT_AVG_DIV = 0x2000C0B8;
        public static readonly uint FREE_RUN_MODE = 0x2000C0BC;
        public static readonly uint FREE_RUN_EN = 0x2000C0C0;
        public static readonly uint FREE_ADC_RST_CNT = 0x2000C0C4;
        public static readonly uint RAW_BASE_1ST = 0x2000C0C8;
        public static readonly uint RAW_BASE_2ND = 0x2000C0CA;
        public static readonly uint AUTO_SENS = 0x2000C0CC;
        public static readonly uint X_SEL_15_00 = 0x2000C0D0;
        public static readonly uint AFE_CH_SEL_5_0 = 0x2000C0D4;
        public static readonly uint DLY_OFFSET = 0x2000C0D8;
        public static readonly uint MAIN_ST_MON = 0x2000C0DC;
        public static readonly uint NORM_ST_MON = 0x2000C0E0;
        public static readonly uint DLY_ST_MON = 0x2000C0E4;
        public static readonly uint TCON_ST_MON = 0x2000C0E8;
        public static readonly uint BASE_ST_MON = 0x2000C0EC;
        public static readonly uint MEM_ST_MON = 0x2000C0F0;
        public static readonly uint AUTO_TCH_MON = 0x2000C0F4;

        /// <summary>
        /// 1L &lt;&lt; 0 cast to ushort is 1, the same value as TCH_CORE_MASK.TCH_MODE_NORMAL_Msk.
        /// </summary>
        public static readonly ushort TCH_MODE_NORMAL_Pos = 0;
        public static readonly ushort TCH_MODE_NORMAL_Msk = (ushort)(1L << TCH_MODE_NORMAL_Pos);
    }

    /// <summary>
    /// Several masks here share bit positions, so each mask applies only with the register its name
    /// refers to.
    /// </summary>
    public static class TCH_CORE_MASK
    {

       
        /// <summary>
        /// These are bits 0, 1 and 2 (0x1, 0x2 and 0x4), each a separate single-bit field.
        /// </summary>
        public static readonly ushort TCH_MODE_NORMAL_Pos = 0;
        public static readonly ushort TCH_MODE_NORMAL_Msk = (ushort)((1) << TCH_MODE_NORMAL_Pos);
        public static readonly ushort TCH_MODE_DELAY_CORR_Pos = 1;
        public static readonly ushort TCH_MODE_DELAY_CORR_Msk = (ushort)((1) << TCH_MODE_DELAY_CORR_Pos);
        public static readonly ushort TCH_MODE_STOP_Pos = 2;
        public static readonly ushort TCH_MODE_STOP_Msk = (ushort)((1) << TCH_MODE_STOP_Pos);
        public static readonly ushort TCH_ERROR_WRONG_SET_Pos = 0;
        public static readonly ushort TCH_ERROR_WRONG_SET_Msk = (ushort)((1) << TCH_ERROR_WRONG_SET_Pos);
        /// <summary>
        /// This is a two-bit field at bits 0-1 holding 0-3.
        /// </summary>
        public static readonly ushort TCH_SENSING_MODE_Pos = 0;
        public static readonly ushort TCH_SENSING_MODE_Msk = (ushort)((3) << TCH_SENSING_MODE_Pos);

        /// <summary>
        /// AUTO_SENSING_MODE_Msk (3 &lt;&lt; 4 = 0x30) covers the same two bits as FRAME_CNT_WU
        /// (0x10) and RAW_DIFF_WU (0x20) together. A mode value of 3 sets both bits, 1 sets only
        /// bit 4, and 2 sets only bit 5.
        /// </summary>
        public static readonly ushort TCH_AS_MODE_FRAME_CNT_WU_Pos = 4;
        public static readonly ushort TCH_AS_MODE_FRAME_CNT_WU_Msk = (ushort)((1) << TCH_AS_MODE_FRAME_CNT_WU_Pos);
        public static readonly ushort TCH_AS_MODE_RAW_DIFF_WU_Pos = 5;
        public static readonly ushort TCH_AS_MODE_RAW_DIFF_WU_Msk = (ushort)((1) << TCH_AS_MODE_RAW_DIFF_WU_Pos);
        public static readonly ushort TCH_AUTO_SENSING_MODE_Pos = 4;
        public static readonly ushort TCH_AUTO_SENSING_MODE_Msk = (ushort)((3) << TCH_AUTO_SENSING_MODE_Pos);
        public static readonly ushort TCH_MULTI_DRIVING_MODE_Pos = 6;
        public static readonly ushort TCH_MULTI_DRIVING_MODE_Msk = (ushort)((1) << TCH_MULTI_DRIVING_MODE_Pos);
        /// <summary>
        /// The pulse period is ten bits (0x3FF, 0-1023) and the pulse count is nine bits (0x1FF,
        /// 0-511). A period of 1030 masked with 0x3FF keeps only 6, because bit 10 is dropped.
        /// </summary>
        public static readonly ushort TCH_X_PULSE_PRD_Pos = 0;
        public static readonly ushort TCH_X_PULSE_PRD_Msk = (ushort)((1023) << TCH_X_PULSE_PRD_Pos);
        public static readonly ushort TCH_X_PULSE_CNT_Pos = 0;
        public static readonly ushort TCH_X_PULSE_CNT_Msk = (ushort)((511) << TCH_X_PULSE_CNT_Pos);
        /// <summary>
        /// Start and end are six-bit fields at bits 0-5 (0x003F) and 8-13 (0x3F00), each holding
        /// 0-63, and mode is bit 15 (0x8000). Start 10 with end 40 gives 10 | (40 &lt;&lt; 8) =
        /// 0x280A.
        /// </summary>
        public static readonly ushort TCH_DELAY_CON_START_Pos = 0;
        public static readonly ushort TCH_DELAY_CON_START_Msk = (ushort)((63) << TCH_DELAY_CON_START_Pos);
        public static readonly ushort TCH_DELAY_CON_END_Pos = 8;
        public static readonly ushort TCH_DELAY_CON_END_Msk = (ushort)((63) << TCH_DELAY_CON_END_Pos);
        public static readonly ushort TCH_DELAY_CON_MODE_Pos = 15;
        public static readonly ushort TCH_DELAY_CON_MODE_Msk = (ushort)((1) << TCH_DELAY_CON_MODE_Pos);

        /// <summary>
        /// DEC, CIC, IIR and FIR are two-bit fields at bits 0-1, 2-3, 4-5 and 6-7. Single bits
        /// follow at 8, 10, 11, 12, 13 and 14, and bits 9 and 15 have no mask. CIC = 2 with IIR = 1
        /// gives (2 &lt;&lt; 2) | (1 &lt;&lt; 4) = 0x18.
        /// </summary>
        public static readonly ushort TCH_FLT_CON_DEC_Pos = 0;
        public static readonly ushort TCH_FLT_CON_DEC_Msk = (ushort)((3) << TCH_FLT_CON_DEC_Pos);
        public static readonly ushort TCH_FLT_CON_CIC_Pos = 2;
        public static readonly ushort TCH_FLT_CON_CIC_Msk = (ushort)((3) << TCH_FLT_CON_CIC_Pos);
        public static readonly ushort TCH_FLT_CON_IIR_Pos = 4;
        public static readonly ushort TCH_FLT_CON_IIR_Msk = (ushort)((3) << TCH_FLT_CON_IIR_Pos);
        public static readonly ushort TCH_FLT_CON_FIR_Pos = 6;
        public static readonly ushort TCH_FLT_CON_FIR_Msk = (ushort)((3) << TCH_FLT_CON_FIR_Pos);
        public static readonly ushort TCH_FLT_CON_CIC_M_Pos = 8;
        public static readonly ushort TCH_FLT_CON_CIC_M_Msk = (ushort)((1) << TCH_FLT_CON_CIC_M_Pos);
        public static readonly ushort TCH_FLT_CON_IIR_M_Pos = 10;
        public static readonly ushort TCH_FLT_CON_IIR_M_Msk = (ushort)((1) << TCH_FLT_CON_IIR_M_Pos);
        public static readonly ushort TCH_FLT_CON_FIR_M_Pos = 11;
        public static readonly ushort TCH_FLT_CON_FIR_M_Msk = (ushort)((1) << TCH_FLT_CON_FIR_M_Pos);
        public static readonly ushort TCH_FLT_CON_FIR_DEC_Pos = 12;
        public static readonly ushort TCH_FLT_CON_FIR_DEC_Msk = (ushort)((1) << TCH_FLT_CON_FIR_DEC_Pos);
        public static readonly ushort TCH_FLT_INIT_MODE_Pos = 13;
        public static readonly ushort TCH_FLT_INIT_MODE_Msk = (ushort)((1) << TCH_FLT_INIT_MODE_Pos);
        public static readonly ushort TCH_FLT_IIR_SKIP_Pos = 14;
        public static readonly ushort TCH_FLT_IIR_SKIP_Msk = (ushort)((1) << TCH_FLT_IIR_SKIP_Pos);

        /// <summary>
        /// This is a six-bit value at bits 0-5 (0-63), with the one-bit clock select directly above
        /// it at bit 6.
        /// </summary>
        public static readonly ushort TCH_BASE_CAL_CON_Pos = 0;
        public static readonly ushort TCH_BASE_CAL_CON_Msk = (ushort)((63) << TCH_BASE_CAL_CON_Pos);
        public static readonly ushort TCH_BASE_CAL_CLK_SEL_Pos = 6;
        public static readonly ushort TCH_BASE_CAL_CLK_SEL_Msk = (ushort)((1) << TCH_BASE_CAL_CLK_SEL_Pos);

        /// <summary>
        /// This is bit 3, with mask 0x08.
        /// </summary>
        public static readonly ushort TCH_DLY_CLK_INV_Pos = 3;
        public static readonly ushort TCH_DLY_CLK_INV_Msk = (ushort)((1) << TCH_DLY_CLK_INV_Pos);

        /// <summary>
        /// This is a four-bit count at bits 0-3 holding 0-15. A value of 16 masks to 0.
        /// </summary>
        public static readonly ushort TCH_AUTO_SENS_FRAME_CNT_Pos = 0;
        public static readonly ushort TCH_AUTO_SENS_FRAME_CNT_Msk = (ushort)((15) << TCH_AUTO_SENS_FRAME_CNT_Pos);
    }
}
