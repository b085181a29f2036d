/*
 * Gives addresses for two timers that share the same four-register layout. TIMER1's block starts
 * 0x10 after TIMER0's, so each register's address differs by exactly 0x10 between the two.
 */
namespace Main_App.OBRERIX_REG
{
    public static class TIMER0_REG
    {
        public static readonly uint COMP = 0x2000F900;
        public static readonly uint START = 0x2000F904;
        public static readonly uint STOP = 0x2000F908;
        public static readonly uint ENABLE = 0x2000F90C;
    }

    public static class TIMER1_REG
    {
        public static readonly uint COMP = 0x2000F910;
        public static readonly uint START = 0x2000F914;
        public static readonly uint STOP = 0x2000F918;
        public static readonly uint ENABLE = 0x2000F91C;
    }
}
