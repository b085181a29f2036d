using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Main_App
{
    /// <summary>
    /// One stroke on an InkCanvas: a line through scaled touch points, the stroke twin of Ellipses.
    /// </summary>
    class Pathes
    {
        private Polyline _line = new Polyline() { Points = new PointCollection() };
        private bool _isOnCanvas = false;

        private Color _color = Colors.Black;

        private InkCanvas canvas;

        public int Id { get; set; }

        public void AssignCanvas(InkCanvas c) => canvas = c;

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                _line.Stroke = new SolidColorBrush(_color);
            }
        }

        /// <summary>
        /// Sets the line width; the line is added to the canvas only once.
        /// </summary>
        public void AddToCanvas(float size)
        {
            _line.StrokeThickness = size;
            if (_isOnCanvas)
                return;
            _isOnCanvas = true;
            canvas.Children.Add(_line);
        }

        public void RemoveToCanvas()
        {
            canvas.Children.Remove(_line);
            _isOnCanvas = false;
        }

        /// <summary>
        /// Scales panel units to canvas pixels, as Ellipses does.
        /// </summary>
        public void Add(Point pt, Point resolution)
        {
            _line.Points.Add(new Point(pt.X / resolution.X * canvas.RenderSize.Width, pt.Y / resolution.Y * canvas.RenderSize.Height));
        }

        /// <summary>
        /// A finished stroke takes no more points.
        /// </summary>
        public void Freeze()
        {
            _line.Points.Freeze();
        }
    }
}
