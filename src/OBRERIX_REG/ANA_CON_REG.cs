/*
 * Names fixed 32-bit addresses for a block of registers, plus the bit positions and masks used to
 * build or pick apart 16-bit values. ANA_CON_REG addresses start at 0x2000_F000 and rise by 4 per
 * register up to 0x2000_F0F0, 61 in all. ANA_CON_MASK pairs each field position with a mask of
 * that field's width and offers one helper that combines the power-down bit positions into a
 * single value. All members are static and read-only, so nothing here holds changing state.
 */
namespace Main_App.OBRERIX_REG
{
    public static class ANA_CON_REG
    {
        /// <summary>
        /// Each address is 4 above the previous one, so the offset from 0x2000_F000 divided by 4
        /// gives a register's place in this list. Example: GAIN at offset 0x7C is 124 / 4 = index
        /// 31.
        /// </summary>
        public static readonly uint ANA_PD = 0x2000_F000;
        public static readonly uint ADS_SEL = 0x2000_F004;
        public static readonly uint HDS_SEL = 0x2000_F008;
        public static readonly uint TX_VSS = 0x2000_F00C;
        public static readonly uint XPWR_SEL = 0x2000_F010;
        public static readonly uint TEST_EN = 0x2000_F014;
        public static readonly uint XSELF_LPF = 0x2000_F018;
        public static readonly uint HVDD_PWR_SEL = 0x2000_F01C;
        public static readonly uint HVDD_PD = 0x2000_F020;
        public static readonly uint HVDD_TRIM = 0x2000_F024;
        public static readonly uint HVDD_VC = 0x2000_F028;
        public static readonly uint PRE_CFDN = 0x2000_F02C;
        public static readonly uint SELF_CS = 0x2000_F030;
        public static readonly uint SELF_CD = 0x2000_F034;
        public static readonly uint PRE_CF = 0x2000_F038;
        public static readonly uint PRE_RF = 0x2000_F03C;
        public static readonly uint PRE_PMUP = 0x2000_F040;
        public static readonly uint CC_SEL = 0x2000_F044;
        public static readonly uint HPF_CTL = 0x2000_F048;
        public static readonly uint LPF_CTL = 0x2000_F04C;
        public static readonly uint HPF_VCMSEL = 0x2000_F050;
        public static readonly uint AAF1_CTL = 0x2000_F054;
        public static readonly uint AAF2_CTL = 0x2000_F058;
        public static readonly uint AUTODLY_EN = 0x2000_F05C;
        public static readonly uint RXVCM_SEL = 0x2000_F060;
        public static readonly uint RXVCM_ROUT = 0x2000_F064;
        public static readonly uint RXVCM_PMUP = 0x2000_F068;
        public static readonly uint PRE_IC = 0x2000_F06C;
        public static readonly uint LPF_IC = 0x2000_F070;
        public static readonly uint AAF_IC = 0x2000_F074;
        public static readonly uint RXVCM_IC = 0x2000_F078;
        public static readonly uint GAIN = 0x2000_F07C;
        public static readonly uint TEST_CH = 0x2000_F080;
        public static readonly uint ADCAMP_IC = 0x2000_F084;
        public static readonly uint ADCCP_IC = 0x2000_F088;
        public static readonly uint ADCREF_IC = 0x2000_F08C;
        public static readonly uint DUM1 = 0x2000_F090;
        public static readonly uint DUM2 = 0x2000_F094;
        public static readonly uint PAD_RINGPWR = 0x2000_F098;
        public static readonly uint TESTBUF_PD = 0x2000_F09C;
        public static readonly uint TEST_CTL = 0x2000_F0A0;
        public static readonly uint ABGR_PD = 0x2000_F0A4;
        public static readonly uint ABGR_CTL = 0x2000_F0A8;
        public static readonly uint ABGR_TESTEN = 0x2000_F0AC;
        public static readonly uint AVDD_PKG_MODE = 0x2000_F0B0;
        public static readonly uint AVDD_TRIM = 0x2000_F0B4;
        public static readonly uint IREF_IC = 0x2000_F0B8;
        public static readonly uint SLEEP = 0x2000_F0BC;
        public static readonly uint DVDD_TRIM = 0x2000_F0C0;
        public static readonly uint FCK_BUF_IC = 0x2000_F0C4;
        public static readonly uint HVDD_BUF_IC = 0x2000_F0C8;
        public static readonly uint LVD_CTL = 0x2000_F0CC;
        public static readonly uint PWR_CHK_PD = 0x2000_F0D0;
        public static readonly uint PWRCHK_HSEL = 0x2000_F0D4;
        public static readonly uint PWRCHK_LSEL = 0x2000_F0D8;
        public static readonly uint PWRCHK_VC = 0x2000_F0DC;
        public static readonly uint FCK_FREQ = 0x2000_F0E0;
        public static readonly uint FCK_PD = 0x2000_F0E4;
        public static readonly uint FCK_TRIM = 0x2000_F0E8;
        public static readonly uint SCK_TRIM = 0x2000_F0EC; 
        public static readonly uint HFCLKBUF_PD = 0x2000_F0F0;
    }
    
    public static class ANA_CON_MASK
    {
        /// <summary>
        /// Sets one bit for every E_ANA_PD_POS_* position from 0 through 10, giving 0x07FF (2047).
        /// The fields are read at call time, after type initialization has set them, so declaring
        /// them below the method is harmless.
        /// </summary>
        public static ushort Get_ANA_PD_BITS()
        {
            ushort retVal = 0;

            // Each 1 << n is computed as an int and narrowed to ushort; positions up to 15 survive
            // the cast, while a position of 16 or more would become 0.
            retVal = (ushort)(1 << E_ANA_PD_POS_AFE_CH_PD_0);
            retVal |= (ushort)(1 << E_ANA_PD_POS_AFE_CH_PD_1);
            retVal |= (ushort)(1 << E_ANA_PD_POS_AREF_PD);
            retVal |= (ushort)(1 << E_ANA_PD_POS_AVDD_PD);
            retVal |= (ushort)(1 << E_ANA_PD_POS_ADC_PD_0);
            retVal |= (ushort)(1 << E_ANA_PD_POS_ADC_PD_1);
            retVal |= (ushort)(1 << E_ANA_PD_POS_AFE_RXVCM_PD);
            retVal |= (ushort)(1 << E_ANA_PD_POS_ADC_BIAS_PD);
            retVal |= (ushort)(1 << E_ANA_PD_POS_AAF_PD);
            retVal |= (ushort)(1 << E_ANA_PD_POS_LPF_PD);
            retVal |= (ushort)(1 << E_ANA_PD_POS_PRE_PD);

            return retVal;
        }

        /// <summary>
        /// Static readonly fields initialize in textual order, so each *_Msk must stay below its
        /// *_Pos; declared above it, the shift would read the default 0. Example: AVDD_PD_EN_Msk =
        /// 1 &lt;&lt; 2 = 0x0004.
        /// </summary>
        public static readonly ushort AVDD_PD_EN_Pos = 2;
        public static readonly ushort AVDD_PD_EN_Msk = (ushort)(1 << AVDD_PD_EN_Pos);

        /// <summary>
        /// Trim masks of 4, 5, 6, 7 and 4 bits, all at position 0: TRIM_AVDD 0x000F, TRIM_DVDD
        /// 0x001F, TRIM_HVDD 0x003F, TRIM_FCK 0x007F and TRIM_SCK 0x000F. With Pos at 0, a masked
        /// value needs no shift.
        /// </summary>
        public static readonly ushort TRIM_AVDD_Pos = 0;
        public static readonly ushort TRIM_AVDD_Msk = (ushort)(0b1111 << TRIM_AVDD_Pos);

        public static readonly ushort TRIM_DVDD_Pos = 0;
        public static readonly ushort TRIM_DVDD_Msk = (ushort)(0b1_1111 << TRIM_DVDD_Pos);

        public static readonly ushort TRIM_HVDD_Pos = 0;
        public static readonly ushort TRIM_HVDD_Msk = (ushort)(0b11_1111 << TRIM_HVDD_Pos);

        public static readonly ushort TRIM_FCK_Pos = 0;
        public static readonly ushort TRIM_FCK_Msk = (ushort)(0b111_1111 << TRIM_FCK_Pos);

        public static readonly ushort TRIM_SCK_Pos = 0;
        public static readonly ushort TRIM_SCK_Msk = (ushort)(0b1111 << TRIM_SCK_Pos);

        /// <summary>
        /// AAF_GAIN covers the low four bits (0x000F), and HVDD_PD_EN covers only the lowest bit
        /// (0x0001).
        /// </summary>
        public static readonly ushort AAF_GAIN_Pos = 0;
        public static readonly ushort AAF_GAIN_Msk = (ushort)(0b1111 << AAF_GAIN_Pos);

        public static readonly ushort HVDD_PD_EN_Pos = 0;
        public static readonly ushort HVDD_PD_EN_Msk = (ushort)(1 << HVDD_PD_EN_Pos);

        /// <summary>
        /// Positions 0 through 10 with no gaps, which Get_ANA_PD_BITS combines. A position added
        /// here changes that method's result only if it is also ORed in there.
        /// </summary>
        public static readonly ushort E_ANA_PD_POS_AFE_CH_PD_0 = 0;
        public static readonly ushort E_ANA_PD_POS_AFE_CH_PD_1 = 1;
        public static readonly ushort E_ANA_PD_POS_AREF_PD = 2;
        public static readonly ushort E_ANA_PD_POS_AVDD_PD = 3;
        public static readonly ushort E_ANA_PD_POS_ADC_PD_0 = 4;
        public static readonly ushort E_ANA_PD_POS_ADC_PD_1 = 5;
        public static readonly ushort E_ANA_PD_POS_AFE_RXVCM_PD = 6;
        public static readonly ushort E_ANA_PD_POS_ADC_BIAS_PD = 7;
        public static readonly ushort E_ANA_PD_POS_AAF_PD = 8;
        public static readonly ushort E_ANA_PD_POS_LPF_PD = 9;
        public static readonly ushort E_ANA_PD_POS_PRE_PD = 10;
    }
}
