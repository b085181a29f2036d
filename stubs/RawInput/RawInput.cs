// Stand-in for RawInput.Sharp (Linearstar.Windows.RawInput and .Native), which no package registry
// serves. It holds only what Main_App.cs, DevItemInfo.cs and MousePointBuilder.cs use: the mouse
// and digitizer input data with the fields the program reads. Reading WM_INPUT data needs Windows'
// raw input API, which this stand-in does not call, so no input is ever received.
using System;
using Linearstar.Windows.RawInput.Native;

namespace Linearstar.Windows.RawInput
{
    public abstract class RawInputData
    {
        /// <summary>
        /// Returns null: the stand-in reads no raw input from the handle.
        /// </summary>
        public static RawInputData FromHandle(IntPtr lParam)
        {
            return null;
        }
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
