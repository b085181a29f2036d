/*
 * Gives the 32-bit addresses of a PWM register block and the ushort masks for its fields. The
 * addresses run in 4-byte steps from 0x2000F880 to 0x2000F8B4, and each mask lines up with a
 * register by name. The values are static readonly rather than const, so none of them can serve as
 * a case label or in a constant expression.
 */
namespace Main_App.OBRERIX_REG
{
    public static class PWM_REG
    {
        public static readonly uint COUNTER_EN = 0x2000F880;
        public static readonly uint COUNTER_PRD = 0x2000F884;
        public static readonly uint LOOP_NUM = 0x2000F888;
        public static readonly uint INT_STS = 0x2000F88C;
        public static readonly uint INT_CLR = 0x2000F890;
        public static readonly uint INT_MASK = 0x2000F894;
        public static readonly uint ALL_DUTY = 0x2000F898;
        public static readonly uint ENABLE = 0x2000F89C;
        public static readonly uint PWM0_DUTY = 0x2000F8A0;
        public static readonly uint PWM1_DUTY = 0x2000F8A4;
        public static readonly uint PWM2_DUTY = 0x2000F8A8;
        public static readonly uint PWM3_DUTY = 0x2000F8AC;
        public static readonly uint INVERT = 0x2000F8B0;
        public static readonly uint MANUAL = 0x2000F8B4;
    }

    public static class PWM_MASK
    {
        public static readonly ushort PWM_CNT_EN_Msk = (0x0001);
        public static readonly ushort PWM_CNT_PRIOD_Msk = (0x00FF);

        public static readonly ushort PWM_LOOP_NUM_Msk = (0x000F);

        public static readonly ushort PWM_INT_Msk = (0x0001);

        public static readonly ushort PWM_ALL_DUTY_Msk = (0x00FF);

        public static readonly ushort PWM_EN_Msk = (0x000F);

        public static readonly ushort PWM_DUTY_Msk = (0x00FF);

        public static readonly ushort PWM_INVERT_Msk = (0x0001);

        public static readonly ushort PWM_MANUAL_EN_Msk = (0x0001);
        public static readonly ushort PWM_MANUAL_VAL_Pos = (1);
        /// <summary>
        /// The manual value takes bits 1-4, since 0xF &lt;&lt; 1 = 0x1E. A value of 5 with the
        /// enable bit set is written as (5 &lt;&lt; 1) | 1 = 0x0B.
        /// </summary>
        public static readonly ushort PWM_MANUAL_VAL_Msk = (ushort)((0xF) << PWM_MANUAL_VAL_Pos);
    }
}
