using System;
using System.Runtime.InteropServices;

namespace Main_App
{
    /// <summary>
    /// Mouse input made from touches (user32). Each call acts only when its generate flag is set.
    /// </summary>
    public static class VirtualMouse
    {
        private const uint MOUSEEVENTF_LEFTDOWN = 0x0002;
        private const uint MOUSEEVENTF_LEFTUP = 0x0004;
        private const uint MOUSEEVENTF_RIGHTDOWN = 0x0008;
        private const uint MOUSEEVENTF_RIGHTUP = 0x0010;

        [DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);

        [DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, int dx, int dy, uint dwData, UIntPtr dwExtraInfo);

        /// <summary>
        /// Set while a modal file dialog is open: a left press is released at once, so a touch
        /// clicks instead of dragging.
        /// </summary>
        public static bool MOUSE_LEFT_DOWN_AUTO_UP { get; set; }

        public static void MoveTo(int x, int y, bool generate)
        {
            if (generate) SetCursorPos(x, y);
        }

        public static void LeftDown(bool generate)
        {
            if (!generate) return;
            mouse_event(MOUSEEVENTF_LEFTDOWN, 0, 0, 0, UIntPtr.Zero);
            if (MOUSE_LEFT_DOWN_AUTO_UP) mouse_event(MOUSEEVENTF_LEFTUP, 0, 0, 0, UIntPtr.Zero);
        }

        public static void LeftUp(bool generate)
        {
            if (generate) mouse_event(MOUSEEVENTF_LEFTUP, 0, 0, 0, UIntPtr.Zero);
        }

        public static void RightDown(bool generate)
        {
            if (generate) mouse_event(MOUSEEVENTF_RIGHTDOWN, 0, 0, 0, UIntPtr.Zero);
        }

        public static void RightUp(bool generate)
        {
            if (generate) mouse_event(MOUSEEVENTF_RIGHTUP, 0, 0, 0, UIntPtr.Zero);
        }
    }
}
