/*
 * Holds the bit flags of a 32-bit test result word. Error flags use bits 0-8, completion flags use
 * bits 16-23, and PANEL_TEST_DONE_BIT is bit 31 (0x80000000).
 */
namespace Main_App.OBRERIX_DEF
{
    class SubClass
    {
    }
    public static class TEST_RES
    {
        public static readonly uint ERR_BIT_OPEN = 1;
        public static readonly uint ERR_BIT_SHORT = 2;
        public static readonly uint ERR_BIT_OFFSET = 4;
        public static readonly uint ERR_BIT_RESISTANCE = 8;
        public static readonly uint ERR_BIT_JITTER = 16;
        public static readonly uint ERR_BIT_CONFIG = 32;
        public static readonly uint ERR_BIT_SKIP = 64;
        public static readonly uint ERR_BIT_SHORT2 = 128;
        public static readonly uint ERR_BIT_FULLRANGE = 256;

        /// <summary>
        /// Done flags are packed one after another from bit 16, so a done flag is not always its
        /// error flag shifted by 16: DONE_BIT_SHORT2 is bit 22, while ERR_BIT_SHORT2 is bit 7.
        /// </summary>
        public static readonly uint DONE_BIT_OPEN = 65536;
        public static readonly uint DONE_BIT_SHORT = 131072;
        public static readonly uint DONE_BIT_OFFSET = 262144;
        public static readonly uint DONE_BIT_RESISTANCE = 524288;
        public static readonly uint DONE_BIT_JITTER = 1048576;
        public static readonly uint DONE_BIT_CONFIG = 2097152;
        public static readonly uint DONE_BIT_SHORT2 = 4194304;
        public static readonly uint DONE_BIT_FULLRANGE = 8388608;

        public static readonly uint PANEL_TEST_DONE_BIT = ((uint)0x1 << 31);
    }


}
