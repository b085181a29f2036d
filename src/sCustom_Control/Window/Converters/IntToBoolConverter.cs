/*
 * WPF value converters: one maps an int to a flag that is false only for 1, the other maps an
 * Xceed WindowState to a bool and back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Main_App.sCustom_Control.Window.Converters
{
    class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only exactly 1 gives false, and 0, 2 or any other int gives true; the unboxing cast
            // throws if value is not a boxed int.
            if ((int)value == 1)
                return false;
            else
                return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A bool comes back unchanged as a bool, while any other input yields the int 0.
            if (value is bool)
            {
                if ((bool)value == false)
                    return false;
                else
                    return true;
            }
            else
                return 0;
        }
    }
    public class WindowStateToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True only for Open; here and in ConvertBack, the casts throw on a value of the wrong
            // type.
            return (Xceed.Wpf.Toolkit.WindowState)value == Xceed.Wpf.Toolkit.WindowState.Open;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? Xceed.Wpf.Toolkit.WindowState.Open : Xceed.Wpf.Toolkit.WindowState.Closed;
        }
    }
}
