/*
 * Supplies the selected and unselected border, foreground and background brushes for device list
 * icons, taking each from application resources. Each backing field starts at an Unknown fallback
 * brush. A getter repeats the resource lookup while its field still holds that fallback and caches
 * the brush once a lookup returns one. A key that is never found keeps returning the fallback.
 */
using System.Windows.Media;

namespace Main_App
{
    public static class DevIconColor
    {
        //Class - Color <SolidColorBrush>
        public static SolidColorBrush Sel_BorderBrush { get { if (_sel_BorderBrush == Unknown_BorderBrush) { SolidColorBrush ret = GetColor("ColorCentral_DevListIcon_Selected_BorderBrush"); if (ret != null) _sel_BorderBrush = ret; }return _sel_BorderBrush; } }
        /// <summary>
        /// The check compares references: until a resource brush is stored, every get repeats the
        /// lookup, and a null result leaves the fallback in place.
        /// </summary>
        public static SolidColorBrush Sel_Foreground { get { if (_sel_Foreground == Unknown_Foreground) { SolidColorBrush ret = GetColor("ColorCentral_DevListIcon_Selected_Foreground"); if (ret != null) _sel_Foreground = ret; }return _sel_Foreground; } }
        public static SolidColorBrush Sel_Background { get { if (_sel_Background == Unknown_Background) { SolidColorBrush ret = GetColor("ColorCentral_DevListIcon_Selected_Background"); if (ret != null) _sel_Background = ret; }return _sel_Background; } }
        public static SolidColorBrush Empty_BorderBrush { get { if (_empty_BorderBrush == Unknown_BorderBrush) { SolidColorBrush ret = GetColor("ColorCentral_DevListIcon_Unselected_BorderBrush"); if (ret != null) _empty_BorderBrush = ret; }return _empty_BorderBrush; } }
        public static SolidColorBrush Empty_Foreground { get { if (_empty_Foreground == Unknown_Foreground) { SolidColorBrush ret = GetColor("ColorCentral_DevListIcon_Unselected_Foreground"); if (ret != null) _empty_Foreground = ret; }return _empty_Foreground; } }
        public static SolidColorBrush Empty_Background { get { if (_empty_Background == Unknown_Background) { SolidColorBrush ret = GetColor("ColorCentral_DevListIcon_Unselected_Background"); if (ret != null) _empty_Background = ret; }return _empty_Background; } }

        /// <summary>
        /// The fallback brushes also act as the "not yet resolved" markers for the lazy getters;
        /// border and foreground both use Brushes.LightGray.
        /// </summary>
        public static readonly SolidColorBrush Unknown_BorderBrush = Brushes.LightGray;
        public static readonly SolidColorBrush Unknown_Foreground = Brushes.LightGray;
        public static readonly SolidColorBrush Unknown_Background = Brushes.AntiqueWhite;
        /// <summary>
        /// Each field holds the fallback until its getter finds a resource brush.
        /// </summary>
        private static SolidColorBrush _sel_BorderBrush = Unknown_BorderBrush;
        private static SolidColorBrush _sel_Foreground = Unknown_Foreground;
        private static SolidColorBrush _sel_Background = Unknown_Background;
        private static SolidColorBrush _empty_BorderBrush = Unknown_BorderBrush;
        private static SolidColorBrush _empty_Foreground = Unknown_Foreground;
        private static SolidColorBrush _empty_Background = Unknown_Background;

        /// <summary>
        /// This is the one place resource keys are looked up; the getters treat a null result as
        /// "keep the fallback".
        /// </summary>
        private static SolidColorBrush GetColor(string res_key_name)
        {
            return ResourceGatherMethod.GetBrush_FromApplicationRes(res_key_name);
        }
    }
}
