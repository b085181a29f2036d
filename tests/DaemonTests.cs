using System;
using System.Collections.Generic;
using System.IO;
using Linearstar.Windows.RawInput;
using Linearstar.Windows.RawInput.Native;
using Stubs.TouchController;
using Xunit;

namespace Main_App.Tests
{
    /// <summary>
    /// The daemon side: its settings and per-device profiles, kept under the program's
    /// DaemonFileDef folders (set to a fresh folder for each test), and the touch-to-mouse report
    /// builder.
    /// </summary>
    public class DaemonTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "TouchStudioDaemon_" + Guid.NewGuid().ToString("N"));

        public DaemonTests()
        {
            DaemonFileDef.SUB_PROPERTIES_PATH = root + "\\Daemon";
            DaemonFileDef.DEPTH_DEV_INFO_PATH = DaemonFileDef.SUB_PROPERTIES_PATH + "\\dev";
            DaemonFileDef.DEPTH_SETTINGS_PATH = DaemonFileDef.SUB_PROPERTIES_PATH + "\\setting";
        }

        public void Dispose()
        {
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        [Fact]
        public void Settings_SavedThenLoadedBackAsAtStart()
        {
            var saved = new DaemonSettingItems();
            saved.IdentifyEnable = true;
            saved.BeepInfo.Type = BeepType.Sound;
            saved.BeepInfo.BuzzerFreq = 1500;
            new DaemonSettingFileManagement(UserAccount.END_CUSTOMER).SaveFile(saved);

            DaemonSettingItems loaded = new DaemonSettingFileManagement(UserAccount.END_CUSTOMER).LoadFile();
            Assert.True(loaded.IdentifyEnable);
            Assert.Equal(BeepType.Sound, loaded.BeepInfo.Type);
            Assert.Equal(1500, loaded.BeepInfo.BuzzerFreq);

            // The daemon manager's copy.
            string ini = File.ReadAllText(DaemonFileDef.DEPTH_SETTINGS_PATH + "\\system_settings.ini");
            Assert.Contains("IDTF_ENABLE=ENABLE", ini);
            Assert.Contains("TYPE=SOUND", ini);
            Assert.Contains("BUZZ_FREQ=1500", ini);
        }

        private static Management_HID.USBDeviceInfo Device(string instance)
        {
            return new Management_HID.USBDeviceInfo(new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001,
                @"\\?\hid#vid_32d7&pid_0001#" + instance + "#{4d1e55b2-f16f-11cf-88cb-001111000030}"));
        }

        [Fact]
        public void DeviceProfile_KeepsTheMappingAndIndexForTheNextStart()
        {
            DaemonDestScreenInfos.PrimaryScreenItemInfo = new DestScreenItem { MouseGenType = 1, ResWidth = 32767, ResHeight = 32767 };
            var first = Device("7&1b2c&0&0000");

            var control = new DaemonVariableControl(UserAccount.END_CUSTOMER);
            control.SetDevList(new List<Management_HID.USBDeviceInfo> { first });
            var setup = new DevOprSetup { MouseGenMonitor_Idx = 1 };
            setup.DestScreenInfo.StartLocation_X = 16384;
            setup.DestScreenInfo.ResWidth = 16383;
            control.DevOprSetupItemsUpdate(setup, first.DevPath());

            // Next start, with a second device attached before the known one.
            var second = Device("7&3d4e&0&0000");
            var again = new DaemonVariableControl(UserAccount.END_CUSTOMER);
            again.SetDevList(new List<Management_HID.USBDeviceInfo> { second, first });

            DevItemInfo known = again.getDevSearch(first.DevPath());
            Assert.Equal(1, known.DevId);
            Assert.Equal(1, known.DevOprSetupItems.MouseGenMonitor_Idx);
            Assert.Equal(16384, known.DevOprSetupItems.DestScreenInfo.StartLocation_X);
            Assert.Equal(16383, known.DevOprSetupItems.DestScreenInfo.ResWidth);
            Assert.Equal(2, again.getDevSearch(second.DevPath()).DevId);
        }

        private static I2C_HID_MULTI_TOUCH_Type Report(params int[] fingers)
        {
            // Report id, the fingers as (contact id, x, y) with the tip bit set, then the tail
            // with the contact count and the scan time.
            int count = fingers.Length / 3;
            var raw = new List<byte> { 0x01 };
            for (int i = 0; i < fingers.Length; i += 3)
            {
                raw.AddRange(new byte[] { 0x01, (byte)fingers[i], (byte)fingers[i + 1], (byte)(fingers[i + 1] >> 8),
                                          (byte)fingers[i + 2], (byte)(fingers[i + 2] >> 8) });
            }
            if (count == 0) raw.AddRange(new byte[6]);
            raw.AddRange(new byte[] { 0x00, (byte)count, 0x10, 0x00 });
            return MousePointBuilder.MousePacketBuild(new RawInputDigitizerData { Hid = new RawHid { RawData = raw.ToArray() } });
        }

        [Fact]
        public void MousePointBuilder_TwoFingers_PointerFollowsTheFirstContactUntilItLifts()
        {
            var mouse = new MOUSE_POINT_Type();
            byte lastId = 255;
            ushort lastIds = 0;
            var points = new TOUCH_POINT_Type[MousePointBuilder.MAX_REPORT_FINGERS];

            // Contacts 3 and 5 touch: the pointer takes the first finger and presses.
            var report = Report(3, 1000, 2000, 5, 3000, 4000);
            MousePointBuilder.TCH_USB_MakeMouseReport(report, report.contactCount, ref mouse, ref lastId, ref lastIds, ref points);
            Assert.True(mouse.TipSwitchState.LeftButton);
            Assert.Equal(1000, mouse.wXpos);
            Assert.Equal(2000, mouse.wYpos);

            // The report lists contact 5 first: the pointer stays on contact 3.
            report = Report(5, 3100, 4100, 3, 1100, 2100);
            MousePointBuilder.TCH_USB_MakeMouseReport(report, report.contactCount, ref mouse, ref lastId, ref lastIds, ref points);
            Assert.True(mouse.TipSwitchState.LeftButton);
            Assert.Equal(1100, mouse.wXpos);
            Assert.Equal(2100, mouse.wYpos);

            // Contact 3 lifts: the pointer moves to contact 5 without pressing.
            report = Report(5, 3200, 4200);
            MousePointBuilder.TCH_USB_MakeMouseReport(report, report.contactCount, ref mouse, ref lastId, ref lastIds, ref points);
            Assert.False(mouse.TipSwitchState.LeftButton);
            Assert.Equal(3200, mouse.wXpos);

            // All lift: released where the last contact was.
            report = Report();
            MousePointBuilder.TCH_USB_MakeMouseReport(report, report.contactCount, ref mouse, ref lastId, ref lastIds, ref points);
            Assert.False(mouse.TipSwitchState.LeftButton);
            Assert.Equal(3200, mouse.wXpos);
            Assert.Equal(4200, mouse.wYpos);
            Assert.Equal(255, lastId);

            // A mouse report: a plain move is no touch, a left-button-up a release.
            Assert.Equal(TouchState.Unknown, MousePointBuilder.getTouchState(new RawInputMouseData { Mouse = new RawMouse { Buttons = RawMouseButtonFlags.None } }));
            Assert.Equal(TouchState.Release, MousePointBuilder.getTouchState(new RawInputMouseData { Mouse = new RawMouse { Buttons = RawMouseButtonFlags.LeftButtonUp } }));
        }
    }
}
