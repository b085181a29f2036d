using System.Collections.Generic;
using Stubs.TouchController;
using Xunit;

namespace Main_App.Tests
{
    public class HotPlugTests
    {
        private static Management_HID.USBDeviceInfo Device(string path)
        {
            return new Management_HID.USBDeviceInfo(new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, path));
        }

        [Fact]
        public void ScanComparison_FindsAttachedAndDetachedDevices()
        {
            // Two scans as the hot-plug thread compares them: B unplugged, C plugged in, A stays.
            var a = Device("dev-a");
            var b = Device("dev-b");
            var c = Device("dev-c");

            var changed = new NewGenDevList(new List<Management_HID.USBDeviceInfo> { a, b }, new List<Management_HID.USBDeviceInfo> { Device("dev-a"), c });
            Assert.True(changed.IsSuccess);
            Assert.False(changed.ListEqual);
            Assert.Equal(new[] { "dev-c" }, changed.AttachedDevices.ConvertAll(d => d.DevPath()).ToArray());
            Assert.Equal(new[] { "dev-b" }, changed.DetachedDevices.ConvertAll(d => d.DevPath()).ToArray());

            var same = new NewGenDevList(new List<Management_HID.USBDeviceInfo> { a, b }, new List<Management_HID.USBDeviceInfo> { b, a });
            Assert.True(same.ListEqual);
            Assert.Empty(same.AttachedDevices);
            Assert.Empty(same.DetachedDevices);
        }
    }
}
