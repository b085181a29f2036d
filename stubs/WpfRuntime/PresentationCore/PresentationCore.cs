// Run-time stand-in for WPF's PresentationCore under Mono (no WPF there), with what the tested
// program paths touch: the panel-test result colours (System.Windows.Media.Color and Colors), and
// the device items' icon brushes (Brush, SolidColorBrush, Brushes) and Visibility.
namespace System.Windows
{
    public enum Visibility
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2,
    }
}

namespace System.Windows.Media
{
    public abstract class Brush
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public Color Color { get; set; }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }
    }

    /// <summary>
    /// The named brushes the device icons use, with WPF's RGB values.
    /// </summary>
    public static class Brushes
    {
        public static SolidColorBrush LightGray { get; } = new SolidColorBrush(Color.FromRgb(0xD3, 0xD3, 0xD3));
        public static SolidColorBrush AntiqueWhite { get; } = new SolidColorBrush(Color.FromRgb(0xFA, 0xEB, 0xD7));
    }

    public struct Color
    {
        public byte A { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return new Color { A = 0xFF, R = r, G = g, B = b };
        }
    }

    /// <summary>
    /// The named colours the result view uses, with WPF's RGB values.
    /// </summary>
    public static class Colors
    {
        public static Color Black => Color.FromRgb(0x00, 0x00, 0x00);
        public static Color CadetBlue => Color.FromRgb(0x5F, 0x9E, 0xA0);
        public static Color HotPink => Color.FromRgb(0xFF, 0x69, 0xB4);
        public static Color Coral => Color.FromRgb(0xFF, 0x7F, 0x50);
        public static Color Yellow => Color.FromRgb(0xFF, 0xFF, 0x00);
        public static Color LimeGreen => Color.FromRgb(0x32, 0xCD, 0x32);
        public static Color Brown => Color.FromRgb(0xA5, 0x2A, 0x2A);
        public static Color Gray => Color.FromRgb(0x80, 0x80, 0x80);
    }
}
