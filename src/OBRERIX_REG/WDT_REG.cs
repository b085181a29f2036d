/*
 * Gives seven WDT register addresses in 4-byte steps from 0x2000F700 to 0x2000F718. Each address
 * is written out, so none depends on another.
 */
namespace Main_App.OBRERIX_REG
{
    public static class WDT_REG
    {
        public static readonly uint CNT_L = 0x2000F700;
        public static readonly uint CNT_H = 0x2000F704;
        public static readonly uint EN = 0x2000F708;
        public static readonly uint UNLOCK = 0x2000F70C;
        public static readonly uint KICK = 0x2000F710;
        public static readonly uint CNT_L_MON = 0x2000F714;
        public static readonly uint CNT_H_MON = 0x2000F718;
    }

}
