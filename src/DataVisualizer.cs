/*
 * Shows a touch point's ID and X/Y coordinates as three lines of text in a WPF user control.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// Interaction logic for DataVisualizer.xaml
    /// </summary>
    public partial class DataVisualizer : UserControl
    {
        public DataVisualizer()
        {
            // Creates the XAML controls, including LocTextBlock, so it must run before
            // SetTouchData.
            InitializeComponent();
        }

        public void SetTouchData(int id, Point loc)
        {
            // Replaces the whole text on each call; coordinates use the current culture's number
            // format.
            LocTextBlock.Text = "ID: " + id.ToString()
                + "\r\nX: " + loc.X.ToString()
                + "\r\nY: " + loc.Y.ToString();
        }

    }
}
