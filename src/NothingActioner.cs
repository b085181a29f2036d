/*
 * Implements the screen-processing interface with empty methods, so reports and nib-size changes
 * are accepted and ignored.
 */
using System.Windows.Controls;

namespace Main_App
{
    class NothingActioner : ActionerAbstract, IScreenProcessing
    {
        public NothingActioner(InkCanvas c, TextBox t) : base(c, t)
        {
        }

        public void Action(System.Windows.Point resolution, MultiTouchReportData arg)
        {

        }

        public void ComboBoxSizeOfNib_SelectionChanged(float p)
        {

        }
    }
}
