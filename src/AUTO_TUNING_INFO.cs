/*
 * Stores fixed device addresses and byte lengths for auto tuning: a command word, a progress word
 * and a channel-info block. The class only holds values and performs no reads or writes itself.
 */
using System;

namespace Main_App
{
    /// <summary>
    /// Auto Tuning 정보
    /// </summary>
    public static class AUTO_TUNING_INFO
    {
        #region Auto Tuning Commands
        public static readonly uint COMMAND_ADDRESS = 0x400D_B070;
        public static readonly int COMMAND_BYTE_LEN = 4;
        #endregion

        #region Auto Tuning Progress
        /// <summary>
        /// The progress word sits 4 bytes below the command word, so the two are adjacent 4-byte
        /// fields.
        /// </summary>
        public static readonly uint PROGRESS_ADDRESS = 0x400D_B06C;
        public static readonly int PROGRESS_BYTE_LEN = 4;
        #endregion

        #region Auto Tunning Channel Info
        public static readonly uint CHANNEL_INFO_ADDRESS = 0x2000_0200;
        public static readonly int CHANNEL_INFO_DRV_BYTE_SIZE = 4;
        public static readonly int CHANNEL_INFO_SENS_BYTE_SIZE = 4;
        /// <summary>
        /// 0x10 is 16 bytes.
        /// </summary>
        public static readonly int CHANNEL_INFO_READ_LENGTH = 0x10;
        #endregion

    }
}
