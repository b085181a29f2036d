using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// The box of pressed keys that ScreenKeyDataSub_Control places on the canvas.
    /// </summary>
    public partial class ScreenDataKey_Visualizer : UserControl
    {
        public ScreenDataKey_Visualizer()
        {
            InitializeComponent();
        }

        public void SetTouchData(string keys)
        {
            KeyTextBlock.Text = keys;
        }
    }
}
