/*
 * Describes memory ranges as a start address and a length with a derived exclusive end, and groups
 * them into flash, RAM and information blocks. DeviceMemory is built for one memory type and fills
 * fixed layouts for THOR and SAPPHIRE, plus an optional specific range. GetMemoryInformation then
 * picks a range from that type and a given device and pairs them in a TargetMemory. Any pairing it
 * does not know yields a zero-length range at address 0.
 */
namespace Main_App
{
    /// <summary>
    /// Read-only pairing of a device with the range chosen for it; the setters are private, so it
    /// cannot change after construction.
    /// </summary>
    public class TargetMemory
    {
        public Devices device { get; private set; }
        public MemoryInformation memory { get; private set; }

        public TargetMemory(Devices device, MemoryInformation memory)
        {
            this.device = device;
            this.memory = memory;
        }
    }

    public class MemoryInformation
    {
        public uint StartAddress { get; private set; }
        public int Length { get; private set; }
        /// <summary>
        /// The end is one past the last byte: SAPPHIRE RAM at 0x20000000 with length 0x20000 ends
        /// at 0x20020000.
        /// </summary>
        public uint EndAddress { get { return StartAddress + (uint)(this.Length); } }

        public MemoryInformation(uint startaddress, int length)
        {
            this.StartAddress = startaddress;
            this.Length = length;
        }
    }

    public class MemoryBlocks
    {
        public MemoryInformation Flash { get; private set; }
        public MemoryInformation Ram { get; private set; }
        public MemoryInformation Information { get; private set; }

        /// <summary>
        /// Each argument is copied into a new range object, so the block never shares the caller's
        /// instances; a null argument throws NullReferenceException.
        /// </summary>
        public MemoryBlocks(MemoryInformation flash, MemoryInformation iram, MemoryInformation information)
        {
            this.Flash = new MemoryInformation(flash.StartAddress, flash.Length);
            this.Ram = new MemoryInformation(iram.StartAddress, iram.Length);
            this.Information = new MemoryInformation(information.StartAddress, information.Length);
        }
    }

    public class DeviceMemory
    {
        public MemoryBlocks MemoryBlocksThor { get; private set; }
        public MemoryBlocks MemoryBlocksSapphire { get; private set; }
        public MemoryInformation Specific { get; private set; }
        public MemoryType type { get; private set; }

        public DeviceMemory(MemoryType type, MemoryInformation specific = null)
        {
            this.type = type;

            // THOR has flash of length 0 and 0x8000 bytes of RAM at address 0, so a FLASH request
            // for THOR returns an empty range.
            this.MemoryBlocksThor = new MemoryBlocks(
                                                    flash:   new MemoryInformation(0, 0),
                                                    iram:    new MemoryInformation(0, 0x8000),
                                                    information: new MemoryInformation(0, 0)
                                                    );

            this.MemoryBlocksSapphire = new MemoryBlocks(
                                                        flash: new MemoryInformation(0, 0x00020000),
                                                        iram:  new MemoryInformation(0x20000000, 0x00020000),
                                                        information: new MemoryInformation(0, 0)
                                                        );
            // Without a specific range, Specific stays null and the SPECIFIC case of
            // GetMemoryInformation falls back to a zero range.
            if (specific != null)
            {
                this.Specific = new MemoryInformation(startaddress: specific.StartAddress, length: specific.Length);
            }
        }

        /// <summary>
        /// RAM and FLASH depend on the device, while SPECIFIC ignores it. Known cases return the
        /// stored range objects themselves, which callers cannot alter because their setters are
        /// private.
        /// </summary>
        public TargetMemory GetMemoryInformation(Devices device)
        {
            switch (this.type)
            {
                case MemoryType.RAM:
                    switch (device)
                    {
                        case Devices.THOR:
                            return new TargetMemory(device, this.MemoryBlocksThor.Ram);
                        case Devices.SAPPHIRE:
                            return new TargetMemory(device, this.MemoryBlocksSapphire.Ram);
                        default:
                            return new TargetMemory(device, new MemoryInformation(0, 0));
                    }
                case MemoryType.FLASH:
                    switch (device)
                    {
                        case Devices.THOR:
                            return new TargetMemory(device, this.MemoryBlocksThor.Flash);
                        case Devices.SAPPHIRE:
                            return new TargetMemory(device, this.MemoryBlocksSapphire.Flash);
                        default:
                            return new TargetMemory(device, new MemoryInformation(0, 0));
                    }

                case MemoryType.SPECIFIC:
                    if (this.Specific != null)
                    {
                        return new TargetMemory(device, this.Specific);
                    }
                    else
                    {
                        return new TargetMemory(device, new MemoryInformation(0, 0));
                    }
                default:
                    return new TargetMemory(device, new MemoryInformation(0, 0));
            }
        }
    }
}
