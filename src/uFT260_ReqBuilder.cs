using System;
using System.Runtime.InteropServices;

namespace Main_App
{
    /// <summary>
    /// Builds the HID reports of the FT260 USB-to-I2C bridge (FTDI AN_394): feature reports for the
    /// system settings (0xA1), GPIO (0xB0) and I2C status (0xC0), the I2C read request (0xC2) and
    /// the I2C write reports (0xD0..0xDE). Feature reports are sized GetMaxFeatureReportLength.
    /// </summary>
    public class uFT260_ReqBuilder
    {
        /// <summary>
        /// I2C condition flags of a read or write request.
        /// </summary>
        public enum I2CConditions : byte
        {
            None = 0x00,
            START = 0x02,
            STOP = 0x04,
            START_AND_STOP = 0x06,
        }

        private const byte SYSTEM_SETTING_REPORT_ID = 0xA1;
        private const byte GPIO_REPORT_ID = 0xB0;
        private const byte I2C_STATUS_REPORT_ID = 0xC0;
        private const byte I2C_READ_REQUEST_REPORT_ID = 0xC2;
        private const byte I2C_DATA_REPORT_ID_MIN = 0xD0;

        private const byte REQ_SET_I2C_MODE = 0x02;
        private const byte REQ_I2C_RESET = 0x20;
        private const byte REQ_SET_I2C_CLOCK_SPEED = 0x22;

        // GPIO0 is SCL and GPIO1 is SDA while I2C is disabled.
        private const byte GPIO_SCL = 0x01;
        private const byte GPIO_SDA = 0x02;

        public int GetMaxFeatureReportLength { get; set; }

        public byte Get_Control_ReportID()
        {
            return SYSTEM_SETTING_REPORT_ID;
        }

        /// <summary>
        /// System status; byte 1 is the chip mode and byte 5 is 1 while I2C is enabled.
        /// </summary>
        public byte[] BuildGetStateRequest()
        {
            return FeatureReport(SYSTEM_SETTING_REPORT_ID);
        }

        public byte[] BuildEnableI2C(bool enable)
        {
            byte[] report = FeatureReport(SYSTEM_SETTING_REPORT_ID);
            report[1] = REQ_SET_I2C_MODE;
            report[2] = (byte)(enable ? 1 : 0);
            return report;
        }

        public byte[] BuildI2CReset()
        {
            byte[] report = FeatureReport(SYSTEM_SETTING_REPORT_ID);
            report[1] = REQ_I2C_RESET;
            return report;
        }

        /// <summary>
        /// The speed is given in Hz and sent in kHz, low byte first.
        /// </summary>
        public byte[] BuildI2CSpeedRequest(uint speed_hz)
        {
            ushort speed_khz = (ushort)(speed_hz / 1000);
            byte[] report = FeatureReport(SYSTEM_SETTING_REPORT_ID);
            report[1] = REQ_SET_I2C_CLOCK_SPEED;
            report[2] = (byte)(speed_khz & 0xFF);
            report[3] = (byte)(speed_khz >> 8);
            return report;
        }

        /// <summary>
        /// I2C status; byte 1 holds the bus status bits (see uFT260_I2C_Status).
        /// </summary>
        public byte[] BuildI2CStatusRequest()
        {
            return FeatureReport(I2C_STATUS_REPORT_ID);
        }

        /// <summary>
        /// | ReportID 0xD0+n | slave | condition | length | data, padded to 4 * (n + 1) bytes |
        /// </summary>
        public byte[] BuildWriteRequest(int i2c_addr, I2CConditions condition, byte[] data, int offset, int length)
        {
            int reportIndex = (length - 1) / 4;
            byte[] report = new byte[4 + 4 * (reportIndex + 1)];
            report[0] = (byte)(I2C_DATA_REPORT_ID_MIN + reportIndex);
            report[1] = (byte)i2c_addr;
            report[2] = (byte)condition;
            report[3] = (byte)length;
            Buffer.BlockCopy(data, offset, report, 4, length);
            return report;
        }

        /// <summary>
        /// | 0xC2 | slave | condition | length (2, low byte first) |; the data comes back in input
        /// reports | ReportID | length | data |.
        /// </summary>
        public byte[] BuildReadRequest(int i2c_addr, I2CConditions condition, int length)
        {
            byte[] report = new byte[5];
            report[0] = I2C_READ_REQUEST_REPORT_ID;
            report[1] = (byte)i2c_addr;
            report[2] = (byte)condition;
            report[3] = (byte)(length & 0xFF);
            report[4] = (byte)(length >> 8);
            return report;
        }

        /// <summary>
        /// GPIO | 0xB0 | GPIO0-5 value | GPIO0-5 direction | GPIOA-H value | GPIOA-H direction |.
        /// </summary>
        public byte[] BuildI2C_IO_get()
        {
            return FeatureReport(GPIO_REPORT_ID);
        }

        /// <summary>
        /// Releases SCL and SDA: both pins back to inputs.
        /// </summary>
        public byte[] BuildI2C_IO_InitStateSet()
        {
            return GpioReport(0, 0);
        }

        /// <summary>
        /// Drives SCL high with SDA held low, the first half of a stop condition.
        /// </summary>
        public byte[] BuildI2C_IO_StopCondition_SCL()
        {
            return GpioReport(GPIO_SCL, GPIO_SCL | GPIO_SDA);
        }

        /// <summary>
        /// Then drives SDA high while SCL is high: the stop condition.
        /// </summary>
        public byte[] BuildI2C_IO_StopCondition_SDA()
        {
            return GpioReport(GPIO_SCL | GPIO_SDA, GPIO_SCL | GPIO_SDA);
        }

        private byte[] GpioReport(int value, int direction)
        {
            byte[] report = FeatureReport(GPIO_REPORT_ID);
            report[1] = (byte)value;
            report[2] = (byte)direction;
            return report;
        }

        private byte[] FeatureReport(byte reportId)
        {
            byte[] report = new byte[GetMaxFeatureReportLength];
            report[0] = reportId;
            return report;
        }
    }

    /// <summary>
    /// The FT260 I2C status report (0xC0): report ID, then the bus status bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct uFT260_I2C_Status
    {
        public byte ReportID;
        public byte I2CBusStatus;

        public bool Busy => (I2CBusStatus & 0x01) != 0;
        public bool Error => (I2CBusStatus & 0x02) != 0;
        public bool ANAK => (I2CBusStatus & 0x04) != 0;
        public bool Arbitration => (I2CBusStatus & 0x10) != 0;
        public bool IDLE => (I2CBusStatus & 0x20) != 0;
        public bool BusBusy => (I2CBusStatus & 0x40) != 0;
    }
}
