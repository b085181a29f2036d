using System;
using System.Runtime.InteropServices;

namespace Main_App
{
    /// <summary>
    /// Width of a register value in bits; the value is the bit count (the bit pickers cast it to
    /// int for the number of check boxes).
    /// </summary>
    public enum CustomBitPickSize
    {
        BIT_UNKNOWN = 0,
        BIT_16 = 16,
        BIT_32 = 32,
    }

    /// <summary>
    /// The bit picker the grids put in their row details as "_rduc_BitPicker" and set through
    /// PickerHexValue: the hex bit picker under this name.
    /// </summary>
    public class RDUC_BitPickerControl : RDUC_HexBitPickerControl
    {
    }

    /// <summary>
    /// The Win32 COPYDATASTRUCT that WM_COPYDATA carries (CommWinAPI.SendMessage).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CopyDataStruct
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }
}
