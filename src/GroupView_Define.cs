using System;

namespace Main_App
{
    /// <summary>
    /// Outcome of one group-data read, counted by the node view's statistics.
    /// </summary>
    public enum GROUP_DATA_READ_RESULT
    {
        SUCCESS = 0,
        READ_FAIL,
        COUNT_OVER,
        INVALID_DATA,
        CHECKSUM_ERROR,
    }

    /// <summary>
    /// Drawing type of a touch group, the seventh value of its packet.
    /// </summary>
    [Serializable]
    public enum DrawType
    {
        RESERVED_00 = 0,
    }

    /// <summary>
    /// One touch group as read from the device: its node rectangle, the node of the maximum signal
    /// and its drawing type.
    /// </summary>
    public class GroupViewPacket
    {
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int MaxSigRow_Drv { get; set; }
        public int MaxSigColumn_Sens { get; set; }
        public int Type { get; set; }
    }
}
