using System.Collections.Generic;
using System.Collections.Concurrent;
using HidSharp;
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
        public void ScanComparison_SameDevicesInAnotherOrderAreNoChange()
        {
            // Two scans as the hot-plug thread compares them, the same devices in another order.
            var a = Device("dev-a");
            var b = Device("dev-b");

            var same = new NewGenDevList(new List<Management_HID.USBDeviceInfo> { a, b }, new List<Management_HID.USBDeviceInfo> { b, a });
            Assert.True(same.ListEqual);
            Assert.Empty(same.AttachedDevices);
            Assert.Empty(same.DetachedDevices);
        }

        private class ScannedDevices : DeviceList
        {
            public volatile Device[] Devices = new Device[0];
            public override IEnumerable<Device> GetAllDevices() => Devices;
            public override bool AreDriversBeingInstalled => false;
        }

        [Fact]
        public void BootScan_ChangesAreReportedOnceHotPlugIsEnabledAgain()
        {
            // A worker pauses hot-plug and asks for a boot scan, during which the controller comes
            // back under another path; when the worker enables hot-plug again, the change is reported.
            var devices = new ScannedDevices();
            typeof(DeviceList).GetProperty("Local").SetValue(null, devices);
            var hid = new Management_HID();
            hid.DevConnItems_DefaultCheck();
            var first = hid.DevConnItems_Get()[0];
            devices.Devices = new Device[] { new StandInTouchController(StandInTouchController.Connection.DirectHid, first.VID, first.PID, "app") };

            var changes = new BlockingCollection<List<Management_HID.USBDeviceInfo>[]>();
            var bootScans = new BlockingCollection<List<Management_HID.USBDeviceInfo>>();
            hid.HidDeviceListChanged += (all, attached, detached) => changes.Add(new[] { attached, detached });
            hid.HidBootScanChanged += (all, attached, detached) => bootScans.Add(all);

            hid.HotPlugThread_Control(new RequestHotPlugThreadEnable(true, true));
            Assert.True(changes.TryTake(out var start, 5000));
            hid.HotPlugThread_Control(new RequestHotPlugThreadEnable(false));

            devices.Devices = new Device[] { new StandInTouchController(StandInTouchController.Connection.DirectHid, first.VID, first.PID, "boot") };
            hid.DeviceScanModeChange(new RequestHidDeviceBootScan_Control() { BootScanMode = SCAN_MODE.BootScan });
            Assert.True(bootScans.TryTake(out var bootList, 5000));
            Assert.Equal("boot", bootList[0].DevPath());

            hid.HotPlugThread_Control(new RequestHotPlugThreadEnable(true));
            Assert.True(changes.TryTake(out var after, 5000));
            Assert.Equal("boot", after[0][0].DevPath());
            Assert.Equal("app", after[1][0].DevPath());
            hid.HotPlugThread_Control(new RequestHotPlugThreadEnable(false));
        }
    }
}
