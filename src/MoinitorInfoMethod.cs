/*
 * Builds short text labels for screens from ModifiedScreens, used as display names and as the
 * dictionary keys in MonitorInfos.
 */
using System;

namespace Main_App
{
    public static class MoinitorInfoMethod
    {
        public static int MonitorCount()
        {
            return ModifiedScreens.AllScreens.Count;
        }

        /// <summary>
        /// Monitor Index Setting 표시항목에 대하여 단위 Screen Item 에 대한 모니터링 정보를 표시
        /// </summary>
        /// <param name="screen_source"></param>
        /// <returns></returns>
        public static string MonitorInfoText(ModifiedScreenInfo screen_source)
        {
            // Every backslash and dot is stripped from the device name, then the bounds are
            // appended as start and end corners. For example, \\.\DISPLAY1 at 1920,0 with size
            // 1920x1080 gives DISPLAY1 > [1920,0 ~ 3840,1080]. MonitorInfos matches saved lists
            // against this text, so changing the format changes the keys.
            String screenInfoStr = "";
            screenInfoStr = screen_source.CurrentScreen.DeviceName;
            screenInfoStr = screenInfoStr.Replace("\\", "");
            screenInfoStr = screenInfoStr.Replace(".", "");

            String strStartPX = screen_source.Bounds.X.ToString();
            String strEndPX = (screen_source.Bounds.X + screen_source.Bounds.Width).ToString();
            String strStartPY = screen_source.Bounds.Y.ToString();
            String strEndPY = (screen_source.Bounds.Y + screen_source.Bounds.Height).ToString();
            screenInfoStr = screenInfoStr + " > [" + strStartPX + "," + strStartPY + " ~ " + strEndPX + "," + strEndPY + "]";
            return screenInfoStr;
        }

        public static string MonitorInfoTextSummary(ModifiedScreenInfo screen_source)
        {
            // Applies the same stripping, then DISPLAY becomes DSP( and a closing ) is appended,
            // so DISPLAY2 becomes DSP(2).
            return screen_source.CurrentScreen.DeviceName.Replace("\\", "").Replace(".", "").Replace("DISPLAY", "DSP(") + ")";
        }


    }
}
