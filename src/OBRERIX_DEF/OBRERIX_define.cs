/*
 * Declares int enums for trim word offsets and for package types 0 to 3;
 * TRIM_WORD_OFFSET_TOTAL_COUNT (5) equals the number of offsets 0 to 4 before it.
 */
namespace Main_App.OBRERIX_DEF
{
    public enum TRIM_OFFSET_t:int
    {
        TRIM_WORD_OFFSET_AVDD  = 0x0,
        TRIM_WORD_OFFSET_DVDD  = 0x1,
        TRIM_WORD_OFFSET_HVDD  = 0x2,
        TRIM_WORD_OFFSET_FCK   = 0x3,
        TRIM_WORD_OFFSET_SCK   = 0x4,
        TRIM_WORD_OFFSET_TOTAL_COUNT = 5,
    }
    public enum en_PACKAGE_TYPE:int
    {
        PACKAGE_QFN36 = 0,
        PACKAGE_QFN42 = 1,
        PACKAGE_QFN48 = 2,
        PACKAGE_WLCSP = 3,
    };
}
