/*
 * Shows which of eight key bits are set in a report, using a single visualizer stored under key 0.
 * Each accepted report runs on the dispatcher. For every set bit it ensures the visualizer exists,
 * places it at the canvas centre, and sets its text to "KEY: " followed by the set bit indices
 * found so far. When no bit is set, the visualizer is left in the snapshot and removed from the
 * canvas.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    class ScreenKeyDataSub_Control
    {
        protected Dispatcher dispatcher;
        protected InkCanvas DrawCanvas;

        protected Dictionary<int, ScreenDataKey_Visualizer> _activeVisualizer { get; private set; }

        private bool isReady = true;

        protected readonly TouchColor _touchColor = new TouchColor();

        protected Point resolution;

        public ScreenKeyDataSub_Control(InkCanvas c)
        {
            _activeVisualizer = new Dictionary<int, ScreenDataKey_Visualizer>();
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
                    // Snapshot of the visualizers from the previous report. Key 0 is taken out
                    // when any bit is set, and whatever remains is removed below.
                    Dictionary<int, ScreenDataKey_Visualizer> old_ellipses = new Dictionary<int, Main_App.ScreenDataKey_Visualizer>(_activeVisualizer);

                    ScreenDataKey_Visualizer newEllipse;

                    string keyString = "KEY: ";
                    // Tests the bits from lowest to highest. For keys 0b101, the text becomes
                    // "KEY: 0 " and then "KEY: 0 2 ", and the last assignment wins.
                    for (int i = 0; i < 8; i++)
                    {
                        if ((arg.keys &  (1 << i)) != 0)
                        {
                            keyString += i.ToString() + " ";
                            // The first set bit creates or reuses the visualizer. Later bits in
                            // the same pass only reposition it and update its text.
                            if (_activeVisualizer.TryGetValue(0, out newEllipse))
                            {
                                old_ellipses.Remove(0);
                            }
                            else
                            {
                                newEllipse = new ScreenDataKey_Visualizer();
                                DrawCanvas.Children.Add(newEllipse);
                                _activeVisualizer[0] = newEllipse;
                            }
                            // Half the resolution maps to the canvas centre. For example, an
                            // 800x600 canvas gives (400,300).
                            Point newPoint = AdjustPointToCanvas(new Point(resolution.X/2, resolution.Y/2), this.resolution);

                            Thickness newMargin = new Thickness(0, 0, 0, 0);
                            // Shifts the visualizer up or left when it would overflow the canvas.
                            // This only applies once it has been laid out and has a non-zero
                            // actual size.
                            if (newEllipse.ActualHeight + newPoint.Y > DrawCanvas.RenderSize.Height)
                            {
                                newMargin.Top = newPoint.Y - newEllipse.ActualHeight;
                            }
                            else
                            {
                                newMargin.Top = newPoint.Y;
                            }
                            if (newEllipse.ActualWidth + newPoint.X > DrawCanvas.RenderSize.Width)
                            {
                                newMargin.Left = newPoint.X - newEllipse.ActualWidth;
                            }
                            else
                            {
                                newMargin.Left = newPoint.X;
                            }

                            newEllipse.Margin = newMargin;
                            newEllipse.SetTouchData(keyString);
                        }
                    }


                    // Removes the visualizer when no key bit was set in this report.
                    foreach (var item in old_ellipses)
                    {
                        DrawCanvas.Children.Remove(item.Value);
                        _activeVisualizer.Remove(item.Key);
                    }
                    isReady = true;
                }));
            }
        }

        /// <summary>
        /// Runs without the dispatcher. With false, the visualizer stays on the canvas but is no
        /// longer tracked.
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
