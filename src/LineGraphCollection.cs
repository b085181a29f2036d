/*
 * Describes a named, colored line series for a chart: the constructor sets the name and color
 * once, and private setters keep them from changing from outside. IsEnabled is a free flag, and
 * Data holds ChartPoint values, each a number paired with a TimeSpan position. DisplayRange is a
 * plain start/end pair.
 */
using Microsoft.Research.DynamicDataDisplay.Common;
using System;
using System.Windows.Media;

namespace Main_App
{
	public class LineGraphCollection
    {
        public bool IsEnabled
        {
            get;
            set;
        }
        public LinePointCollection Data
        {
            get;
            set;
        } = new LinePointCollection();

        public Color ColorCode
        {
            get;
            private set;
        } = Colors.Black;

        public string Name
        {
            get;
            private set;
        } = "NotDefined";

        public LineGraphCollection(string name,Color color)
        {
            this.Name = name;
            this.ColorCode = color;
        }
    }
    public class LinePointCollection : RingArray<ChartPoint>
    {
        /// <summary>
        /// A capacity of 600 points is passed to the RingArray base for every series.
        /// </summary>
        private const int TOTAL_POINTS = 600;
        public LinePointCollection() : base(TOTAL_POINTS)
        {
            
        }
    }
    public class ChartPoint
    {
        public TimeSpan Date
        {
            get;
            set;
        }
        public double Value
        {
            get;
            set;
        }

        /// <summary>
        /// Arguments come as value then time, the reverse of the property order.
        /// </summary>
        public ChartPoint(double value, TimeSpan date)
        {
            this.Date = date;
            this.Value = value;
        }
    }
    public class DisplayRange
    {
        public DisplayRange(double start, double end)
        {
            this.Start = start;
            this.End = end;
        }

        public double Start
        {
            get; set;
        }

        public double End
        {
            get; set;
        }
    }
}
