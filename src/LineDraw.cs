/*
 * Turns touch reports into freehand strokes, one open path per touch id. Action compares the
 * report's ids with _activeStrokes: a known id appends a point (EventTouchMove), an unknown id
 * starts a path (EventTouchDown), and an id absent from the report finishes its path (EventTouchUp
 * and FinishStroke). For example, reports {3}, {3,5} and {5} give down 3, then move 3 and down 5,
 * then move 5 and up 3. The comparison runs on the calling thread, while each event marshals its
 * own canvas work through the dispatcher.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    class LineDraw : ActionerAbstract, IScreenProcessing
    {
        protected Dispatcher dispatcher;

        protected Dictionary<int, Pathes> _activeStrokes { get; private set; }
        protected readonly TouchColor _touchColor = new TouchColor();

        /// <summary>
        /// Drops a report that arrives while the previous one is still being handled.
        /// </summary>
        protected bool isReady = true;

        protected Point resolution = new Point();

        protected float sizeOfNib;

        public LineDraw(InkCanvas c, TextBox t, float p) : base(c, t)
        {
            _activeStrokes = new Dictionary<int, Pathes>();
            dispatcher = Dispatcher.CurrentDispatcher;
            sizeOfNib = p;
        }

        /// <summary>
        /// Armed by an empty report when auto-clear is on. The next report with touches then clears
        /// the canvas, so each gesture after all fingers lift starts on a blank canvas.
        /// </summary>
        private bool eraseReady = false;

        public virtual void Action(Point resolution, MultiTouchReportData arg)
        {
            if (isReady)
            {
                isReady = false;

                this.resolution = resolution;

                if (arg.isAutoClear)
                {
                    if (arg.NumberOfTouch < 1)
                    {
                        eraseReady = true;
                    }
                    else if (eraseReady)
                    {
                        ButtonCanvasClear_Click();
                        eraseReady = false;
                    }
                }
                else
                {
                    // Turning auto-clear off disarms the pending clear, so re-enabling it needs a
                    // fresh empty report.
                    eraseReady = false;
                }

                // Snapshot of open strokes. Ids seen in this report are removed, and the rest are
                // finished below.
                Dictionary<int, Pathes> old_strokes = new Dictionary<int, Main_App.Pathes>(_activeStrokes);

                Pathes current_stroke;
                for (int i = 0; i < arg.NumberOfTouch; i++)
                {
                    if (_activeStrokes.TryGetValue(arg.listOfCoordinates[i].Id, out current_stroke)) //Move
                    {
                        EventTouchMove(arg.listOfCoordinates[i].Id, new Point(arg.listOfCoordinates[i].X, arg.listOfCoordinates[i].Y));
                        old_strokes.Remove(arg.listOfCoordinates[i].Id);
                    }
                    else //Down
                    {
                        EventTouchDown(arg.listOfCoordinates[i].Id, new Point(arg.listOfCoordinates[i].X, arg.listOfCoordinates[i].Y));
                    }
                }
                foreach (var item in old_strokes)
                {
                    // The point is not read by the base handler, so a placeholder is passed.
                    EventTouchUp(item.Key, new Point(0, 0));
                }
                isReady = true;
            }
        }

        protected virtual void EventTouchMove(int id, Point p)
        {
            dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
            {
                Pathes current_stroke;
                if (_activeStrokes.TryGetValue(id, out current_stroke))
                {
                    // The canvas is assigned again on every move. AddToCanvas is called with the
                    // current nib size after each point.
                    current_stroke.AssignCanvas(DrawCanvas);
                    current_stroke.Add(p, resolution);
                    current_stroke.AddToCanvas(sizeOfNib);
                }
            }));
        }

        protected virtual void EventTouchUp(int id, Point p)
        {
            dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
            {
                Pathes current_stroke;
                if (_activeStrokes.TryGetValue(id, out current_stroke))
                {
                    FinishStroke(current_stroke);
                }
            }));
        }

        protected virtual void EventTouchDown(int id, Point p)
        {
            dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
            {
                Pathes current_stroke;
                // Finishes any stroke still open under the same id first, so an id never maps to
                // two open strokes.
                if (_activeStrokes.TryGetValue(id, out current_stroke))
                {
                    FinishStroke(current_stroke);
                }
                Pathes stroke = new Pathes();
                stroke.Color = _touchColor.GetColor(id);
                stroke.Id = id;
                stroke.AssignCanvas(DrawCanvas);
                stroke.Add(p, resolution);

                stroke.AddToCanvas(sizeOfNib);

                // Registered under the touch id, so the next report with this id is treated as a
                // move.
                _activeStrokes[stroke.Id] = stroke;
            }));
        }

        /// <summary>
        /// Freezes the path and drops it from tracking. A later touch with the same id therefore
        /// starts a new stroke.
        /// </summary>
        protected virtual void FinishStroke(Pathes stroke)
        {
            stroke.Freeze();
            _activeStrokes.Remove(stroke.Id);
        }

        public virtual void ComboBoxSizeOfNib_SelectionChanged(float p)
        {
            // Only affects strokes drawn after the change, through later AddToCanvas calls.
            sizeOfNib = p;
        }

        public override void ButtonCanvasClear_Click()
        {
            // Forgets open strokes before the base clear, so every id in the next report goes
            // through EventTouchDown.
            _activeStrokes.Clear();
            base.ButtonCanvasClear_Click();
        }
    }
}
