namespace Main_App
{
    /// <summary>
    ///【 Touch Studio │ Device new Protocol │ Supported device list │ Capability list info (for main list display) 】
    /// 
    /// @ for SiW device
    /// 
    /// => Unlike previous devices, the SiW device does not operate based on the communication protocol of the Firmware inside the MCU. 
    ///    All commands from the host are mapped to the I2C registers inside the SiW and operate accordingly.
    ///    Therefore, initially, this device cannot be controlled by the Firmware. The Firmware that may be added later would be 
    ///    'Firmware operating via I2C commands,' and it might also be controllable by a module in the SiW.
    /// </summary>
    public class SIW_BOARD_INFO
    {   
        public const DeviceSectionType SEC_TYPE = DeviceSectionType.SiW;

        public const string NAME                = "SiW";

        /// <summary>
        /// Input and output reports are sized 0, so this device exchanges data only through feature
        /// reports.
        /// </summary>
        public const int REP_SIZE_IN            = 0;
        public const int REP_SIZE_OUT           = 0;
        /// <summary>
        /// Each feature report is 64 bytes. Any buffer built from these constants must use this
        /// size, because the in/out sizes give no usable length.
        /// </summary>
        public const int REP_SIZE_FEATURE       = 64;

        public const INTERFACE_MODE INTERFACE   = INTERFACE_MODE.USB_HID;
        
    }


}
