// Stand-in for DynamicDataDisplay (Microsoft Research D3; namespaces
// Microsoft.Research.DynamicDataDisplay, .Charts, .DataSources, .Common and .ViewportRestrictions),
// which no package registry serves. It holds only what LineGraphWindow.xaml(.cs),
// LineGraphCollection.cs and ViewportAxesRangeRestriction.cs use. The plotter and its axis are
// plain WPF controls that keep what is set on them and draw nothing; RingArray keeps points for
// real.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;

[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay")]
[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay.Charts")]

namespace Microsoft.Research.DynamicDataDisplay
{
    public class ChartPlotter : Control
    {
        /// <summary>
        /// Set from XAML (<c>ChartPlotter.HorizontalAxis</c>).
        /// </summary>
        public Control HorizontalAxis { get; set; }

        public Control Legend { get; } = new Control();

        public Viewport2D Viewport { get; } = new Viewport2D();

        /// <summary>
        /// Nothing is drawn, so there is no visible area to fit.
        /// </summary>
        public void FitToView()
        {
        }
    }

    public class Viewport2D
    {
        public Collection<IViewportRestriction> Restrictions { get; } = new Collection<IViewportRestriction>();
    }

    public static class Plotter2DExtensions
    {
        /// <summary>
        /// Nothing is drawn, so the line is not kept.
        /// </summary>
        public static void AddLineGraph<T>(this ChartPlotter plotter, EnumerableDataSource<T> pointSource, Color lineColor, double lineThickness, string description)
        {
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    public class HorizontalTimeSpanAxis : Control
    {
        /// <summary>
        /// Axis position of a time span: its ticks.
        /// </summary>
        public double ConvertToDouble(System.TimeSpan value)
        {
            return value.Ticks;
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.ViewportRestrictions
{
    public interface IViewportRestriction
    {
        System.Windows.Rect Apply(System.Windows.Rect oldVisible, System.Windows.Rect newVisible, Viewport2D viewport);

        event System.EventHandler Changed;
    }
}
