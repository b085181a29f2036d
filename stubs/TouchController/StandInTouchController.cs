// Stand-in for the touch controller hardware, which is not here: a HidSharp HidDevice whose
// stream answers the HID reports the program's two communicators send, from a memory-backed
// 32-bit address space. Connection.DirectHid answers Communicator_HID_BELVEVEX126's packets
// (output report 0x63 header, feature report 0x64 payload); Connection.HidToI2cBridge answers
// Communicator_HID_to_I2C as an FT260 bridge (system 0xA1, GPIO 0xB0, I2C status 0xC0, I2C read
// 0xC2 and write 0xD0..0xDE reports) with the controller on I2C slave 0x3C.
// Writes that come over the link also do what the firmware workers expect of the controller: a
// CPU reset (0x400DB030 bit 1 released, or the system reset word at 0xE000ED0C) restarts it in the
// run mode its boot pin (GPIO_OUT 0x400D4000 bit 4) selects and reports that mode in the state
// information word at 0x400DB004; a write into main flash while the flash controller's MODE
// register is not 0 is a command (erase a page, program a page from the page buffer, erase all),
// after which WSTATE reads 1.
using System;
using System.Collections.Generic;
using System.IO;
using HidSharp;

namespace Stubs.TouchController
{
    public class StandInTouchController : HidDevice
    {
        public enum Connection { DirectHid, HidToI2cBridge }

        private const int REPORT_LENGTH = 64;

        private readonly Dictionary<uint, byte> memory = new Dictionary<uint, byte>();
        private readonly int vendorId;
        private readonly int productId;
        private readonly string path;

        private Connection Link { get; }

        /// <summary>
        /// While false the touch controller behind the FT260 bridge, which still answers, gives its
        /// I2C transfers no acknowledge.
        /// </summary>
        public bool Answering { get; set; } = true;

        /// <summary>
        /// While true the FT260 bridge reports its I2C controller and the bus busy, whatever it is
        /// sent.
        /// </summary>
        public bool BusHeld { get; set; }

        public StandInTouchController(Connection link, int vendorId, int productId, string path)
        {
            Link = link;
            this.vendorId = vendorId;
            this.productId = productId;
            this.path = path;

            // Powered up running its application, with the boot pin high.
            WriteMemory(GPIO_OUT, BitConverter.GetBytes(BOOT_PIN), 0, 4);
            Restart();
        }

        // State information word: byte 3 is the run mode (DeviceInformation).
        private const uint STATE_INFO = 0x400DB004;
        private const byte RUN_IS_BOOT = 0xB7;
        private const byte RUN_IS_APPLICATION = 0xA1;

        // Reset: bit 1 of 0x400DB030 holds the CPU in reset; the system reset word at 0xE000ED0C
        // (the direct HID link's reset) restarts it at once.
        private const uint RESET_CONTROL = 0x400DB030;
        private const uint RESET_BIT = 0x2;
        private const uint SYSTEM_RESET = 0xE000ED0C;
        private const uint SYSTEM_RESET_WORD = 0x05FA0004;

        // Boot pin: GPIO4 high starts the application, low the bootloader.
        private const uint GPIO_OUT = 0x400D4000;
        private const uint BOOT_PIN = 0x10;

        // Flash: two 64 KiB main areas, each with its controller registers (4 bytes apart) and its
        // 128-byte page buffer; erased flash reads 0xFF.
        private const uint MAIN_FLASH_END = 0x20000;
        private const uint AREA_LENGTH = 0x10000;
        private const uint PAGE_LENGTH = 128;
        private const uint MODE_OFFSET = 0x03 * 4;
        private const uint WSTATE_OFFSET = 0x09 * 4;
        private const uint MODE_PROGRAM = 2;
        private const uint MODE_ERASE = 3;
        private const uint MODE_ALL_ERASE = 6;
        private const byte ERASED = 0xFF;

        private uint ReadWord(uint address) => BitConverter.ToUInt32(ReadMemory(address, 4), 0);

        private void WriteWord(uint address, uint value) => WriteMemory(address, BitConverter.GetBytes(value), 0, 4);

        private void Fill(uint address, uint length, byte value)
        {
            lock (memory)
            {
                for (uint i = 0; i < length; i++)
                    memory[address + i] = value;
            }
        }

        private void Restart()
        {
            byte mode = (ReadWord(GPIO_OUT) & BOOT_PIN) != 0 ? RUN_IS_APPLICATION : RUN_IS_BOOT;
            WriteMemory(STATE_INFO + 3, new[] { mode }, 0, 1);
        }

        /// <summary>
        /// A write that comes over the link: stored, unless it is a flash command, and then what
        /// the controller does on it.
        /// </summary>
        private void HostWrite(uint address, byte[] data, int offset, int length)
        {
            if (address < MAIN_FLASH_END)
            {
                uint area = address & ~(AREA_LENGTH - 1);
                uint registers = area == 0 ? 0x400D0000u : 0x400D1000u;
                uint mode = ReadWord(registers + MODE_OFFSET);
                if (mode != 0)
                {
                    uint page = address & ~(PAGE_LENGTH - 1);
                    if (mode == MODE_ERASE)
                        Fill(page, PAGE_LENGTH, ERASED);
                    else if (mode == MODE_PROGRAM)
                        WriteMemory(page, ReadMemory(area == 0 ? 0x30000u : 0x80000u, (int)PAGE_LENGTH), 0, (int)PAGE_LENGTH);
                    else if (mode == MODE_ALL_ERASE)
                        Fill(area, AREA_LENGTH, ERASED);
                    WriteWord(registers + WSTATE_OFFSET, 1);
                    return;
                }
            }

            uint resetBefore = ReadWord(RESET_CONTROL);
            WriteMemory(address, data, offset, length);
            if ((resetBefore & RESET_BIT) != 0 && (ReadWord(RESET_CONTROL) & RESET_BIT) == 0)
                Restart();
            else if (address == SYSTEM_RESET && ReadWord(SYSTEM_RESET) == SYSTEM_RESET_WORD)
                Restart();
        }

        public byte[] ReadMemory(uint address, int length)
        {
            byte[] data = new byte[length];
            lock (memory)
            {
                for (int i = 0; i < length; i++)
                {
                    byte value;
                    memory.TryGetValue(address + (uint)i, out value);
                    data[i] = value;
                }
            }
            return data;
        }

        public void WriteMemory(uint address, byte[] data, int offset, int length)
        {
            lock (memory)
            {
                for (int i = 0; i < length; i++)
                    memory[address + (uint)i] = data[offset + i];
            }
        }

        public override string DevicePath => path;
        public override int VendorID => vendorId;
        public override int ProductID => productId;
        public override int ReleaseNumberBcd => 0x0100;
        public override int GetMaxInputReportLength() => REPORT_LENGTH;
        public override int GetMaxOutputReportLength() => REPORT_LENGTH;
        public override int GetMaxFeatureReportLength() => REPORT_LENGTH;
        public override string GetFileSystemName() => path;

        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig)
        {
            if (Link == Connection.DirectHid)
                return new DirectHidStream(this);
            return new Ft260Stream(this);
        }

        /// <summary>
        /// What both protocols share: timeouts and the reports waiting to be read.
        /// </summary>
        private abstract class StandInStream : HidStream
        {
            protected readonly StandInTouchController controller;
            protected readonly Queue<byte[]> inputReports = new Queue<byte[]>();

            protected StandInStream(StandInTouchController controller) : base(controller)
            {
                this.controller = controller;
            }

            public override int ReadTimeout { get; set; } = 3000;
            public override int WriteTimeout { get; set; } = 3000;

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (inputReports.Count == 0)
                    throw new TimeoutException("No input report.");
                byte[] report = inputReports.Dequeue();
                int length = Math.Min(count, report.Length);
                Buffer.BlockCopy(report, 0, buffer, offset, length);
                return length;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                OnOutputReport(buffer, offset, count);
            }

            public override void GetFeature(byte[] buffer, int offset, int count)
            {
                OnGetFeature(buffer, offset, count);
            }

            public override void SetFeature(byte[] buffer, int offset, int count)
            {
                OnSetFeature(buffer, offset, count);
            }

            protected abstract void OnOutputReport(byte[] buffer, int offset, int count);
            protected abstract void OnGetFeature(byte[] buffer, int offset, int count);
            protected abstract void OnSetFeature(byte[] buffer, int offset, int count);
        }

        /// <summary>
        /// Header | 0x63 | seq | dir ('w' 0x77 / 'r' 0x72) | address (4) | length (2) |, then the
        /// payload | 0x64 | seq | data | as a set feature (write) or get feature (read).
        /// </summary>
        private class DirectHidStream : StandInStream
        {
            private const byte HEADER_REPORT_ID = 0x63;
            private const byte PAYLOAD_REPORT_ID = 0x64;
            private const byte DIR_WRITE = 0x77;
            private const byte DIR_READ = 0x72;

            private byte[] header;

            public DirectHidStream(StandInTouchController controller) : base(controller) { }

            protected override void OnOutputReport(byte[] b, int offset, int count)
            {
                if (b[offset] != HEADER_REPORT_ID)
                    throw new IOException("Unknown output report.");
                header = new byte[9];
                Buffer.BlockCopy(b, offset, header, 0, header.Length);
            }

            protected override void OnSetFeature(byte[] b, int offset, int count)
            {
                if (b[offset] != PAYLOAD_REPORT_ID || header == null || header[2] != DIR_WRITE || b[offset + 1] != header[1])
                    throw new IOException("Payload without its write header.");
                controller.HostWrite(BitConverter.ToUInt32(header, 3), b, offset + 2, BitConverter.ToUInt16(header, 7));
                header = null;
            }

            protected override void OnGetFeature(byte[] b, int offset, int count)
            {
                if (b[offset] != PAYLOAD_REPORT_ID || header == null || header[2] != DIR_READ)
                    throw new IOException("Read payload without its read header.");
                byte[] data = controller.ReadMemory(BitConverter.ToUInt32(header, 3), BitConverter.ToUInt16(header, 7));
                b[offset + 1] = header[1];
                Buffer.BlockCopy(data, 0, b, offset + 2, Math.Min(data.Length, count - 2));
                header = null;
            }
        }

        /// <summary>
        /// The FT260 in I2C-only mode (4-byte register addresses). An I2C write carries the
        /// address (low byte first) and then the data; a read returns the bytes from the address
        /// the last write set.
        /// </summary>
        private class Ft260Stream : StandInStream
        {
            private const byte SLAVE_ADDRESS = 0x3C;
            private const byte CHIP_MODE_I2C_ONLY = 0x01;
            private const int ADDRESS_BYTES = 4;

            private const byte STATUS_ERROR = 0x02;
            private const byte STATUS_ADDR_NACK = 0x04;
            private const byte STATUS_IDLE = 0x20;
            private const byte STATUS_HELD = 0x41;
            private const byte FLAG_START = 0x02;

            private bool i2cEnabled;
            private byte busStatus = STATUS_IDLE;
            private int speedKhz = 100;
            private readonly byte[] gpio = new byte[4];
            private uint pointer;
            private int addressBytesSeen;

            public Ft260Stream(StandInTouchController controller) : base(controller) { }

            protected override void OnGetFeature(byte[] b, int offset, int count)
            {
                switch (b[offset])
                {
                    case 0xA1:
                        b[offset + 1] = CHIP_MODE_I2C_ONLY;
                        b[offset + 5] = (byte)(i2cEnabled ? 1 : 0);
                        break;
                    case 0xB0:
                        Buffer.BlockCopy(gpio, 0, b, offset + 1, gpio.Length);
                        break;
                    case 0xC0:
                        b[offset + 1] = controller.BusHeld ? STATUS_HELD : busStatus;
                        b[offset + 2] = (byte)(speedKhz & 0xFF);
                        b[offset + 3] = (byte)(speedKhz >> 8);
                        break;
                    default:
                        throw new IOException("Unknown feature report.");
                }
            }

            protected override void OnSetFeature(byte[] b, int offset, int count)
            {
                switch (b[offset])
                {
                    case 0xA1:
                        if (b[offset + 1] == 0x02) i2cEnabled = b[offset + 2] != 0;
                        else if (b[offset + 1] == 0x20) busStatus = STATUS_IDLE;
                        else if (b[offset + 1] == 0x22) speedKhz = BitConverter.ToUInt16(b, offset + 2);
                        break;
                    case 0xB0:
                        Buffer.BlockCopy(b, offset + 1, gpio, 0, gpio.Length);
                        break;
                    default:
                        throw new IOException("Unknown feature report.");
                }
            }

            protected override void OnOutputReport(byte[] b, int offset, int count)
            {
                byte reportId = b[offset];
                if (!controller.Answering || !i2cEnabled || b[offset + 1] != SLAVE_ADDRESS)
                {
                    busStatus = STATUS_IDLE | STATUS_ERROR | STATUS_ADDR_NACK;
                    return;
                }

                if (reportId >= 0xD0 && reportId <= 0xDE)
                {
                    if ((b[offset + 2] & FLAG_START) != 0)
                    {
                        pointer = 0;
                        addressBytesSeen = 0;
                    }
                    int length = b[offset + 3];
                    int i = 0;
                    for (; i < length && addressBytesSeen < ADDRESS_BYTES; i++)
                        pointer |= (uint)b[offset + 4 + i] << (8 * addressBytesSeen++);
                    if (i < length)
                    {
                        controller.HostWrite(pointer, b, offset + 4 + i, length - i);
                        pointer += (uint)(length - i);
                    }
                }
                else if (reportId == 0xC2)
                {
                    int length = BitConverter.ToUInt16(b, offset + 3);
                    for (int done = 0; done < length; done += 60)
                    {
                        int chunk = Math.Min(60, length - done);
                        byte[] report = new byte[REPORT_LENGTH];
                        report[0] = (byte)(0xD0 + (chunk - 1) / 4);
                        report[1] = (byte)chunk;
                        Buffer.BlockCopy(controller.ReadMemory(pointer, chunk), 0, report, 2, chunk);
                        pointer += (uint)chunk;
                        inputReports.Enqueue(report);
                    }
                }
                else
                {
                    throw new IOException("Unknown output report.");
                }
                busStatus = STATUS_IDLE;
            }
        }
    }
}
