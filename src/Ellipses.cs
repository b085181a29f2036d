/*
 * Wraps one WPF Ellipse that shows a filled circle on an InkCanvas. AssignCanvas must run before
 * AddToCanvas, RemoveToCanvas, AdjustPointToCanvas or Add, because they all read the stored
 * canvas. Color and Size change the shape itself. Add turns a report-space point into canvas
 * pixels and places the circle so that it is centred on that point.
 */
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Media;

namespace Main_App
{
    class Ellipses
    {
        /// <summary>
        /// The shape has no fill and no size until Color and Size are set. The field defaults do
        /// not reach it on their own.
        /// </summary>
        private Ellipse _ellipse = new Ellipse();
        private bool _isOnCanvas = false;

        private System.Windows.Media.Color _color = System.Windows.Media.Colors.Black;
        private double _penWidth = 10;

        private InkCanvas canvas;

        public Point RawCoordination { get; private set; }

        public void AssignCanvas(InkCanvas c) => canvas = c;

        public void AddToCanvas()
        {
            // The flag stops a second Add on the same canvas. WPF throws if an element that
            // already has a parent is added again.
            if (_isOnCanvas)
                return;
            _isOnCanvas = true;
            canvas.Children.Add(_ellipse);
        }

        public void RemoveToCanvas() => canvas.Children.Remove(_ellipse);

        public System.Windows.Media.Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                _ellipse.Fill = new SolidColorBrush(_color);
            }
        }

        public int Size
        {
            // The getter truncates the stored double. Setters only ever store ints, though.
            get { return (int)_penWidth; }
            set
            {
                _penWidth = value;
                _ellipse.Width = _penWidth;
                _ellipse.Height = _penWidth;
            }
        }

        public int Id { get; set; }

        /// <summary>
        /// Scales each axis by canvas size over report resolution. For example, (500,250) with a
        /// resolution of (1000,500) on an 800x600 canvas gives (400,300). A zero resolution
        /// component yields an infinite or NaN value, because double division does not throw.
        /// </summary>
        public Point AdjustPointToCanvas(Point p, Point resolution)
        {
            return new Point()
            {
                X = p.X / resolution.X * canvas.RenderSize.Width,
                Y = p.Y / resolution.Y * canvas.RenderSize.Height,
            };
        }

        public void Add(Point pt, Point resolution)
        {
            // The unscaled point is kept so callers can read the sensor coordinate.
            RawCoordination = pt;
            Point newPoint = new Point();
            newPoint = AdjustPointToCanvas(pt, resolution);
            // Subtracting half the width centres the circle. With Size 30 and the point (400,300),
            // the margin becomes left 385 and top 285.
            _ellipse.Margin = new Thickness(newPoint.X - _penWidth / 2, newPoint.Y - _penWidth / 2, 0, 0);
        }
    }
}
