/*
 * Holds the DMA register addresses, four bytes apart from 0x2000F300, and the bit positions and
 * masks for building or testing values in them.
 */
namespace Main_App.OBRERIX_REG
{
    public static class DMA_REG
    {
        public static readonly uint CTRL = 0x2000F300;
        public static readonly uint SRC = 0x2000F304;
        public static readonly uint DST = 0x2000F308;
        public static readonly uint CNT = 0x2000F30C;
        public static readonly uint MON = 0x2000F310;
    }

    public static class DMA_MASK
    {
        public static readonly ushort DMA_START_Pos = 0;
        public static readonly ushort DMA_START_Msk = (ushort)(1 << DMA_START_Pos);
        public static readonly ushort DMA_EN_Pos = 1;
        public static readonly ushort DMA_EN_Msk = (ushort)(1 << DMA_EN_Pos);
        public static readonly ushort DMA_HW_INIT_Pos = 3;
        public static readonly ushort DMA_HW_INIT_Msk = (ushort)(1 << DMA_HW_INIT_Pos);
        public static readonly ushort DMA_DATA_OPTION_Pos = 4;
        /// <summary>
        /// 7 &lt;&lt; 4 is 0x70, a three-bit field over bits 4 to 6; no mask here covers bit 2.
        /// </summary>
        public static readonly ushort DMA_DATA_OPTION_Msk = (ushort)(7 << DMA_DATA_OPTION_Pos);
        /// <summary>
        /// Has no _Pos partner: 8191 is 0x1FFF, the low 13 bits, bits 0 to 12.
        /// </summary>
        public static readonly ushort DMA_DATA_CNT_Msk = 8191;
    }
}
