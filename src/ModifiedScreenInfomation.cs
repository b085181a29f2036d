/*
 * Builds a per-monitor snapshot that pairs a WinForms Screen with the display's current device
 * mode, read through the Win32 EnumDisplaySettings call. The constructor does all the work once.
 * It fills a DEVMODE for the screen's device name, derives a scaling ratio from the device-mode
 * pixel width over the width the Screen reports, and stores bounds taken from the device-mode
 * position and size. ModifiedScreens builds a fresh snapshot on every property read, for the
 * primary screen or for all screens, so the values reflect the display state at the time of the
 * read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Management;


namespace Main_App
{
    public class ModifiedScreenInfo
    {
        /// <summary>
        /// The sequential ANSI layout follows the native DEVMODE field order so the marshaller can
        /// copy it both ways. Reordering, retyping or removing a field shifts every later offset
        /// and corrupts what the native call writes back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct DEVMODE
        {
            const int CCHDEVICENAME = 32;
            const int CCHFORMNAME = 32;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            /// <summary>
            /// For display devices, these position fields, orientation and fixed output fill the
            /// native union that printers use for paper settings. Here they give the monitor's
            /// top-left corner on the virtual desktop.
            /// </summary>
            public int dmPositionX;
            public int dmPositionY;
            public ScreenOrientation dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        };

        /// <summary>
        /// With no CharSet given, the import binds to the ANSI entry point, which matches the ANSI
        /// DEVMODE layout above.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool EnumDisplaySettings(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode);

        public Screen CurrentScreen { get; private set; }
        public Rectangle Bounds { get; private set; }
        public Rectangle WorkingArea { get; private set; }
        public DEVMODE DM_Info { get; private set; }

        // opt.
        public decimal Scaling { get; private set; }

        // Temp.
        public double TmpWidth { get; private set; }
        public double TmpHeight { get; private set; }

        /// <summary>
        /// Every property is fixed here, so a display change needs a new instance.
        /// </summary>
        public ModifiedScreenInfo(Screen src)
        {
            CurrentScreen = src;
            DEVMODE dm = new DEVMODE();
            // The native call reads dmSize to learn how large a structure the caller passed, so it
            // must be set before the call.
            dm.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            // -1 asks for the current settings rather than an indexed mode. The boolean result is
            // not checked, so on failure the fields stay zero, giving Scaling 0 and an empty
            // Bounds at 0,0.
            EnumDisplaySettings(src.DeviceName, -1, ref dm);
            // calc scaling value.
            decimal scaleVal = Math.Round(decimal.Divide(dm.dmPelsWidth, src.Bounds.Width), 2);
            DM_Info = dm;
            Scaling = scaleVal;

            // adapt scaling value
            int adaptW = DM_Info.dmPelsWidth;
            int adaptH = DM_Info.dmPelsHeight;
            decimal tempW = (decimal)src.WorkingArea.Width;
            decimal tempH = (decimal)src.WorkingArea.Height;
            // The working area is scaled by the same ratio, e.g. a width of 1240 times 1.5 gives
            // 1860. The result is kept only in these doubles.
            TmpWidth = src.WorkingArea.Width * decimal.ToDouble(scaleVal);
            TmpHeight = src.WorkingArea.Height * decimal.ToDouble(scaleVal);
            // new screen info.
            Bounds = new Rectangle(new Point(DM_Info.dmPositionX, DM_Info.dmPositionY), new System.Drawing.Size(adaptW, adaptH));
            WorkingArea = new Rectangle(new Point(src.WorkingArea.X, src.WorkingArea.Y), new System.Drawing.Size((int)tempW, (int)tempH));
        }

        /// <summary>
        /// 현재 스크린에 대한 표시 메서드.
        /// </summary>
        public override string ToString()
        {
            string val = "";
            val += "\t OrgM : " + CurrentScreen.ToString();
            val += "\r\n\t Scaling : " + Scaling.ToString();
            val += "\r\n\t Rect : " + Bounds.ToString();
            val += "\r\n\t WorkingArea : " + WorkingArea.ToString();
            // Each later line starts with CRLF and a tab, so the block indents under a heading
            // when logged.
            val += String.Format("\r\n\t dm info1 > dmW : {0}, dmH : {1}, dmX : {2}, dmY : {3}, ", DM_Info.dmPelsWidth, DM_Info.dmPelsHeight, DM_Info.dmPositionX, DM_Info.dmPositionY);
            val += "dmSize : " + DM_Info.dmSize + ", dmPer : " + DM_Info.dmBitsPerPel;
            val += String.Format("\r\n\t dm info2 > dmPW : {0}, dmPH : {1}, ", DM_Info.dmPanningWidth, DM_Info.dmPanningHeight);
            val += "dmDV : " + String.Format("0x{0:X4}", DM_Info.dmDriverVersion) + ", ";
            val += "dmSV : " + String.Format("0x{0:X4}", DM_Info.dmSpecVersion) + ", ";
            val += "dN : " + DM_Info.dmDeviceName;

            return val;
        }
    }

    public static class ModifiedScreens
    {
        /// <summary>
        /// Each read runs the native query again and returns a new object.
        /// </summary>
        public static ModifiedScreenInfo PrimaryScreen => new ModifiedScreenInfo(System.Windows.Forms.Screen.PrimaryScreen);

        /// <summary>
        /// 현재 환경의 모든 모니터 정보 인스턴스를 생성하여 리턴.
        /// </summary>
        public static Dictionary<int, ModifiedScreenInfo> AllScreens
        {
            get
            {
                // A new dictionary is built on every read. Keys run from 0 to count-1 in
                // Screen.AllScreens order, so key 0 is whichever screen that array lists first.
                Dictionary<int, ModifiedScreenInfo> dirScreen = new Dictionary<int, ModifiedScreenInfo>();
                for (int i = 0; i < System.Windows.Forms.Screen.AllScreens.Length; i++)
                {
                    ModifiedScreenInfo src = new ModifiedScreenInfo(System.Windows.Forms.Screen.AllScreens[i]);
                    dirScreen.Add(i, src);
                }
                return dirScreen;
            }
        }
    }
}
