/*
 * Lists register and memory addresses for the Main_App.RAMBO namespace as constants on six structs
 * that carry no instance state. ADDRESS_INFO gives two memory locations. Each of the other five
 * describes a window of 16-bit registers whose addresses climb by 2 with no gaps, starting at
 * 0xF000, 0xF300, 0xF400, 0xF200 and 0xF100. Several struct names repeat those in Main_App.PICASSO
 * with different layouts, so the imported namespace decides which address a name compiles to.
 */
using System;

namespace Main_App.RAMBO
{
    /// <summary>
    /// ADDRESS_INFO holds plain memory addresses rather than register offsets. FRAME_DATA is 0xEB6
    /// (3766) above DATA_MEM, and both lie below the 0xF000 register windows.
    /// </summary>
    public struct   ADDRESS_INFO
    {
        public const Int32   DATA_MEM      = 0x4000;
        public const Int32   FRAME_DATA    = 0x4EB6;
    }
    /// <summary>
    /// This ANACON spans 0xF000 to 0xF0A0, with 81 entries 2 apart. It shares its first five
    /// addresses, and TX_VCMBUF_IC at 0xF00C, with the PICASSO ANACON.
    /// </summary>
    public struct   ANACON
    {
        public const Int32   ADC_BIAS_PD      = 0xF000;
        public const Int32   ADC_CH_PD        = 0xF002;
        public const Int32   ADC_AMP_IC       = 0xF004;
        public const Int32   ADC_CP_IC        = 0xF006;
        public const Int32   ADC_REF_IC       = 0xF008;
        /// <summary>
        /// ADC_COMDAC_MODE at 0xF00A is where this layout first departs from PICASSO, which has
        /// ADC_TIN_EN at that address. Further on the two tables also disagree: TX_DS_SEL is 0xF010
        /// here and 0xF00E there.
        /// </summary>
        public const Int32   ADC_COMDAC_MODE  = 0xF00A;
        public const Int32   TX_VCMBUF_IC     = 0xF00C;
        public const Int32   TX_VCMVSS_SEL    = 0xF00E;
        public const Int32   TX_DS_SEL        = 0xF010;
        public const Int32   TX_VCMBUF_PD     = 0xF012;
        public const Int32   TEST_EN          = 0xF014;
        public const Int32   TX_SELF_IC       = 0xF016;
        public const Int32   TX_SELF_PD       = 0xF018;
        public const Int32   AFE_CH_PD        = 0xF01A;
        public const Int32   AFE_BIAS_PD      = 0xF01C;
        public const Int32   AFE_CFB_CTL    = 0xF01E;
        public const Int32   AFE_ADD_CFB    = 0xF020;
        public const Int32   AFE_RFB_CTL      = 0xF022;
        /// <summary>
        /// There is one PGA gain register per X group, X00 to X10, at 0xF024 + 2*nn. That gives 11
        /// entries ending at 0xF024 + 20 = 0xF038, whereas the PICASSO layout uses three registers
        /// per group.
        /// </summary>
        public const Int32   AFE_PGA_GAIN_X00_0123  = 0xF024;
        public const Int32   AFE_PGA_GAIN_X01_0123  = 0xF026;
        public const Int32   AFE_PGA_GAIN_X02_0123  = 0xF028;
        public const Int32   AFE_PGA_GAIN_X03_0123  = 0xF02A;
        public const Int32   AFE_PGA_GAIN_X04_0123  = 0xF02C;
        public const Int32   AFE_PGA_GAIN_X05_0123  = 0xF02E;
        public const Int32   AFE_PGA_GAIN_X06_0123  = 0xF030;
        public const Int32   AFE_PGA_GAIN_X07_0123  = 0xF032;
        public const Int32   AFE_PGA_GAIN_X08_0123  = 0xF034;
        public const Int32   AFE_PGA_GAIN_X09_0123  = 0xF036;
        public const Int32   AFE_PGA_GAIN_X10_0123  = 0xF038;
        public const Int32   AFE_CA_IC        = 0xF03A;
        public const Int32   AFE_PGA_IC       = 0xF03C;
        public const Int32   AFE_CAVCM_IC     = 0xF03E;
        public const Int32   AFE_PGAVCM_IC    = 0xF040;
        public const Int32   AFE_RXVCM_IC     = 0xF042;
        public const Int32   AFE_CC_SEL       = 0xF044;
        public const Int32   AFE_CA_TSEL      = 0xF046;
        public const Int32   AFE_PGA_TSEL     = 0xF048;
        /// <summary>
        /// The entries from FILTER_TSEL to FILTER_IC run contiguously from 0xF04A to 0xF05C, with
        /// HPF1, HPF2 and LPF1 to LPF4 in order.
        /// </summary>
        public const Int32   AFE_FILTER_TSEL  = 0xF04A;
        public const Int32   AFE_VCM_TSEL     = 0xF04C;
        public const Int32   AFE_FILTER_EN    = 0xF04E;
        public const Int32   AFE_HPF1_CTL     = 0xF050;
        public const Int32   AFE_HPF2_CTL     = 0xF052;
        public const Int32   AFE_LPF1_CTL     = 0xF054;
        public const Int32   AFE_LPF2_CTL     = 0xF056;
        public const Int32   AFE_LPF3_CTL     = 0xF058;
        public const Int32   AFE_LPF4_CTL     = 0xF05A;
        public const Int32   AFE_FILTER_IC    = 0xF05C;
        public const Int32   AFE_RXVCM_PD     = 0xF05E;
        public const Int32   RX_VCMVSS_SEL    = 0xF060;
        public const Int32   AFE_RXCH_MODE    = 0xF062;
        public const Int32   AFE_SDET_PD      = 0xF064;
        public const Int32   AFE_SDET_IC      = 0xF066;
        public const Int32   AFE_SDET_THU     = 0xF068;
        public const Int32   AFE_SDET_THD     = 0xF06A;
        public const Int32   RX_SELF_IC       = 0xF06C;
        public const Int32   AFE_SELF_PD      = 0xF06E;
        public const Int32   SELF_VREF_CTL    = 0xF070;
        public const Int32   APWR_PD          = 0xF072;
        public const Int32   EXVDD_MODE       = 0xF074;
        public const Int32   APWR_TRIM        = 0xF076;
        public const Int32   AREF_PD          = 0xF078;
        public const Int32   AREF_VC          = 0xF07A;
        public const Int32   AREF_TEST_EN     = 0xF07C;
        public const Int32   AREF_IC          = 0xF07E;
        public const Int32   DPWR_SLEEP_MODE  = 0xF080;
        public const Int32   DPWR_LVPWR       = 0xF082;
        public const Int32   DPWR_TRIM        = 0xF084;
        public const Int32   DVREF_TEST_EN    = 0xF086;
        public const Int32   LFCLK_IC         = 0xF088;
        public const Int32   OSCREF_TEST_EN   = 0xF08A;
        public const Int32   HFCLK_PD         = 0xF08C;
        public const Int32   HFCLK_VC         = 0xF08E;
        public const Int32   HFCLK_IC         = 0xF090;
        public const Int32   TEST_PD          = 0xF092;
        public const Int32   TEST_CTL         = 0xF094;
        public const Int32   HPWR_PD          = 0xF096;
        public const Int32   HPWR_PWR_SEL     = 0xF098;
        public const Int32   HPWR_VC          = 0xF09A;
        public const Int32   LVD_CTL          = 0xF09C;
        public const Int32   DUM1             = 0xF09E;
        /// <summary>
        /// DUM2 at 0xF0A0 is the last ANACON address and directly follows DUM1.
        /// </summary>
        public const Int32   DUM2             = 0xF0A0;
    }
    /// <summary>
    /// DMA uses the same five addresses as DMACON in Main_App.PICASSO, 0xF300 to 0xF308, under a
    /// different struct name.
    /// </summary>
    public struct     DMA
    {
        public const Int32      DMA_CON        = 0xF300;
        public const Int32      DMA_SRC        = 0xF302;
        public const Int32      DMA_DST        = 0xF304;
        public const Int32      DMA_CNT        = 0xF306;
        public const Int32      DMA_MON        = 0xF308;
    }
    /// <summary>
    /// FLASHCON runs from 0xF400 to 0xF42E. RESERVE0 to RESERVE4 fill 0xF416 to 0xF41E, so the UB
    /// group begins at 0xF420.
    /// </summary>
    public struct     FLASHCON
    {
        public const Int32     EE_XPROT     = 0xF400;
        public const Int32     EE_PDOWN     = 0xF402;
        public const Int32     EE_RESET     = 0xF404;
        public const Int32     EE_MODE      = 0xF406;
        public const Int32     EE_XEN       = 0xF408;
        public const Int32     EE_RESETDLY  = 0xF40A;
        public const Int32     EE_RWAITDLY  = 0xF40C;
        public const Int32     EE_EXTEND    = 0xF40E;
        public const Int32     EE_CSCON     = 0xF410;
        public const Int32     EE_MSTATE    = 0xF412;
        public const Int32     EE_ASTATE    = 0xF414;
        public const Int32     RESERVE0     = 0xF416;
        public const Int32     RESERVE1     = 0xF418;
        public const Int32     RESERVE2     = 0xF41A;
        public const Int32     RESERVE3     = 0xF41C;
        public const Int32     RESERVE4     = 0xF41E;
        public const Int32     UBEN         = 0xF420;
        public const Int32     UBXUM        = 0xF422;
        public const Int32     UBSAD        = 0xF424;
        public const Int32     UBCNT        = 0xF426;
        public const Int32     UBWD         = 0xF428;
        public const Int32     UBCDE        = 0xF42A;
        public const Int32     UBCDO        = 0xF42C;
        public const Int32     UBSTA        = 0xF42E;
    }
    /// <summary>
    /// Each host register carries an I2C_ prefix. I2C_DEVICE_ID is at 0xF208, one slot later than
    /// DEVICE_ID in the PICASSO table.
    /// </summary>
    public struct     HOST_INTERFACE
    {
        public const Int32	I2C_COMMAND     = 0xF200;
        public const Int32	I2C_INTR_STS    = 0xF202;
        public const Int32	I2C_INTR_CLR    = 0xF204;
        public const Int32	I2C_INTR_MASK   = 0xF206;
        public const Int32	I2C_DEVICE_ID   = 0xF208;
    }
    /// <summary>
    /// SYS_REG covers 0xF100 to 0xF164, with 51 entries and no gaps. It is packed more tightly than
    /// the PICASSO table: the MBOX group starts at 0xF124 instead of 0xF130, the IOCON group at
    /// 0xF130 instead of 0xF140, and clock enable is split into CLKEN0 and CLKEN1.
    /// </summary>
    public struct     SYS_REG
    {
        public const Int32    CONF          = 0xF100;
        public const Int32    RESET         = 0xF102;
        public const Int32    REMAP         = 0xF104;
        public const Int32    BOOT          = 0xF106;
        public const Int32    CLKEN0         = 0xF108;
        public const Int32    CLKEN1         = 0xF10A;
        public const Int32    SLEEPCLKEN0    = 0xF10C;
        public const Int32    RESERVE0      = 0xF10E;
        public const Int32    SLEEPCLKSEL0  = 0xF110;
        public const Int32    RESERVE1      = 0xF112;
        public const Int32    SYS_CLKDIV    = 0xF114;
        public const Int32    ADC_CLKDIV    = 0xF116;
        public const Int32    TM_CLKDIV     = 0xF118;
        public const Int32    TCH30MCLK_SEL = 0xF11A;
        public const Int32    MISC          = 0xF11C;
        public const Int32    RESERVE2      = 0xF11E;
        /// <summary>
        /// EXTI_MODE stays at 0xF120 in both namespaces. EXTI_ST, however, moves to 0xF122 because
        /// this table has no EXTI_SET.
        /// </summary>
        public const Int32    EXTI_MODE     = 0xF120;
        public const Int32    EXTI_ST       = 0xF122;
        public const Int32    MBOX_MODE     = 0xF124;
        public const Int32    MBOX_INDX     = 0xF126;
        public const Int32    MBOX_RCLR     = 0xF128;
        public const Int32    MBOX_ST       = 0xF12A;
        public const Int32    RESERVE3      = 0xF12C;
        public const Int32    RESERVE4      = 0xF12E;
        public const Int32    IOCON_TMODE   = 0xF130;
        public const Int32    IOCON_CON0    = 0xF132;
        public const Int32    IOCON_CON1    = 0xF134;
        public const Int32    IOCON_CON2    = 0xF136;
        public const Int32    IOCON_PERIMUX = 0xF138;
        public const Int32    IOCON_GPIOMUX = 0xF13A;
        public const Int32    IOCON_ADCCHMUX= 0xF13C;
        public const Int32    IOCON_OCLKMUX = 0xF13E;
        /// <summary>
        /// MCU_FREQ_L precedes MCU_FREQ_H at the next address, as in the PICASSO table, but 0x24
        /// lower.
        /// </summary>
        public const Int32    MCU_FREQ_L    = 0xF140;
        public const Int32    MCU_FREQ_H    = 0xF142;
        public const Int32    SLEEP_CON     = 0xF144;
        public const Int32    SLEEP_ANAPD   = 0xF146;
        public const Int32    GEN_REG0      = 0xF148;
        public const Int32    GEN_REG1      = 0xF14A;
        public const Int32    GEN_REG2      = 0xF14C;
        public const Int32    GEN_REG3      = 0xF14E;
        public const Int32    PGA_EQUAL_GAIN= 0xF150;
        public const Int32    HPWER_CON     = 0xF152;
        /// <summary>
        /// The run from SYS_MON to SPMIN ends the block, and SPMIN at 0xF164 is the highest SYS_REG
        /// address here.
        /// </summary>
        public const Int32    SYS_MON       = 0xF154;
        public const Int32    PC_ADDR       = 0xF156;
        public const Int32    TMSTART       = 0xF158;
        public const Int32    TMLOW         = 0xF15A;
        public const Int32    TMHIGH        = 0xF15C;
        public const Int32    HOSTHIG       = 0xF15E;
        public const Int32    EXCEPTION_ADDR = 0xF160;
        public const Int32    FAILMAP       = 0xF162;
        public const Int32    SPMIN         = 0xF164;
    }
}
