/*
 * Displays a result comment. The Comment dependency property can be set in code or by binding, and
 * its change callback writes each new string into the txtBlk_MainComment text block.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// UC_ResultComment.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_ResultComment : UserControl
    {
        public string Comment
        {
            get { return (string)GetValue(CommentProperty); }
            set { SetValue(CommentProperty, value); }
        }

        public static readonly DependencyProperty CommentProperty =
            DependencyProperty.Register("Comment", typeof(string), typeof(UC_ResultComment),
            new UIPropertyMetadata("", CommentPropertyChangedCallBack));

        private static void CommentPropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            // A null Comment fails the string test, so the earlier text stays in place.
            if (property is UC_ResultComment && args.NewValue is string)
            {
                (property as UC_ResultComment).txtBlk_MainComment.Text = (string)args.NewValue;
            }
        }

        public UC_ResultComment()
        {
            InitializeComponent();
        }
    }
}
