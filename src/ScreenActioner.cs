/*
 * Shows one DataVisualizer box for each live touch id. Each accepted report runs on the
 * dispatcher: boxes for known ids are reused, new ids get a box added to the canvas, and every box
 * is placed at its touch point and given the id and raw coordinates. Boxes whose id is absent from
 * the report are removed. _activeVisualizer carries the boxes from report to report.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    class ScreenActioner
    {
        protected Dispatcher dispatcher;
        protected InkCanvas DrawCanvas;

        protected Dictionary<int, DataVisualizer> _activeVisualizer { get; private set; }

        /// <summary>
        /// Drops a report that arrives while the previous one is still being handled.
        /// </summary>
        private bool isReady = true;

        protected readonly TouchColor _touchColor = new TouchColor();

        protected Point resolution;

        public ScreenActioner(InkCanvas c)
        {
            _activeVisualizer = new Dictionary<int, DataVisualizer>();
            DrawCanvas = c;
            dispatcher = Dispatcher.CurrentDispatcher;
        }

        public void RemoveAllItems()
        {
            dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
            {
                foreach (var item in _activeVisualizer)
                {
                    DrawCanvas.Children.Remove(item.Value);
                }
                _activeVisualizer.Clear();
            }));
        }

        /// <summary>
        /// Maps report coordinates to canvas pixels per axis. For example, (500,250) with a
        /// resolution of (1000,500) on an 800x600 canvas gives (400,300).
        /// </summary>
        public Point AdjustPointToCanvas(Point p, Point resolution)
        {
            return new Point()
            {
                X = p.X / resolution.X * DrawCanvas.RenderSize.Width,
                Y = p.Y / resolution.Y * DrawCanvas.RenderSize.Height,
            };
        }

        public void Action(Point resolution, MultiTouchReportData arg)
        {
            if (isReady)
            {
                isReady = false;
                this.resolution = resolution;
                dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
                {
                    // Ids left in the copy after the loop have lifted.
                    Dictionary<int, DataVisualizer> old_boxes = new Dictionary<int, Main_App.DataVisualizer>(_activeVisualizer);

                    DataVisualizer box;
                    for (int i = 0; i < arg.NumberOfTouch; i++)
                    {
                        if (_activeVisualizer.TryGetValue(arg.listOfCoordinates[i].Id, out box))
                        {
                            old_boxes.Remove(arg.listOfCoordinates[i].Id);
                        }
                        else
                        {
                            box = new DataVisualizer();
                            DrawCanvas.Children.Add(box);
                            _activeVisualizer[arg.listOfCoordinates[i].Id] = box;
                        }
                        Point newPoint = AdjustPointToCanvas(new Point(arg.listOfCoordinates[i].X, arg.listOfCoordinates[i].Y), this.resolution);
                        Thickness newMargin = new Thickness(0, 0, 0, 0);
                        // Flips the box above or left of the point when it would run past the
                        // canvas edge. On an 800-wide canvas, a 200-wide box at X 700 gets Left
                        // 500. A box created in this same pass has not been laid out yet, so its
                        // ActualWidth and ActualHeight are 0 and it is placed at the point.
                        if (box.ActualHeight + newPoint.Y > DrawCanvas.RenderSize.Height)
                        {
                            newMargin.Top = newPoint.Y - box.ActualHeight;
                        }
                        else
                        {
                            newMargin.Top = newPoint.Y;
                        }
                        if (box.ActualWidth + newPoint.X > DrawCanvas.RenderSize.Width)
                        {
                            newMargin.Left = newPoint.X - box.ActualWidth;
                        }
                        else
                        {
                            newMargin.Left = newPoint.X;
                        }
                        box.Margin = newMargin;
                        // The box receives the raw report coordinates, not the canvas-scaled ones.
                        box.SetTouchData(arg.listOfCoordinates[i].Id, new Point(arg.listOfCoordinates[i].X, arg.listOfCoordinates[i].Y));
                    }
                    foreach (var item in old_boxes)
                    {
                        DrawCanvas.Children.Remove(item.Value);
                        _activeVisualizer.Remove(item.Key);
                    }
                    isReady = true;
                }));
            }
        }

        /// <summary>
        /// Runs without the dispatcher. With false, the boxes stay on the canvas but are no longer
        /// tracked.
        /// </summary>
        public void ButtonErase_Click(bool eraseCanvas)
        {
            if (eraseCanvas)
            {
                DrawCanvas.Children.Clear();
                DrawCanvas.Strokes.Clear();
            }
            _activeVisualizer.Clear();
        }
    }
}
