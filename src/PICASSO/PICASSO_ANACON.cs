/*
 * Defines named register addresses and bit masks for the Main_App.PICASSO namespace across seven
 * structs that hold only constants. Six of them list 16-bit register addresses that rise in steps
 * of 2 inside fixed windows: 0xF000 for ANACON, 0xF100 for SYS_REG, 0xF200 for HOST_INTERFACE,
 * 0xF300 for DMACON, 0xF400 for FLASHCON and 0xC000 for TZSCON. CLKCON is different: its entries
 * are single-bit masks rather than addresses, one for each bit of a 16-bit word. Callers pass
 * these values to whatever register access routine they use. Because the members are const, their
 * values are compiled into each caller.
 */
using System;

namespace Main_App.PICASSO
{
    /// <summary>
    /// ANACON covers 0xF000 to 0xF0D8 with no gaps, holding 109 entries each 2 above the last.
    /// Main_App.RAMBO declares an ANACON whose first five addresses match these but whose later
    /// layout differs, so the namespace chosen decides which address a name resolves to.
    /// </summary>
    public struct   ANACON
    {
        public const Int32   ADC_BIAS_PD      = 0xF000;
        public const Int32   ADC_CH_PD        = 0xF002;
        public const Int32   ADC_AMP_IC       = 0xF004;
        public const Int32   ADC_CP_IC        = 0xF006;
        public const Int32   ADC_REF_IC       = 0xF008;
        public const Int32   ADC_TIN_EN       = 0xF00A;
        public const Int32   TX_VCMBUF_IC     = 0xF00C;
        public const Int32   TX_DS_SEL        = 0xF00E;
        public const Int32   TX_PWR_BYPASS    = 0xF010;
        public const Int32   TX_VCMBUF_PD     = 0xF012;
        public const Int32   TST_PAD_EN       = 0xF014;
        public const Int32   AFE_CH_PD        = 0xF016;
        public const Int32   AFE_BIAS_PD      = 0xF018;
        /// <summary>
        /// The feedback capacitor control is spread over two registers whose suffixes name channels
        /// 0 to 2 and 3 to 5.
        /// </summary>
        public const Int32   AFE_CFB_CTL_CH012  = 0xF01A;
        public const Int32   AFE_CFB_CTL_CH345  = 0xF01C;
        public const Int32   AFE_RFB_CTL      = 0xF01E;
        /// <summary>
        /// Each X group from X00 to X20 owns three consecutive gain registers with suffixes 0123,
        /// 4567 and 89AB. For group nn and register g in 0..2, the address is 0xF020 + 6*nn + 2*g.
        /// For example, X10_89AB gives 0xF020 + 60 + 4 = 0xF060. The 21 groups make 63 registers,
        /// ending at X20_89AB = 0xF09C.
        /// </summary>
        public const Int32   AFE_GAIN_CTL_CH_X00_0123 = 0xF020;
        public const Int32   AFE_GAIN_CTL_CH_X00_4567 = 0xF022;
        public const Int32   AFE_GAIN_CTL_CH_X00_89AB = 0xF024;
        public const Int32   AFE_GAIN_CTL_CH_X01_0123 = 0xF026;
        public const Int32   AFE_GAIN_CTL_CH_X01_4567 = 0xF028;
        public const Int32   AFE_GAIN_CTL_CH_X01_89AB = 0xF02A;
        public const Int32   AFE_GAIN_CTL_CH_X02_0123 = 0xF02C;
        public const Int32   AFE_GAIN_CTL_CH_X02_4567 = 0xF02E;
        public const Int32   AFE_GAIN_CTL_CH_X02_89AB = 0xF030;
        public const Int32   AFE_GAIN_CTL_CH_X03_0123 = 0xF032;
        public const Int32   AFE_GAIN_CTL_CH_X03_4567 = 0xF034;
        public const Int32   AFE_GAIN_CTL_CH_X03_89AB = 0xF036;
        public const Int32   AFE_GAIN_CTL_CH_X04_0123 = 0xF038;
        public const Int32   AFE_GAIN_CTL_CH_X04_4567 = 0xF03A;
        public const Int32   AFE_GAIN_CTL_CH_X04_89AB = 0xF03C;
        public const Int32   AFE_GAIN_CTL_CH_X05_0123 = 0xF03E;
        public const Int32   AFE_GAIN_CTL_CH_X05_4567 = 0xF040;
        public const Int32   AFE_GAIN_CTL_CH_X05_89AB = 0xF042;
        public const Int32   AFE_GAIN_CTL_CH_X06_0123 = 0xF044;
        public const Int32   AFE_GAIN_CTL_CH_X06_4567 = 0xF046;
        public const Int32   AFE_GAIN_CTL_CH_X06_89AB = 0xF048;
        public const Int32   AFE_GAIN_CTL_CH_X07_0123 = 0xF04A;
        public const Int32   AFE_GAIN_CTL_CH_X07_4567 = 0xF04C;
        public const Int32   AFE_GAIN_CTL_CH_X07_89AB = 0xF04E;
        public const Int32   AFE_GAIN_CTL_CH_X08_0123 = 0xF050;
        public const Int32   AFE_GAIN_CTL_CH_X08_4567 = 0xF052;
        public const Int32   AFE_GAIN_CTL_CH_X08_89AB = 0xF054;
        public const Int32   AFE_GAIN_CTL_CH_X09_0123 = 0xF056;
        public const Int32   AFE_GAIN_CTL_CH_X09_4567 = 0xF058;
        public const Int32   AFE_GAIN_CTL_CH_X09_89AB = 0xF05A;
        public const Int32   AFE_GAIN_CTL_CH_X10_0123 = 0xF05C;
        public const Int32   AFE_GAIN_CTL_CH_X10_4567 = 0xF05E;
        public const Int32   AFE_GAIN_CTL_CH_X10_89AB = 0xF060;
        public const Int32   AFE_GAIN_CTL_CH_X11_0123 = 0xF062;
        public const Int32   AFE_GAIN_CTL_CH_X11_4567 = 0xF064;
        public const Int32   AFE_GAIN_CTL_CH_X11_89AB = 0xF066;
        public const Int32   AFE_GAIN_CTL_CH_X12_0123 = 0xF068;
        public const Int32   AFE_GAIN_CTL_CH_X12_4567 = 0xF06A;
        public const Int32   AFE_GAIN_CTL_CH_X12_89AB = 0xF06C;
        public const Int32   AFE_GAIN_CTL_CH_X13_0123 = 0xF06E;
        public const Int32   AFE_GAIN_CTL_CH_X13_4567 = 0xF070;
        public const Int32   AFE_GAIN_CTL_CH_X13_89AB = 0xF072;
        public const Int32   AFE_GAIN_CTL_CH_X14_0123 = 0xF074;
        public const Int32   AFE_GAIN_CTL_CH_X14_4567 = 0xF076;
        public const Int32   AFE_GAIN_CTL_CH_X14_89AB = 0xF078;
        public const Int32   AFE_GAIN_CTL_CH_X15_0123 = 0xF07A;
        public const Int32   AFE_GAIN_CTL_CH_X15_4567 = 0xF07C;
        public const Int32   AFE_GAIN_CTL_CH_X15_89AB = 0xF07E;
        public const Int32   AFE_GAIN_CTL_CH_X16_0123 = 0xF080;
        public const Int32   AFE_GAIN_CTL_CH_X16_4567 = 0xF082;
        public const Int32   AFE_GAIN_CTL_CH_X16_89AB = 0xF084;
        public const Int32   AFE_GAIN_CTL_CH_X17_0123 = 0xF086;
        public const Int32   AFE_GAIN_CTL_CH_X17_4567 = 0xF088;
        public const Int32   AFE_GAIN_CTL_CH_X17_89AB = 0xF08A;
        public const Int32   AFE_GAIN_CTL_CH_X18_0123 = 0xF08C;
        public const Int32   AFE_GAIN_CTL_CH_X18_4567 = 0xF08E;
        public const Int32   AFE_GAIN_CTL_CH_X18_89AB = 0xF090;
        public const Int32   AFE_GAIN_CTL_CH_X19_0123 = 0xF092;
        public const Int32   AFE_GAIN_CTL_CH_X19_4567 = 0xF094;
        public const Int32   AFE_GAIN_CTL_CH_X19_89AB = 0xF096;
        public const Int32   AFE_GAIN_CTL_CH_X20_0123 = 0xF098;
        public const Int32   AFE_GAIN_CTL_CH_X20_4567 = 0xF09A;
        public const Int32   AFE_GAIN_CTL_CH_X20_89AB = 0xF09C;
        /// <summary>
        /// After the gain table the addresses continue at 0xF09E with no gap. Adding another X
        /// group would therefore mean moving every literal from here down to DUM2.
        /// </summary>
        public const Int32   AFE_CA_IC        = 0xF09E;
        public const Int32   AFE_PGA_IC       = 0xF0A0;
        public const Int32   AFE_CAREF_IC     = 0xF0A2;
        public const Int32   AFE_PGAREF_IC    = 0xF0A4;
        public const Int32   AFE_CC_SEL       = 0xF0A6;
        public const Int32   AFE_CA_TSEL      = 0xF0A8;
        public const Int32   AFE_PGA_TSEL     = 0xF0AA;
        public const Int32   AFE_HPF_EN       = 0xF0AC;
        public const Int32   AFE_HPF_CTL      = 0xF0AE;
        /// <summary>
        /// The four SDET entries are consecutive here, from 0xF0B0 to 0xF0B6. In Main_App.RAMBO the
        /// same group carries an AFE_ prefix and starts at 0xF064.
        /// </summary>
        public const Int32   SDET_PD          = 0xF0B0;
        public const Int32   AFE_SDET_IC      = 0xF0B2;
        public const Int32   SDET_THU_CTL     = 0xF0B4;
        public const Int32   SDET_THD_CTL     = 0xF0B6;
        public const Int32   APWR_PD          = 0xF0B8;
        public const Int32   EXVDD_MODE       = 0xF0BA;
        public const Int32   AVDD_TRIM        = 0xF0BC;
        public const Int32   AREF_PD          = 0xF0BE;
        public const Int32   AREF_VC          = 0xF0C0;
        public const Int32   AREF_IC          = 0xF0C2;
        public const Int32   DPWR_SLEEP_MODE  = 0xF0C4;
        public const Int32   DPWR_TRIM        = 0xF0C6;
        /// <summary>
        /// The LFCLK and HFCLK entries are adjacent, from 0xF0C8 to 0xF0CE, with the HFCLK
        /// power-down, VC and IC registers in that order.
        /// </summary>
        public const Int32   LFCLK_IC         = 0xF0C8;
        public const Int32   HFCLK_PD         = 0xF0CA;
        public const Int32   HFCLK_VC         = 0xF0CC;
        public const Int32   HFCLK_IC         = 0xF0CE;
        public const Int32   TEST_PD          = 0xF0D0;
        public const Int32   TEST_CTL         = 0xF0D2;
        public const Int32   EXSIN_EN         = 0xF0D4;
        public const Int32   LPF_IF_EN        = 0xF0D6;
        /// <summary>
        /// DUM2 at 0xF0D8 is the highest ANACON address in this namespace.
        /// </summary>
        public const Int32   DUM2             = 0xF0D8;
    }
    /// <summary>
    /// CLKCON holds masks, not addresses. Each value has exactly one bit set, from bit 0 (EMEM,
    /// 0x0001) to bit 15 (MCU, 0x8000), so all 16 bits of a word are assigned and no two entries
    /// overlap. Masks combine with bitwise OR and are tested with AND; for example, TZS | ANACON =
    /// 0x0020 | 0x0040 = 0x0060. MCU is 32768 as an Int32, and converting it to a 16-bit signed
    /// type overflows that type's range.
    /// </summary>
    public struct   CLKCON
    {
        public const Int32   EMEM     = 0x0001;
        public const Int32   IMEM     = 0x0002;
        public const Int32   DMEM     = 0x0004;
        public const Int32   HOST     = 0x0008;
        public const Int32   BUS      = 0x0010;
        public const Int32   TZS      = 0x0020;
        public const Int32   ANACON   = 0x0040;
        public const Int32   UART     = 0x0080;
        public const Int32   TM0      = 0x0100;
        public const Int32   TM123    = 0x0200;
        public const Int32   I2C      = 0x0400;
        public const Int32   MCU_APB  = 0x0800;
        public const Int32   GPIO     = 0x1000;
        public const Int32   WDT      = 0x2000;
        public const Int32   MBOX     = 0x4000;
        public const Int32   MCU      = 0x8000;
    }
    /// <summary>
    /// DMACON is five contiguous registers from 0xF300 to 0xF308. Main_App.RAMBO lists the same
    /// five addresses under a struct named DMA.
    /// </summary>
    public struct   DMACON
    {
        public const Int32      DMA_CON        = 0xF300;
        public const Int32      DMA_SRC        = 0xF302;
        public const Int32      DMA_DST        = 0xF304;
        public const Int32      DMA_CNT        = 0xF306;
        public const Int32      DMA_MON        = 0xF308;
    }
    /// <summary>
    /// FLASHCON fills 0xF400 to 0xF41E with 16 entries and no gaps. RESERVE0 at 0xF40E keeps the
    /// step of 2, so the UB group that follows begins at 0xF410.
    /// </summary>
    public struct　FLASHCON
    {
        public const Int32      XPROT      = 0xF400;
        public const Int32      USEHIGH    = 0xF402;
        public const Int32      ERCODE     = 0xF404;
        public const Int32      TIMECON    = 0xF406;
        public const Int32      DLYCNT     = 0xF408;
        public const Int32      INIT       = 0xF40A;
        public const Int32      ERRST      = 0xF40C;
        public const Int32      RESERVE0   = 0xF40E;
        public const Int32      UBEN       = 0xF410;
        public const Int32      UBMODE     = 0xF412;
        public const Int32      UBSTART    = 0xF414;
        public const Int32      UBEND      = 0xF416;
        public const Int32      UBSTA      = 0xF418;
        public const Int32      UBMON_INFO = 0xF41A;
        /// <summary>
        /// UBMON_MAIN_L and UBMON_MAIN_H are neighbours, with the L entry at the lower address.
        /// </summary>
        public const Int32      UBMON_MAIN_L = 0xF41C;
        public const Int32      UBMON_MAIN_H = 0xF41E;
    }
    /// <summary>
    /// HOST_INTERFACE has four registers from 0xF200 to 0xF206. In Main_App.RAMBO the struct of the
    /// same name has five I2C_ registers and puts I2C_DEVICE_ID at 0xF208, while 0xF206 there is
    /// I2C_INTR_MASK. An address taken from the wrong namespace therefore reaches a different
    /// register.
    /// </summary>
    public struct   HOST_INTERFACE
    {
        public const Int32      COMMAND        = 0xF200;
        public const Int32      INTR           = 0xF202;
        public const Int32      INTR_EN        = 0xF204;
        public const Int32      DEVICE_ID      = 0xF206;
    }
    /// <summary>
    /// SYS_REG runs from 0xF100 to 0xF198 with 77 entries and no gaps. RESERVE entries fill unused
    /// slots so that the named groups start on 0x10 boundaries: EXTI at 0xF120, MBOX at 0xF130,
    /// IOCON at 0xF140, MCU_ID at 0xF160, SLEEP at 0xF170, GEN_REG at 0xF180 and SYS_MON at 0xF190.
    /// The literals are independent of one another, so deleting a RESERVE name changes no other
    /// address.
    /// </summary>
    public struct   SYS_REG
    {
        public const Int32      CONF           = 0xF100;
        public const Int32      RESET          = 0xF102;
        public const Int32      REMAP          = 0xF104;
        public const Int32      BOOT           = 0xF106;
        public const Int32      CLKEN          = 0xF108;
        public const Int32      SLEEPCLKCON    = 0xF10A;
        public const Int32      SLEEPCLKSEL    = 0xF10C;
        public const Int32      SYS_CLKDIV     = 0xF10E;
        public const Int32      ADC_CLKDIV     = 0xF110;
        public const Int32      RESERVE0       = 0xF112;
        public const Int32      TM_CLKDIV      = 0xF114;
        public const Int32      RESERVE1       = 0xF116;
        public const Int32      RESERVE2       = 0xF118;
        public const Int32      RESERVE3       = 0xF11A;
        public const Int32      RESERVE4       = 0xF11C;
        public const Int32      RESERVE5       = 0xF11E;
        public const Int32      EXTI_MODE      = 0xF120;
        public const Int32      EXTI_SET       = 0xF122;
        public const Int32      EXTI_ST        = 0xF124;
        public const Int32      RESERVE6       = 0xF126;
        public const Int32      RESERVE7       = 0xF128;
        public const Int32      RESERVE8       = 0xF12A;
        public const Int32      RESERVE9       = 0xF12C;
        public const Int32      RESERVE10      = 0xF12E;
        public const Int32      MBOX_MODE      = 0xF130;
        public const Int32      MBOX_INDX      = 0xF132;
        public const Int32      MBOX_RCLR      = 0xF134;
        public const Int32      MBOX_ST        = 0xF136;
        public const Int32      RESERVE11      = 0xF138;
        public const Int32      RESERVE12      = 0xF13A;
        public const Int32      RESERVE13      = 0xF13C;
        public const Int32      RESERVE14      = 0xF13E;
        public const Int32      IOCON_TMODE    = 0xF140;
        public const Int32      IOCON_CON0     = 0xF142;
        public const Int32      IOCON_CON1     = 0xF144;
        public const Int32      IOCON_CON2     = 0xF146;
        public const Int32      IOCON_PERIMUX  = 0xF148;
        public const Int32      IOCON_GPIOMUX  = 0xF14A;
        public const Int32      IOCON_ADCCHMUX = 0xF14C;
        public const Int32      IOCON_OCLMUX   = 0xF14E;
        public const Int32      RESERVE15   = 0xF150;
        public const Int32      RESERVE16   = 0xF152;
        public const Int32      RESERVE17   = 0xF154;
        public const Int32      RESERVE18   = 0xF156;
        public const Int32      RESERVE19   = 0xF158;
        public const Int32      RESERVE20   = 0xF15A;
        public const Int32      RESERVE21   = 0xF15C;
        public const Int32      RESERVE22   = 0xF15E;
        /// <summary>
        /// Values split across two registers use L and H suffixes at adjacent addresses, with the L
        /// entry first: MCU_ID at 0xF160/0xF162 and MCU_FREQ at 0xF164/0xF166.
        /// </summary>
        public const Int32      MCU_ID_L    = 0xF160;
        public const Int32      MCU_ID_H    = 0xF162;
        public const Int32      MCU_FREQ_L  = 0xF164;
        public const Int32      MCU_FREQ_H  = 0xF166;
        public const Int32      RESERVE23   = 0xF168;
        public const Int32      RESERVE24   = 0xF16A;
        public const Int32      RESERVE25   = 0xF16C;
        public const Int32      RESERVE26   = 0xF16E;
        public const Int32      SLEEP_CON   = 0xF170;
        public const Int32      SLEEP_ANAPD = 0xF172;
        public const Int32      RESERVE27   = 0xF174;
        public const Int32      RESERVE28   = 0xF176;
        public const Int32      RESERVE29   = 0xF178;
        public const Int32      RESERVE30   = 0xF17A;
        public const Int32      RESERVE31   = 0xF17C;
        public const Int32      RESERVE32   = 0xF17E;
        public const Int32      GEN_REG0    = 0xF180;
        public const Int32      GEN_REG1    = 0xF182;
        public const Int32      GEN_REG2    = 0xF184;
        public const Int32      GEN_REG3    = 0xF186;
        public const Int32      RESERVE33   = 0xF188;
        public const Int32      RESERVE34   = 0xF18A;
        public const Int32      RESERVE35   = 0xF18C;
        public const Int32      RESERVE36   = 0xF18E;
        public const Int32      SYS_MON     = 0xF190;
        /// <summary>
        /// PC_ADDR and the three TM entries close the block from 0xF192 to 0xF198, directly after
        /// SYS_MON with no reserved padding.
        /// </summary>
        public const Int32      PC_ADDR      = 0xF192;
        public const Int32      TMSTART      = 0xF194;
        public const Int32      TMLOW        = 0xF196;
        public const Int32      TMHIGH       = 0xF198;
    }
    /// <summary>
    /// This TZSCON shares its name and 0xC000 base with the one in Main_App.DAVINCI, and its first
    /// nine entries, MAIN_CTRL through Y_NUM at 0xC000 to 0xC010, match that table. From X_Y_SEL
    /// onward the layout differs; X_PULSE_PRD, for instance, is 0xC014 here and 0xC01A there. The
    /// block is contiguous from 0xC000 to 0xC094, with 75 entries.
    /// </summary>
    public struct     TZSCON
    {
        public const Int32      MAIN_CTRL      = 0xC000;
        public const Int32      TZS_INTR_CLR   = 0xC002;
        public const Int32      TZS_INTR_STS   = 0xC004;
        public const Int32      TZS_INTR_MASK  = 0xC006;
        public const Int32      TZS_AB_INTR_CLR = 0xC008;
        public const Int32      TZS_AB_INTR_STS = 0xC00A;
        public const Int32      TZS_AB_INTR_MASK = 0xC00C;
        public const Int32      X_NUM          = 0xC00E;
        public const Int32      Y_NUM          = 0xC010;
        public const Int32      X_Y_SEL        = 0xC012;
        public const Int32      X_PULSE_PRD    = 0xC014;
        public const Int32      TZS_PULSE_PRD  = 0xC016;
        public const Int32      X_PULSE_CNT    = 0xC018;
        public const Int32      FILTER_START_CNT = 0xC01A;
        public const Int32      RESET_PRD      = 0xC01C;
        public const Int32      DELAY_CON      = 0xC01E;
        public const Int32      X_CTRL         = 0xC020;
        public const Int32      MEM_INDEX      = 0xC022;
        public const Int32      TEST_MODE      = 0xC024;
        public const Int32      TEST_X_CH      = 0xC026;
        public const Int32      TEST_Y_CH      = 0xC028;
        public const Int32      ADC_DUMP_CH    = 0xC02A;
        /// <summary>
        /// X_INDEX_nn is at 0xC02C + 2*nn for nn from 0 to 20. That gives 21 entries, the same
        /// count as the X00 to X20 gain groups in ANACON, and X_INDEX_20 = 0xC02C + 40 = 0xC054.
        /// </summary>
        public const Int32      X_INDEX_00     = 0xC02C;
        public const Int32      X_INDEX_01     = 0xC02E;
        public const Int32      X_INDEX_02     = 0xC030;
        public const Int32      X_INDEX_03     = 0xC032;
        public const Int32      X_INDEX_04     = 0xC034;
        public const Int32      X_INDEX_05     = 0xC036;
        public const Int32      X_INDEX_06     = 0xC038;
        public const Int32      X_INDEX_07     = 0xC03A;
        public const Int32      X_INDEX_08     = 0xC03C;
        public const Int32      X_INDEX_09     = 0xC03E;
        public const Int32      X_INDEX_10     = 0xC040;
        public const Int32      X_INDEX_11     = 0xC042;
        public const Int32      X_INDEX_12     = 0xC044;
        public const Int32      X_INDEX_13     = 0xC046;
        public const Int32      X_INDEX_14     = 0xC048;
        public const Int32      X_INDEX_15     = 0xC04A;
        public const Int32      X_INDEX_16     = 0xC04C;
        public const Int32      X_INDEX_17     = 0xC04E;
        public const Int32      X_INDEX_18     = 0xC050;
        public const Int32      X_INDEX_19     = 0xC052;
        public const Int32      X_INDEX_20     = 0xC054;
        public const Int32      FILTER_CON     = 0xC056;
        public const Int32      FILTER_COEF_0  = 0xC058;
        public const Int32      FILTER_COEF_1  = 0xC05A;
        public const Int32      FILTER_COEF_2  = 0xC05C;
        public const Int32      FILTER_COEF_3  = 0xC05E;
        public const Int32      BASE_CAL_CON   = 0xC060;
        public const Int32      OUT_AVG_DIVIDE = 0xC062;
        /// <summary>
        /// FREQ_SEL_CNT precedes eight FREQ_SEL entries at 0xC066 + 2*n, for n from 0 to 7.
        /// </summary>
        public const Int32      FREQ_SEL_CNT   = 0xC064;
        public const Int32      FREQ_SEL_00    = 0xC066;
        public const Int32      FREQ_SEL_01    = 0xC068;
        public const Int32      FREQ_SEL_02    = 0xC06A;
        public const Int32      FREQ_SEL_03    = 0xC06C;
        public const Int32      FREQ_SEL_04    = 0xC06E;
        public const Int32      FREQ_SEL_05    = 0xC070;
        public const Int32      FREQ_SEL_06    = 0xC072;
        public const Int32      FREQ_SEL_07    = 0xC074;
        public const Int32      BASE_CH_SEL    = 0xC076;
        public const Int32      SAT_DET_MASK   = 0xC078;
        public const Int32      FREE_RUN_MODE  = 0xC07A;
        public const Int32      FREE_RUN_ENABLE = 0xC07C;
        public const Int32      FREE_ADC_RST_CNT = 0xC07E;
        /// <summary>
        /// This table has the four entries FREQ_MIN_IDX, FREQ_MAX_IDX, FREQ_MIN_CNT and
        /// FREQ_MAX_CNT at 0xC080 to 0xC086. The DAVINCI table instead has eight FREQ_nn_CNT
        /// entries.
        /// </summary>
        public const Int32      FREQ_MIN_IDX    = 0xC080;
        public const Int32      FREQ_MAX_IDX    = 0xC082;
        public const Int32      FREQ_MIN_CNT    = 0xC084;
        public const Int32      FREQ_MAX_CNT    = 0xC086;
        /// <summary>
        /// The state monitors run from 0xC088 up to MEM_STATE_MON at 0xC094, the highest address in
        /// this struct.
        /// </summary>
        public const Int32      MAIN_STATE_MON = 0xC088;
        public const Int32      NORMAL_STATE_MON = 0xC08A;
        public const Int32      DELAY_STATE_MON = 0xC08C;
        public const Int32      FREQ_STATE_MON = 0xC08E;
        public const Int32      TCON_STATE_MON = 0xC090;
        public const Int32      BASE_STATE_MON = 0xC092;
        public const Int32      MEM_STATE_MON  = 0xC094;
    }
}
