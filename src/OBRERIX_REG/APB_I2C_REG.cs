/*
 * Fixed addresses of five registers, spaced two apart from 0x2000_FA00 through 0x2000_FA08;
 * nothing here holds state.
 */
namespace Main_App.OBRERIX_REG
{
    public static class APB_I2C_REG
    {
        public static readonly uint TXD = 0x2000_FA00;
        public static readonly uint RXD = 0x2000_FA02;
        public static readonly uint STATUS = 0x2000_FA04;
        public static readonly uint CTRL = 0x2000_FA06;
        public static readonly uint SLAVE_ADDR = 0x2000_FA08;
    }
}
