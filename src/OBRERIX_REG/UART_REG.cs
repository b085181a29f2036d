/*
 * Gives five UART register addresses, 0x2000F800 to 0x2000F810, in consecutive 4-byte steps.
 */
namespace Main_App.OBRERIX_REG
{
    public static class UART_REG
    {
        public static readonly uint TX_DATA = 0x2000F800;
        public static readonly uint RX_DATA = 0x2000F804;
        public static readonly uint STATUS = 0x2000F808;
        public static readonly uint CONTROL = 0x2000F80C;
        public static readonly uint CYCLES_PER_BIT = 0x2000F810;
    
    }
}
