/*
 * Wraps one inner Slider with title, tip and value text blocks and exposes their settings as
 * dependency properties, which the XAML binds to because DataContext is the control itself.
 * SliderValue and the inner slider's Value are kept in step in both directions: the SliderValue
 * callback pushes into the slider, and the slider's ValueChanged handler writes back into
 * SliderValue. Each side writes only when the values differ, so the pair does not loop. Once
 * Loaded has fired, each inner value change also raises SliderValueChanged. The SliderEnable
 * callback swaps the slider style and text brushes from application resources and toggles
 * IsEnabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Main_App
{
    /// <summary>
    /// Interaction logic for UC_CustomSlider.xaml
    /// </summary>
    public partial class UC_CustomSlider : System.Windows.Controls.UserControl
    {
        public UC_CustomSlider()
        {
            InitializeComponent();
            // Makes bindings in the control's own XAML resolve against this instance rather than
            // an inherited data context; a consumer that later sets DataContext on the control
            // replaces this value.
            this.DataContext = this;
            // Stays false until Loaded, so value changes during construction and initial binding
            // raise no SliderValueChanged.
            this.LoadedState = false;
            this.Loaded += UC_CustomSlider_Loaded;
        }

        private void UC_CustomSlider_Loaded(object sender, RoutedEventArgs e)
        {
            // Nothing resets this flag, so after the first Loaded every inner value change is
            // reported through SliderValueChanged.
            this.LoadedState = true;
        }

        #region Slider Relate Property

        public static readonly DependencyProperty SliderMinValProperty = DependencyProperty.Register("SliderMinVal",
                                                                                                     typeof(double),
                                                                                                     typeof(UC_CustomSlider),
                                                                                                     new FrameworkPropertyMetadata(Convert.ToDouble(0)));
        /// <summary>
        /// The wrappers only call GetValue and SetValue; bindings and styles set the dependency
        /// property directly, so logic added here would not run for those paths.
        /// </summary>
        public double SliderMinVal
        {
            get
            {
                return (double)this.GetValue(SliderMinValProperty);
            }
            set
            {
                this.SetValue(SliderMinValProperty, value);
            }
        }

        public static readonly DependencyProperty SliderMaxValProperty = DependencyProperty.Register("SliderMaxVal",
                                                                                                     typeof(double),
                                                                                                     typeof(UC_CustomSlider),
                                                                                                     new FrameworkPropertyMetadata(Convert.ToDouble(100)));
        public double SliderMaxVal
        {
            get
            {
                return (double)this.GetValue(SliderMaxValProperty);
            }
            set
            {
                this.SetValue(SliderMaxValProperty, value);
            }
        }

        /// <summary>
        /// Defaults to None, so anything bound to it shows no ticks until a consumer sets another
        /// placement.
        /// </summary>
        public static readonly DependencyProperty TickPlacementControlProperty = DependencyProperty.Register("TickPlacementControl",
                                                                                                             typeof(TickPlacement),
                                                                                                             typeof(UC_CustomSlider),
                                                                                                             new FrameworkPropertyMetadata(TickPlacement.None));
        public TickPlacement TickPlacementControl
        {
            get
            {
                return (TickPlacement)this.GetValue(TickPlacementControlProperty);
            }
            set
            {
                this.SetValue(TickPlacementControlProperty, value);
            }
        }

        public static readonly DependencyProperty TickFreqProperty = DependencyProperty.Register("TickFreq",
                                                                                                 typeof(double),
                                                                                                 typeof(UC_CustomSlider),
                                                                                                 new FrameworkPropertyMetadata(Convert.ToDouble(10)));
        public double TickFreq
        {
            get
            {
                return (double)this.GetValue(TickFreqProperty);
            }
            set
            {
                this.SetValue(TickFreqProperty, value);
            }
        }

        #endregion

        #region Titile/Tip Text Visibility

        /// <summary>
        /// These visibility defaults are Collapsed, so anything bound to them stays hidden unless
        /// the consumer sets them.
        /// </summary>
        public static readonly DependencyProperty TitleNameVisibilityProperty = DependencyProperty.Register("TitleNameVisibility",
                                                                                                             typeof(Visibility),
                                                                                                             typeof(UC_CustomSlider),
                                                                                                             new FrameworkPropertyMetadata(Visibility.Collapsed));
        public Visibility TitleNameVisibility
        {
            get
            {
                return (Visibility)this.GetValue(TitleNameVisibilityProperty);
            }
            set
            {
                this.SetValue(TitleNameVisibilityProperty, value);
            }
        }

        public static readonly DependencyProperty TipTextVisibilityProperty = DependencyProperty.Register("TipTextVisibility",
                                                                                                           typeof(Visibility),
                                                                                                           typeof(UC_CustomSlider),
                                                                                                           new FrameworkPropertyMetadata(Visibility.Collapsed));
        public Visibility TipTextVisibility
        {
            get
            {
                return (Visibility)this.GetValue(TipTextVisibilityProperty);
            }
            set
            {
                this.SetValue(TipTextVisibilityProperty, value);
            }
        }

        public static readonly DependencyProperty ValueTextVisibilityProperty = DependencyProperty.Register("ValueTextVisibility",
                                                                                                             typeof(Visibility),
                                                                                                             typeof(UC_CustomSlider),
                                                                                                             new FrameworkPropertyMetadata(Visibility.Collapsed));
        public Visibility ValueTextVisibility
        {
            get
            {
                return (Visibility)this.GetValue(ValueTextVisibilityProperty);
            }
            set
            {
                this.SetValue(ValueTextVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true, so whatever binds to it is read-only unless a consumer sets false.
        /// </summary>
        public static readonly DependencyProperty ValueTextReadonlyProperty = DependencyProperty.Register("ValueTextReadonly",
                                                                                                           typeof(bool),
                                                                                                           typeof(UC_CustomSlider),
                                                                                                           new FrameworkPropertyMetadata(true));
        public bool ValueTextReadonly
        {
            get
            {
                return (bool)this.GetValue(ValueTextReadonlyProperty);
            }
            set
            {
                this.SetValue(ValueTextReadonlyProperty, value);
            }
        }

        #endregion

        #region Content Text Property

        /// <summary>
        /// Text defaults are string.Empty rather than null, so bound text shows nothing when unset.
        /// </summary>
        public static readonly DependencyProperty TitleNameProperty = DependencyProperty.Register("TitleName",
                                                                                                  typeof(string),
                                                                                                  typeof(UC_CustomSlider),
                                                                                                  new FrameworkPropertyMetadata(string.Empty));
        public string TitleName
        {
            get
            {
                return (string)this.GetValue(TitleNameProperty);
            }
            set
            {
                this.SetValue(TitleNameProperty, value);
            }
        }

        public static readonly DependencyProperty LeftTipProperty = DependencyProperty.Register("LeftTip",
                                                                                                typeof(string),
                                                                                                typeof(UC_CustomSlider),
                                                                                                new FrameworkPropertyMetadata(string.Empty));
        public string LeftTip
        {
            get
            {
                return (string)this.GetValue(LeftTipProperty);
            }
            set
            {
                this.SetValue(LeftTipProperty, value);
            }
        }

        public static readonly DependencyProperty RightTipProperty = DependencyProperty.Register("RightTip",
                                                                                                 typeof(string),
                                                                                                 typeof(UC_CustomSlider),
                                                                                                 new FrameworkPropertyMetadata(string.Empty));
        public string RightTip
        {
            get
            {
                return (string)this.GetValue(RightTipProperty);
            }
            set
            {
                this.SetValue(RightTipProperty, value);
            }
        }

        /// <summary>
        /// Setting true, the default, does not invoke the callback because property-changed
        /// callbacks run only on an actual change; the startup enabled look therefore comes from
        /// the XAML, and the callback first runs when the value becomes false.
        /// </summary>
        public static readonly DependencyProperty SliderEnableProperty = DependencyProperty.Register("SliderEnable",
                                                                                                     typeof(bool),
                                                                                                     typeof(UC_CustomSlider),
                                                                                                     new FrameworkPropertyMetadata(true, new PropertyChangedCallback(InnerSliderEnableChangedCallBack)));
        public bool SliderEnable
        {
            get
            {
                return (bool)this.GetValue(SliderEnableProperty);
            }
            set
            {
                this.SetValue(SliderEnableProperty, value);
            }
        }

        /// <summary>
        /// Handles SliderEnable changes by choosing one of two resource keys, e.g. false selects
        /// the Disable style and brush. The style is applied only if the lookup yields a Style and
        /// the brush only if non-null, but IsEnabled on the slider and all four text blocks is set
        /// regardless, so a missing resource keeps the previous look with the new enabled state.
        /// </summary>
        private static void InnerSliderEnableChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_CustomSlider)
            {
                UC_CustomSlider m_Target = (UC_CustomSlider)property;
                if (args.NewValue is bool)
                {
                    bool m_IsEnable = (bool)args.NewValue;

                    var m_InnerStyle = ResourceGatherMethod.GetStyle_FromApplicationRes((m_IsEnable) ? "CustomHorizontalSlider_DaemonSetting" : "CustomHorizontalSlider_DaemonSettingDisable");
                    if ((m_InnerStyle != null) && (m_InnerStyle is System.Windows.Style))
                    {
                        m_Target._slider_MainControl.Style = (System.Windows.Style)m_InnerStyle;
                    }
                    m_Target._slider_MainControl.IsEnabled = m_IsEnable;

                    var m_InnerBrush = ResourceGatherMethod.GetBrush_FromApplicationRes((m_IsEnable) ? "CustomSliderTextBlock_Enable_Foreground" : "CustomSliderTextBlock_Disable_Foreground");
                    if (m_InnerBrush != null)
                    {
                        // One brush goes to all four text blocks so their colors change together.
                        m_Target._txtBlk_TitleName.Foreground = m_InnerBrush;
                        m_Target._txtBlk_LeftTip.Foreground = m_InnerBrush;
                        m_Target._txtBlk_RightTip.Foreground = m_InnerBrush;
                        m_Target._txtBlk_SliderValue.Foreground = m_InnerBrush;
                    }
                    m_Target._txtBlk_TitleName.IsEnabled = m_IsEnable;
                    m_Target._txtBlk_LeftTip.IsEnabled = m_IsEnable;
                    m_Target._txtBlk_RightTip.IsEnabled = m_IsEnable;
                    m_Target._txtBlk_SliderValue.IsEnabled = m_IsEnable;
                }
            }
        }
        #endregion

        public static readonly DependencyProperty SliderValueProperty = DependencyProperty.Register("SliderValue",
                                                                                                    typeof(double),
                                                                                                    typeof(UC_CustomSlider),
                                                                                                    new FrameworkPropertyMetadata(Convert.ToDouble(0), new PropertyChangedCallback(InnerSliderValueChangedCallBack)));
        public double SliderValue
        {
            get
            {
                return (double)this.GetValue(SliderValueProperty);
            }
            set
            {
                this.SetValue(SliderValueProperty, value);
            }
        }

        /// <summary>
        /// Pushes a new SliderValue into the inner slider. Setting Value raises the slider's
        /// ValueChanged, whose handler sees an equal SliderValue and stops. If the slider clamps to
        /// its own Minimum and Maximum, e.g. 150 against a maximum of 100, the handler writes 100
        /// back into SliderValue.
        /// </summary>
        private static void InnerSliderValueChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_CustomSlider)
            {
                UC_CustomSlider m_Target = (UC_CustomSlider)property;
                if (args.NewValue is double)
                {
                    // Skipping an equal value avoids a redundant ValueChanged on the inner slider
                    // and a second SliderValueChanged notification.
                    if (m_Target._slider_MainControl.Value != (double)args.NewValue)
                        m_Target._slider_MainControl.Value = (double)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Raised with a CustomSliderValueUpdateResult as the event args, so subscribers cast e to
        /// read the value; raised only after Loaded.
        /// </summary>
        public event EventHandler SliderValueChanged;

        /// <summary>
        /// Set by the constructor and the Loaded handler; being public, outside code can also set
        /// it to suppress or enable SliderValueChanged.
        /// </summary>
        public bool LoadedState
        {
            get;
            set;
        }

        /// <summary>
        /// SlideControlValueChanged;
        /// </summary>
        private void _slider_MainControl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Copies the inner slider's value back into SliderValue, then notifies subscribers;
            // the Name comparison limits this to the control's own inner slider.
            if (sender is System.Windows.Controls.Slider)
            {
                System.Windows.Controls.Slider m_Target = sender as System.Windows.Controls.Slider;
                if (m_Target.Name.Equals(this._slider_MainControl.Name))
                {
                    double m_InnerValue = Convert.ToDouble(m_Target.Value);
                    // Skipping an equal value avoids re-entering InnerSliderValueChangedCallBack
                    // when the change started from SliderValue itself.
                    if (this.SliderValue != m_InnerValue)
                        this.SliderValue = m_InnerValue;
                    // User drags and programmatic SliderValue sets both end here, so both raise
                    // the event; the args carry SliderValue after the write-back, which now equals
                    // the slider's value.
                    if (this.LoadedState)
                    {
                        CustomSliderValueUpdateResult m_CustomSliderValueUpdateResult = new CustomSliderValueUpdateResult(this.SliderValue);
                        this.SliderValueChanged?.Invoke(this, m_CustomSliderValueUpdateResult);
                    }
                }
            }
        }
    }
}
