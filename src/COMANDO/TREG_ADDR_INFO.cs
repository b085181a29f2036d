/*
 * Gives names to fixed device addresses as integer constants, grouped into structs by hardware
 * block: analog control, DMA, flash control, host interface, system registers and a block based at
 * 0xc000, plus two channel counts. Nothing here runs. Other code uses these values wherever it
 * needs a register address, and because they are C# const fields each number is copied into the
 * calling code at compile time. Within every register block the addresses rise in steps of 2 with
 * no gaps or repeats, and the 0xf000-based blocks each start on their own 0x100 boundary. Structs
 * with the same names in Main_App.DAVINCI hold a partly different layout, so a file that imports
 * both namespaces must qualify these type names.
 */
namespace Main_App.COMANDO
{
    /// <summary>
    /// Two base addresses for memory rather than registers. Both are 0x8000, so code using DATA_MEM
    /// and code using FRAME_DATA reach the same location. Changing one value without the other
    /// makes the two names point at different places.
    /// </summary>
    public struct ADDRESS_INFO
    {
        public const int DATA_MEM               = 0x8000;
        public const int FRAME_DATA             = 0x8000;
    }
    
    /// <summary>
    /// Analog control registers from 0xf000 to 0xf0be, one every 2 addresses, which gives 96
    /// entries. Like every struct here, it holds only constants, so an instance carries no data and
    /// the type serves only as a named group.
    /// </summary>
    public struct  ANACON 
    {
        /// <summary>
        /// The five ADC_ registers at 0xf000 to 0xf008 have the same addresses in
        /// Main_App.DAVINCI.ANACON. After that the two layouts differ, so code must use the struct
        /// that matches the device it drives.
        /// </summary>
        public const int ADC_BIAS_PD            =0xf000;
        public const int ADC_CH_PD              =0xf002;
        public const int ADC_AMP_IC             =0xf004;
        public const int ADC_CP_IC              =0xf006;
        public const int ADC_REF_IC             =0xf008;
        public const int ADC_COMDAC_MODE        =0xf00a;
        public const int TX_DS_SEL              =0xf00c;
        public const int TEST_EN                =0xf00e;
        public const int TX_VCMVSS_SEL          =0xf010;
        public const int AFE_CH_PD              =0xf012;
        public const int AFE_BIAS_PD            =0xf014;
        public const int AFE_CFB_CTL            =0xf016;
        public const int AFE_ADD_CFB            =0xf018;
        public const int AFE_RFB_CTL            =0xf01a;
        /// <summary>
        /// Thirty per-channel gain registers, X00 at 0xf01c through X29 at 0xf056. Channel n sits
        /// at 0xf01c + 2n; for example, X10 = 0xf01c + 20 = 0xf030, as listed. The count equals
        /// CH_INFO.MAX_TX_CH, but nothing in the code links the two, so a change to one needs the
        /// other checked.
        /// </summary>
        public const int AFE_PGA_GAIN_X00       =0xf01c;
        public const int AFE_PGA_GAIN_X01       =0xf01e;
        public const int AFE_PGA_GAIN_X02       =0xf020;
        public const int AFE_PGA_GAIN_X03       =0xf022;
        public const int AFE_PGA_GAIN_X04       =0xf024;
        public const int AFE_PGA_GAIN_X05       =0xf026;
        public const int AFE_PGA_GAIN_X06       =0xf028;
        public const int AFE_PGA_GAIN_X07       =0xf02a;
        public const int AFE_PGA_GAIN_X08       =0xf02c;
        public const int AFE_PGA_GAIN_X09       =0xf02e;
        public const int AFE_PGA_GAIN_X10       =0xf030;
        public const int AFE_PGA_GAIN_X11       =0xf032;
        public const int AFE_PGA_GAIN_X12       =0xf034;
        public const int AFE_PGA_GAIN_X13       =0xf036;
        public const int AFE_PGA_GAIN_X14       =0xf038;
        public const int AFE_PGA_GAIN_X15       =0xf03a;
        public const int AFE_PGA_GAIN_X16       =0xf03c;
        public const int AFE_PGA_GAIN_X17       =0xf03e;
        public const int AFE_PGA_GAIN_X18       =0xf040;
        public const int AFE_PGA_GAIN_X19       =0xf042;
        public const int AFE_PGA_GAIN_X20       =0xf044;
        public const int AFE_PGA_GAIN_X21       =0xf046;
        public const int AFE_PGA_GAIN_X22       =0xf048;
        public const int AFE_PGA_GAIN_X23       =0xf04a;
        public const int AFE_PGA_GAIN_X24       =0xf04c;
        public const int AFE_PGA_GAIN_X25       =0xf04e;
        public const int AFE_PGA_GAIN_X26       =0xf050;
        public const int AFE_PGA_GAIN_X27       =0xf052;
        public const int AFE_PGA_GAIN_X28       =0xf054;
        public const int AFE_PGA_GAIN_X29       =0xf056;
        /// <summary>
        /// The AFE settings continue directly after the gain run, starting at 0xf058, which is the
        /// first address past X29.
        /// </summary>
        public const int AFE_CA_IC              =0xf058;
        public const int AFE_PGA_IC             =0xf05a;
        public const int AFE_CAVCM_IC           =0xf05c;
        public const int AFE_PGAVCM_IC          =0xf05e;
        public const int AFE_RXVCM_IC           =0xf060;
        public const int AFE_OSBUF_IC           =0xf062;
        public const int AFE_CC_SEL             =0xf064;
        public const int AFE_CA_TSEL            =0xf066;
        public const int AFE_PGA_TSEL           =0xf068;
        public const int AFE_FILTER_TSEL        =0xf06a;
        public const int AFE_VCM_TSEL           =0xf06c;
        public const int AFE_FILTER_EN          =0xf06e;
        public const int AFE_HPF_VCMSEL         =0xf070;
        public const int AFE_HPF_CTL            =0xf072;
        public const int AFE_LPF_CTL            =0xf074;
        public const int AFE_AAF1_CTL           =0xf076;
        public const int AFE_AAF2_CTL           =0xf078;
        public const int AFE_FILTER_IC          =0xf07a;
        public const int AFE_RXVCM_PD           =0xf07c;
        public const int AFE_RXVCM_ROUT         =0xf07e;
        public const int AFE_OS_CTL             =0xf080;
        public const int AFE_OFFSET_EN          =0xf082;
        public const int AFE_OSBUF_PD           =0xf084;
        public const int RX_VCMVSS_SEL          =0xf086;
        public const int AFE_CA_PMUP            =0xf088;
        public const int SELF_DS_SEL            =0xf08a;
        public const int SELF_DRV_LPF_CTL       =0xf08c;
        public const int AVDD_PD                =0xf08e;
        public const int AVDD_TRIM              =0xf090;
        public const int AREF_PD                =0xf092;
        public const int AREF_VC                =0xf094;
        public const int AREF_TEST_EN           =0xf096;
        public const int AREF_IC                =0xf098;
        public const int DVDD_SLEEP_MODE        =0xf09a;
        public const int DVDD_TRIM              =0xf09c;
        public const int HFCLK_BUF_IC           =0xf09e;
        public const int HVDD_BUF_IC            =0xf0a0;
        public const int DREF_TEST_EN           =0xf0a2;
        public const int LFCLK_IC               =0xf0a4;
        public const int HFCLK_VREF_TEST_EN     =0xf0a6;
        public const int HFCLK_PD               =0xf0a8;
        public const int HFCLK_VC               =0xf0aa;
        public const int HFCLK_IC               =0xf0ac;
        public const int TEST_PD                =0xf0ae;
        public const int TEST_CTL               =0xf0b0;
        public const int HVDD_PD                =0xf0b2;
        public const int HVDD_PWR_SEL           =0xf0b4;
        public const int HVDD_TRIM              =0xf0b6;
        public const int HVDD_VC                =0xf0b8;
        public const int LVD_CTL                =0xf0ba;
        /// <summary>
        /// DUM1 and DUM2 take the two highest addresses in this block, 0xf0bc and 0xf0be. The next
        /// block, SYS_REG, starts at 0xf100.
        /// </summary>
        public const int DUM1                   =0xf0bc;
        public const int DUM2                   =0xf0be;
    };

    /// <summary>
    /// Channel counts, not addresses. The value 30 matches the thirty AFE_PGA_GAIN and thirty
    /// X_INDEX registers, and 18 matches the eighteen Y_INDEX registers. A loop for n from 0 to
    /// MAX_TX_CH - 1 over 0xf01c + 2n stays inside the gain run; at n = 30 it would reach 0xf058,
    /// which is AFE_CA_IC.
    /// </summary>
    public struct CH_INFO
    {
        public const int MAX_TX_CH = 30;
        public const int MAX_RX_CH = 18;
    };
    
    /// <summary>
    /// DMA controller registers from 0xf300 to 0xf322. Main_App.DAVINCI.DMA has the same names at
    /// the same addresses.
    /// </summary>
    public struct  DMA 
    {
        public const int  DMA_CON               =0xf300;
        public const int  DMA_SRC               =0xf302;
        public const int  DMA_DST               =0xf304;
        public const int  DMA_CNT               =0xf306;
        public const int  DMA_FIL               =0xf308;
        /// <summary>
        /// RESERVE0 to RESERVE2 fill 0xf30a to 0xf30e, so the list stays continuous up to DMA_MON
        /// at 0xf310.
        /// </summary>
        public const int  RESERVE0              =0xf30a;
        public const int  RESERVE1              =0xf30c;
        public const int  RESERVE2              =0xf30e;
        public const int  DMA_MON               =0xf310;
        /// <summary>
        /// RESERVE3 to RESERVE9 fill 0xf312 to 0xf31e, which places the interrupt enable and status
        /// registers at 0xf320 and 0xf322.
        /// </summary>
        public const int  RESERVE3              =0xf312;
        public const int  RESERVE4              =0xf314;
        public const int  RESERVE5              =0xf316;
        public const int  RESERVE6              =0xf318;
        public const int  RESERVE7              =0xf31a;
        public const int  RESERVE8              =0xf31c;
        public const int  RESERVE9              =0xf31e;
        public const int  DMA_INTEN             =0xf320;
        public const int  DMA_INTST             =0xf322;
    };
    
    /// <summary>
    /// Flash controller registers. The EE_ group runs from 0xf400 to 0xf414, five reserved slots
    /// follow up to 0xf41e, then the UB group runs from 0xf420 to 0xf42E. Main_App.DAVINCI.FLASHCON
    /// uses a different set and puts UBEN at 0xf410 and UBSTA at 0xf418. Mixing the two structs
    /// therefore writes to a different register than intended.
    /// </summary>
    public struct FLASHCON 
    {
        public const int  EE_XPROT              =0xf400;
        public const int  EE_PDOWN              =0xf402;
        public const int  EE_RESET              =0xf404;
        public const int  EE_MODE               =0xf406;
        public const int  EE_XEN                =0xf408;
        public const int  EE_RESETDLY           =0xf40a;
        public const int  EE_RWAITDLY           =0xf40c;
        public const int  EE_EXTEND             =0xf40e;
        public const int  EE_CSCON              =0xf410;
        public const int  EE_MSTATE             =0xf412;
        public const int  EE_ASTATE             =0xf414;
        public const int  RESERVE0              =0xf416;
        public const int  RESERVE1              =0xf418;
        public const int  RESERVE2              =0xf41a;
        public const int  RESERVE3              =0xf41c;
        public const int  RESERVE4              =0xf41e;
        /// <summary>
        /// The UB registers run in eight consecutive addresses. UBEN is at 0xf420, so the register
        /// k places after it is at 0xf420 + 2k; for example, UBSTA = 0xf420 + 14 = 0xf42E.
        /// </summary>
        public const int  UBEN                  =0xf420;
        public const int  UBXUM                 =0xf422;
        public const int  UBSAD                 =0xf424;
        public const int  UBCNT                 =0xf426;
        public const int  UBWD                  =0xf428;
        public const int  UBCDE                 =0xf42A;
        public const int  UBCDO                 =0xf42C;
        public const int  UBSTA                 =0xf42E;
        
    };
    

    
    /// <summary>
    /// I2C host interface registers from 0xf200 to 0xf20a. The first five have the same addresses
    /// in Main_App.DAVINCI.HOST_INTERFACE. I2C_NACK_ENABLE at 0xf20a exists only here; in that
    /// other struct the same slot is named RESERVE0.
    /// </summary>
    public struct HOST_INTERFACE
    {
        public const int  I2C_COMMAND           =0xf200;
        public const int  I2C_INTR_STS          =0xf202;
        public const int  I2C_INTR_CLR          =0xf204;
        public const int  I2C_INTR_MASK         =0xf206;
        public const int  I2C_DEVICE_ID         =0xf208;
        public const int  I2C_NACK_ENABLE       =0xf20a;
    };
    
    /// <summary>
    /// System control registers from 0xf100 to 0xf15c. Here BOOT is 0xf104 and REMAP is 0xf106, but
    /// Main_App.DAVINCI.SYS_REG has them the other way round. A write meant for one of them reaches
    /// the other if the wrong struct is used.
    /// </summary>
    public struct SYS_REG 
    {
        public const int  CONF                  =0xf100;
        public const int  RESET                 =0xf102;
        public const int  BOOT                  =0xf104;
        public const int  REMAP                 =0xf106;
        /// <summary>
        /// The PMU_ registers occupy the ten consecutive addresses 0xf108 to 0xf11a. The four clock
        /// divider registers follow at 0xf11c to 0xf122.
        /// </summary>
        public const int  PMU_EN                =0xf108;
        public const int  PMU_WUSRC             =0xf10a;
        public const int  PMU_WUDLY             =0xf10c;
        public const int  PMU_NHFCLKEN          =0xf10e;
        public const int  PMU_NLFCLKEN          =0xf110;
        public const int  PMU_SHFCLKEN          =0xf112;
        public const int  PMU_SLFCLKEN          =0xf114;
        public const int  PMU_PDLIST            =0xf116;
        public const int  PMU_DCGEN             =0xf118;
        public const int  PMU_STATE             =0xf11a;
        public const int  SYSCLKDIV             =0xf11c;
        public const int  TCHCLKDIV             =0xf11e;
        public const int  ADCCLKDIV             =0xf120;
        public const int  HVDDCLKDIV            =0xf122;
        public const int  TM0CLKSEL             =0xf124;
        public const int  EXTI_CON              =0xf126;
        public const int  EXTI_ST               =0xf128;
        public const int  MBOX_CON              =0xf12a;
        public const int  EXTI_MON              =0xf12c;
        /// <summary>
        /// The IOCON_ registers run from 0xf12e to 0xf13a without a gap. MBOX_REMAP at 0xf13c comes
        /// next, apart from MBOX_CON at 0xf12a.
        /// </summary>
        public const int  IOCON_TMODE           =0xf12e;
        public const int  IOCON_CON0            =0xf130;
        public const int  IOCON_CON1            =0xf132;
        public const int  IOCON_CON2            =0xf134;
        public const int  IOCON_PERI            =0xf136;
        public const int  IOCON_GPIO            =0xf138;
        public const int  IOCON_OCLK            =0xf13a;
        public const int  MBOX_REMAP            =0xf13c;
        /// <summary>
        /// General registers GEN_REG0 to GEN_REG3 sit at 0xf13e + 2n; for example, GEN_REG2 =
        /// 0xf13e + 4 = 0xf142. In Main_App.DAVINCI.SYS_REG the same names start at 0xf148.
        /// </summary>
        public const int  GEN_REG0              =0xf13e;
        public const int  GEN_REG1              =0xf140;
        public const int  GEN_REG2              =0xf142;
        public const int  GEN_REG3              =0xf144;
        public const int  PGA_EGAIN             =0xf146;
        public const int  ANAPD                 =0xf148;
        public const int  DUMMY_REG             =0xf14a;
        public const int  SYS_MON               =0xf14c;
        public const int  PC_MON                =0xf14E;
        public const int  TMSTART               =0xf150;
        public const int  TMLOW                 =0xf152;
        public const int  TMHIGH                =0xf154;
        public const int  EPC                   =0xf156;
        public const int  FAILMAP               =0xf158;
        public const int  SPMIN                 =0xf15a;
        /// <summary>
        /// EXCEPTIONLIST at 0xf15c is the highest address in SYS_REG, well below the HOST_INTERFACE
        /// block at 0xf200.
        /// </summary>
        public const int  EXCEPTIONLIST         =0xf15c;
    };
    
    /// <summary>
    /// Registers of the block based at 0xc000, from 0xc000 to 0xc0c0. This range lies apart from
    /// the 0xf000 to 0xf4xx blocks above. It has no counterpart struct in Main_App.DAVINCI.
    /// </summary>
    public struct TZSCON 
    {
        public const int  MAIN_CTRL              =0xc000;
        public const int  TZS_INTR_CLR           =0xc002;
        public const int  TZS_INTR_STS           =0xc004;
        public const int  TZS_INTR_MASK          =0xc006;
        public const int  TZS_AB_INTR_CLR        =0xc008;
        public const int  TZS_AB_INTR_STS        =0xc00a;
        public const int  TZS_AB_INTR_MASK       =0xc00c;
        public const int  CAP_MODE               =0xc00e;
        public const int  X_NUM                  =0xc010;
        public const int  Y_NUM                  =0xc012;
        public const int  X_PULSE_PRD            =0xc014;
        public const int  X_PULSE_CNT            =0xc016;
        public const int  FILTER_START_CNT       =0xc018;
        public const int  RESET_PRD              =0xc01a;
        public const int  RESET_CON              =0xc01c;
        public const int  DELAY_CON              =0xc01e;
        public const int  DELAY_APPROX           =0xc020;
        public const int  X_CTRL                 =0xc022;
        public const int  TEST_MODE              =0xc024;
        public const int  TEST_X_CH              =0xc026;
        public const int  TEST_Y_CH              =0xc028;
        /// <summary>
        /// Thirty X index registers. X_INDEX_n sits at 0xc02a + 2n; for example, X_INDEX_29 =
        /// 0xc02a + 58 = 0xc064. The count equals CH_INFO.MAX_TX_CH.
        /// </summary>
        public const int  X_INDEX_00             =0xc02a;
        public const int  X_INDEX_01             =0xc02c;
        public const int  X_INDEX_02             =0xc02e;
        public const int  X_INDEX_03             =0xc030;
        public const int  X_INDEX_04             =0xc032;
        public const int  X_INDEX_05             =0xc034;
        public const int  X_INDEX_06             =0xc036;
        public const int  X_INDEX_07             =0xc038;
        public const int  X_INDEX_08             =0xc03a;
        public const int  X_INDEX_09             =0xc03c;
        public const int  X_INDEX_10             =0xc03e;
        public const int  X_INDEX_11             =0xc040;
        public const int  X_INDEX_12             =0xc042;
        public const int  X_INDEX_13             =0xc044;
        public const int  X_INDEX_14             =0xc046;
        public const int  X_INDEX_15             =0xc048;
        public const int  X_INDEX_16             =0xc04a;
        public const int  X_INDEX_17             =0xc04c;
        public const int  X_INDEX_18             =0xc04e;
        public const int  X_INDEX_19             =0xc050;
        public const int  X_INDEX_20             =0xc052;
        public const int  X_INDEX_21             =0xc054;
        public const int  X_INDEX_22             =0xc056;
        public const int  X_INDEX_23             =0xc058;
        public const int  X_INDEX_24             =0xc05a;
        public const int  X_INDEX_25             =0xc05c;
        public const int  X_INDEX_26             =0xc05e;
        public const int  X_INDEX_27             =0xc060;
        public const int  X_INDEX_28             =0xc062;
        public const int  X_INDEX_29             =0xc064;
        /// <summary>
        /// Eighteen Y index registers, with Y_INDEX_n at 0xc066 + 2n and Y_INDEX_17 at 0xc088. The
        /// count equals CH_INFO.MAX_RX_CH. Using the same formula for n = 18 gives 0xc08a, which is
        /// Y_CH_EN_15_00, not an index register.
        /// </summary>
        public const int  Y_INDEX_00             =0xc066;
        public const int  Y_INDEX_01             =0xc068;
        public const int  Y_INDEX_02             =0xc06a;
        public const int  Y_INDEX_03             =0xc06c;
        public const int  Y_INDEX_04             =0xc06e;
        public const int  Y_INDEX_05             =0xc070;
        public const int  Y_INDEX_06             =0xc072;
        public const int  Y_INDEX_07             =0xc074;
        public const int  Y_INDEX_08             =0xc076;
        public const int  Y_INDEX_09             =0xc078;
        public const int  Y_INDEX_10             =0xc07a;
        public const int  Y_INDEX_11             =0xc07c;
        public const int  Y_INDEX_12             =0xc07e;
        public const int  Y_INDEX_13             =0xc080;
        public const int  Y_INDEX_14             =0xc082;
        public const int  Y_INDEX_15             =0xc084;
        public const int  Y_INDEX_16             =0xc086;
        public const int  Y_INDEX_17             =0xc088;
        /// <summary>
        /// The eighteen Y channels are covered by two registers. Their names split the channels
        /// into 0 to 15 and 16 to 17, so a channel above 15 belongs with Y_CH_EN_17_16.
        /// </summary>
        public const int  Y_CH_EN_15_00          =0xc08a;
        public const int  Y_CH_EN_17_16          =0xc08c;
        public const int  Y_MUX_END              =0xc08e;
        public const int  FILTER_CON             =0xc090;
        public const int  FILTER_MAN_INIT        =0xc092;
        /// <summary>
        /// Four filter coefficient registers. FILTER_COEF_k is at 0xc094 + 2k; for example,
        /// FILTER_COEF_3 = 0xc09a.
        /// </summary>
        public const int  FILTER_COEF_0          =0xc094;
        public const int  FILTER_COEF_1          =0xc096;
        public const int  FILTER_COEF_2          =0xc098;
        public const int  FILTER_COEF_3          =0xc09a;
        public const int  BASE_CAL_CON           =0xc09c;
        public const int  OUT_AVG_DIVIDE         =0xc09e;
        public const int  BASE_CH_SEL            =0xc0a0;
        public const int  FREE_RUN_MODE          =0xc0a2;
        public const int  FREE_RUN_ENABLE        =0xc0a4;
        public const int  FREE_ADC_RST_CNT       =0xc0a6;
        public const int  FLT_MAN_INIT_VALUE     =0xc0a8;
        public const int  FRM_MEM_BASE           =0xc0aa;
        public const int  PWR_MODE               =0xc0ac;
        /// <summary>
        /// The thirty X channels are likewise split over two registers, named for channels 0 to 15
        /// and 16 to 29.
        /// </summary>
        public const int  X_SEL_15_00            =0xc0ae;
        public const int  X_SEL_29_16            =0xc0b0;
        public const int  FREQ_CNT               =0xc0b2;
        /// <summary>
        /// Seven state monitor registers from 0xc0b4 to 0xc0c0. MEM_STATE_MON at 0xc0c0 is the
        /// highest address defined in these structs.
        /// </summary>
        public const int  MAIN_STATE_MON         =0xc0b4;
        public const int  NORMAL_STATE_MON       =0xc0b6;
        public const int  DELAY_STATE_MON        =0xc0b8;
        public const int  FREQ_STATE_MON         =0xc0ba;
        public const int  TCON_STATE_MON         =0xc0bc;
        public const int  BASE_STATE_MON         =0xc0be;
        public const int  MEM_STATE_MON          =0xc0c0;
    };
    
    
}
