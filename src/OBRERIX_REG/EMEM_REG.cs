/*
 * Lists the EMEM register addresses, four bytes apart from 0x2000F400, with single-bit positions
 * and masks. Each mask is 1 shifted left by its _Pos value and cast to ushort.
 */
namespace Main_App.OBRERIX_REG
{
    public static class EMEM_REG
    {
        public static readonly uint CTRL = 0x2000F400;
        public static readonly uint MODE = 0x2000F404;
        public static readonly uint DLYCTRL = 0x2000F408;
        public static readonly uint MSTATE = 0x2000F40C;
        public static readonly uint ASTATE = 0x2000F410;
        public static readonly uint UBCON = 0x2000F414;
        public static readonly uint UBSAD = 0x2000F418;
        public static readonly uint UBCNT = 0x2000F41C;
        public static readonly uint UBCDATA = 0x2000F420;
        public static readonly uint UBSTA = 0x2000F424;
    }

    public static class EMEM_MASK
    {
        public static readonly ushort EMEM_WR_PROTECT_EN_Pos = 0;
        public static readonly ushort EMEM_WR_PROTECT_EN_Msk = (ushort)(1 << EMEM_WR_PROTECT_EN_Pos);
        public static readonly ushort EMEM_WR_PWR_DOWN_EN_Pos = 1;
        public static readonly ushort EMEM_WR_PWR_DOWN_EN_Msk = (ushort)(1 << EMEM_WR_PWR_DOWN_EN_Pos);
        public static readonly ushort EMEM_WR_AUTO_PD_EN_Pos = 2;
        public static readonly ushort EMEM_WR_AUTO_PD_EN_Msk = (ushort)(1 << EMEM_WR_AUTO_PD_EN_Pos);
        /// <summary>
        /// Positions jump from 2 to 5 and then to 7, giving masks 0x04, 0x20 and 0x80; bits 3, 4
        /// and 6 get no mask here.
        /// </summary>
        public static readonly ushort EMEM_EXTEND_MODE_EN_Pos = 5;
        public static readonly ushort EMEM_EXTEND_MODE_EN_Msk = (ushort)(1 << EMEM_EXTEND_MODE_EN_Pos);
        public static readonly ushort EMEM_EXECUTION_EN_Pos = 7;
        public static readonly ushort EMEM_EXECUTION_EN_Msk = (ushort)(1 << EMEM_EXECUTION_EN_Pos);
        /// <summary>
        /// The MSTATE masks restart at bit 0, so they equal the earlier masks in value; for
        /// example, EMEM_MSTATE_PDOWN_Msk and EMEM_WR_PROTECT_EN_Msk are both 1. The class does not
        /// record which register each set belongs to, so the value alone cannot tell them apart.
        /// </summary>
        public static readonly ushort EMEM_MSTATE_PDOWN_Pos = 0;
        public static readonly ushort EMEM_MSTATE_PDOWN_Msk = (ushort)(1 << EMEM_MSTATE_PDOWN_Pos);
        public static readonly ushort EMEM_MSTATE_RESET_Pos = 1;
        public static readonly ushort EMEM_MSTATE_RESET_Msk = (ushort)(1 << EMEM_MSTATE_RESET_Pos);
        public static readonly ushort EMEM_MSTATE_STANDBY_Pos = 2;
        public static readonly ushort EMEM_MSTATE_STANDBY_Msk = (ushort)(1 << EMEM_MSTATE_STANDBY_Pos);
    }
}
