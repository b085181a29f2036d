using System;

namespace Main_App
{
    /// <summary>
    /// How the touch controller is reached. USB_HID is the direct HID link, USB_HID_TO_I2C the
    /// FT260 bridge to the controller's I2C slave.
    /// </summary>
    [Serializable]
    public enum INTERFACE_MODE
    {
        USB_UNKNOWN = 0,
        USB_HID,
        USB_HID_TO_I2C,
        USB_SPI,
        USB_UART,
        TOUCH_I2C,
        TOUCH_UART,
        RS485,
        TCPIP,
    }

    /// <summary>
    /// Result of a communicator's interface set-up; nothing is sent on the bus until INIT_SUCCESS.
    /// </summary>
    [Serializable]
    public enum INTERFACE_INIT_STATE
    {
        INIT_FAIL = 0,
        INIT_SUCCESS,
    }

    /// <summary>
    /// Register width of the host board: 16-bit units with 2-byte addresses, or 32-bit units with
    /// 4-byte addresses.
    /// </summary>
    [Serializable]
    public enum HOST_UNIT
    {
        BIT_SIZE_16 = 0,
        BIT_SIZE_32,
    }

    /// <summary>
    /// Queue priority of a communication request. HIGHEST (HID to I2C) and HIGH_EXCLUSION (HID) go
    /// to the high-priority list, HIGH to the front of the normal list, NORMAL to its end.
    /// </summary>
    [Serializable]
    public enum Communication_Priorty
    {
        NORMAL = 0,
        HIGH,
        HIGH_EXCLUSION,
        HIGHEST,
    }

    /// <summary>
    /// Run mode of the controller's flash code, read from the state information word.
    /// </summary>
    [Serializable]
    public enum FLASH_RUN_MODE
    {
        NONE = 0,
        BOOTLOADER,
        APPLICATION,
        UNKNOWN_MODE,
    }

    public enum DownloadWorkerStep
    {
    }

    public enum DEBUG_RW_TYPE
    {
    }
}
