// Stand-in for Visifire.Charts (Visifire WPF charts, in the customised build this program was made
// with), which no package registry serves. It holds only what UC_ManualGraphControl.cs sets and
// reads on its chart, and the RenderAs_MultiSeries enum that settings classes store. The chart is
// a plain WPF control: it keeps its series, points, axes, legends and titles but draws nothing.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Visifire.Charts
{
    /// <summary>
    /// How a series is drawn. The customised build's numeric values are not known from this
    /// program (DefaultUISetting.cs keeps one as a byte), so these are in plain order.
    /// </summary>
    public enum RenderAs_MultiSeries
    {
        Line,
        StackedArea,
        NormalLine,
        StepLine,
        osc
    }

    public class Chart : Control
    {
        public Collection<DataSeries> Series { get; } = new Collection<DataSeries>();

        public Collection<Axis> AxesX { get; } = new Collection<Axis>();

        public Collection<Axis> AxesY { get; } = new Collection<Axis>();

        public Collection<Legend> Legends { get; } = new Collection<Legend>();

        public Collection<Title> Titles { get; } = new Collection<Title>();

        public bool View3D { get; set; }
    }

    public class DataSeries
    {
        public Collection<DataPoint> DataPoints { get; } = new Collection<DataPoint>();

        public bool LabelEnabled { get; set; }

        public string LegendText { get; set; }

        public RenderAs_MultiSeries RenderAs { get; set; }
    }

    public class DataPoint
    {
        public string AxisXLabel { get; set; }

        public double YValue { get; set; }
    }

    public class Axis
    {
        public double AxisMinimum { get; set; }

        public double AxisMaximum { get; set; }

        public double Interval { get; set; }
    }

    public class Legend
    {
    }

    public class Title
    {
    }
}
