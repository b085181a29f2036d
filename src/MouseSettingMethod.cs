/*
 * Builds the label table for the daemon report types: it walks the DaemonReportType values in
 * Enum.GetValues order and maps each known one to one of the public label strings. The labels are
 * read on every call, so changing them changes the tables built afterwards.
 */
using Main_App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    public static class MouseSettingMethod
    {
        // list const strings
        public static String MouseModeString_None = "Report Off";
        public static String MouseModeString_Emulation = "Emulation";
        public static String MouseModeString_WindowTouch = "Multi Touch";
        public static String MouseModeString_GenerateMouse = "Generate by Daemon";
        public static String MouseModeString_Descriptor = "Mouse Descriptor";
        public static String MouseModeString_Auto = "Auto";
        /// <summary>
        /// Values without a case hit the continue and get no entry. The generate-by-daemon label
        /// gets " (*)" appended when DaemonMouseGenTypeSelector.GetGenType() returns 0, giving
        /// "Generate by Daemon (*)"; the check runs on each call, so the label follows the current
        /// gen type.
        /// </summary>
        public static Dictionary<DaemonReportType, String> getSelectionDictionary()
        {
            var values = Enum.GetValues(typeof(DaemonReportType)).Cast<DaemonReportType>();
            Dictionary<DaemonReportType, String> dic = new Dictionary<DaemonReportType, String>();
            dic.Clear();
            // make mouse report type items
            String strTemp = "";
            foreach (DaemonReportType mode in values)
            {
                // expression to map a little bit strings mapped with enum report item
                switch (mode)
                {
                    case DaemonReportType.None: strTemp = MouseModeString_None; break;
                    case DaemonReportType.WindowTouch: strTemp = MouseModeString_WindowTouch; break;
                    case DaemonReportType.Emulation: strTemp = MouseModeString_Emulation; break;
                    case DaemonReportType.GenerateMouse:
                        strTemp = MouseModeString_GenerateMouse;
                        if (DaemonMouseGenTypeSelector.GetGenType() == 0)
                        {
                            strTemp += " (*)";
                        }
                        break;
                    case DaemonReportType.Descriptor: strTemp = MouseModeString_Descriptor;  break;
                    case DaemonReportType.Auto: strTemp = MouseModeString_Auto; break;
                    default: continue;
                }
                dic.Add(mode, strTemp);
            }
            return dic;
        }
    }
}
