namespace Main_App
{
    /// <summary>
    /// Connection constants of the FT260 HID-to-I2C host board.
    /// </summary>
    public static class Management_ConnectionItem
    {
        /// <summary>
        /// How many times the FT260 status is polled (about 1 ms apart) before a wait gives up.
        /// </summary>
        public const int FT260_CMD_RETRY_COUNT = 10;

        /// <summary>
        /// Chip mode of the FT260, set by its DCNF0/DCNF1 pins (system status byte 1, bits 0-1).
        /// </summary>
        public enum HOST_SUPPORT_TYPE
        {
            UNKNOWN = -1,
            BOTH_I2C_UART = 0,
            ONLY_I2C = 1,
            ONLT_UART = 2,
            SPEC_TWO_HID = 3,
        }
    }
}
