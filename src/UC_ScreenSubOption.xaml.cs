/*
 * Code-behind for a user control that shows screen sub-options. The constructor takes the drawing
 * mode from a ScreenView_OptionSubProp, and the checkbox and drawing-mode selector handlers only
 * write a banner to the console.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// UC_ScreenSubOption.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_ScreenSubOption : UserControl
    {
        /// <summary>
        /// new DisplayActionType() is Nothing, the zero value, until the constructor overwrites it.
        /// </summary>
        DisplayActionType _actionType = new DisplayActionType();
        DisplayActionType Action_type
        {
            get
            {
                return _actionType;
            }
            set
            {
                _actionType = value;
            }
        }

        DisplayOptionProperties _displayOptionProperties = new DisplayOptionProperties();

        /// <summary>
        /// InitializeComponent builds the XAML-defined controls and must run before anything in the
        /// constructor touches them.
        /// </summary>
        public UC_ScreenSubOption(ScreenView_OptionSubProp displayOptionProp)
        {
            InitializeComponent();
            // Only the drawing mode is taken from the passed options; the other settings are not
            // read here.
            this.Action_type = displayOptionProp.DrawingMode;

        }               

        private void _chkBox_Checked(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("========================================================");
            Console.WriteLine("[Screen Option Sub UC]CheckBox Checked Event Occur !! ");
            Console.WriteLine("========================================================");
        }        

        private void _cbBox_DrawingModeSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var source = e.Source;

            Console.WriteLine("========================================================");
            Console.WriteLine("[Screen Option Sub UC]_cbBox_DrawingModeSelector_SelectionChanged !! ");
            Console.WriteLine("========================================================");
        }
    }
}
