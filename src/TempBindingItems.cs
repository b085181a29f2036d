/*
 * Holds the bindable display state of one registration item for WPF data binding: a border brush,
 * the update-start button's enabled flag and icon, the visibility-toggle button's icon, and the
 * progress bar's value, maximum and visibility, plus the content's visibility. Each property
 * setter stores the value and then raises PropertyChanged under that property's name, even when
 * the new value equals the old one. The static DEFAULT_VAL_ fields supply both the initial field
 * values and the values restored by the parameterless RegViewElementBinding_Init. The overload
 * that takes a Visibility instead derives the brush, enabled flag and icons from whether the item
 * is shown.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;


namespace Main_App
{
    public class TempBindingItems : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed between
        /// the check and the call cannot cause a null invocation. CallerMemberName only fills the
        /// name when it is omitted, and every setter here passes an explicit string, so renaming a
        /// property also means editing that string or bindings stop updating.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if(handler != null)
            {
                PropertyChangedEventArgs temp = new PropertyChangedEventArgs(propertyName);
                handler(this, temp);
            }
        }
        #region BINDING_ITEM_SubRegRect_Border_Color
        private Border _border_subRegProp = new Border();

        /// <summary>
        /// Orange is the not-shown border colour, and the Visibility overload also uses Orange for
        /// any value other than Visible.
        /// </summary>
        private static readonly Brush DEFAULT_VAL_SubRegRectBorderBrush = Brushes.Orange;
        private Brush _subRegRectBorderBrush = DEFAULT_VAL_SubRegRectBorderBrush;
        public Brush SubRegRectBorderBrush
        {
            get
            {
                return this._subRegRectBorderBrush;
            }
            set
            {
                // No equality check is made, so assigning the same brush still notifies bindings.
                this._subRegRectBorderBrush = value;
                OnPropertyChanged("SubRegRectBorderBrush");
            }
        }
        #endregion
                
        #region BINDING_ITEM_Update_Start_Button_Enable
        private static readonly bool DEFAULT_VAL_UpdateStartButtonEnable = false;
        private bool _updateStartButtonEnable = DEFAULT_VAL_UpdateStartButtonEnable;
        public bool UpdateStartButtonEnable
        {
            get
            {
                return this._updateStartButtonEnable;
            }
            set
            {
                this._updateStartButtonEnable = value;
                OnPropertyChanged("UpdateStartButtonEnable");
            }
        }
        #endregion

        #region BINDING_ITEM_Update_Start_Button_ImageSource
        #region Static 값 변수
        /// <summary>
        /// The paths are relative URIs, turned into BitmapImage objects below with
        /// UriKind.Relative.
        /// </summary>
        private static readonly string IMAGE_SOURCE_REG_UPDATE_BUTTON_STATE_RUN = "/Resource/02_Button_Icon/Rev_00/02_subUpdate_Start.png";
        private static readonly string IMAGE_SOURCE_REG_UPDATE_BUTTON_STATE_PAUSE = "/Resource/02_Button_Icon/Rev_00/02_subUpdate_Stop.png";
        private static readonly string IMAGE_SOURCE_REG_UPDATE_BUTTON_STATE_DISABLE = "/Resource/02_Button_Icon/Rev_00/02_subUpdate_Start_Disable.png";
        #endregion

        #region 기본 Default 값
        /// <summary>
        /// The static field creates this image once, and every instance starts with that same
        /// object. The disabled icon matches the default of false for UpdateStartButtonEnable.
        /// </summary>
        private static readonly ImageSource DEFAULT_VAL_UpdateStartButtonImageSource = new BitmapImage(new Uri(IMAGE_SOURCE_REG_UPDATE_BUTTON_STATE_DISABLE, UriKind.Relative));
        private ImageSource _updateStartButtonImageSource = DEFAULT_VAL_UpdateStartButtonImageSource;

        public ImageSource UpdateStartButtonImageSource
        {
            get
            {
                return this._updateStartButtonImageSource;
            }
            set
            {
                this._updateStartButtonImageSource = value;
                OnPropertyChanged("UpdateStartButtonImageSource");
            }
        }
        #endregion
        #endregion

        #region BINDING_ITEM_RegItemVisibleCtrlButtonImagSource
        #region Static 값 참조화 변수
        private static readonly string IMAGE_SOURCE_VISIBLE_CTRL_ENABLE = "/Resource/02_Button_Icon/Rev_00/02_Button_SubRegVisibility_Visible.png";
        private static readonly string IMAGE_SOURCE_VISIBLE_CTRL_DISABLE = "/Resource/02_Button_Icon/Rev_00/02_Button_SubRegVisibility_Collapsed.png";
        #endregion

        #region Default 값 변수
        /// <summary>
        /// The collapsed icon is the default, which matches the Collapsed default of
        /// RegSubItemContentVisibility.
        /// </summary>
        private static readonly ImageSource DEFAULT_VAL_RegItemVisibleCtrlButtonImageSource = new BitmapImage(new Uri(IMAGE_SOURCE_VISIBLE_CTRL_DISABLE, UriKind.Relative));
        private ImageSource _regItemVisibleCtrlButtonImageSource = DEFAULT_VAL_RegItemVisibleCtrlButtonImageSource;
        public ImageSource RegItemVisibleCtrlButtonImageSource
        {
            get
            {
                return this._regItemVisibleCtrlButtonImageSource;
            }
            set
            {
                this._regItemVisibleCtrlButtonImageSource = value;
                OnPropertyChanged("RegItemVisibleCtrlButtonImageSource");
            }
        }
        #endregion        
        #endregion

        #region BINDING_ITEM_RegSubItemUpdateProgressBarValue
        #region Default 값 변수
        /// <summary>
        /// Together with the maximum of 100 below, a value of 0 shows an empty bar. A value of 50,
        /// for example, fills half of it.
        /// </summary>
        private static readonly double DEFAULT_VAL_RegSubItemUpdateProgressBarValue = 0.0;
        private double _regSubItemUpdateProgressBarValue = DEFAULT_VAL_RegSubItemUpdateProgressBarValue;
        public double RegSubItemUpdateProgressBarValue
        {
            get
            {
                return this._regSubItemUpdateProgressBarValue;
            }
            set
            {
                this._regSubItemUpdateProgressBarValue = value;
                OnPropertyChanged("RegSubItemUpdateProgressBarValue");
            }
        }
        #endregion
        #endregion

        #region BINDING_ITEM_RegSubItemUpdateProgressBarMaximumValue
        #region Default 값 변수
        private static readonly double DEFAULT_VAL_RegSubItemUpdateProgressBarMaximumValue = 100.0;
        private double _regSubItemUpdateProgressBarMaximumValue = DEFAULT_VAL_RegSubItemUpdateProgressBarMaximumValue;

        public double RegSubItemUpdateProgressBarMaximumValue
        {
            get
            {
                return this._regSubItemUpdateProgressBarMaximumValue;
            }
            set
            {
                this._regSubItemUpdateProgressBarMaximumValue = value;
                OnPropertyChanged("RegSubItemUpdateProgressBarMaximumValue");
            }
        }
        #endregion
        #endregion

        #region BINDING_ITEM_RegSubItemUpdateProgressBarVisibility
        #region Default 값 변수
        /// <summary>
        /// The progress bar starts Collapsed, and neither init method ever sets it to Visible.
        /// </summary>
        private static readonly Visibility DEFAULT_VAL_RegSubItemUpdateProgressBarVisibility = Visibility.Collapsed;
        private Visibility _regSubItemUpdateProgressBarVisibility = DEFAULT_VAL_RegSubItemUpdateProgressBarVisibility;
        public Visibility RegSubItemUpdateProgressBarVisibility
        {
            get
            {
                return this._regSubItemUpdateProgressBarVisibility;
            }
            set
            {
                this._regSubItemUpdateProgressBarVisibility = value;
                OnPropertyChanged("RegSubItemUpdateProgressBarVisibility");
            }
        }
        #endregion
        #endregion

        #region BINDING_ITEM_RegSubItemContentVisibility
        #region Default 값 변수
        private static readonly Visibility DEFAULT_VAL_RegSubItemContentVisibility = Visibility.Collapsed;
        private Visibility _regSubItemContentVisibility = DEFAULT_VAL_RegSubItemContentVisibility;
        public Visibility RegSubItemContentVisibility
        {
            get
            {
                return this._regSubItemContentVisibility;
            }
            set
            {
                this._regSubItemContentVisibility = value;
                OnPropertyChanged("RegSubItemContentVisibility");
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Restores all eight properties to their static defaults, raising PropertyChanged once for
        /// each in the listed order. This gives the same state as a new instance, including the
        /// shared default image objects.
        /// </summary>
        public void RegViewElementBinding_Init()
        {
            SubRegRectBorderBrush = DEFAULT_VAL_SubRegRectBorderBrush;
            UpdateStartButtonEnable = DEFAULT_VAL_UpdateStartButtonEnable;
            UpdateStartButtonImageSource = DEFAULT_VAL_UpdateStartButtonImageSource;
            RegItemVisibleCtrlButtonImageSource = DEFAULT_VAL_RegItemVisibleCtrlButtonImageSource;
            RegSubItemUpdateProgressBarValue = DEFAULT_VAL_RegSubItemUpdateProgressBarValue;
            RegSubItemUpdateProgressBarMaximumValue = DEFAULT_VAL_RegSubItemUpdateProgressBarMaximumValue;
            RegSubItemUpdateProgressBarVisibility = DEFAULT_VAL_RegSubItemUpdateProgressBarVisibility;
            RegSubItemContentVisibility = DEFAULT_VAL_RegSubItemContentVisibility;
        }

        /// <summary>
        /// Only Visibility.Visible counts as shown here. Both Collapsed and Hidden give the Orange
        /// border, a disabled button and the disabled or collapsed icons. The progress bar's
        /// visibility and the content's visibility do not follow this split, as noted below.
        /// </summary>
        public void RegViewElementBinding_Init(Visibility vis_val)
        {
            SubRegRectBorderBrush = vis_val == Visibility.Visible ? Brushes.GreenYellow : Brushes.Orange;
            // The ternary yields the same result as the comparison itself, so the button is
            // enabled only for Visible.
            UpdateStartButtonEnable = vis_val == Visibility.Visible ? true : false;

            string img_src_path_start_update_button = vis_val == Visibility.Visible ? IMAGE_SOURCE_REG_UPDATE_BUTTON_STATE_RUN : IMAGE_SOURCE_REG_UPDATE_BUTTON_STATE_DISABLE;
            // Unlike the parameterless reset, each call builds a new BitmapImage instead of
            // reusing the static default image.
            UpdateStartButtonImageSource = new BitmapImage(new Uri(img_src_path_start_update_button, UriKind.Relative));
            string img_src_path_visibility_ctrl_button = vis_val == Visibility.Visible ? IMAGE_SOURCE_VISIBLE_CTRL_ENABLE : IMAGE_SOURCE_VISIBLE_CTRL_DISABLE;
            RegItemVisibleCtrlButtonImageSource = new BitmapImage(new Uri(img_src_path_visibility_ctrl_button, UriKind.Relative));
            // The progress value and maximum go back to 0 and 100 whatever vis_val is, so an item
            // that is shown again starts from an empty bar.
            RegSubItemUpdateProgressBarValue = DEFAULT_VAL_RegSubItemUpdateProgressBarValue;
            RegSubItemUpdateProgressBarMaximumValue = DEFAULT_VAL_RegSubItemUpdateProgressBarMaximumValue;
            // Only Collapsed changes the bar's visibility. Passing Visible or Hidden reassigns the
            // current value, for example a bar that is already Visible stays Visible, and
            // PropertyChanged is still raised.
            RegSubItemUpdateProgressBarVisibility = vis_val == Visibility.Collapsed ? vis_val : RegSubItemUpdateProgressBarVisibility;
            // The content takes vis_val as given, so Hidden hides the content while keeping its
            // layout space, yet it is styled like Collapsed above.
            RegSubItemContentVisibility = vis_val;
        }
    }
}
