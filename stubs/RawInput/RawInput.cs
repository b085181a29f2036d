// Stand-in for RawInput.Sharp (Linearstar.Windows.RawInput and .Native), which no package registry
// serves. It holds only what Main_App.cs, DevItemInfo.cs, MousePointBuilder.cs and the main window's
// hook use: the mouse and digitizer input data with the fields the program reads, and the device
// registration. Registering devices and reading WM_INPUT data need Windows' raw input API, which
// this stand-in does not call, so no input is ever received.
using System;
using Linearstar.Windows.RawInput.Native;

namespace Linearstar.Windows.RawInput
{
    public abstract class RawInputData
    {
        /// <summary>
        /// The device the input came from.
        /// </summary>
        public RawInputDevice Device { get; set; }

        /// <summary>
        /// Returns null: the stand-in reads no raw input from the handle.
        /// </summary>
        public static RawInputData FromHandle(IntPtr lParam)
        {
            return null;
        }
    }

    public class RawInputDevice
    {
        public string DevicePath { get; set; }

        /// <summary>
        /// Does nothing: no raw input is registered here.
        /// </summary>
        public static void RegisterDevice(HidUsageAndPage usageAndPage, RawInputDeviceFlags flags, IntPtr hWndTarget)
        {
        }

        public static void UnregisterDevice(HidUsageAndPage usageAndPage)
        {
        }
    }

    /// <summary>
    /// A HID top-level collection by usage page and usage.
    /// </summary>
    public struct HidUsageAndPage
    {
        public static readonly HidUsageAndPage Mouse = new HidUsageAndPage(0x01, 0x02);
        public static readonly HidUsageAndPage TouchScreen = new HidUsageAndPage(0x0D, 0x04);

        public ushort UsagePage { get; }
        public ushort Usage { get; }

        public HidUsageAndPage(ushort usagePage, ushort usage)
        {
            UsagePage = usagePage;
            Usage = usage;
        }
    }

    /// <summary>
    /// Windows' RIDEV_* registration flags.
    /// </summary>
    [Flags]
    public enum RawInputDeviceFlags
    {
        InputSink = 0x00000100
    }

    public class RawInputMouseData : RawInputData
    {
        public RawMouse Mouse { get; set; }
    }

    public class RawInputDigitizerData : RawInputData
    {
        public RawHid Hid { get; set; }
    }
}

namespace Linearstar.Windows.RawInput.Native
{
    public class RawMouse
    {
        public RawMouseButtonFlags Buttons { get; set; }
    }

    public class RawHid
    {
        /// <summary>
        /// The HID report as received.
        /// </summary>
        public byte[] RawData { get; set; }
    }

    /// <summary>
    /// Button transitions of a mouse report; the values are Windows' RI_MOUSE_* flags.
    /// </summary>
    [Flags]
    public enum RawMouseButtonFlags
    {
        None = 0,
        LeftButtonUp = 0x0002,
        RightButtonDown = 0x0004,
        RightButtonUp = 0x0008
    }
}
