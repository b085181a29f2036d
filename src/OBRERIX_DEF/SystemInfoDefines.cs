/*
 * Sets three buffer lengths of 3 and resets a Debugging_info in place, reallocating its SystemInfo
 * arrays to those lengths.
 */
namespace Main_App.OBRERIX_DEF
{
    public static class SystemInfoDefines
    {
        public static readonly int NoiseBufferSize = 3;
        public static readonly int HoppingUntouchBufferSize = 3;
        public static readonly int DebuggingBufferSize = 3;
    }

    public static class InfoMethod
    {
        /// <summary>
        /// Taken by ref so the caller's value is reset; new zeroed arrays replace the old ones,
        /// which earlier references still hold.
        /// </summary>
        public static void Clear(ref Debugging_info info)
        {
            info = default;
            info.SystemInfo = default;
            info.SystemInfo.Noise = new int[SystemInfoDefines.NoiseBufferSize];
            info.SystemInfo.HoppingUntouchTime = new int[SystemInfoDefines.HoppingUntouchBufferSize];
            info.SystemInfo.DebugBuf = new int[SystemInfoDefines.DebuggingBufferSize];
        }
    }
}
