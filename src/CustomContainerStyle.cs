/*
 * Holds the default ordering-grid orientation, Horizontal, which UC_OrderingGridView reads, and a
 * helper that builds a ListViewItem style.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media;

namespace Main_App
{
    public static class CustomContainerStyle
    {
        /*-- Defined DependencyProperty --*/
        public static readonly Orientation DEFAULT_ORDERING_ORIENTATION = Orientation.Horizontal;





        /*-- Defined Defaut Method --*/
        public static Style GetContainerOrientation(Orientation orientation)
        {
            // Each call returns a new Style targeting ListViewItem whose setters give the item a
            // pink background.
            return new Style()
            {
                TargetType = typeof(ListViewItem),
                Setters =
                {
                   new Setter(ListViewItem.BackgroundProperty, Brushes.Pink),
                   new Setter(ListViewItem.BackgroundProperty, Brushes.Pink)
                }
            };
        }




    }
}
