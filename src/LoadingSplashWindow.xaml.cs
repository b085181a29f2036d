using System.Windows;

namespace Main_App
{
    /// <summary>
    /// Shown over the main window while the layout loads: the window title and the current
    /// loading step.
    /// </summary>
    public partial class LoadingSplashWindow : Window
    {
        public LoadingSplashWindow(string title)
        {
            InitializeComponent();
            _txtBlk_Title.Text = title;
        }

        public void currWindowPosInfoSet(double left, double top)
        {
            Left = left;
            Top = top;
        }

        public void loading_message_update(string message)
        {
            _txtBlk_LoadingMessage.Text = message;
        }

        public void SplashClose()
        {
            Close();
        }
    }
}
