/*
 * Numeric codes for USB interface kinds and for HID/HID-to-I2C result states, where zero means an
 * unknown interface or success.
 */
namespace Main_App
{
    public enum USB_INTERFACE
    {
        USB_INTERFACE_UNKNOWN = 0,
        USB_INTERFACE_HID = 0x01,
        USB_INTERFACE_HID_TO_I2C = 0x02,
        USB_INTERFACE_UART = 0x03,
        USB_INTERFACE_SPI = 0x04,

    }

    public enum USB_ERROR_CODE
    {
        SUCCESS = 0,
        HID_ERROR_UNKNOWN = 1,
        HID_TO_I2C_ERROR_DISABLE = 2,
        HID_TO_I2C_ERROR_ONLY_UART_ENABLE = 3,
        HID_TO_I2C_ERROR_BOTH_ENABLE = 4,
    }
}
