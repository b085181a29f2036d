/*
 * Shows a status line on a splash control. Setting SimpleStatusString in code or by binding runs a
 * change callback, which copies the new text into the txtBlk_SimpleStatus text block.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// UC_CommonSplash.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_CommonSplash : System.Windows.Controls.UserControl
    {
        public string SimpleStatusString
        {
            get { return (string)GetValue(SimpleStatusStringProperty); }
            set { SetValue(SimpleStatusStringProperty, value); }
        }

        public static readonly DependencyProperty SimpleStatusStringProperty =
            DependencyProperty.Register("SimpleStatusString", typeof(string), typeof(UC_CommonSplash),
            new UIPropertyMetadata("", SimpleStatusStringPropertyChangedCallBack));

        private static void SimpleStatusStringPropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            // Setting null fails the string test, so the text block keeps its previous text; the
            // empty default never runs this callback.
            if (property is UC_CommonSplash && args.NewValue is string)
            {
                (property as UC_CommonSplash).txtBlk_SimpleStatus.Text = (string)args.NewValue;
            }
        }

        public UC_CommonSplash()
        {
            InitializeComponent();
        }
    }
}
