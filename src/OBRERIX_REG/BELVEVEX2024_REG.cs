/*
 * Declares two int-backed enums. EMEM_MODE_t lists mode values that are not contiguous, and
 * casting an arbitrary int to it gives an unnamed value without an error. In SAMPLE_AVG_CNT_t,
 * code n stands for a count of 1 << n; for example, 0b011 = 3 gives 8, as in SAMPLE_AVG_CNT_08.
 */
namespace Main_App.OBRERIX_REG
{
    public enum EMEM_MODE_t:int
    {
        EMEM_MODE_READ        =0x00,
        EMEM_MODE_ERASE       =0x04,
        EMEM_MODE_TEEVEN      =0x05,
        EMEM_MODE_TEODD       =0x06,
        EMEM_MODE_TEALL       =0x07,
        EMEM_MODE_PGM         =0x08,
        EMEM_MODE_TPEVEN      =0x09,
        EMEM_MODE_TPODD       =0x0A,
        EMEM_MODE_TPALL       =0x0b,
        EMEM_MODE_TWRITE      =0x0F,
        
        EMEM_MODE_TEVERY      =0x14,
        EMEM_MODE_TPVERY      =0x18,
        
        EMEM_MODE_VREAD       =0x40,
        EMEM_MODE_MREAD       =0x140,
        EMEM_MODE_CMEAS       =0x1C0,
    }
    public enum SAMPLE_AVG_CNT_t:int
    {
        SAMPLE_AVG_CNT_01 = 0b000,
        SAMPLE_AVG_CNT_02 = 0b001,
        SAMPLE_AVG_CNT_04 = 0b010,
        SAMPLE_AVG_CNT_08 = 0b011,
        SAMPLE_AVG_CNT_16 = 0b100,
        SAMPLE_AVG_CNT_32 = 0b101,
        
    }
}
