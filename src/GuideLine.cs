/*
 * Draws crosshair guides for live touches. Each accepted report runs on the dispatcher: it removes
 * all previous guide paths, then for every touch draws one vertical and one horizontal 1-wide path
 * through the touch point across the full resolution. Each touch id also gets a half-transparent
 * gray circle. The circle persists across reports, is moved when the id reappears, and is removed
 * when the id is missing. _activeStrokes is rebuilt every report, while _activeEllipses carries
 * state between reports.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    class GuideLine
    {
        protected Dispatcher dispatcher;
        protected InkCanvas DrawCanvas;

        /// <summary>
        /// Keyed by touch index times two (vertical) and times two plus one (horizontal), not by
        /// touch id. This is why the table is simply emptied on each report.
        /// </summary>
        protected Dictionary<int, Pathes> _activeStrokes { get; private set; }
        /// <summary>
        /// Keyed by touch id, so a circle follows the same finger from report to report.
        /// </summary>
        protected Dictionary<int, Ellipses> _activeEllipses { get; private set; }

        /// <summary>
        /// Cleared while a report is processed. A call that arrives while it is false is dropped,
        /// not queued.
        /// </summary>
        private bool isReady = true;

        protected readonly TouchColor _touchColor = new TouchColor();

        protected Point resolution;

        public GuideLine(InkCanvas c)
        {
            _activeStrokes = new Dictionary<int, Pathes>();
            _activeEllipses = new Dictionary<int, Ellipses>();
            DrawCanvas = c;
            dispatcher = Dispatcher.CurrentDispatcher;
        }

        public void RemoveAllItems()
        {
            // Runs synchronously at Send priority so the canvas children are changed on the
            // dispatcher's thread.
            dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
            {
                foreach (var item in _activeStrokes)
                {
                    item.Value.RemoveToCanvas();
                }
                _activeStrokes.Clear();
                foreach (var item in _activeEllipses)
                {
                    item.Value.RemoveToCanvas();
                }
                _activeEllipses.Clear();
            }));
        }

        public void Action(Point resolution, MultiTouchReportData arg)
        {
            if (isReady)
            {
                isReady = false;
                // Stored so the dispatched lambda and the Add calls use this report's resolution.
                this.resolution = resolution;
                dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
                {
                    foreach (var item in _activeStrokes)
                    {
                        item.Value.RemoveToCanvas();
                    }
                    _activeStrokes.Clear();

                    // Copy of the circles from the previous report. Ids matched below are taken
                    // out, so whatever is left afterwards belongs to touches that lifted.
                    Dictionary<int, Ellipses> old_ellipses = new Dictionary<int, Main_App.Ellipses>(_activeEllipses);
                    for (int i = 0; i < arg.NumberOfTouch; i++)
                    {
                        Pathes path = new Pathes();
                        path.Color = _touchColor.GetColor(arg.listOfCoordinates[i].Id);
                        path.Id = i * 2;
                        path.AssignCanvas(DrawCanvas);
                        // Vertical guide. For resolution (1000,500) and X 200, it runs from
                        // (200,0) to (200,500) before being scaled to the canvas.
                        path.Add(new Point(arg.listOfCoordinates[i].X, 0), this.resolution);
                        path.Add(new Point(arg.listOfCoordinates[i].X, this.resolution.Y), this.resolution);
                        path.AddToCanvas(1);
                        _activeStrokes[path.Id] = path;

                        path = new Pathes();
                        path.Color = _touchColor.GetColor(arg.listOfCoordinates[i].Id);
                        path.Id = i * 2 + 1;
                        path.AssignCanvas(DrawCanvas);
                        path.Add(new Point(0, arg.listOfCoordinates[i].Y), this.resolution);
                        path.Add(new Point(this.resolution.X, arg.listOfCoordinates[i].Y), this.resolution);
                        path.AddToCanvas(1);
                        _activeStrokes[path.Id] = path;

                        Ellipses newEllipse;
                        if (_activeEllipses.TryGetValue(arg.listOfCoordinates[i].Id, out newEllipse))
                        {
                            newEllipse.Add(new Point(arg.listOfCoordinates[i].X, arg.listOfCoordinates[i].Y), this.resolution);
                            old_ellipses.Remove(arg.listOfCoordinates[i].Id);
                        }
                        else
                        {
                            newEllipse = new Ellipses();
                            // Alpha 128 gives a half-transparent gray, so the touch point stays
                            // visible under the circle.
                            newEllipse.Color = System.Windows.Media.Color.FromArgb(128, 136, 136, 136);
                            newEllipse.Size = 30;
                            newEllipse.Id = arg.listOfCoordinates[i].Id;
                            newEllipse.AssignCanvas(DrawCanvas);
                            newEllipse.Add(new Point(arg.listOfCoordinates[i].X, arg.listOfCoordinates[i].Y), this.resolution);
                            newEllipse.AddToCanvas();
                            _activeEllipses[arg.listOfCoordinates[i].Id] = newEllipse;
                        }
                    }
                    // Removes circles whose id was absent from this report, both from the canvas
                    // and from tracking.
                    foreach (var item in old_ellipses)
                    {
                        item.Value.RemoveToCanvas();
                        _activeEllipses.Remove(item.Key);
                    }
                    // Reset inside the lambda, so the flag only reopens after the canvas work
                    // finishes.
                    isReady = true;
                }));
            }
        }

        /// <summary>
        /// Runs directly, without the dispatcher. With false, the shapes remain on the canvas but
        /// are no longer tracked, so later reports neither move nor remove them.
        /// </summary>
        public void ButtonErase_Click(bool eraseCanvas)
        {
            if (eraseCanvas)
            {
                DrawCanvas.Children.Clear();
                DrawCanvas.Strokes.Clear();
            }
            _activeEllipses.Clear();
            _activeStrokes.Clear();
        }
    }
}
