using System;

namespace Main_App
{
    /// <summary>
    /// Chip family of the memory map (MemoryInformation).
    /// </summary>
    public enum Devices
    {
        SAPPHIRE = 0,
        THOR,
    }

    /// <summary>
    /// Reset asked for with a run-mode change: none (INACTIVE), a reset that takes effect (ACTIVE),
    /// or a reset pulse (PULSE).
    /// </summary>
    public enum CPU_RESET_MODE
    {
        INACTIVE = 0,
        ACTIVE,
        PULSE,
    }

    /// <summary>
    /// Which flash access a worker step is for.
    /// </summary>
    public enum FLASH_ACCESS_PROP_TYPE
    {
        UNKNOWN = 0,
        FW_DOWNLOAD,
        FLASH_004,
        FLASH_005,
        FLASH_019,
        FLASH_021,
        FLASH_023,
        FLASH_024,
        SAPPHIRE,
        SAPPHIRE_WITHYAFFS,
    }

    /// <summary>
    /// Interfaces a flash code supports (DeviceInformation.getInterfaceInfo).
    /// </summary>
    public class SupportInterface
    {
        public bool I2C { get; set; }
        public bool USB { get; set; }
        public bool SPI { get; set; }
        public bool UART { get; set; }
        public bool SUPPORT_PANEL_TEST { get; set; }
    }

    /// <summary>
    /// The device's state information word (DeviceInformation.Parsing_DeviceInfo).
    /// </summary>
    public class FlashRunningStateInfo
    {
        public FLASH_RUN_MODE Run_Mode { get; set; }
        public SupportInterface ApplicationSupport { get; set; }
        public SupportInterface BootloaderSupport { get; set; }
    }

    /// <summary>
    /// Type byte of a table entry in the application binary's description.
    /// </summary>
    public enum BinaryTableType
    {
        APP_PARAMETER = 1,
        APP_STORE_PARAM,
        APP_CHECKSUM_DATA,
    }

    /// <summary>
    /// One block to write: the bytes and their destination address.
    /// </summary>
    public class BinWrite_info
    {
        public byte[] wrData { get; set; }
        public uint Dest_Addr { get; set; }
        public BinaryTableType type { get; set; }
    }

    public enum CompleteAction
    {
    }

    /// <summary>
    /// Options of the download view, copied from its WriterRegister.
    /// </summary>
    public class DownloadProperties
    {
        public MemoryType Target { get; set; }
        public bool Erase { get; set; }
        public bool Verify { get; set; }
        public uint SpecificAddress { get; set; }
        public ushort SpecificLength { get; set; }
    }
}
