/*
 * Lists the eight GPIO register addresses, four bytes apart from 0x2000F600 to 0x2000F61C, with no
 * masks.
 */
namespace Main_App.OBRERIX_REG
{
    public static class GPIO_REG
    {
        public static readonly uint DOUT = 0x2000F600;
        public static readonly uint DIN = 0x2000F604;
        public static readonly uint DIR = 0x2000F608;
        public static readonly uint INTEN = 0x2000F60C;
        public static readonly uint INTSENS = 0x2000F610;
        public static readonly uint INTTRIG = 0x2000F614;
        public static readonly uint INTSTS = 0x2000F618;
        public static readonly uint INTCLR = 0x2000F61C;
    }
}
