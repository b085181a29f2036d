/*
 * Displays one rectangle per ordering channel in a single row or column and repaints them from
 * ordering data. Setting OrderGridCount or OrderGridOrientation calls OrderItem_Initialize, which
 * rebuilds InnerOrderingVariables and InnerRectangleVariables and hands copies of both to
 * OrderItemGrid_Initialize. That method lays out a new Grid and swaps it into
 * _contentPresenter_Main. The three UpdateOrdering overloads accept raw bytes, an OrderingInfos or
 * an index-to-bool map; each walks the Rectangle children of the displayed Grid, recovers each
 * index from its name through OrderingRectNameMethod, and repaints it on the dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Effects;

using System.Runtime.CompilerServices;
using Main_App;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// UC_OrderingGridView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_OrderingGridView : UserControl
    {
        /// <summary>
        /// The grid currently on screen; each rebuild replaces it with a new one.
        /// </summary>
        public Grid DynamicGridContent;

        // Inner Ordering Varaibles
        public Dictionary<int, OrderingProp> InnerOrderingVariables = new Dictionary<int, OrderingProp>();
        /// <summary>
        /// Rectangles keyed by channel index, using the same keys as InnerOrderingVariables; these
        /// are the same objects that are placed in the displayed grid.
        /// </summary>
        public Dictionary<int, Rectangle> InnerRectangleVariables = new Dictionary<int, Rectangle>();

        public UC_OrderingGridView()
        {
            // Loads the control's XAML content.
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to Horizontal through CustomContainerStyle.DEFAULT_ORDERING_ORIENTATION; any
        /// change rebuilds the grid.
        /// </summary>
        public static readonly DependencyProperty OrderGridOrientationProperty =
            DependencyProperty.Register("OrderGridOrientation", typeof(Orientation), typeof(UC_OrderingGridView),
            new UIPropertyMetadata(CustomContainerStyle.DEFAULT_ORDERING_ORIENTATION, OrderOrientationChangedCallBack));

        public Orientation OrderGridOrientation
        {
            get { return (Orientation)GetValue(OrderGridOrientationProperty); }
            set { SetValue(OrderGridOrientationProperty, value); }
        }

        /// <summary>
        /// Rebuilds with the current OrderGridCount, so every rectangle's state resets to false
        /// after an orientation change.
        /// </summary>
        private static void OrderOrientationChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_OrderingGridView && args.NewValue is Orientation)
            {
                ((UC_OrderingGridView)property).OrderItem_Initialize(((UC_OrderingGridView)property).OrderGridCount);
            }
        }

        public static readonly DependencyProperty OrderGridTitleNameProperty =
            DependencyProperty.Register("OrderGridTitleName", typeof(string), typeof(UC_OrderingGridView),
                    new UIPropertyMetadata("", OrderTitleNamePropertyChangedCallBack));

        public string OrderGridTitleName
        {
            get { return (string)GetValue(OrderGridTitleNameProperty); }
            set { SetValue(OrderGridTitleNameProperty, value); }
        }

        private static void OrderTitleNamePropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_OrderingGridView)
            {
                string changed = args.NewValue as string;
            }
        }

        /// <summary>
        /// Defaults to 0, so no rectangles are built until a positive count is set.
        /// </summary>
        public static readonly DependencyProperty OrderGridCountProperty =
            DependencyProperty.Register("OrderGridCount", typeof(int), typeof(UC_OrderingGridView),
            new UIPropertyMetadata(0, OrderCountPropertyChangedCallBack));

        public int OrderGridCount
        {
            get { return (int)GetValue(OrderGridCountProperty); }
            set { SetValue(OrderGridCountProperty, value); }
        }

        /// <summary>
        /// The fixed thickness of the strip: the grid's height when horizontal, its width when
        /// vertical.
        /// </summary>
        private static readonly double ORDERING_RECT_VIEW_SIZE = 15;

        private static void OrderCountPropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            // Passes the new count directly; OrderGridCount already returns this value by the time
            // the callback runs.
            if (property is UC_OrderingGridView && args.NewValue is int)
            {
                ((UC_OrderingGridView)property).OrderItem_Initialize((int)(args.NewValue));
            }
        }

        /*****************************************************************/
        /*                      Default Method Area                      */
        /*****************************************************************/


        public void OrderItem_Initialize(int count)
        {
            // Both maps are replaced before the count check, so a count of 0 or less leaves them
            // empty while the grid already on screen stays as it was.
            this.InnerOrderingVariables = new Dictionary<int, OrderingProp>();
            this.InnerRectangleVariables = new Dictionary<int, System.Windows.Shapes.Rectangle>();
            // * OrderCount 에 대한 속성들을 초기화 한다.
            if (count > 0)
            {
                // Each channel starts with state false plus the four-index colour and margin
                // pattern: channel 4 gets NibbleMark with a visible margin, and channel 5 gets
                // white with its margin collapsed.
                for (int i = 0; i < count; i++)
                {
                    // * 개별 Ordering Control 에 대한 속성들을 만든다.
                    OrderingProp newOrderInfo = new OrderingProp()
                    {
                        Channel_Idx = i,
                        OrderState = false,
                        ContentBackground = OrderViewColorMethod.GetColor(i),
                        RectLeftMarginVisible = OrderRectangleMargin.GetVisibleControl(i)
                    };


                    this.InnerOrderingVariables.Add(newOrderInfo.Channel_Idx, newOrderInfo);
                    //.각 속성들에 대한 정보로 Grid Item 을 만든다. .../
                    Rectangle newRect = new Rectangle()
                    {
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        SnapsToDevicePixels = true,
                        Name = OrderingRectNameMethod.GetName(newOrderInfo.Channel_Idx),
                        Fill = (newOrderInfo.OrderState == true) ? OrderingColorDef.BorderBrush_AtTrue : OrderingColorDef.BorderBrush_AtFalse,
                        ToolTip = newOrderInfo.ChIdxTip,
                        Stroke = Brushes.Transparent,
                        StrokeThickness = 1.5
                    };

                    // Only one attached position is set, column i when horizontal or row i when
                    // vertical; the other stays 0, which matches the one-row or one-column layout.
                    if (OrderGridOrientation == Orientation.Horizontal)
                    {
                        Grid.SetColumn(newRect, i);
                    }
                    else
                    {
                        Grid.SetRow(newRect, i);
                    }
                    this.InnerRectangleVariables.Add(newOrderInfo.Channel_Idx, newRect);
                }
                // The copied maps still hold the same OrderingProp and Rectangle objects, so later
                // updates through InnerRectangleVariables repaint what is displayed.
                OrderItemGrid_Initialize(new Dictionary<int, OrderingProp>(InnerOrderingVariables), new Dictionary<int, System.Windows.Shapes.Rectangle>(InnerRectangleVariables));
            }
        }



        /// <summary>
        /// innerRectInfos must not be null, because it is copied with the Dictionary constructor.
        /// The column or row count comes from innerVariables and the rectangles come from
        /// innerRectInfos; OrderItem_Initialize passes maps of equal size.
        /// </summary>
        public void OrderItemGrid_Initialize(Dictionary<int, OrderingProp> innerVariables, Dictionary<int, System.Windows.Shapes.Rectangle> innerRectInfos)
        {
            // A null map leaves the current grid untouched.
            if (innerVariables == null) return;

            if (DynamicGridContent != null)
            {
                // Detaches the old rectangles: a WPF element can belong to only one parent panel,
                // so adding the same rectangles to the new grid would fail without this step.
                this.DynamicGridContent.Children.Clear();
            }

            // * Grid 형태를 구성한다.
            this.DynamicGridContent = new Grid()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Background = new SolidColorBrush(Colors.LightGray)
            };

            // .. 방향에 따른 Grid Layout 구성 .. //
            if (OrderGridOrientation == Orientation.Horizontal)
            {
                // Each column gets one star of width, so all columns share the control's width
                // equally; with 8 channels, each gets one eighth.
                DynamicGridContent.Height = ORDERING_RECT_VIEW_SIZE;
                for (int i = 0; i < innerVariables.Count; i++)
                {
                    ColumnDefinition newColumnLayout = new System.Windows.Controls.ColumnDefinition()
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    };
                    DynamicGridContent.ColumnDefinitions.Add(newColumnLayout);
                }
            }
            else
            {
                // The vertical layout mirrors this, with a fixed width and equal star rows.
                DynamicGridContent.Width = ORDERING_RECT_VIEW_SIZE;
                for (int i = 0; i < innerVariables.Count; i++)
                {
                    RowDefinition newColumnLayout = new System.Windows.Controls.RowDefinition()
                    {
                        Height = new GridLength(1, GridUnitType.Star)
                    };
                    DynamicGridContent.RowDefinitions.Add(newColumnLayout);
                }
            }

            // Each rectangle already carries the Grid column or row that OrderItem_Initialize
            // assigned.
            foreach (var rect in new Dictionary<int, Rectangle>(innerRectInfos))
            {
                DynamicGridContent.Children.Add(rect.Value);
            }

            // Invoke runs synchronously on the control's dispatcher thread, so the new grid is
            // showing when this method returns; when called on that thread, it runs inline.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // * 화면에 Control 을 추가한다.
                this._contentPresenter_Main.Content = null;
                this._contentPresenter_Main.Content = this.DynamicGridContent;
            }));

            return;
        }


        /// <summary>
        /// Updates one channel's stored state and its fill. An index absent from either map is
        /// ignored for that map, so out-of-range indices do nothing.
        /// </summary>
        public void UpdateOrderingInfos(int idx, bool ordState)
        {
            if (this.InnerOrderingVariables != null && this.InnerOrderingVariables.ContainsKey(idx))
            {
                this.InnerOrderingVariables[idx].OrderState = ordState;
            }

            if (this.InnerRectangleVariables != null && this.InnerRectangleVariables.ContainsKey(idx))
            {
                this.InnerRectangleVariables[idx].Fill = (ordState == true) ? OrderingColorDef.BorderBrush_AtTrue : OrderingColorDef.BorderBrush_AtFalse;
            }

        }


        /// <summary>
        /// Raw is parsed with OrderingMethod.GetOrderingInfos, but only its Infos map drives the
        /// painting, so cnt and move have no effect on screen. Nothing happens unless the presenter
        /// currently shows a Grid.
        /// </summary>
        public void UpdateOrdering(byte[] Raw, int cnt, MoveStatus move)
        {
            // Runs on the dispatcher thread, because WPF elements may only be touched there, and
            // blocks the caller until it finishes.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                // * 전체 OrderingInfos 에 대한 처리를 진행한다.
                if (this._contentPresenter_Main.Content != null &&
                    this._contentPresenter_Main.Content is Grid)
                {
                    // * Get Raw Data ..
                    OrderingInfos orderingResult = OrderingMethod.GetOrderingInfos(Raw, cnt, move);

                    // * Update Rectangle Infomation ..
                    foreach (var grayRect in (this._contentPresenter_Main.Content as Grid).Children)
                    {
                        if (grayRect is Rectangle)
                        {
                            // Names are built by OrderingRectNameMethod.GetName, so parsing the
                            // name gives back the channel index.
                            int index = OrderingRectNameMethod.GetIndex((grayRect as Rectangle).Name);
                            // A rectangle whose index is absent from the parsed result is painted
                            // with the false brush, but its stored OrderState is left unchanged;
                            // with 4 rectangles and 2 parsed units, rectangles 2 and 3 turn false
                            // on screen only.
                            bool ordState = false;

                            if (orderingResult.Infos.ContainsKey(index))
                            {
                                ordState = orderingResult.Infos[index];
                                UpdateOrderingInfos(index, ordState);
                            }

                            // * Apply Ordering Treea Rectangle Infomation
                            (grayRect as Rectangle).Fill = ((ordState == true) ? OrderingColorDef.BorderBrush_AtTrue : OrderingColorDef.BorderBrush_AtFalse);
                        }
                    }
                }
                return;
            }));
        }

        /// <summary>
        /// Repaints the same way from an existing snapshot; only its Infos map is used, not its
        /// flags, counts or move state.
        /// </summary>
        public void UpdateOrdering(OrderingInfos ord_infos)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                if (this._contentPresenter_Main.Content != null &&
                    this._contentPresenter_Main.Content is Grid)
                {
                    // * Update Rectangle Infomation ..
                    foreach (var grayRect in (this._contentPresenter_Main.Content as Grid).Children)
                    {
                        if (grayRect is Rectangle)
                        {
                            int index = OrderingRectNameMethod.GetIndex((grayRect as Rectangle).Name);
                            bool ordState = false;

                            if (ord_infos.Infos.ContainsKey(index))
                            {
                                ordState = ord_infos.Infos[index];
                                UpdateOrderingInfos(index, ordState);
                            }

                            // * Apply Ordering Treea Rectangle Infomation
                            (grayRect as Rectangle).Fill = ((ordState == true) ? OrderingColorDef.BorderBrush_AtTrue : OrderingColorDef.BorderBrush_AtFalse);
                        }
                    }
                }
                return;
            }));
        }

        /// <summary>
        /// Repaints the same way from an index-to-bool map, such as the one
        /// OrderingMethod.GetOrderingList returns; rectangles absent from the map show false.
        /// </summary>
        public void UpdateOrdering(Dictionary<int, bool> ord_detailRes)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                if (this._contentPresenter_Main.Content != null &&
                    this._contentPresenter_Main.Content is Grid)
                {
                    // * Update Rectangle Infomation ..
                    foreach (var grayRect in (this._contentPresenter_Main.Content as Grid).Children)
                    {
                        if (grayRect is Rectangle)
                        {
                            int index = OrderingRectNameMethod.GetIndex((grayRect as Rectangle).Name);
                            bool ordState = false;

                            if (ord_detailRes.ContainsKey((int)index))
                            {
                                ordState = ord_detailRes[index];
                                UpdateOrderingInfos(index, ordState);
                            }

                            // * Apply Ordering Treea Rectangle Infomation
                            (grayRect as Rectangle).Fill = ((ordState == true) ? OrderingColorDef.BorderBrush_AtTrue : OrderingColorDef.BorderBrush_AtFalse);
                        }
                    }
                }
                return;
            }));
        }


    }
}
