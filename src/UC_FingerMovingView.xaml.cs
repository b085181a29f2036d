/*
 * Draws a finger image that shows the user which way to swipe across two strips, one horizontal
 * and one vertical, and how far a swipe has got along each. Setting FingerInitialMovement starts a
 * looping guide sweep, and its Completed handlers start the next sweep, either on the same axis
 * or, for Both, on the other one. Setting FingerMoveHorizontalInfos or FingerMoveVerticalInfos
 * instead places a fading finger at a percent of that strip. Every drawing path first clears the
 * finger content it could overlap and reads strip sizes from InnerAreaInfo, which the main grid's
 * SizeChanged handler refreshes; after a resize, a 200 ms one-shot timer redraws whatever state
 * the properties hold.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Main_App
{
    /// <summary>
    /// UC_FingerMovingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_FingerMovingView : UserControl
    {
        /// <summary>
        /// Finger images of the progress display, replaced on each MovingPercent_Horizontal or
        /// MovingPercent_Vertical call and placed on _canvas_HorizontalArea or
        /// _canvas_VerticalArea.
        /// </summary>
        public Image FingerImage_Horizontal;
        public Image FingerImage_Vertical;
        public DoubleAnimation AutoMoveAni_X;
        public DoubleAnimation AutoMoveAni_Y;
        /// <summary>
        /// Finger images of the guide sweep. InitialMoveSync and the Completed handlers replace
        /// them, and ClearMoveContent_InitialMove first stops the animation on the current one.
        /// </summary>
        public Image InitialFingerImage_Horizontal;
        public Image InitialFingerImage_Vertical;
        /// <summary>
        /// Guide sweep animations, created by the first ClearMoveContent_InitialMove call (the
        /// constructor triggers it) and then reused. Each start sets From, To and Duration again
        /// and subscribes Completed, which ClearMoveContent_InitialMove unsubscribes first so
        /// handlers do not pile up.
        /// </summary>
        public DoubleAnimation InitialMoveAni_X;
        public DoubleAnimation InitialMoveAni_Y;

        /// <summary>
        /// InitializeComponent must run first so the named canvases exist when AreaSizeChangeSync
        /// clears them. That call also creates the two guide animations and arms the redraw timer,
        /// so a first redraw from the property values follows 200 ms later.
        /// </summary>
        public UC_FingerMovingView()
        {
            InitializeComponent();

            InnerAreaInfo = new FingerStageAreaInfos();
            AreaSizeChangeSync();
        }

        /// <summary>
        /// Sizes of the strips and of the main grid, refreshed by _grid_MainGrid_SizeChanged. Every
        /// finger position and sweep duration below is derived from FingerMoveAreaHorizontal.Width
        /// or FingerMoveAreaVertical.Height, read at drawing time.
        /// </summary>
        public FingerStageAreaInfos InnerAreaInfo { get; set; } = new FingerStageAreaInfos();
        /// <summary>
        /// Width and height of every finger image, in device-independent units. It is subtracted
        /// from a strip's length to get the distance the image's left or top edge can travel, so at
        /// the far end the image touches the end of the strip.
        /// </summary>
        public readonly double FINGER_SIZE = 100;
        /// <summary>
        /// Time a progress finger takes to fade from full opacity to none.
        /// </summary>
        public readonly double FINGER_OPACITY_DURATION_MS = 1000;


        /// <summary>
        /// Guide direction; Unknown, the default, means no guide. The callback runs only when the
        /// value actually changes, so setting the same direction again does not restart the sweep.
        /// The redraw timer and the Completed handlers also read this value to decide what to draw
        /// next.
        /// </summary>
        public static readonly DependencyProperty FingerInitialMovementProperty = DependencyProperty.Register("FingerInitialMovement",
                                                                                                              typeof(FingerMoveDir),
                                                                                                              typeof(UC_FingerMovingView),
                                                                                        new UIPropertyMetadata(FingerMoveDir.Unknown,
                                                                                        new PropertyChangedCallback(FingerInitialMovementPropertyChangedCallBack)));
        public FingerMoveDir FingerInitialMovement
        {
            get
            {
                return (FingerMoveDir)GetValue(FingerInitialMovementProperty);
            }
            set
            {
                SetValue(FingerInitialMovementProperty, value);
            }
        }

        /// <summary>
        /// Forwards a new direction to InitialMoveSync, which clears all finger content and then
        /// starts the sweep, or leaves everything cleared for Unknown.
        /// </summary>
        private static void FingerInitialMovementPropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_FingerMovingView && args.NewValue is FingerMoveDir)
            {
                var result = ((FingerMoveDir)args.NewValue);
                ((UC_FingerMovingView)property).InitialMoveSync(result);
            }
        }


        /// <summary>
        /// Progress of the horizontal swipe: OrderDirInfo gives the phase and PercentValue the
        /// position. The default object in the metadata is one instance shared by every control.
        /// Because the callback fires only on a changed value, an update must assign a new or
        /// unequal object rather than change the current one in place.
        /// </summary>
        public static readonly DependencyProperty FingerMoveHorizontalInfosProperty = DependencyProperty.Register("FingerMoveHorizontalInfos",
                                                                                              typeof(OrderingProgressInfo),
                                                                                              typeof(UC_FingerMovingView),
                                                                                        new UIPropertyMetadata(new OrderingProgressInfo(),
                                                                                        new PropertyChangedCallback(FingerMoveHorizontalInfosPropertyChangedCallBack)));
        public OrderingProgressInfo FingerMoveHorizontalInfos
        {
            get
            {
                return (OrderingProgressInfo)GetValue(FingerMoveHorizontalInfosProperty);
            }
            set
            {
                SetValue(FingerMoveHorizontalInfosProperty, value);
            }
        }

        /// <summary>
        /// Dispatches on the new status. While ordering, a fading finger is drawn at the percent;
        /// the three statuses listed together empty the horizontal strip; any other status leaves
        /// the strip as it is.
        /// </summary>
        private static void FingerMoveHorizontalInfosPropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_FingerMovingView && args.NewValue is OrderingProgressInfo)
            {
                var result = (OrderingProgressInfo)args.NewValue;
                var statusConvert = Enum.GetName(typeof(MoveStatus), result.OrderDirInfo);
                var perCentInfo = result.PercentValue.ToString();

                switch (result.OrderDirInfo)
                {
                    case MoveStatus.MS_ORDERING: ; ((UC_FingerMovingView)property).MovingPercent_Horizontal(result.PercentValue); break;
                    case MoveStatus.MS_UNKNOWN:
                    //기본 표시는 Initialize로 하며, 페이지 재진입 시에는 해당 정보를 Clear시킨다.
                    case MoveStatus.MS_INITIALIZE:
                    case MoveStatus.MS_COMPLETE: ; ((UC_FingerMovingView)property).ClearMoveContent_PercentContent_Horizontal(); break;
                }
            }
        }


        /// <summary>
        /// Vertical counterpart of FingerMoveHorizontalInfos, with the same shared default and the
        /// same need for a new object per update.
        /// </summary>
        public static readonly DependencyProperty FingerMoveVerticalInfosProperty = DependencyProperty.Register("FingerMoveVerticalInfos",
                                                                                                      typeof(OrderingProgressInfo),
                                                                                                      typeof(UC_FingerMovingView),
                                                                                        new UIPropertyMetadata(new OrderingProgressInfo(),
                                                                                        new PropertyChangedCallback(FingerMoveVerticalInfosPropertyChangedCallBack)));
        public OrderingProgressInfo FingerMoveVerticalInfos
        {
            get
            {
                return (OrderingProgressInfo)GetValue(FingerMoveVerticalInfosProperty);
            }
            set
            {
                SetValue(FingerMoveVerticalInfosProperty, value);
            }
        }

        /// <summary>
        /// Same status dispatch as the horizontal callback, acting on the vertical strip.
        /// </summary>
        private static void FingerMoveVerticalInfosPropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_FingerMovingView && args.NewValue is OrderingProgressInfo)
            {
                var result = (OrderingProgressInfo)args.NewValue;
                var statusConvert = Enum.GetName(typeof(MoveStatus), result.OrderDirInfo);
                var perCentInfo = result.PercentValue.ToString();


                switch (result.OrderDirInfo)
                {
                    case MoveStatus.MS_ORDERING:
                        ((UC_FingerMovingView)property).MovingPercent_Vertical(result.PercentValue);
                        break;
                    case MoveStatus.MS_UNKNOWN:
                    case MoveStatus.MS_INITIALIZE:
                    case MoveStatus.MS_COMPLETE: ;

                        ((UC_FingerMovingView)property).ClearMoveContent_PercentContent_Vertical();
                        break;
                }
            }
        }



        /// <summary>
        /// Removes finger content from all four canvases before arming the redraw timer, so images
        /// sized for the old layout are gone while the layout settles. Each call restarts the 200
        /// ms countdown, so a burst of size changes produces a single redraw, 200 ms after the last
        /// one.
        /// </summary>
        public void AreaSizeChangeSync()
        {
            // Invoke blocks the caller until the delegate has run on the UI thread, so the
            // canvases are empty when this method returns.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                ClearMoveContent_InitialMove();
                ClearMoveContent_PercentContent_Horizontal();
                ClearMoveContent_PercentContent_Vertical();

                SizeChangeSyncCheckTimer_Upload();
            }));
        }
        
        /// <summary>
        /// Records the new sizes and schedules a redraw. Only direct Canvas children of the grid
        /// whose Name equals that of one of the two progress canvases are measured; canvases nested
        /// deeper keep their old sizes in InnerAreaInfo. The guide sweep reads the same two sizes,
        /// so the guide canvases get the travel range measured on the progress canvases.
        /// </summary>
        private void _grid_MainGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Console.WriteLine("----------------------------------------");
            Console.WriteLine("<<[Main Size Changed Event] >>> W : " + e.NewSize.Width.ToString("0.000") + " / H : " + e.NewSize.Height.ToString("0.000"));

            if (sender is Grid)
            {
                var result = (Grid)sender;

                if (result.Children != null)
                {
                    foreach (var item in result.Children)
                    {
                        if (item is Canvas)
                        {
                            var canvasChildren = item as Canvas;

                            if (canvasChildren.Name.Equals(_canvas_HorizontalArea.Name))
                            {
                                // ActualWidth and ActualHeight are the sizes from the current
                                // layout pass, not the sizes requested in XAML.
                                InnerAreaInfo.FingerMoveAreaHorizontal = new Size(canvasChildren.ActualWidth, canvasChildren.ActualHeight);
                            }
                            else if (canvasChildren.Name.Equals(_canvas_VerticalArea.Name))
                            {
                                InnerAreaInfo.FingerMoveAreaVertical = new Size(canvasChildren.ActualWidth, canvasChildren.ActualHeight);
                            }
                        }

                    }
                }

                InnerAreaInfo.MainGridSize = new Size(result.ActualWidth, result.ActualHeight);

                InnerAreaInfo.DebuggingOutput();
                AreaSizeChangeSync();
            }
        }

        /// <summary>
        /// One-shot redraw timer, null until the first SizeChangeSyncCheckTimer_Upload call and
        /// then kept and restarted. It is created inside a dispatcher call, so its Tick runs on the
        /// UI thread.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer SizeChangeSyncCheckTimer { get; set; } = null;

        public void SizeChangeSyncCheckTimer_Upload()
        {
            Console.WriteLine("---------------------------------------------");
            Console.WriteLine("SizeChangeSyncCheckTimer_Upload !!" );


            if (SizeChangeSyncCheckTimer is null)
            {
                Console.WriteLine("\t SizeChangeSyncCheckTimer Initialize ->> timer is NULL !!");
                SizeChangeSyncCheckTimer = new System.Windows.Threading.DispatcherTimer();
            }

            Console.WriteLine("\t SizeChangeSyncCheckTimer Start (Renewal) !!");
            // Stopping before Start resets the countdown, so the tick comes 200 ms after the
            // latest call rather than the first.
            SizeChangeSyncCheckTimer.Stop();
            SizeChangeSyncCheckTimer.Interval = TimeSpan.FromMilliseconds(200);
           
            try
            {
                // Removing the handler before adding it keeps exactly one subscription however
                // often this runs, so each tick redraws once.
                SizeChangeSyncCheckTimer.Tick -= TimerHandler_SizeChangeSyncCheckTimerTick;
            }
            catch(Exception)
            {

            }
            SizeChangeSyncCheckTimer.Tick += TimerHandler_SizeChangeSyncCheckTimerTick;
            SizeChangeSyncCheckTimer.Start();
            Console.WriteLine("---------------------------------------------");
        }

        /// <summary>
        /// Stops the timer at once so it fires only once per arming. With no guide direction, the
        /// guide canvases are emptied, and each strip whose status is ordering gets its finger
        /// redrawn at the stored percent using the new sizes. Strips in other statuses stay empty,
        /// as AreaSizeChangeSync left them. With a direction set, the sweep restarts from the start
        /// edge over the new travel range.
        /// </summary>
        private void TimerHandler_SizeChangeSyncCheckTimerTick(object sender, EventArgs e)
        {
            Console.WriteLine("---------------------------------------------");
            Console.WriteLine("[TimerHandler_SizeChangeSyncCheckTimerTick]" );

            if (sender is System.Windows.Threading.DispatcherTimer)
            {
                var result = (System.Windows.Threading.DispatcherTimer)sender;
                result.Stop();                

                if (FingerInitialMovement is FingerMoveDir.Unknown)
                {
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
                    {
                        ClearMoveContent_InitialMove();

                        switch (FingerMoveHorizontalInfos.OrderDirInfo)
                        {
                            case MoveStatus.MS_ORDERING: ; MovingPercent_Horizontal(FingerMoveHorizontalInfos.PercentValue); break;
                        }


                        switch (FingerMoveVerticalInfos.OrderDirInfo)
                        {
                            case MoveStatus.MS_ORDERING: ; MovingPercent_Vertical(FingerMoveVerticalInfos.PercentValue);  break;
                        }
                    }));
                }
                else
                {
                    InitialMoveSync(FingerInitialMovement);
                }
            }

            Console.WriteLine("---------------------------------------------");
        }

        /// <summary>
        /// Empties the horizontal progress strip. The final Clear removes every child of any type,
        /// so any other element placed on this canvas is removed too.
        /// </summary>
        public void ClearMoveContent_PercentContent_Horizontal()
        {
            var target = _canvas_HorizontalArea.Children.OfType<Image>();

            if(target.IsAny())
            {
                foreach (var child in target)
                {
                    this._canvas_HorizontalArea.Children.Remove(child);
                    if (!target.IsAny())
                        break;
                }
            }

            _canvas_HorizontalArea.Children.Clear();
        }

        /// <summary>
        /// Draws one progress step. It collapses the guide section, removes the guide sweep and the
        /// previous progress finger, then adds a new finger at the percent that fades out over
        /// FINGER_OPACITY_DURATION_MS. With the default HoldEnd fill, the faded image stays on the
        /// canvas at opacity 0 until the next clear.
        /// </summary>
        public void MovingPercent_Horizontal(double percent)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                ClearMoveContent_InitialMove();
                MovingGuideControl(FingerMoveDir.Unknown);

                ClearMoveContent_PercentContent_Horizontal();

                //-------------------------------------------------------------------------
                //손가락 모양을 띄우고 이동시킴 


                FingerImage_Horizontal = new Image
                {
                    Width = FINGER_SIZE,
                    Height = FINGER_SIZE,
                    Source = new BitmapImage(new Uri(FingerImagePath.IMAGE_SOURCE_FINGER, UriKind.Relative)),
                    Visibility = Visibility.Visible,
                    RenderTransform = new TranslateTransform()
                };

                //손가락 이미지 크기 빼준 만큼, 이동 가능한 칸 만들어줌
                double value = InnerAreaInfo.FingerMoveAreaHorizontal.Width - FINGER_SIZE;
                // A strip narrower than the finger gives a negative range, which is clamped to 0,
                // so every percent then puts the finger at the left edge; for example, width 80
                // gives 80 - 100 = -20, then 0.
                value = value > 0 ? value : 0;

                // The percent maps linearly onto the range. Width 500 gives range 400, and 25
                // percent gives left 400 / 100 * 25 = 100; 100 percent gives 400, where the
                // finger's right edge meets the strip's end. The percent is not clamped, so a
                // value above 100 or below 0 places the finger outside that range.
                double calculatedPos = (value / 100) * percent;

                Canvas.SetLeft(FingerImage_Horizontal, calculatedPos);
                Canvas.SetTop(FingerImage_Horizontal, 0);

                // Fading opacity from 1 to 0 makes each step a brief flash at the reported
                // position.
                var moveOpacityAni = new DoubleAnimation
                {
                    From = 1,
                    To = 0,
                    Duration = TimeSpan.FromMilliseconds(FINGER_OPACITY_DURATION_MS),
                };
                // The storyboard has no containing element, so the target is given as the image
                // object itself rather than by name.
                Storyboard.SetTarget(moveOpacityAni, FingerImage_Horizontal);
                Storyboard.SetTargetProperty(moveOpacityAni, new PropertyPath(Image.OpacityProperty));

                var moveOpacityStoryboard = new Storyboard
                {
                    Children = { moveOpacityAni }
                };

                moveOpacityStoryboard.Begin();

                _canvas_HorizontalArea.Children.Add(FingerImage_Horizontal);
            }));
        }
        /// <summary>
        /// Vertical counterpart of ClearMoveContent_PercentContent_Horizontal; the final Clear
        /// likewise removes any non-image child of _canvas_VerticalArea.
        /// </summary>
        public void ClearMoveContent_PercentContent_Vertical()
        {
            var target = _canvas_VerticalArea.Children.OfType<Image>();
            
            if(target.IsAny())
            {
                foreach (var child in target)
                {
                    this._canvas_VerticalArea.Children.Remove(child);

                    if (!target.IsAny())
                        break;
                }
            }

            _canvas_VerticalArea.Children.Clear();
        }
        /// <summary>
        /// Vertical counterpart of MovingPercent_Horizontal. The finger stays at left 0, and its
        /// top moves with the percent over the strip height less FINGER_SIZE.
        /// </summary>
        public void MovingPercent_Vertical(double percent)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                ClearMoveContent_InitialMove();
                MovingGuideControl(FingerMoveDir.Unknown);

                ClearMoveContent_PercentContent_Vertical();

                FingerImage_Vertical = new Image
                {
                    Width = FINGER_SIZE,
                    Height = FINGER_SIZE,
                    Source = new BitmapImage(new Uri(FingerImagePath.IMAGE_SOURCE_FINGER, UriKind.Relative)),
                    Visibility = Visibility.Visible,
                    RenderTransform = new TranslateTransform()
                };

                // The range is clamped at 0, as on the horizontal strip.
                double value = InnerAreaInfo.FingerMoveAreaVertical.Height - FINGER_SIZE;
                value = value > 0 ? value : 0;

                // For example, height 300 gives range 200, and 50 percent gives top 200 / 100 * 50
                // = 100.
                double calculatedPos = (value / 100) * percent;

                Canvas.SetLeft(FingerImage_Vertical, 0);
                Canvas.SetTop(FingerImage_Vertical, calculatedPos);

                var moveOpacityAni = new DoubleAnimation
                {
                    From = 1,
                    To = 0,
                    Duration = TimeSpan.FromMilliseconds(FINGER_OPACITY_DURATION_MS),
                };
                Storyboard.SetTarget(moveOpacityAni, FingerImage_Vertical);
                Storyboard.SetTargetProperty(moveOpacityAni, new PropertyPath(Image.OpacityProperty));

                var moveOpacityStoryboard = new Storyboard
                {
                    Children = { moveOpacityAni }
                };

                moveOpacityStoryboard.Begin();

                _canvas_VerticalArea.Children.Add(FingerImage_Vertical);

            }));
        }

        /// <summary>
        /// Milliseconds of sweep per unit of travel, which keeps the speed the same across strip
        /// sizes: a travel of 400 lasts 400 * 1.5 = 600 ms. The value is static, so changing it
        /// affects every instance from its next sweep.
        /// </summary>
        public static double InitMoveAnimation_DurationScale = 1.5;
        /// <summary>
        /// Stops the guide sweep and resets its wiring. Images are taken off both guide canvases,
        /// the running sweep is removed from the current images' transforms, and the animations are
        /// created on first use or have their Completed handlers unsubscribed. Every path that
        /// starts a sweep calls this method first and then subscribes again, so handlers do not
        /// accumulate across restarts.
        /// </summary>
        public void ClearMoveContent_InitialMove()
        {
            var targetH = _canvas_InitialHorizontalArea.Children.OfType<Image>();
            var targetV = _canvas_InitialVerticalArea.Children.OfType<Image>();

            if (targetH.IsAny())
            {
                foreach (var child in targetH)
                {
                    this._canvas_InitialHorizontalArea.Children.Remove(child);

                    if (!targetH.IsAny())
                        break;
                }
            }

            if (targetV.IsAny())
            {
                foreach (var child in targetV)
                {
                    this._canvas_InitialVerticalArea.Children.Remove(child);

                    if (!targetV.IsAny())
                        break;
                }
            }

            if (InitialFingerImage_Horizontal is not null &&
                InitialFingerImage_Horizontal.RenderTransform is not null)
            {
                // Passing null removes the animation from X, so the transform falls back to its
                // base value.
                InitialFingerImage_Horizontal.RenderTransform.BeginAnimation(TranslateTransform.XProperty, null);
            }

            if (InitialMoveAni_X is null)
            {
                InitialMoveAni_X = new DoubleAnimation();
            }
            else
            {
                InitialMoveAni_X.Completed -= InitialMoveAni_X_Completed;
            }

            if (InitialFingerImage_Vertical is not null &&
                InitialFingerImage_Vertical.RenderTransform is not null
                )
            {
                InitialFingerImage_Vertical.RenderTransform.BeginAnimation(TranslateTransform.YProperty, null);
            }

            if (InitialMoveAni_Y is null)
            {
                InitialMoveAni_Y = new DoubleAnimation();

            }
            else
            {
                InitialMoveAni_Y.Completed -= InitialMoveAni_Y_Completed;
            }
        }
        

        /// <summary>
        /// Collapsed rather than Hidden, so the guide section takes no layout space while it is
        /// off.
        /// </summary>
        public void MovingGuideSection_VisibleControl(bool en)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                _sec_MovingGuide.Visibility = (en) ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        public void MovingGuideText_Set(string desc)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                // A null description is shown as empty text.
                _txtBlk_MovingGuideText.Text = (desc is null) ? "" : desc;
            }));
        }

        /// <summary>
        /// Shows the guide section with a direction-specific instruction, or collapses it with
        /// empty text for Unknown. A value with no case of its own also gets empty text, but its
        /// section stays visible.
        /// </summary>
        public void MovingGuideControl(FingerMoveDir dir)
        {
            //정의하지않은 손가락 이동 유무에 따라, 표시 비표시를 다르게 표시해야함.
        
            string descriptionStr = "";
            MovingGuideSection_VisibleControl(((dir is FingerMoveDir.Unknown) ? false : true));

            switch (dir)
            {
                case FingerMoveDir.Both: descriptionStr = "Use your finger to touch the panel " +
                                               "\n from left to right or from top to bottom."; break;
                case FingerMoveDir.Horizontal: descriptionStr = "Use your finger to touch the panel " +
                                                     "\n from left to right."; break;
                case FingerMoveDir.Vertical: descriptionStr = "Use your finger to touch the panel " +
                                                   "\n from top to bottom."; break;
                case FingerMoveDir.Unknown: break;
            }

            MovingGuideText_Set(descriptionStr);
        }

        /// <summary>
        /// Starts the guide sweep for dir from a clean state. The guide text is set first through
        /// its own Invoke calls, then all finger content is cleared, so a sweep does not start on
        /// top of a progress finger. Both guide images are created hidden at the top-left of their
        /// canvases, and only the one for the first sweep is made visible and animated; from there,
        /// the Completed handlers keep the sweep going.
        /// </summary>
        public void InitialMoveSync(FingerMoveDir dir)
        {
            MovingGuideControl(dir);
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                ClearMoveContent_InitialMove();
                ClearMoveContent_PercentContent_Horizontal();
                ClearMoveContent_PercentContent_Vertical();

                // Unknown stops here, leaving all canvases empty and the guide section collapsed.
                if (dir is FingerMoveDir.Unknown)
                    return;


                //1) 이미지 숨김
                InitialFingerImage_Horizontal = new Image
                {
                    Width = FINGER_SIZE,
                    Height = FINGER_SIZE,
                    Source = new BitmapImage(new Uri(FingerImagePath.IMAGE_SOURCE_FINGER, UriKind.Relative)),
                    Visibility = Visibility.Hidden,
                    RenderTransform = new TranslateTransform()
                };

                Canvas.SetTop(InitialFingerImage_Horizontal, 0);
                Canvas.SetLeft(InitialFingerImage_Horizontal, 0);
                _canvas_InitialHorizontalArea.Children.Add(InitialFingerImage_Horizontal);

                InitialFingerImage_Vertical = new Image
                {
                    Width = FINGER_SIZE,
                    Height = FINGER_SIZE,
                    Source = new BitmapImage(new Uri(FingerImagePath.IMAGE_SOURCE_FINGER, UriKind.Relative)),
                    Visibility = Visibility.Hidden,
                    RenderTransform = new TranslateTransform()
                };

                Canvas.SetTop(InitialFingerImage_Vertical, 0);
                Canvas.SetLeft(InitialFingerImage_Vertical, 0);
                _canvas_InitialVerticalArea.Children.Add(InitialFingerImage_Vertical);

                //손가락 이미지 크기 빼준 만큼, 이동 가능한 칸 만들어줌
                double valueWidth = InnerAreaInfo.FingerMoveAreaHorizontal.Width - FINGER_SIZE;
                // Unlike the progress path, this clamps to 1, not 0, so the sweep still has a
                // non-zero distance and duration. Width 500 gives 400 units over 600 ms, while
                // width 90 gives 90 - 100 = -10, then 1, a 1.5 ms move of one unit.
                valueWidth = valueWidth > 0 ? valueWidth : 1;

                double From_X = 0;
                double To_X = valueWidth;

                double valueHeight = InnerAreaInfo.FingerMoveAreaVertical.Height - FINGER_SIZE;
                // Same clamp on the vertical travel; height 300 gives 200 units over 300 ms.
                valueHeight = valueHeight > 0 ? valueHeight : 1;

                double From_Y = 0;
                double To_Y = valueHeight;

                // Only Vertical starts on Y; Both falls into the else branch and starts with the
                // horizontal sweep.
                if (dir is FingerMoveDir.Vertical)
                {
                    InitialMoveAni_Y.From = From_Y;
                    InitialMoveAni_Y.To = To_Y;
                    InitialMoveAni_Y.Duration = TimeSpan.FromMilliseconds(valueHeight * InitMoveAnimation_DurationScale);
                    InitialMoveAni_Y.AutoReverse = false;
                    // FillBehavior.Stop drops the animated value when the sweep ends, so the
                    // transform returns to its base value; the Completed handler then replaces the
                    // image anyway.
                    InitialMoveAni_Y.FillBehavior = FillBehavior.Stop;
                    InitialMoveAni_Y.Completed += InitialMoveAni_Y_Completed;
                    InitialFingerImage_Vertical.Visibility = Visibility.Visible;
                    // ClearValue resets any local Y offset to its default of 0, so the base value
                    // the sweep falls back to is the start edge.
                    InitialFingerImage_Vertical.RenderTransform.ClearValue(TranslateTransform.YProperty);
                    InitialFingerImage_Vertical.RenderTransform.BeginAnimation(TranslateTransform.YProperty, InitialMoveAni_Y);
                }
                else
                {
                    // Both and Horizontal start here, sweeping left to right from 0 to the clamped
                    // width travel.
                    InitialMoveAni_X.From = From_X;
                    InitialMoveAni_X.To = To_X;
                    InitialMoveAni_X.Duration = TimeSpan.FromMilliseconds(valueWidth * InitMoveAnimation_DurationScale);
                    InitialMoveAni_X.AutoReverse = false;
                    InitialMoveAni_X.FillBehavior = FillBehavior.Stop;
                    InitialMoveAni_X.Completed += InitialMoveAni_X_Completed;
                    InitialFingerImage_Horizontal.Visibility = Visibility.Visible;
                    InitialFingerImage_Horizontal.RenderTransform.ClearValue(TranslateTransform.XProperty);
                    InitialFingerImage_Horizontal.RenderTransform.BeginAnimation(TranslateTransform.XProperty, InitialMoveAni_X);
                }
            }));
        }

        /// <summary>
        /// Runs when a horizontal sweep ends. After clearing everything, it reads
        /// FingerInitialMovement at that moment. For Both, it builds a fresh vertical image and
        /// sweeps Y, so Both alternates between the strips; otherwise, it sweeps X again, so
        /// Horizontal loops on the horizontal strip. Travel is read from InnerAreaInfo now, so a
        /// resize during a sweep applies to the next one.
        /// </summary>
        private void InitialMoveAni_X_Completed(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                ClearMoveContent_InitialMove();
                ClearMoveContent_PercentContent_Horizontal();
                ClearMoveContent_PercentContent_Vertical();
                if (FingerInitialMovement is FingerMoveDir.Both)
                {
                    InitialFingerImage_Vertical = new Image
                    {
                        Width = FINGER_SIZE,
                        Height = FINGER_SIZE,
                        Source = new BitmapImage(new Uri(FingerImagePath.IMAGE_SOURCE_FINGER, UriKind.Relative)),
                        Visibility = Visibility.Hidden,
                        RenderTransform = new TranslateTransform()
                    };
                    
                    Canvas.SetTop(InitialFingerImage_Vertical, 0);
                    Canvas.SetLeft(InitialFingerImage_Vertical, 0);
                    _canvas_InitialVerticalArea.Children.Add(InitialFingerImage_Vertical);

                    // ClearMoveContent_InitialMove above has already unsubscribed both Completed
                    // handlers, so the subscription below leaves exactly one handler on
                    // InitialMoveAni_Y.
                    var target = InnerAreaInfo.FingerMoveAreaVertical;
                    double valueHeight = target.Height - FINGER_SIZE;
                    valueHeight = valueHeight > 0 ? valueHeight : 1;

                    double From_Y = 0;
                    double To_Y = valueHeight;

                    InitialMoveAni_Y.From = From_Y;
                    InitialMoveAni_Y.To = To_Y;
                    InitialMoveAni_Y.Duration = TimeSpan.FromMilliseconds(valueHeight * InitMoveAnimation_DurationScale);
                    InitialMoveAni_Y.AutoReverse = false;
                    InitialMoveAni_Y.FillBehavior = FillBehavior.Stop;
                    InitialMoveAni_Y.Completed += InitialMoveAni_Y_Completed;
                    InitialFingerImage_Vertical.Visibility = Visibility.Visible;
                    InitialFingerImage_Vertical.RenderTransform.ClearValue(TranslateTransform.YProperty);
                    InitialFingerImage_Vertical.RenderTransform.BeginAnimation(TranslateTransform.YProperty, InitialMoveAni_Y);
                }
                else
                {
                    // Any direction other than Both repeats the horizontal sweep from the left
                    // edge on a new image.
                    InitialFingerImage_Horizontal = new Image
                    {
                        Width = FINGER_SIZE,
                        Height = FINGER_SIZE,
                        Source = new BitmapImage(new Uri(FingerImagePath.IMAGE_SOURCE_FINGER, UriKind.Relative)),
                        Visibility = Visibility.Hidden,
                        RenderTransform = new TranslateTransform()
                    };
                    
                    Canvas.SetTop(InitialFingerImage_Horizontal, 0);
                    Canvas.SetLeft(InitialFingerImage_Horizontal, 0);
                    _canvas_InitialHorizontalArea.Children.Add(InitialFingerImage_Horizontal);

                    var target = InnerAreaInfo.FingerMoveAreaHorizontal;
                    double valueWidth = target.Width - FINGER_SIZE;
                    // Same clamp to 1 as in InitialMoveSync, which keeps the duration above zero.
                    valueWidth = valueWidth > 0 ? valueWidth : 1;

                    double From_X = 0;
                    double To_X = valueWidth;

                    InitialMoveAni_X.From = From_X;
                    InitialMoveAni_X.To = To_X;
                    InitialMoveAni_X.Duration = TimeSpan.FromMilliseconds(valueWidth * InitMoveAnimation_DurationScale);
                    InitialMoveAni_X.AutoReverse = false;
                    InitialMoveAni_X.FillBehavior = FillBehavior.Stop;
                    InitialMoveAni_X.Completed += InitialMoveAni_X_Completed;
                    InitialFingerImage_Horizontal.Visibility = Visibility.Visible;
                    InitialFingerImage_Horizontal.RenderTransform.ClearValue(TranslateTransform.XProperty);
                    InitialFingerImage_Horizontal.RenderTransform.BeginAnimation(TranslateTransform.XProperty, InitialMoveAni_X);
                }
            }));
        }
        /// <summary>
        /// Mirror of InitialMoveAni_X_Completed for the end of a vertical sweep. Both hands over to
        /// a horizontal sweep, and any other direction repeats the vertical one, so Vertical loops
        /// on the vertical strip.
        /// </summary>
        private void InitialMoveAni_Y_Completed(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                ClearMoveContent_InitialMove();
                ClearMoveContent_PercentContent_Horizontal();
                ClearMoveContent_PercentContent_Vertical();

                if (FingerInitialMovement is FingerMoveDir.Both)
                {
                    InitialFingerImage_Horizontal = new Image
                    {
                        Width = FINGER_SIZE,
                        Height = FINGER_SIZE,
                        Source = new BitmapImage(new Uri(FingerImagePath.IMAGE_SOURCE_FINGER, UriKind.Relative)),
                        Visibility = Visibility.Hidden,
                        RenderTransform = new TranslateTransform()
                    };

                    Canvas.SetTop(InitialFingerImage_Horizontal, 0);
                    Canvas.SetLeft(InitialFingerImage_Horizontal, 0);
                    _canvas_InitialHorizontalArea.Children.Add(InitialFingerImage_Horizontal);

                    var target = InnerAreaInfo.FingerMoveAreaHorizontal;
                    double valueWidth = target.Width - FINGER_SIZE;
                    valueWidth = valueWidth > 0 ? valueWidth : 1;

                    double From_X = 0;
                    double To_X = valueWidth;

                    InitialMoveAni_X.From = From_X;
                    InitialMoveAni_X.To = To_X;
                    InitialMoveAni_X.Duration = TimeSpan.FromMilliseconds(valueWidth * InitMoveAnimation_DurationScale);
                    InitialMoveAni_X.AutoReverse = false;
                    InitialMoveAni_X.FillBehavior = FillBehavior.Stop;
                    InitialMoveAni_X.Completed += InitialMoveAni_X_Completed;
                    InitialFingerImage_Horizontal.Visibility = Visibility.Visible;
                    InitialFingerImage_Horizontal.RenderTransform.ClearValue(TranslateTransform.XProperty);
                    InitialFingerImage_Horizontal.RenderTransform.BeginAnimation(TranslateTransform.XProperty, InitialMoveAni_X);
                }
                else
                {
                    // Rebuilds the vertical image and restarts the Y sweep from the top, with
                    // travel taken from the current strip height.
                    InitialFingerImage_Vertical = new Image
                    {
                        Width = FINGER_SIZE,
                        Height = FINGER_SIZE,
                        Source = new BitmapImage(new Uri(FingerImagePath.IMAGE_SOURCE_FINGER, UriKind.Relative)),
                        Visibility = Visibility.Hidden,
                        RenderTransform = new TranslateTransform()
                    };

                    Canvas.SetTop(InitialFingerImage_Vertical, 0);
                    Canvas.SetLeft(InitialFingerImage_Vertical, 0);
                    _canvas_InitialVerticalArea.Children.Add(InitialFingerImage_Vertical);

                    var target = InnerAreaInfo.FingerMoveAreaVertical;
                    double valueHeight = target.Height - FINGER_SIZE;
                    valueHeight = valueHeight > 0 ? valueHeight : 1;

                    double From_Y = 0;
                    double To_Y = valueHeight;

                    InitialMoveAni_Y.From = From_Y;
                    InitialMoveAni_Y.To = To_Y;
                    InitialMoveAni_Y.Duration = TimeSpan.FromMilliseconds(valueHeight * InitMoveAnimation_DurationScale);
                    InitialMoveAni_Y.AutoReverse = false;
                    InitialMoveAni_Y.FillBehavior = FillBehavior.Stop;
                    InitialMoveAni_Y.Completed += InitialMoveAni_Y_Completed;
                    InitialFingerImage_Vertical.Visibility = Visibility.Visible;
                    InitialFingerImage_Vertical.RenderTransform.ClearValue(TranslateTransform.YProperty);
                    // The sweep starts on the new image's transform; the clear at the top of this
                    // handler has already removed the previous image from the canvas.
                    InitialFingerImage_Vertical.RenderTransform.BeginAnimation(TranslateTransform.YProperty, InitialMoveAni_Y);
                }
            }));
        }
    }
}
