/*
 * Looks up a key in the current WPF application's resources and returns it as a bitmap, solid
 * brush or style. Each method returns null when the key is missing, the value has another type, or
 * the lookup throws, as when Application.Current is null.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Main_App
{
    public static class ResourceGatherMethod
    {
        public static BitmapImage GetBitMapImage_FromApplicationRes(string key_name)
        {
            object check_resData = null;
            try
            {
                // TryFindResource returns null for an unknown key instead of throwing, and the
                // type test then rejects values of other types.
                check_resData = System.Windows.Application.Current.TryFindResource(key_name);
                if (
                    (check_resData != null)
                    && (check_resData is BitmapImage)
                   )
                {
                    return (BitmapImage)check_resData;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        public static SolidColorBrush GetBrush_FromApplicationRes(string key_name)
        {
            object check_resData = null;
            SolidColorBrush retValue = null;
            try
            {
                check_resData = System.Windows.Application.Current.TryFindResource(key_name);
                if (
                    (check_resData != null)
                    &&
                    (
                    (check_resData is Brush)
                    || (check_resData is SolidColorBrush)
                    || (check_resData is Color)
                    )
                   )
                {
                    // Any Brush is cast to SolidColorBrush, so a gradient or image brush throws
                    // InvalidCastException here, which the catch turns into null.
                    if (check_resData is Brush)
                    {
                        retValue = (SolidColorBrush)((Brush)check_resData);
                    }
                    else if (check_resData is SolidColorBrush)
                    {
                        retValue = (SolidColorBrush)check_resData;
                    }
                    else if (check_resData is Color)
                    {
                        // A Color resource is wrapped in a new brush on each call, so callers get
                        // distinct instances, while brush resources are returned as the shared
                        // object.
                        retValue = new SolidColorBrush((Color)check_resData);
                    }
                    return retValue;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        public static Style GetStyle_FromApplicationRes(string key_name)
        {
            object check_resData = null;
            try
            {
                check_resData = System.Windows.Application.Current.TryFindResource(key_name);
                if (
                    (check_resData != null)
                    && (check_resData is Style)
                   )
                {
                    return (Style)check_resData;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
    }
}
