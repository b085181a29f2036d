/*
 * Decides how each zero-based bit index looks in a bit picker: both helpers single out the last
 * bit of every four-bit group, one with a visible margin and the other with the nibble brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Main_App
{
    public static class HexBitPickerMargin
    {
        public static Visibility GetVisibleControl(int bitIndex)
        {
            // Adding one puts indexes 3, 7, 11 on the boundary, so index 7 gives 8 % 4 == 0 and is
            // Visible, while index 6 collapses.
            if(((1+bitIndex) % 4)==0)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            };
        }
    }
    class HexBitPickerCtrl_Colors
    {
        public static readonly SolidColorBrush NoMark = new SolidColorBrush(Colors.White);
        public static readonly SolidColorBrush WordMark = new SolidColorBrush(Colors.LightGreen);
        public static readonly SolidColorBrush HWordMark = new SolidColorBrush(Colors.LightGreen);
        public static readonly SolidColorBrush ByteMark = new SolidColorBrush(Colors.PaleTurquoise);
        public static readonly SolidColorBrush NibbleMark = new SolidColorBrush(Colors.PaleGoldenrod);

        public static SolidColorBrush GetColor(int bitIndex)
        {
            // This is the same boundary rule as the margin helper, so index 3 gets NibbleMark and
            // indexes 0 to 2 get NoMark.
            int blockSize = 1 + bitIndex;
            SolidColorBrush returnValue = NoMark;
            if((blockSize % 4) ==0)
            {
                returnValue = NibbleMark;
            }
            else
            {
                returnValue = NoMark;
            }
            return returnValue;
        }
    }
}
