using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Main_App
{
    /// <summary>
    /// Direction of the finger-swipe guidance. Unknown shows none.
    /// </summary>
    public enum FingerMoveDir
    {
        Unknown = 0,
        Horizontal,
        Vertical,
        Both,
    }

    /// <summary>
    /// State and percent (0 to 100) of one axis of the ordering guidance.
    /// </summary>
    public class OrderingProgressInfo
    {
        public MoveStatus OrderDirInfo { get; set; } = MoveStatus.MS_UNKNOWN;
        public double PercentValue { get; set; } = 0;
    }

    /// <summary>
    /// Sizes of the finger-moving areas, taken when the main grid is resized.
    /// </summary>
    public class FingerStageAreaInfos
    {
        public Size FingerMoveAreaHorizontal { get; set; } = new Size(0, 0);
        public Size FingerMoveAreaVertical { get; set; } = new Size(0, 0);
        public Size MainGridSize { get; set; } = new Size(0, 0);

        public void DebuggingOutput()
        {
            Console.WriteLine("<<[FingerStageAreaInfos]>>> Main : W : " + MainGridSize.Width.ToString("0.000") + " / H : " + MainGridSize.Height.ToString("0.000"));
            Console.WriteLine("\t Horizontal : W : " + FingerMoveAreaHorizontal.Width.ToString("0.000") + " / H : " + FingerMoveAreaHorizontal.Height.ToString("0.000"));
            Console.WriteLine("\t Vertical : W : " + FingerMoveAreaVertical.Width.ToString("0.000") + " / H : " + FingerMoveAreaVertical.Height.ToString("0.000"));
        }
    }

    public static class FingerImagePath
    {
        public static readonly string IMAGE_SOURCE_FINGER = "/Resource/Finger/Finger.png";
    }

    public static class OrderingColorDef
    {
        public static readonly SolidColorBrush BorderBrush_AtTrue = new SolidColorBrush(Colors.LimeGreen);
        public static readonly SolidColorBrush BorderBrush_AtFalse = new SolidColorBrush(Colors.White);
    }

    public static class EnumerableExtension
    {
        public static bool IsAny<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }
    }
}
