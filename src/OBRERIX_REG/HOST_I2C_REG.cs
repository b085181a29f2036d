/*
 * Lists the HOST_I2C register addresses from 0x2000F200 to 0x2000F21C, four bytes apart, and two
 * single-bit masks.
 */
namespace Main_App.OBRERIX_REG
{
    public static class HOST_I2C_REG
    {
        public static readonly uint COMMAND = 0x2000F200;
        public static readonly uint INTR_STS = 0x2000F204;
        public static readonly uint INTR_CLR = 0x2000F208;
        public static readonly uint INTR_MASK = 0x2000F20C;
        public static readonly uint DEVICE_ID = 0x2000F210;
        public static readonly uint CONTROL = 0x2000F214;
        public static readonly uint ADDR_OFFSET = 0x2000F218;
        public static readonly uint STATE = 0x2000F21C;
    }

    public static class HOST_I2C_MASK
    {
        /// <summary>
        /// Positions 0 and 1 give masks 1 and 2; a bit is set when (value &amp; mask) != 0.
        /// </summary>
        public static readonly ushort HOST_I2C_INTR_CMD_Pos = 0;
        public static readonly ushort HOST_I2C_INTR_CMD_Msk = (ushort)(1 << HOST_I2C_INTR_CMD_Pos);
        public static readonly ushort HOST_I2C_INTR_ID_Pos = 1;
        public static readonly ushort HOST_I2C_INTR_ID_Msk = (ushort)(1 << HOST_I2C_INTR_ID_Pos);
    }
}
