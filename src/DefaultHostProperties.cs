/*
 * Holds the default host bus settings and the serializable property objects that describe an
 * interface. HostProperties starts from the values in DefaultHostProperties, and
 * InterfaceInformation pairs a mode and init status with one HostProperties. ConnDevPropMethod
 * reads HostUnit from it to choose a device type.
 */
using System;

namespace Main_App
{
    public static class DefaultHostProperties
    {
        public static readonly byte SLAVE_ADDRESS        = 0x3c;
        public static readonly HOST_UNIT HOST_UNIT       = Main_App.HOST_UNIT.BIT_SIZE_32;
        public static readonly int ADDRESS_BYTE_LENGTH   = 4;
        public static readonly uint SPEED_HZ             = 1000000; // 1000kHz
    }

    [Serializable]
    public class HostProperties
    {
        public byte SlaveAddress { get; set; } = DefaultHostProperties.SLAVE_ADDRESS;
        public HOST_UNIT HostUnit { get; set; } = DefaultHostProperties.HOST_UNIT;
        public int AddrByteLength { get; set; } = DefaultHostProperties.ADDRESS_BYTE_LENGTH;
        public uint SpeedFreq_Hz { get; set; } = DefaultHostProperties.SPEED_HZ;

        /// <summary>
        /// Replaces all four settings together, with no range checks on address length or speed.
        /// </summary>
        public void setValue(byte slaveAddr, HOST_UNIT unit, int addrlen, uint speed_freq)
        {
            this.SlaveAddress = slaveAddr;
            this.HostUnit = unit;
            this.AddrByteLength = addrlen;
            this.SpeedFreq_Hz = speed_freq;
        }

        public override string ToString()
        {
            // The slave address is printed as two uppercase hex digits, so the default 0x3c shows
            // as "0x3C".
            var ret = "HostProperties -> "
                        + "SlaveAddr : ["   + string.Format("0x{0:X2}", this.SlaveAddress) + "]"
                        + " / UnitType : [" + Enum.GetName(typeof(HOST_UNIT), this.HostUnit)+ "]"
                        + " / AddrSize : [" + this.AddrByteLength.ToString() + "]";

            // The speed is converted to kHz as a double, so 1000000 Hz prints as "1000 kHz" and
            // 400500 Hz as "400.5 kHz" in the current culture.
            double showValue = (double)this.SpeedFreq_Hz;
            showValue /= (double)1000;

            return ret + " / SpeedFreq_Hz : [" + showValue.ToString() + " kHz]";
        }
    }

    [Serializable]
    public class InterfaceInformation
    {
        public INTERFACE_MODE Mode { get; set; }
        public INTERFACE_INIT_STATE Status { get; set; }

        /// <summary>
        /// A new instance therefore always starts with default host settings instead of null.
        /// </summary>
        public HostProperties HostProp { get; set; } = new HostProperties();
    }
}
