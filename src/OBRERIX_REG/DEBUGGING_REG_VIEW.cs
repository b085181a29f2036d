/*
 * Builds a lookup table from register address to a readable register name and prints it to the
 * console for debugging. InfoInsertAll fills the shared static dictionary AllInOneItems. It calls
 * AddupItem once per address field of the register classes, with a name in the form
 * "CLASS->FIELD". GetRegName then turns an address into that name, and InfosAllView writes every
 * entry to the console. InfoInsertAll has to run before the other two give useful results: until
 * then GetRegName returns "UNKNOWN_ADDRESS" for any address, and InfosAllView prints only its
 * separator and blank lines.
 */
using System;
using System.Windows;
using System.Collections.Generic;

namespace Main_App.OBRERIX_REG
{
    /// <summary>
    /// Static only, so there is one table per process, shared by every caller.
    /// </summary>
    public static class DEBUGGING_REG_VIEW
    {
        /// <summary>
        /// Keyed by register address; each value is one name, or several names joined by " or "
        /// when more than one field has the same address. The setter is public, so a caller can
        /// swap in another dictionary, and every method here then reads and writes that one
        /// instead. Setting it to null makes all three methods throw on their first access to it.
        /// </summary>
        public static Dictionary<uint, String> AllInOneItems { get; set; } = new Dictionary<uint, String>();


        /// <summary>
        /// Stores val under addr, merging with any name already there rather than replacing it.
        /// Example: adding 0x2000F300 with "A" and then with "B" leaves "A or B". No check is made
        /// for the same name arriving twice, so a repeated call with the same pair gives "A or A".
        /// </summary>
        private static void AddupItem(uint addr, string val)
        {
            // Dictionary.Add throws ArgumentException on an existing key, so the key is checked
            // first and a duplicate goes to the merge branch instead.
            if (!AllInOneItems.ContainsKey(addr))
            {
                AllInOneItems.Add(addr, val);
            }
            else
            {
                // The string is read, extended and written back under the same key, because
                // strings are immutable and the longer text is a new object that must be stored
                // again.
                string v = AllInOneItems[addr];
                v = v + " or " + val;
                AllInOneItems[addr] = v;
            }
        }

        /// <summary>
        /// Returns the stored name for addr only on an exact key match; no range lookup is done, so
        /// an address between two registers gets the fallback text. Example: after InfoInsertAll,
        /// 0x2000F304 gives a name containing "DMA_REG-&gt;SRC".
        /// </summary>
        public static string GetRegName(uint addr)
        {
            // The fallback text is the only miss signal: no exception and no null come back, so
            // callers tell a miss apart from a hit only by comparing the text.
            string val = "UNKNOWN_ADDRESS";
            if (AllInOneItems.ContainsKey(addr))
            {
                val = AllInOneItems[addr];
            }
            return val;
        }

        /// <summary>
        /// Registers every address field of the register classes, class by class, each under a
        /// "CLASS-&gt;FIELD" name. Call order matters only where addresses are shared: the name
        /// added first stays first in the " or " text. The table is not cleared here, so a second
        /// run appends every name again, giving entries such as "DMA_REG-&gt;CTRL or
        /// DMA_REG-&gt;CTRL". Each value is read from a static readonly field, so that class's
        /// static initializer has run before its first field reaches AddupItem.
        /// </summary>
        public static void InfoInsertAll()
        {
           // ANA_CON_REG
            AddupItem(ANA_CON_REG.ANA_PD, "ANA_CON_REG->ANA_PD");
            AddupItem(ANA_CON_REG.ADS_SEL, "ANA_CON_REG->ADS_SEL");
            AddupItem(ANA_CON_REG.HDS_SEL, "ANA_CON_REG->HDS_SEL");
            AddupItem(ANA_CON_REG.TX_VSS, "ANA_CON_REG->TX_VSS");

            AddupItem(ANA_CON_REG.XPWR_SEL, "ANA_CON_REG->XPWR_SEL");
            AddupItem(ANA_CON_REG.TEST_EN, "ANA_CON_REG->TEST_EN");
            AddupItem(ANA_CON_REG.XSELF_LPF, "ANA_CON_REG->XSELF_LPF");
            AddupItem(ANA_CON_REG.HVDD_PWR_SEL, "ANA_CON_REG->HVDD_PWR_SEL");

            AddupItem(ANA_CON_REG.HVDD_PD, "ANA_CON_REG->HVDD_PD");
            AddupItem(ANA_CON_REG.HVDD_TRIM, "ANA_CON_REG->HVDD_TRIM");
            AddupItem(ANA_CON_REG.HVDD_VC, "ANA_CON_REG->HVDD_VC");
            AddupItem(ANA_CON_REG.PRE_CFDN, "ANA_CON_REG->PRE_CFDN");

            AddupItem(ANA_CON_REG.SELF_CS, "ANA_CON_REG->SELF_CS");
            AddupItem(ANA_CON_REG.SELF_CD, "ANA_CON_REG->SELF_CD");
            AddupItem(ANA_CON_REG.PRE_CF, "ANA_CON_REG->PRE_CF");
            AddupItem(ANA_CON_REG.PRE_RF, "ANA_CON_REG->PRE_RF");

            AddupItem(ANA_CON_REG.PRE_PMUP, "ANA_CON_REG->PRE_PMUP");
            AddupItem(ANA_CON_REG.CC_SEL, "ANA_CON_REG->CC_SEL");
            AddupItem(ANA_CON_REG.HPF_CTL, "ANA_CON_REG->HPF_CTL");
            AddupItem(ANA_CON_REG.LPF_CTL, "ANA_CON_REG->LPF_CTL");
            AddupItem(ANA_CON_REG.HPF_VCMSEL, "ANA_CON_REG->HPF_VCMSEL");
            AddupItem(ANA_CON_REG.AAF1_CTL, "ANA_CON_REG->AAF1_CTL");
            AddupItem(ANA_CON_REG.AAF2_CTL, "ANA_CON_REG->AAF2_CTL"); 
            AddupItem(ANA_CON_REG.AUTODLY_EN, "ANA_CON_REG->AUTODLY_EN");

            AddupItem(ANA_CON_REG.RXVCM_SEL, "ANA_CON_REG->RXVCM_SEL");
            AddupItem(ANA_CON_REG.RXVCM_ROUT, "ANA_CON_REG->RXVCM_ROUT");
            AddupItem(ANA_CON_REG.RXVCM_PMUP, "ANA_CON_REG->RXVCM_PMUP");
            AddupItem(ANA_CON_REG.PRE_IC, "ANA_CON_REG->PRE_IC");
            AddupItem(ANA_CON_REG.LPF_IC, "ANA_CON_REG->LPF_IC");
            AddupItem(ANA_CON_REG.AAF_IC, "ANA_CON_REG->AAF_IC");
            AddupItem(ANA_CON_REG.RXVCM_IC, "ANA_CON_REG->RXVCM_IC");
            AddupItem(ANA_CON_REG.GAIN, "ANA_CON_REG->GAIN");

            AddupItem(ANA_CON_REG.TEST_CH, "ANA_CON_REG->TEST_CH");
            AddupItem(ANA_CON_REG.ADCAMP_IC, "ANA_CON_REG->ADCAMP_IC");
            AddupItem(ANA_CON_REG.ADCCP_IC, "ANA_CON_REG->ADCCP_IC");
            AddupItem(ANA_CON_REG.ADCREF_IC, "ANA_CON_REG->ADCREF_IC");

            AddupItem(ANA_CON_REG.DUM1, "ANA_CON_REG->DUM1");
            AddupItem(ANA_CON_REG.DUM2, "ANA_CON_REG->DUM2");
            AddupItem(ANA_CON_REG.PAD_RINGPWR, "ANA_CON_REG->PAD_RINGPWR");
            AddupItem(ANA_CON_REG.TESTBUF_PD, "ANA_CON_REG->TESTBUF_PD");

            AddupItem(ANA_CON_REG.TEST_CTL, "ANA_CON_REG->TEST_CTL");
            AddupItem(ANA_CON_REG.ABGR_PD, "ANA_CON_REG->ABGR_PD");
            AddupItem(ANA_CON_REG.ABGR_CTL, "ANA_CON_REG->ABGR_CTL");
            AddupItem(ANA_CON_REG.ABGR_TESTEN, "ANA_CON_REG->ABGR_TESTEN");

            AddupItem(ANA_CON_REG.AVDD_PKG_MODE, "ANA_CON_REG->AVDD_PKG_MODE");
            AddupItem(ANA_CON_REG.AVDD_TRIM, "ANA_CON_REG->AVDD_TRIM");
            AddupItem(ANA_CON_REG.IREF_IC, "ANA_CON_REG->IREF_IC");
            AddupItem(ANA_CON_REG.SLEEP, "ANA_CON_REG->SLEEP");

            AddupItem(ANA_CON_REG.DVDD_TRIM, "ANA_CON_REG->DVDD_TRIM");
            AddupItem(ANA_CON_REG.FCK_BUF_IC, "ANA_CON_REG->FCK_BUF_IC");
            AddupItem(ANA_CON_REG.HVDD_BUF_IC, "ANA_CON_REG->HVDD_BUF_IC");
            AddupItem(ANA_CON_REG.LVD_CTL, "ANA_CON_REG->LVD_CTL");

            AddupItem(ANA_CON_REG.PWR_CHK_PD, "ANA_CON_REG->PWR_CHK_PD");
            AddupItem(ANA_CON_REG.PWRCHK_HSEL, "ANA_CON_REG->PWRCHK_HSEL");
            AddupItem(ANA_CON_REG.PWRCHK_LSEL, "ANA_CON_REG->PWRCHK_LSEL");
            AddupItem(ANA_CON_REG.PWRCHK_VC, "ANA_CON_REG->PWRCHK_VC");

            AddupItem(ANA_CON_REG.FCK_FREQ, "ANA_CON_REG->FCK_FREQ");
            AddupItem(ANA_CON_REG.FCK_PD, "ANA_CON_REG->FCK_PD");
            AddupItem(ANA_CON_REG.FCK_TRIM, "ANA_CON_REG->FCK_TRIM");
            AddupItem(ANA_CON_REG.SCK_TRIM, "ANA_CON_REG->SCK_TRIM");
            AddupItem(ANA_CON_REG.HFCLKBUF_PD, "ANA_CON_REG->HFCLKBUF_PD");

            // APB_I2C_REG
            AddupItem(APB_I2C_REG.TXD, "APB_I2C_REG->TXD");
            // The class name is part of each stored name. Fields with the same name in different
            // classes, such as STATUS in APB_I2C_REG and UART_REG, therefore stay distinguishable
            // in the output. The key is the address, not the name.
            AddupItem(APB_I2C_REG.RXD, "APB_I2C_REG->RXD");
            AddupItem(APB_I2C_REG.STATUS, "APB_I2C_REG->STATUS");
            AddupItem(APB_I2C_REG.CTRL, "APB_I2C_REG->CTRL");
            AddupItem(APB_I2C_REG.SLAVE_ADDR, "APB_I2C_REG->SLAVE_ADDR");

            // DMA_REG
            AddupItem(DMA_REG.CTRL, "DMA_REG->CTRL");
            // The DMA, EMEM, GPIO and HOST_I2C blocks use 0x2000F300 to 0x2000F310, 0x2000F400 to
            // 0x2000F424, 0x2000F600 to 0x2000F61C and 0x2000F200 to 0x2000F21C, four bytes apart.
            // Among these four blocks no address repeats, so none of their entries merge with each
            // other.
            AddupItem(DMA_REG.SRC, "DMA_REG->SRC");
            AddupItem(DMA_REG.DST, "DMA_REG->DST");
            AddupItem(DMA_REG.CNT, "DMA_REG->CNT");
            AddupItem(DMA_REG.MON, "DMA_REG->MON");

            // EMEM_REG
            AddupItem(EMEM_REG.CTRL, "EMEM_REG->CTRL");
            AddupItem(EMEM_REG.MODE, "EMEM_REG->MODE");
            AddupItem(EMEM_REG.DLYCTRL, "EMEM_REG->DLYCTRL");
            AddupItem(EMEM_REG.MSTATE, "EMEM_REG->MSTATE");

            AddupItem(EMEM_REG.ASTATE, "EMEM_REG->ASTATE");
            AddupItem(EMEM_REG.UBCON, "EMEM_REG->UBCON");
            AddupItem(EMEM_REG.UBSAD, "EMEM_REG->UBSAD");
            AddupItem(EMEM_REG.UBCNT, "EMEM_REG->UBCNT");
            AddupItem(EMEM_REG.UBCDATA, "EMEM_REG->UBCDATA");
            AddupItem(EMEM_REG.UBSTA, "EMEM_REG->UBSTA");


            // GPIO_REG
            AddupItem(GPIO_REG.DOUT, "GPIO_REG->DOUT");
            AddupItem(GPIO_REG.DIN, "GPIO_REG->DIN");
            AddupItem(GPIO_REG.DIR, "GPIO_REG->DIR");
            AddupItem(GPIO_REG.INTEN, "GPIO_REG->INTEN");
            AddupItem(GPIO_REG.INTSENS, "GPIO_REG->INTSENS");
            AddupItem(GPIO_REG.INTTRIG, "GPIO_REG->INTTRIG");
            AddupItem(GPIO_REG.INTSTS, "GPIO_REG->INTSTS");
            AddupItem(GPIO_REG.INTCLR, "GPIO_REG->INTCLR");


            // HOST_I2C_REG
            AddupItem(HOST_I2C_REG.COMMAND, "HOST_I2C_REG->COMMAND");
            AddupItem(HOST_I2C_REG.INTR_STS, "HOST_I2C_REG->INTR_STS");
            AddupItem(HOST_I2C_REG.INTR_CLR, "HOST_I2C_REG->INTR_CLR");
            AddupItem(HOST_I2C_REG.INTR_MASK, "HOST_I2C_REG->INTR_MASK");
            AddupItem(HOST_I2C_REG.DEVICE_ID, "HOST_I2C_REG->DEVICE_ID");
            AddupItem(HOST_I2C_REG.CONTROL, "HOST_I2C_REG->CONTROL");
            AddupItem(HOST_I2C_REG.ADDR_OFFSET, "HOST_I2C_REG->ADDR_OFFSET");
            AddupItem(HOST_I2C_REG.STATE, "HOST_I2C_REG->STATE");

            // PWM_REG
            AddupItem(PWM_REG.COUNTER_EN, "PWM_REG->COUNTER_EN");
            AddupItem(PWM_REG.COUNTER_PRD, "PWM_REG->COUNTER_PRD");
            AddupItem(PWM_REG.LOOP_NUM, "PWM_REG->LOOP_NUM");
            AddupItem(PWM_REG.INT_STS, "PWM_REG->INT_STS");
            AddupItem(PWM_REG.INT_CLR, "PWM_REG->INT_CLR");
            AddupItem(PWM_REG.INT_MASK, "PWM_REG->INT_MASK");
            AddupItem(PWM_REG.ALL_DUTY, "PWM_REG->ALL_DUTY");
            AddupItem(PWM_REG.ENABLE, "PWM_REG->ENABLE");
            AddupItem(PWM_REG.PWM0_DUTY, "PWM_REG->PWM0_DUTY");
            AddupItem(PWM_REG.PWM1_DUTY, "PWM_REG->PWM1_DUTY");
            AddupItem(PWM_REG.PWM2_DUTY, "PWM_REG->PWM2_DUTY");
            AddupItem(PWM_REG.PWM3_DUTY, "PWM_REG->PWM3_DUTY");
            AddupItem(PWM_REG.INVERT, "PWM_REG->INVERT");
            AddupItem(PWM_REG.MANUAL, "PWM_REG->MANUAL");

            // SYS_CON_REG

            AddupItem(SYS_CON_REG.CONF, "SYS_CON_REG->CONF");
            AddupItem(SYS_CON_REG.RESET, "SYS_CON_REG->RESET");
            AddupItem(SYS_CON_REG.BOOT_REMAP, "SYS_CON_REG->BOOT_REMAP");
            AddupItem(SYS_CON_REG.PMU_CON, "SYS_CON_REG->PMU_CON");
            AddupItem(SYS_CON_REG.PMU_WUSRC, "SYS_CON_REG->PMU_WUSRC");

            AddupItem(SYS_CON_REG.PMU_NFCKEN, "SYS_CON_REG->PMU_NFCKEN");
            AddupItem(SYS_CON_REG.PMU_NSCKEN, "SYS_CON_REG->PMU_NSCKEN");
            AddupItem(SYS_CON_REG.PMU_SFCKEN, "SYS_CON_REG->PMU_SFCKEN");
            AddupItem(SYS_CON_REG.PMU_SSCKEN, "SYS_CON_REG->PMU_SSCKEN");

            AddupItem(SYS_CON_REG.PMU_PDLIST, "SYS_CON_REG->PMU_PDLIST");
            AddupItem(SYS_CON_REG.PMU_MDCGEN, "SYS_CON_REG->PMU_MDCGEN");
            AddupItem(SYS_CON_REG.PMU_SDCGEN, "SYS_CON_REG->PMU_SDCGEN");


            AddupItem(SYS_CON_REG.CLK_DIV, "SYS_CON_REG->CLK_DIV");


            AddupItem(SYS_CON_REG.EXTI_CON, "SYS_CON_REG->EXTI_CON");


            AddupItem(SYS_CON_REG.MBOX_CON, "SYS_CON_REG->MBOX_CON");
            AddupItem(SYS_CON_REG.MBOX_REMAP, "SYS_CON_REG->MBOX_REMAP");


            AddupItem(SYS_CON_REG.IOCON_TMODE, "SYS_CON_REG->IOCON_TMODE");
            AddupItem(SYS_CON_REG.IOCON_I2C, "SYS_CON_REG->IOCON_I2C");


            AddupItem(SYS_CON_REG.IOCON_GPIO, "SYS_CON_REG->IOCON_GPIO");
            AddupItem(SYS_CON_REG.IOCON_ANA_MUX, "SYS_CON_REG->IOCON_ANA_MUX");
            AddupItem(SYS_CON_REG.IOCON_GPIO_MUX, "SYS_CON_REG->IOCON_GPIO_MUX");
            AddupItem(SYS_CON_REG.IOCON_OCLK, "SYS_CON_REG->IOCON_OCLK");

            AddupItem(SYS_CON_REG.GEN_REG0, "SYS_CON_REG->GEN_REG0");
            AddupItem(SYS_CON_REG.GEN_REG1, "SYS_CON_REG->GEN_REG1");
            AddupItem(SYS_CON_REG.GEN_REG2, "SYS_CON_REG->GEN_REG2");
            AddupItem(SYS_CON_REG.GEN_REG3, "SYS_CON_REG->GEN_REG3");


            AddupItem(SYS_CON_REG.PWR_EXP_VAL, "SYS_CON_REG->PWR_EXP_VAL");

            AddupItem(SYS_CON_REG.PWR_INTR_CLR, "SYS_CON_REG->PWR_INTR_CLR");
            AddupItem(SYS_CON_REG.PWR_INTR_STS, "SYS_CON_REG->PWR_INTR_STS");
            AddupItem(SYS_CON_REG.PWR_INTR_MASK, "SYS_CON_REG->PWR_INTR_MASK");

            AddupItem(SYS_CON_REG.AUTOSENSING, "SYS_CON_REG->AUTOSENSING");

            AddupItem(SYS_CON_REG.TMSTART, "SYS_CON_REG->TMSTART");
            AddupItem(SYS_CON_REG.TMLOW, "SYS_CON_REG->TMLOW");
            AddupItem(SYS_CON_REG.TMHIGH, "SYS_CON_REG->TMHIGH");

            AddupItem(SYS_CON_REG.PMU_STATE, "SYS_CON_REG->PMU_STATE");

            AddupItem(SYS_CON_REG.PC_MON, "SYS_CON_REG->PC_MON");
            AddupItem(SYS_CON_REG.SP_MON_LOW, "SYS_CON_REG->SP_MON_LOW");
            AddupItem(SYS_CON_REG.PS_MON_HIGH, "SYS_CON_REG->PS_MON_HIGH");
            AddupItem(SYS_CON_REG.EX_CODE, "SYS_CON_REG->EX_CODE");
            AddupItem(SYS_CON_REG.EX_PC, "SYS_CON_REG->EX_PC");
            AddupItem(SYS_CON_REG.PWR_MON, "SYS_CON_REG->PWR_MON");



            // TCH_CORE_REG
            AddupItem(TCH_CORE_REG.MAIN_CTRL, "TCH_CORE_REG->MAIN_CTRL");
            AddupItem(TCH_CORE_REG.INTR_CLR, "TCH_CORE_REG->INTR_CLR");
            AddupItem(TCH_CORE_REG.INTR_STS, "TCH_CORE_REG->INTR_STS");
            AddupItem(TCH_CORE_REG.INTR_MASK, "TCH_CORE_REG->INTR_MASK");
            AddupItem(TCH_CORE_REG.AB_INTR_CLR, "TCH_CORE_REG->AB_INTR_CLR");
            AddupItem(TCH_CORE_REG.AB_INTR_STS, "TCH_CORE_REG->AB_INTR_STS");
            AddupItem(TCH_CORE_REG.AB_INTR_MASK, "TCH_CORE_REG->AB_INTR_MASK");
            AddupItem(TCH_CORE_REG.CAP_MODE, "TCH_CORE_REG->CAP_MODE");
            AddupItem(TCH_CORE_REG.X_NUM, "TCH_CORE_REG->X_NUM");
            AddupItem(TCH_CORE_REG.Y_NUM, "TCH_CORE_REG->Y_NUM");
            AddupItem(TCH_CORE_REG.X_PULSE_PRD, "TCH_CORE_REG->X_PULSE_PRD");
            AddupItem(TCH_CORE_REG.X_PULSE_CNT, "TCH_CORE_REG->X_PULSE_CNT");
            AddupItem(TCH_CORE_REG.X_START_CNT, "TCH_CORE_REG->X_START_CNT");
            AddupItem(TCH_CORE_REG.RESET_PRD, "TCH_CORE_REG->RESET_PRD");
            AddupItem(TCH_CORE_REG.RESET_CON, "TCH_CORE_REG->RESET_CON");
            AddupItem(TCH_CORE_REG.DELAY_CON, "TCH_CORE_REG->DELAY_CON");
            AddupItem(TCH_CORE_REG.DELAY_APPROX, "TCH_CORE_REG->DELAY_APPROX");
            AddupItem(TCH_CORE_REG.X_CTRL, "TCH_CORE_REG->X_CTRL");
            AddupItem(TCH_CORE_REG.TEST_MODE, "TCH_CORE_REG->TEST_MODE");
            AddupItem(TCH_CORE_REG.X_INDEX_3210, "TCH_CORE_REG->X_INDEX_3210");
            AddupItem(TCH_CORE_REG.X_INDEX_7654, "TCH_CORE_REG->X_INDEX_7654");
            AddupItem(TCH_CORE_REG.X_INDEX_BA98, "TCH_CORE_REG->X_INDEX_BA98");
            AddupItem(TCH_CORE_REG.X_INDEX_FEDC, "TCH_CORE_REG->X_INDEX_FEDC");
            AddupItem(TCH_CORE_REG.Y_CH_EN, "TCH_CORE_REG->Y_CH_EN");
            AddupItem(TCH_CORE_REG.Y_MUX_END, "TCH_CORE_REG->Y_MUX_END");
            AddupItem(TCH_CORE_REG.FILTER_CON, "TCH_CORE_REG->FILTER_CON");
            AddupItem(TCH_CORE_REG.FLT_COEF_A01, "TCH_CORE_REG->FLT_COEF_A01");
            AddupItem(TCH_CORE_REG.FLT_COEF_A02, "TCH_CORE_REG->FLT_COEF_A02");
            AddupItem(TCH_CORE_REG.FLT_COEF_B00, "TCH_CORE_REG->FLT_COEF_B00");
            AddupItem(TCH_CORE_REG.FLT_COEF_B01, "TCH_CORE_REG->FLT_COEF_B01");
            AddupItem(TCH_CORE_REG.FLT_COEF_B02, "TCH_CORE_REG->FLT_COEF_B02");
            AddupItem(TCH_CORE_REG.FLT_COEF_F00, "TCH_CORE_REG->FLT_COEF_F00");
            AddupItem(TCH_CORE_REG.FLT_COEF_F01, "TCH_CORE_REG->FLT_COEF_F01");
            AddupItem(TCH_CORE_REG.FLT_COEF_F02, "TCH_CORE_REG->FLT_COEF_F02");
            AddupItem(TCH_CORE_REG.FLT_COEF_F03, "TCH_CORE_REG->FLT_COEF_F03");
            AddupItem(TCH_CORE_REG.FLT_COEF_F04, "TCH_CORE_REG->FLT_COEF_F04");
            AddupItem(TCH_CORE_REG.FLT_COEF_F05, "TCH_CORE_REG->FLT_COEF_F05");
            AddupItem(TCH_CORE_REG.FLT_COEF_F06, "TCH_CORE_REG->FLT_COEF_F06");
            AddupItem(TCH_CORE_REG.FLT_COEF_F07, "TCH_CORE_REG->FLT_COEF_F07");
            AddupItem(TCH_CORE_REG.FLT_COEF_F08, "TCH_CORE_REG->FLT_COEF_F08");
            AddupItem(TCH_CORE_REG.FLT_COEF_F09, "TCH_CORE_REG->FLT_COEF_F09");
            AddupItem(TCH_CORE_REG.FLT_COEF_F10, "TCH_CORE_REG->FLT_COEF_F10");
            AddupItem(TCH_CORE_REG.FLT_COEF_F11, "TCH_CORE_REG->FLT_COEF_F11");
            AddupItem(TCH_CORE_REG.FLT_COEF_F12, "TCH_CORE_REG->FLT_COEF_F12");
            AddupItem(TCH_CORE_REG.FLT_COEF_F13, "TCH_CORE_REG->FLT_COEF_F13");
            AddupItem(TCH_CORE_REG.BASE_CAL_CON, "TCH_CORE_REG->BASE_CAL_CON");
            AddupItem(TCH_CORE_REG.OUT_AVG_DIV, "TCH_CORE_REG->OUT_AVG_DIV");
            AddupItem(TCH_CORE_REG.FREE_RUN_MODE, "TCH_CORE_REG->FREE_RUN_MODE");
            AddupItem(TCH_CORE_REG.FREE_RUN_EN, "TCH_CORE_REG->FREE_RUN_EN");
            AddupItem(TCH_CORE_REG.FREE_ADC_RST_CNT, "TCH_CORE_REG->FREE_ADC_RST_CNT");
            AddupItem(TCH_CORE_REG.RAW_BASE_1ST, "TCH_CORE_REG->RAW_BASE_1ST");
            AddupItem(TCH_CORE_REG.RAW_BASE_2ND, "TCH_CORE_REG->RAW_BASE_2ND");
            AddupItem(TCH_CORE_REG.AUTO_SENS, "TCH_CORE_REG->AUTO_SENS");
            AddupItem(TCH_CORE_REG.X_SEL_15_00, "TCH_CORE_REG->X_SEL_15_00");
            AddupItem(TCH_CORE_REG.AFE_CH_SEL_5_0, "TCH_CORE_REG->AFE_CH_SEL_5_0");
            AddupItem(TCH_CORE_REG.DLY_OFFSET, "TCH_CORE_REG->DLY_OFFSET");
            AddupItem(TCH_CORE_REG.MAIN_ST_MON, "TCH_CORE_REG->MAIN_ST_MON");
            AddupItem(TCH_CORE_REG.NORM_ST_MON, "TCH_CORE_REG->NORM_ST_MON");
            AddupItem(TCH_CORE_REG.DLY_ST_MON, "TCH_CORE_REG->DLY_ST_MON");
            AddupItem(TCH_CORE_REG.TCON_ST_MON, "TCH_CORE_REG->TCON_ST_MON");
            AddupItem(TCH_CORE_REG.BASE_ST_MON, "TCH_CORE_REG->BASE_ST_MON");
            AddupItem(TCH_CORE_REG.MEM_ST_MON, "TCH_CORE_REG->MEM_ST_MON");
            AddupItem(TCH_CORE_REG.AUTO_TCH_MON, "TCH_CORE_REG->AUTO_TCH_MON");

            // TIMER0_REG
            AddupItem(TIMER0_REG.COMP, "TIMER0_REG->COMP");
            // TIMER0_REG and TIMER1_REG use the same four field names. Only the address values
            // read from each class decide whether the two get separate entries or are joined by "
            // or ".
            AddupItem(TIMER0_REG.START, "TIMER0_REG->START");
            AddupItem(TIMER0_REG.STOP, "TIMER0_REG->STOP");
            AddupItem(TIMER0_REG.ENABLE, "TIMER0_REG->ENABLE");

            // TIMER1_REG
            AddupItem(TIMER1_REG.COMP, "TIMER1_REG->COMP");
            AddupItem(TIMER1_REG.START, "TIMER1_REG->START");
            AddupItem(TIMER1_REG.STOP, "TIMER1_REG->STOP");
            AddupItem(TIMER1_REG.ENABLE, "TIMER1_REG->ENABLE");


            // UART_REG
            AddupItem(UART_REG.TX_DATA, "UART_REG->TX_DATA");
            AddupItem(UART_REG.RX_DATA, "UART_REG->RX_DATA");
            AddupItem(UART_REG.STATUS, "UART_REG->STATUS");
            AddupItem(UART_REG.CONTROL, "UART_REG->CONTROL");
            AddupItem(UART_REG.CYCLES_PER_BIT, "UART_REG->CYCLES_PER_BIT");

            // WDT_REG
            AddupItem(WDT_REG.CNT_L, "WDT_REG->CNT_L");
            AddupItem(WDT_REG.CNT_H, "WDT_REG->CNT_H");
            AddupItem(WDT_REG.EN, "WDT_REG->EN");
            AddupItem(WDT_REG.UNLOCK, "WDT_REG->UNLOCK");
            AddupItem(WDT_REG.KICK, "WDT_REG->KICK");
            AddupItem(WDT_REG.CNT_L_MON, "WDT_REG->CNT_L_MON");
            AddupItem(WDT_REG.CNT_H_MON, "WDT_REG->CNT_H_MON");
        }

        /// <summary>
        /// Prints one row per entry between two separator lines. For example, key 0x2000F300 with
        /// value "DMA_REG-&gt;CTRL" prints "OBRERIX Register Item &gt;&gt; Address : 0x2000F300 /
        /// Name : DMA_REG-&gt;CTRL". Rows follow the dictionary's enumeration order, which is not
        /// sorted by address. An empty table prints only the separators and blank lines.
        /// </summary>
        public static void InfosAllView()
        {
            Console.WriteLine("----------------------------------------------------------------");

            Console.WriteLine("");
            foreach (KeyValuePair<uint, String> kv in AllInOneItems)
            {
                // X8 pads with leading zeros to eight upper-case hex digits, so 0x10 prints as
                // 0x00000010 and every address column has the same width.
                Console.WriteLine("OBRERIX Register Item >> Address : " + string.Format("0x{0:X8}", kv.Key) + " / Name : " + kv.Value);
            }
            Console.WriteLine("");
            Console.WriteLine("----------------------------------------------------------------");
        }
    }
}
