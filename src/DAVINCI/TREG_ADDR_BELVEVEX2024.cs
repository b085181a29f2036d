/*
 * Gives register addresses for a second device layout as integer constants, grouped into structs
 * that reuse the block names from Main_App.COMANDO: analog control, DMA, flash control, host
 * interface and system registers. The values are compile-time const fields read by other code.
 * Each block starts on its own 0x100 boundary from 0xf000 to 0xf400, and addresses inside each
 * block step by 2. Only ANACON is public; the other four structs are internal and usable only
 * within this assembly. Many names match the other namespace but carry different numbers, so the
 * namespace a caller imports decides which addresses it writes.
 */
namespace Main_App.DAVINCI
{
    /// <summary>
    /// Analog control registers from 0xf000 to 0xf0fe, filling all 128 slots of that range in steps
    /// of 2. The five ADC_ registers and TX_DS_SEL at 0xf00c match Main_App.COMANDO.ANACON, but
    /// most later names differ or move; for example, AFE_CH_PD is 0xf016 here and 0xf012 there.
    /// </summary>
    public struct  ANACON 
    {
        public const int ADC_BIAS_PD                =0xf000;
        public const int ADC_CH_PD                  =0xf002;
        public const int ADC_AMP_IC                 =0xf004;
        public const int ADC_CP_IC                  =0xf006;
        public const int ADC_REF_IC                 =0xf008;
        public const int TX_VCMBUF_IC               =0xf00a;
        public const int TX_DS_SEL                  =0xf00c;
        public const int TX_VCMBUF_PD               =0xf00e;
        public const int TEST_EN                    =0xf010;
        public const int TX_SELF_IC                 =0xf012;
        public const int TX_SELF_PD                 =0xf014;
        public const int AFE_CH_PD                  =0xf016;
        public const int AFE_BIAS_PD                =0xf018;
        public const int AFE_CFB_CTL                =0xf01a;
        public const int AFE_ADD_CFB                =0xf01c;
        public const int AFE_RFB_CTL                =0xf01e;
        /// <summary>
        /// A single coarse gain register at 0xf020 comes before the per-channel fine gain run.
        /// </summary>
        public const int AFE_COARSE_GAIN            =0xf020;
        /// <summary>
        /// Twenty-two channel groups, X00 to X21, each made of three consecutive registers with the
        /// suffixes 0123, 4567 and 8. The run spans 66 addresses from 0xf022 to 0xf0a4. Channel n
        /// starts at 0xf022 + 6n, and its three registers sit at +0, +2 and +4; for X05 that gives
        /// 0xf040, 0xf042 and 0xf044, as listed. Looping over 30 channels, the count in
        /// Main_App.COMANDO.CH_INFO, would run past X21 into AFE_CA_IC at 0xf0a6.
        /// </summary>
        public const int AFE_FINE_GAIN_X00_0123     =0xf022;
        public const int AFE_FINE_GAIN_X00_4567     =0xf024;
        public const int AFE_FINE_GAIN_X00_8        =0xf026;
        public const int AFE_FINE_GAIN_X01_0123     =0xf028;
        public const int AFE_FINE_GAIN_X01_4567     =0xf02a;
        public const int AFE_FINE_GAIN_X01_8        =0xf02c;
        public const int AFE_FINE_GAIN_X02_0123     =0xf02e;
        public const int AFE_FINE_GAIN_X02_4567     =0xf030;
        public const int AFE_FINE_GAIN_X02_8        =0xf032;
        public const int AFE_FINE_GAIN_X03_0123     =0xf034;
        public const int AFE_FINE_GAIN_X03_4567     =0xf036;
        public const int AFE_FINE_GAIN_X03_8        =0xf038;
        public const int AFE_FINE_GAIN_X04_0123     =0xf03a;
        public const int AFE_FINE_GAIN_X04_4567     =0xf03c;
        public const int AFE_FINE_GAIN_X04_8        =0xf03e;
        public const int AFE_FINE_GAIN_X05_0123     =0xf040;
        public const int AFE_FINE_GAIN_X05_4567     =0xf042;
        public const int AFE_FINE_GAIN_X05_8        =0xf044;
        public const int AFE_FINE_GAIN_X06_0123     =0xf046;
        public const int AFE_FINE_GAIN_X06_4567     =0xf048;
        public const int AFE_FINE_GAIN_X06_8        =0xf04a;
        public const int AFE_FINE_GAIN_X07_0123     =0xf04c;
        public const int AFE_FINE_GAIN_X07_4567     =0xf04e;
        public const int AFE_FINE_GAIN_X07_8        =0xf050;
        public const int AFE_FINE_GAIN_X08_0123     =0xf052;
        public const int AFE_FINE_GAIN_X08_4567     =0xf054;
        public const int AFE_FINE_GAIN_X08_8        =0xf056;
        public const int AFE_FINE_GAIN_X09_0123     =0xf058;
        public const int AFE_FINE_GAIN_X09_4567     =0xf05a;
        public const int AFE_FINE_GAIN_X09_8        =0xf05c;
        public const int AFE_FINE_GAIN_X10_0123     =0xf05e;
        public const int AFE_FINE_GAIN_X10_4567     =0xf060;
        public const int AFE_FINE_GAIN_X10_8        =0xf062;
        public const int AFE_FINE_GAIN_X11_0123     =0xf064;
        public const int AFE_FINE_GAIN_X11_4567     =0xf066;
        public const int AFE_FINE_GAIN_X11_8        =0xf068;
        public const int AFE_FINE_GAIN_X12_0123     =0xf06a;
        public const int AFE_FINE_GAIN_X12_4567     =0xf06c;
        public const int AFE_FINE_GAIN_X12_8        =0xf06e;
        public const int AFE_FINE_GAIN_X13_0123     =0xf070;
        public const int AFE_FINE_GAIN_X13_4567     =0xf072;
        public const int AFE_FINE_GAIN_X13_8        =0xf074;
        public const int AFE_FINE_GAIN_X14_0123     =0xf076;
        public const int AFE_FINE_GAIN_X14_4567     =0xf078;
        public const int AFE_FINE_GAIN_X14_8        =0xf07a;
        public const int AFE_FINE_GAIN_X15_0123     =0xf07c;
        public const int AFE_FINE_GAIN_X15_4567     =0xf07e;
        public const int AFE_FINE_GAIN_X15_8        =0xf080;
        public const int AFE_FINE_GAIN_X16_0123     =0xf082;
        public const int AFE_FINE_GAIN_X16_4567     =0xf084;
        public const int AFE_FINE_GAIN_X16_8        =0xf086;
        public const int AFE_FINE_GAIN_X17_0123     =0xf088;
        public const int AFE_FINE_GAIN_X17_4567     =0xf08a;
        public const int AFE_FINE_GAIN_X17_8        =0xf08c;
        public const int AFE_FINE_GAIN_X18_0123     =0xf08e;
        public const int AFE_FINE_GAIN_X18_4567     =0xf090;
        public const int AFE_FINE_GAIN_X18_8        =0xf092;
        public const int AFE_FINE_GAIN_X19_0123     =0xf094;
        public const int AFE_FINE_GAIN_X19_4567     =0xf096;
        public const int AFE_FINE_GAIN_X19_8        =0xf098;
        public const int AFE_FINE_GAIN_X20_0123     =0xf09a;
        public const int AFE_FINE_GAIN_X20_4567     =0xf09c;
        public const int AFE_FINE_GAIN_X20_8        =0xf09e;
        public const int AFE_FINE_GAIN_X21_0123     =0xf0a0;
        public const int AFE_FINE_GAIN_X21_4567     =0xf0a2;
        public const int AFE_FINE_GAIN_X21_8        =0xf0a4;
        /// <summary>
        /// The AFE settings resume at 0xf0a6, the first address after the fine gain run.
        /// </summary>
        public const int AFE_CA_IC                  =0xf0a6;
        public const int AFE_PGA_IC                 =0xf0a8;
        public const int AFE_CAREF_IC               =0xf0aa;
        public const int AFE_PGAREF_IC              =0xf0ac;
        public const int AFE_CC_SEL                 =0xf0ae;
        public const int AFE_CA_TSEL                =0xf0b0;
        public const int AFE_PGA_TSEL               =0xf0b2;
        public const int AFE_VCM_TSEL               =0xf0b4;
        public const int AFE_FILTER_EN              =0xf0b6;
        public const int AFE_HPF12_CTL              =0xf0b8;
        public const int AFE_LPF12_CTL              =0xf0ba;
        public const int AFE_LPF3_CTL               =0xf0bc;
        public const int AFE_LPF4_CTL               =0xf0be;
        public const int AFE_FILTER_IC              =0xf0c0;
        /// <summary>
        /// The four AFE_SDET_ registers are consecutive, from 0xf0c2 to 0xf0c8.
        /// </summary>
        public const int AFE_SDET_PD                =0xf0c2;
        public const int AFE_SDET_IC                =0xf0c4;
        public const int AFE_SDET_THU               =0xf0c6;
        public const int AFE_SDET_THD               =0xf0c8;
        public const int AFE_SELF_IC                =0xf0ca;
        public const int AFE_SELF_PD                =0xf0cc;
        public const int AFE_SELFVREF_CTL           =0xf0ce;
        public const int APWR_PD                    =0xf0d0;
        public const int EXVDD_MODE                 =0xf0d2;
        public const int APWR_TRIM                  =0xf0d4;
        public const int AREF_PD                    =0xf0d6;
        public const int AREF_VC                    =0xf0d8;
        public const int AREF_TEST_EN               =0xf0da;
        public const int AREF_IC                    =0xf0dc;
        public const int DPWR_SLEEP_MODE            =0xf0de;
        public const int DPWR_TRIM                  =0xf0e0;
        public const int DVIREF_TEST_EN             =0xf0e2;
        public const int LFCLK_IC                   =0xf0e4;
        public const int OSCREF_TEST_EN             =0xf0e6;
        public const int HFCLK_PD                   =0xf0e8;
        public const int HFCLK_FREQ_CTL             =0xf0ea;
        public const int HFCLK_VC                   =0xf0ec;
        public const int HFCLK_IC                   =0xf0ee;
        public const int TEST_PD                    =0xf0f0;
        public const int TEST_CTL                   =0xf0f2;
        public const int HPWR_CP_PD                 =0xf0f4;
        public const int HPWR_HV_SEL                =0xf0f6;
        public const int HPWR_VC                    =0xf0f8;
        /// <summary>
        /// These last three slots, 0xf0fa to 0xf0fe, end the block at the top of its 0x100 range.
        /// Any further ANACON entry would reach 0xf100, which is SYS_REG.CONF.
        /// </summary>
        public const int TX_VCMVSS_SEL_AFE_PGAGAIN_SEL         =0xf0fa;
        public const int DUM1                       =0xf0fc;
        public const int DUM2                       =0xf0fe;
    };

    /// <summary>
    /// DMA registers with the same names and addresses, 0xf300 to 0xf322, as Main_App.COMANDO.DMA.
    /// Because this struct is internal, callers outside the assembly see only the public one.
    /// </summary>
    internal struct  DMA 
    {
        public const int DMA_CON                =0xf300;
        public const int DMA_SRC                =0xf302;
        public const int DMA_DST                =0xf304;
        public const int DMA_CNT                =0xf306;
        public const int DMA_FIL                =0xf308;
        public const int RESERVE0               =0xf30a;
        public const int RESERVE1               =0xf30c;
        public const int RESERVE2               =0xf30e;
        public const int DMA_MON                =0xf310;
        public const int RESERVE3               =0xf312;
        public const int RESERVE4               =0xf314;
        public const int RESERVE5               =0xf316;
        public const int RESERVE6               =0xf318;
        public const int RESERVE7               =0xf31a;
        public const int RESERVE8               =0xf31c;
        public const int RESERVE9               =0xf31e;
        public const int DMA_INTEN              =0xf320;
        public const int DMA_INTST              =0xf322;
    };
    
    /// <summary>
    /// Flash controller registers from 0xf400 to 0xf41e. This is a smaller, differently named set
    /// than Main_App.COMANDO.FLASHCON, although both start with an XPROT register at 0xf400.
    /// </summary>
    internal struct FLASHCON 
    {
        public const int  XPROT                 =0xf400;
        public const int  TIMING                =0xf402;
        public const int  ERCODE                =0xf404;
        public const int  FCON                  =0xf406;
        public const int  STATUS                =0xf408;
        public const int  INIT                  =0xf40a;
        public const int  ERRST                 =0xf40c;
        public const int  RESERVE0              =0xf40e;
        /// <summary>
        /// The UB group fills 0xf410 to 0xf41e, eight registers. UBEN and UBSTA are at 0xf410 and
        /// 0xf418 here but at 0xf420 and 0xf42E in Main_App.COMANDO.FLASHCON.
        /// </summary>
        public const int  UBEN                  =0xf410;
        public const int  UBMODE                =0xf412;
        public const int  UBSTART               =0xf414;
        public const int  UBEND                 =0xf416;
        public const int  UBSTA                 =0xf418;
        public const int  UBMON_INFO            =0xf41a;
        public const int  UBMON_MAIN_L          =0xf41c;
        public const int  UBMON_MAIN_H          =0xf41e;
    };
    
    /// <summary>
    /// Host interface registers: five I2C registers at 0xf200 to 0xf208 with the same addresses as
    /// Main_App.COMANDO.HOST_INTERFACE, then a long reserved run, then four SPI registers.
    /// </summary>
    internal struct HOST_INTERFACE
    {
        public const int  I2C_COMMAND           =0xf200;
        public const int  I2C_INTR_STS          =0xf202;
        public const int  I2C_INTR_CLR          =0xf204;
        public const int  I2C_INTR_MASK         =0xf206;
        public const int  I2C_DEVICE_ID         =0xf208;
        /// <summary>
        /// RESERVE0 to RESERVE74 cover the 75 addresses 0xf20a to 0xf29e, so RESERVEn = 0xf20a +
        /// 2n; for example, RESERVE40 = 0xf20a + 80 = 0xf25a, as listed. They keep the list
        /// continuous up to SPI_COMMAND at 0xf2a0.
        /// </summary>
        public const int  RESERVE0              =0xf20a;
        public const int  RESERVE1              =0xf20c;
        public const int  RESERVE2              =0xf20e;
        public const int  RESERVE3              =0xf210;
        public const int  RESERVE4              =0xf212;
        public const int  RESERVE5              =0xf214;
        public const int  RESERVE6              =0xf216;
        public const int  RESERVE7              =0xf218;
        public const int  RESERVE8              =0xf21a;
        public const int  RESERVE9              =0xf21c;
        public const int  RESERVE10             =0xf21e;
        public const int  RESERVE11             =0xf220;
        public const int  RESERVE12             =0xf222;
        public const int  RESERVE13             =0xf224;
        public const int  RESERVE14             =0xf226;
        public const int  RESERVE15             =0xf228;
        public const int  RESERVE16             =0xf22a;
        public const int  RESERVE17             =0xf22c;
        public const int  RESERVE18             =0xf22e;
        public const int  RESERVE19             =0xf230;
        public const int  RESERVE20             =0xf232;
        public const int  RESERVE21             =0xf234;
        public const int  RESERVE22             =0xf236;
        public const int  RESERVE23             =0xf238;
        public const int  RESERVE24             =0xf23a;
        public const int  RESERVE25             =0xf23c;
        public const int  RESERVE26             =0xf23e;
        public const int  RESERVE27             =0xf240;
        public const int  RESERVE28             =0xf242;
        public const int  RESERVE29             =0xf244;
        public const int  RESERVE30             =0xf246;
        public const int  RESERVE31             =0xf248;
        public const int  RESERVE32             =0xf24a;
        public const int  RESERVE33             =0xf24c;
        public const int  RESERVE34             =0xf24e;
        public const int  RESERVE35             =0xf250;
        public const int  RESERVE36             =0xf252;
        public const int  RESERVE37             =0xf254;
        public const int  RESERVE38             =0xf256;
        public const int  RESERVE39             =0xf258;
        public const int  RESERVE40             =0xf25a;
        public const int  RESERVE41             =0xf25c;
        public const int  RESERVE42             =0xf25e;
        public const int  RESERVE43             =0xf260;
        public const int  RESERVE44             =0xf262;
        public const int  RESERVE45             =0xf264;
        public const int  RESERVE46             =0xf266;
        public const int  RESERVE47             =0xf268;
        public const int  RESERVE48             =0xf26a;
        public const int  RESERVE49             =0xf26c;
        public const int  RESERVE50             =0xf26e;
        public const int  RESERVE51             =0xf270;
        public const int  RESERVE52             =0xf272;
        public const int  RESERVE53             =0xf274;
        public const int  RESERVE54             =0xf276;
        public const int  RESERVE55             =0xf278;
        public const int  RESERVE56             =0xf27a;
        public const int  RESERVE57             =0xf27c;
        public const int  RESERVE58             =0xf27e;
        public const int  RESERVE59             =0xf280;
        public const int  RESERVE60             =0xf282;
        public const int  RESERVE61             =0xf284;
        public const int  RESERVE62             =0xf286;
        public const int  RESERVE63             =0xf288;
        public const int  RESERVE64             =0xf28a;
        public const int  RESERVE65             =0xf28c;
        public const int  RESERVE66             =0xf28e;
        public const int  RESERVE67             =0xf290;
        public const int  RESERVE68             =0xf292;
        public const int  RESERVE69             =0xf294;
        public const int  RESERVE70             =0xf296;
        public const int  RESERVE71             =0xf298;
        public const int  RESERVE72             =0xf29a;
        public const int  RESERVE73             =0xf29c;
        public const int  RESERVE74             =0xf29e;
        /// <summary>
        /// The SPI registers sit 4 apart, at 0xf2a0, 0xf2a4, 0xf2a8 and 0xf2ac. RESERVE75 to
        /// RESERVE77 fill the slots between them, so the list still steps by 2, and the reserve
        /// numbering continues from the run above.
        /// </summary>
        public const int  SPI_COMMAND           =0xf2a0;
        public const int  RESERVE75             =0xf2a2;
        public const int  SPI_INTR_STS          =0xf2a4;
        public const int  RESERVE76             =0xf2a6;
        public const int  SPI_INTR_CLR          =0xf2a8;
        public const int  RESERVE77             =0xf2aa;
        public const int  SPI_INTR_MASK         =0xf2ac;
    };
    
    /// <summary>
    /// System registers from 0xf100 to 0xf162. Compared with Main_App.COMANDO.SYS_REG, REMAP and
    /// BOOT trade places: 0xf104 and 0xf106 here, 0xf106 and 0xf104 there. Most later names also
    /// differ or move.
    /// </summary>
    internal struct SYS_REG 
    {
        public const int CONF                   =0xf100;
        public const int RESET                  =0xf102;
        public const int REMAP                  =0xf104;
        public const int BOOT                   =0xf106;
        /// <summary>
        /// The clock enable and sleep clock registers come in adjacent 0 and 1 pairs, from 0xf108
        /// to 0xf112.
        /// </summary>
        public const int CLKEN0                 =0xf108;
        public const int CLKEN1                 =0xf10a;
        public const int SLEEPCLKEN0            =0xf10c;
        public const int SLEEPCLKEN1            =0xf10e;
        public const int SLEEPCLKSEL0           =0xf110;
        public const int SLEEPCLKSEL1           =0xf112;
        public const int SYS_CLKDIV             =0xf114;
        public const int ADC_CLKDIV             =0xf116;
        public const int TM_CLKDIV              =0xf118;
        /// <summary>
        /// RESERVE0 to RESERVE2 fill 0xf11a to 0xf11e, which places EXTI_MODE at 0xf120.
        /// </summary>
        public const int RESERVE0               =0xf11a;
        public const int RESERVE1               =0xf11c;
        public const int RESERVE2               =0xf11e;
        public const int EXTI_MODE              =0xf120;
        public const int EXTI_ST                =0xf122;
        /// <summary>
        /// Four mailbox registers run from 0xf124 to 0xf12a. RESERVE3 and RESERVE4 follow, so
        /// IOCON_TMODE starts at 0xf130.
        /// </summary>
        public const int MBOX_MODE              =0xf124;
        public const int MBOX_INDX              =0xf126;
        public const int MBOX_RCLR              =0xf128;
        public const int MBOX_ST                =0xf12a;
        public const int RESERVE3               =0xf12c;
        public const int RESERVE4               =0xf12e;
        public const int IOCON_TMODE            =0xf130;
        public const int IOCON_CON0             =0xf132;
        public const int IOCON_CON1             =0xf134;
        public const int IOCON_CON2             =0xf136;
        public const int IOCON_PERIMUX          =0xf138;
        public const int IOCON_GPIOMUX          =0xf13a;
        public const int IOCON_ADCCHMUX         =0xf13c;
        public const int IOCON_OCLKMUX          =0xf13e;
        public const int MCU_FREQ_L             =0xf140;
        public const int MCU_FREQ_H             =0xf142;
        public const int SLEEP_CON              =0xf144;
        public const int SLEEP_ANAPD            =0xf146;
        /// <summary>
        /// GEN_REGn sits at 0xf148 + 2n; for example, GEN_REG3 = 0xf148 + 6 = 0xf14e. In
        /// Main_App.COMANDO.SYS_REG these names start at 0xf13e.
        /// </summary>
        public const int GEN_REG0               =0xf148;
        public const int GEN_REG1               =0xf14a;
        public const int GEN_REG2               =0xf14c;
        public const int GEN_REG3               =0xf14e;
        public const int PGA_EQUAL_GAIN         =0xf150;
        public const int HPWER_CON              =0xf152;
        public const int SYS_MON                =0xf154;
        public const int PC_ADDR                =0xf156;
        public const int TMSTART                =0xf158;
        public const int TMLOW                  =0xf15a;
        public const int TMHIGH                 =0xf15c;
        public const int HOSTHIG                =0xf15e;
        /// <summary>
        /// RESERVE5 fills 0xf160, which puts EXCEPTION at 0xf162, the highest address in this
        /// block.
        /// </summary>
        public const int RESERVE5               =0xf160;
        public const int EXCEPTION              =0xf162;
    };
}
