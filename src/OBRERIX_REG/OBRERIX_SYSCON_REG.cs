/*
 * Lists the 32-bit addresses of a system control register block, the bit positions and masks of
 * fields inside those registers, and sixteen one-bit HCLK masks. Each field comes as a Pos and Msk
 * pair, where the Msk is the field's width in ones shifted left by Pos. A field therefore reads as
 * (reg & Msk) >> Pos and is placed as (v << Pos) & Msk. All values are static readonly and fixed
 * when the class is first used, so they cannot appear as case labels or in other constant
 * expressions.
 */
namespace Main_App.OBRERIX_REG
{
    public static class SYS_CON_REG
    {
        /// <summary>
        /// There are forty-one registers from 0x2000F100 to 0x2000F1A0, each 4 bytes after the one
        /// before. Every address is written out in full, so adding or removing one does not shift
        /// the others.
        /// </summary>
        public static readonly uint CONF = 0x2000F100;
        public static readonly uint RESET = 0x2000F104;
        public static readonly uint BOOT_REMAP = 0x2000F108;
        public static readonly uint PMU_CON = 0x2000F10C;
        public static readonly uint PMU_WUSRC = 0x2000F110;
        public static readonly uint PMU_NFCKEN = 0x2000F114;
        public static readonly uint PMU_NSCKEN = 0x2000F118;
        public static readonly uint PMU_SFCKEN = 0x2000F11C;
        public static readonly uint PMU_SSCKEN = 0x2000F120;
        public static readonly uint PMU_PDLIST = 0x2000F124;
        public static readonly uint PMU_MDCGEN = 0x2000F128;
        public static readonly uint PMU_SDCGEN = 0x2000F12C;
        public static readonly uint CLK_DIV = 0x2000F130;
        public static readonly uint EXTI_CON = 0x2000F134;
        public static readonly uint MBOX_CON = 0x2000F138;
        public static readonly uint MBOX_REMAP = 0x2000F13C;
        public static readonly uint IOCON_TMODE = 0x2000F140;
        public static readonly uint IOCON_I2C = 0x2000F144;
        public static readonly uint IOCON_GPIO = 0x2000F148;
        public static readonly uint IOCON_ANA_MUX = 0x2000F14C;
        public static readonly uint IOCON_GPIO_MUX = 0x2000F150;
        public static readonly uint IOCON_OCLK = 0x2000F154;
        public static readonly uint GEN_REG0 = 0x2000F158;
        public static readonly uint GEN_REG1 = 0x2000F15C;
        public static readonly uint GEN_REG2 = 0x2000F160;
        public static readonly uint GEN_REG3 = 0x2000F164;
        public static readonly uint PWR_EXP_VAL = 0x2000F168;
        public static readonly uint PWR_INTR_CLR = 0x2000F16C;
        public static readonly uint PWR_INTR_STS = 0x2000F170;
        public static readonly uint PWR_INTR_MASK = 0x2000F174;
        public static readonly uint AUTOSENSING = 0x2000F178;
        public static readonly uint TMSTART = 0x2000F17C;
        public static readonly uint TMLOW = 0x2000F180;
        public static readonly uint TMHIGH = 0x2000F184;
        public static readonly uint PMU_STATE = 0x2000F188;
        public static readonly uint PC_MON = 0x2000F18C;
        public static readonly uint SP_MON_LOW = 0x2000F190;
        public static readonly uint PS_MON_HIGH = 0x2000F194;
        public static readonly uint EX_CODE = 0x2000F198;
        public static readonly uint EX_PC = 0x2000F19C;
        public static readonly uint PWR_MON = 0x2000F1A0;
    }

    /// <summary>
    /// Positions restart at zero for each register's fields, so a mask only means something against
    /// the register its name points to. The (ushort) cast keeps every mask within 16 bits.
    /// </summary>
    public static class SYS_CON_MASK
    {

        /// <summary>
        /// This is bit 1, with mask 0x0002.
        /// </summary>
        public static readonly ushort REMAP_EN_Pos = (1);
        public static readonly ushort REMAP_EN_Msk = (ushort)((1) << REMAP_EN_Pos);

        /// <summary>
        /// These four fields are the single bits 0-3 (masks 0x1, 0x2, 0x4 and 0x8), so they can be
        /// OR-ed together in one value.
        /// </summary>
        public static readonly ushort PMU_EN_Pos = (0);
        public static readonly ushort PMU_EN_Msk = (ushort)((1) << PMU_EN_Pos);

        public static readonly ushort PMU_INTR_EN_Pos = (1);
        public static readonly ushort PMU_INTR_EN_Msk = (ushort)((1) << PMU_INTR_EN_Pos);

        public static readonly ushort PMU_INTR_STATUS_Pos = (2);
        public static readonly ushort PMU_INTR_STATUS_Msk = (ushort)((1) << PMU_INTR_STATUS_Pos);

        public static readonly ushort PMU_FCK_EN_Pos = (3);
        public static readonly ushort PMU_FCK_EN_Msk = (ushort)((1) << PMU_FCK_EN_Pos);

        /// <summary>
        /// Six power-down list flags take bits 0 through 5, with masks 0x01 to 0x20.
        /// </summary>
        public static readonly ushort PMU_PDLIST_EMEM_Pos = (0);
        public static readonly ushort PMU_PDLIST_EMEM_Msk = (ushort)((1) << PMU_PDLIST_EMEM_Pos);

        public static readonly ushort PMU_PDLIST_DVDD_Pos = (1);
        public static readonly ushort PMU_PDLIST_DVDD_Msk = (ushort)((1) << PMU_PDLIST_DVDD_Pos);

        public static readonly ushort PMU_PDLIST_FCK_Pos = (2);
        public static readonly ushort PMU_PDLIST_FCK_Msk = (ushort)((1) << PMU_PDLIST_FCK_Pos);

        public static readonly ushort PMU_PDLIST_FCKBUF_Pos = (3);
        public static readonly ushort PMU_PDLIST_FCKBUF_Msk = (ushort)((1) << PMU_PDLIST_FCKBUF_Pos);

        public static readonly ushort PMU_PDLIST_AUTOSENSING_Pos = (4);
        public static readonly ushort PMU_PDLIST_AUTOSENSING_Msk = (ushort)((1) << PMU_PDLIST_AUTOSENSING_Pos);

        public static readonly ushort PMU_PDLIST_AUTOSENSING_LATCH_Pos = (5);
        public static readonly ushort PMU_PDLIST_AUTOSENSING_LATCH_Msk = (ushort)((1) << PMU_PDLIST_AUTOSENSING_LATCH_Pos);

        /// <summary>
        /// This is bit 8, with mask 0x0100.
        /// </summary>
        public static readonly ushort PMU_SDCGEN_APBSlave_Pos = (8);
        public static readonly ushort PMU_SDCGEN_APBSlave_Msk = (ushort)((1) << PMU_SDCGEN_APBSlave_Pos);

        /// <summary>
        /// The wake-up source masks are bits 4, 5, 8 and 9 (0x10, 0x20, 0x100 and 0x200). Bits 0-3
        /// and 6-7 have no mask here.
        /// </summary>
        public static readonly ushort PMU_WUSRC_SCL_Pos = (4);
        public static readonly ushort PMU_WUSRC_SCL_Msk = (ushort)((1) << PMU_WUSRC_SCL_Pos);

        public static readonly ushort PMU_WUSRC_SDA_Pos = (5);
        public static readonly ushort PMU_WUSRC_SDA_Msk = (ushort)((1) << PMU_WUSRC_SDA_Pos);

        public static readonly ushort PMU_WUSRC_MCU_TINT_1_Pos = (8);
        public static readonly ushort PMU_WUSRC_MCU_TINT_1_Msk = (ushort)((1) << PMU_WUSRC_MCU_TINT_1_Pos);

        public static readonly ushort PMU_WUSRC_TCH_0_Pos = (9);
        public static readonly ushort PMU_WUSRC_TCH_0_Msk = (ushort)((1) << PMU_WUSRC_TCH_0_Pos);
        /// <summary>
        /// SYS_CK_DIV is two bits (0-1), ADC_CK_DIV is three bits at 4-6 (0x70), and HPWER_CK_DIV
        /// is four bits at 8-11 (0xF00), followed by single bits 12, 13 and 14, with no overlap.
        /// For example, an ADC divider of 5 goes in as (5 &lt;&lt; 4) &amp; 0x70 = 0x50. A divider
        /// of 9 keeps only its low three bits: (9 &lt;&lt; 4) &amp; 0x70 = 0x10.
        /// </summary>
        public static readonly ushort SYS_CK_DIV_Pos = (0);
        public static readonly ushort SYS_CK_DIV_Msk = (ushort)((3) << SYS_CK_DIV_Pos);

        public static readonly ushort ADC_CK_DIV_Pos = (4);
        public static readonly ushort ADC_CK_DIV_Msk = (ushort)((7) << ADC_CK_DIV_Pos);
        public static readonly ushort HPWER_CK_DIV_Pos = (8);
        public static readonly ushort HPWER_CK_DIV_Msk = (ushort)((15) << HPWER_CK_DIV_Pos);
        public static readonly ushort HPWER_CK_EN_Pos = (12);
        /// <summary>
        /// This mask is shifted by HPWER_CK_EN_Pos, so its value is 1 &lt;&lt; 12 = 0x1000.
        /// </summary>
        public static readonly ushort HPWER_CK_DIS_Msk = (ushort)((1) << HPWER_CK_EN_Pos);
        public static readonly ushort HPWER_CK_EN_SLEEP_Pos = (13);
        public static readonly ushort HPWER_CK_EN_SLEEP_Msk = (ushort)((1) << HPWER_CK_EN_SLEEP_Pos);

        public static readonly ushort TIMER0_CLK_SEL_Pos = (14);
        public static readonly ushort TIMER0_CLK_SEL_Msk = (ushort)((1) << TIMER0_CLK_SEL_Pos);
        /// <summary>
        /// The test mode is a two-bit field at bits 0-1 holding 0-3. The ADC dump flag is bit 2
        /// (0x04).
        /// </summary>
        public static readonly ushort SYS_TEST_MODE_Pos = (0);
        public static readonly ushort SYS_TEST_MODE_Msk = (ushort)((3) << SYS_TEST_MODE_Pos);

        public static readonly ushort SYS_ADC_DUMP_TEST_Pos = (2);
        public static readonly ushort SYS_ADC_DUMP_TEST_Msk = (ushort)((1) << SYS_ADC_DUMP_TEST_Pos);

        /// <summary>
        /// This is bit 7, with mask 0x0080.
        /// </summary>
        public static readonly ushort TCH_I2C_PlUp_Ensable_Pos = (7);
        public static readonly ushort TCH_I2C_PlUp_Enable_Msk = (ushort)((1) << TCH_I2C_PlUp_Ensable_Pos);
        /// <summary>
        /// GPIO_01 settings use bits 0 and 4-7, and GPIO_23 settings use bits 8-11. Each GPIO_23
        /// position is its GPIO_01 counterpart plus 4: drive strength 4 becomes 8, pull select 6
        /// becomes 10, and pull enable 7 becomes 11. Only GPIO_01 has an open-drain enable bit.
        /// Drive strength is two bits holding 0-3, so a value of 2 for GPIO_23 is 2 &lt;&lt; 8 =
        /// 0x0200.
        /// </summary>
        public static readonly ushort GPIO_01_OUT_OD_EN_Pos = (0);
        public static readonly ushort GPIO_01_OUT_OD_EN_Msk = (ushort)((1) << GPIO_01_OUT_OD_EN_Pos);

        public static readonly ushort GPIO_01_OUT_DS_Pos = (4);
        public static readonly ushort GPIO_01_OUT_DS_Msk = (ushort)((3) << GPIO_01_OUT_DS_Pos);

        public static readonly ushort GPIO_01_PULL_SEL_Pos = (6);
        public static readonly ushort GPIO_01_PULL_SEL_Msk = (ushort)((1) << GPIO_01_PULL_SEL_Pos);

        public static readonly ushort GPIO_01_PULL_EN_Pos = (7);
        public static readonly ushort GPIO_01_PULL_EN_Msk = (ushort)((1) << GPIO_01_PULL_EN_Pos);

        public static readonly ushort GPIO_23_OUT_DS_Pos = (8);
        public static readonly ushort GPIO_23_OUT_DS_Msk = (ushort)((3) << GPIO_23_OUT_DS_Pos);

        public static readonly ushort GPIO_23_PULL_SEL_Pos = (10);
        public static readonly ushort GPIO_23_PULL_SEL_Msk = (ushort)((1) << GPIO_23_PULL_SEL_Pos);

        public static readonly ushort GPIO_23_PULL_EN_Pos = (11);
        public static readonly ushort GPIO_23_PULL_EN_Msk = (ushort)((1) << GPIO_23_PULL_EN_Pos);
        /// <summary>
        /// The AVDD and PVDD check flags are bits 0 and 1 (0x1 and 0x2).
        /// </summary>
        public static readonly ushort PWR_CHK_INTR_AVDD_Pos = (0);
        public static readonly ushort PWR_CHK_INTR_AVDD_Msk = (ushort)((1) << PWR_CHK_INTR_AVDD_Pos);

        public static readonly ushort PWR_CHK_INTR_PVDD_Pos = (1);
        public static readonly ushort PWR_CHK_INTR_PVDD_Msk = (ushort)((1) << PWR_CHK_INTR_PVDD_Pos);
    }
    /// <summary>
    /// Sixteen distinct single-bit masks fill bits 0-15 in order. OR-ing all of them gives 0xFFFF,
    /// and any subset can be combined without overlap.
    /// </summary>
    public static class HCLK_BIT_MASK
    {
        public static readonly ushort HOST_I2C = (0x0001);
        public static readonly ushort MCU = (0x0002);
        public static readonly ushort DMA = (0x0004);
        public static readonly ushort TCH = (0x0008);
        public static readonly ushort BUS = (0x0010);
        public static readonly ushort APB = (0x0020);
        public static readonly ushort EMEM = (0x0040);
        public static readonly ushort DMEM0 = (0x0080);
        public static readonly ushort SCR = (0x0100);
        public static readonly ushort ANA = (0x0200);

        public static readonly ushort GPIO = (0x0400);

        public static readonly ushort WDT = (0x0800);

        public static readonly ushort PWM_UART = (0x1000);

        public static readonly ushort TIMER = (0x2000);

        public static readonly ushort APB_I2C = (0x4000);

        public static readonly ushort DMEM1 = (0x8000);
    }
}
