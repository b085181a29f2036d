/*
 * Stamps a dark-cyan circle at every touch of every accepted report. The circles are not tracked,
 * so they accumulate until the canvas children are cleared. Auto-clear works as in line drawing:
 * an empty report arms it, and the next report with touches clears the canvas before drawing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Main_App
{
    class PointDraw : ActionerAbstract, IScreenProcessing
    {
        protected Dispatcher dispatcher;
        /// <summary>
        /// Drops a report that arrives while the previous one is still on the dispatcher.
        /// </summary>
        protected bool isReady = true;

        protected Point resolution = new Point();

        protected float sizeOfNib;

        public PointDraw(InkCanvas c, TextBox t, float p) : base(c, t)
        {
            dispatcher = Dispatcher.CurrentDispatcher;
            sizeOfNib = p;
        }

        private bool eraseReady = false;

        public void Action(Point resolution, MultiTouchReportData arg)
        {
            if (isReady)
            {
                isReady = false;

                this.resolution = resolution;

                dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
                {
                    if (arg.isAutoClear)
                    {
                        if (arg.NumberOfTouch < 1)
                        {
                            eraseReady = true;
                        }
                        else if (eraseReady)
                        {
                            // Clears the canvas children directly, inside the dispatched lambda,
                            // before the new circles are added.
                            DrawCanvas.Children.Clear();
                            eraseReady = false;
                        }
                    }
                    else
                    {
                        eraseReady = false;
                    }

                    for (int i = 0; i < arg.NumberOfTouch; i++)
                    {
                        Ellipses currentEllipse = new Ellipses();
                        currentEllipse.Color = Colors.DarkCyan;
                        // The cast applies before the doubling. A nib of 2.7 gives 2 times 2,
                        // which is 4.
                        currentEllipse.Size = (int)sizeOfNib * 2;

                        currentEllipse.AssignCanvas(DrawCanvas);
                        currentEllipse.Add(new Point(arg.listOfCoordinates[i].X, arg.listOfCoordinates[i].Y), this.resolution);
                        // Each circle is a new object, so nothing refers back to it after this
                        // call.
                        currentEllipse.AddToCanvas();
                    }
                    isReady = true;
                }));
            }
        }

        public void ComboBoxSizeOfNib_SelectionChanged(float p)
        {
            sizeOfNib = p;
        }
    }
}
