/*
 * Maps a Visibility value to a border brush for WPF bindings, and maps a brush back. Visible gives
 * a yellow-green brush, any other Visibility gives a light gray one, and input that is not a
 * Visibility gives a transparent brush.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Main_App
{
    public class Cvt_VisibleToSubRegBorderBrush : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Visibility)
                if ((Visibility)value == Visibility.Visible)
                    return BorderBrush_AtVisible;
                else
                    return BorderBrush_AtCollapsed;

            return Brushes.Transparent;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The brush is compared by reference with the stored Visible brush, so only that
            // instance maps back to Visible and every other brush maps to Collapsed.
            if (value is Brush)
                if (((Brush)value) == BorderBrush_AtVisible)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;

            return false;
        }

        private static readonly Brush BorderBrush_AtVisible = Brushes.YellowGreen;
        private static readonly Brush BorderBrush_AtCollapsed = Brushes.LightGray;
    }
}
