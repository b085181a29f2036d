/*
 * Shows one list item per channel, each with an on/off OrderState taken from raw ordering bytes.
 * Setting OrderCount rebuilds OrderingViewList with per-index colors and margin visibility and
 * binds it to the list view. UpdateOrdering then decodes bytes on the UI thread and updates the
 * matching items by index. OrderOrientation picks a horizontal or vertical list style from the
 * control's resources, and OrderTitleName fills the title label.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Main_App
{
    public partial class UC_OrderingView : UserControl
    {
        public ObservableCollection<OrderingProp> OrderingViewList = new ObservableCollection<OrderingProp>();
        DataParserClass dataParser = new DataParserClass();

        public UC_OrderingView()
        {
            InitializeComponent();

            _lable_TitleName.Visibility
                = OrderingDefault.ORDERING_NAME_TAG_VISIBLE
                ? Visibility.Visible : Visibility.Collapsed;
            // WPF raises no changed callback for a property's default value, so the style for the
            // default orientation is applied here directly.
            _listView_OrderingList.Style
                = GetCustomListViewOrientationStyle(CustomContainerStyle.DEFAULT_ORDERING_ORIENTATION);
            
            // Counts assigned after construction go through OrderCountPropertyChangedCallBack,
            // which also binds the list.
            if (this.OrderCount > 0)
                OrderItem_Initialize(this.OrderCount);
        }

        public void OrderItem_Initialize(int count)
        {
            // Always a new collection, so the list view must be rebound afterwards, which both
            // callers do through ItemsSource. A zero or negative count leaves it empty, and every
            // item starts in the off state.
            OrderingViewList = new ObservableCollection<OrderingProp>();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    OrderingProp tmp = new OrderingProp();
                    tmp.Channel_Idx = i;
                    tmp.OrderState = false;
                    tmp.ContentBackground = OrderViewColorMethod.GetColor(i);
                    tmp.RectLeftMarginVisible = OrderRectangleMargin.GetVisibleControl(i);
                    OrderingViewList.Add(tmp);
                }
            }
        }

        #region ▶▶▶ 오더링 갱신 함수 : UpdateOrdering ◀◀◀
        public void UpdateOrdering(byte[] Raw, int cnt, MoveStatus move)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                () =>
                {
                    // Decoding happens only when items exist. The keys from GetOrderingInfos are
                    // item indexes, and keys at or past the item count are ignored.
                    if (OrderingViewList != null && OrderingViewList.Count > 0)
                    {
                        var infos = OrderingMethod.GetOrderingInfos(Raw, cnt, move);

                        foreach (var item in infos.Infos)
                        {
                            if (item.Key < OrderingViewList.Count)
                            {
                                OrderingViewList[item.Key].OrderState = item.Value;
                            }
                        }
                    }

                    // Rebinding on each call also picks up a collection that OrderItem_Initialize
                    // has replaced.
                    this._listView_OrderingList.ItemsSource = OrderingViewList;
                }));
        }

        #endregion


        #region ■■■■■ 의존 속성 ■■■■■

        #region ▶▶▶ 1. OrderOrientation(오리엔테이션) : Orientation ◀◀◀

        public Orientation OrderOrientation
        {
            get { return (Orientation)GetValue(OrderOrientationProperty); }
            set { SetValue(OrderOrientationProperty, value); }
        }
        // Using a DependencyProperty as the backing store for OrderOrientation.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty OrderOrientationProperty =
            DependencyProperty.Register("OrderOrientation", typeof(Orientation), typeof(UC_OrderingView),
                new UIPropertyMetadata(CustomContainerStyle.DEFAULT_ORDERING_ORIENTATION, OrderOrientationChangedCallBack));
        
        /// <summary>
        /// Rebuilds the list style whenever the orientation changes, using the same lookup that the
        /// constructor uses.
        /// </summary>
        private static void OrderOrientationChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_OrderingView && args.NewValue is Orientation)
            {
                ((UC_OrderingView)property)._listView_OrderingList.Style
                    = ((UC_OrderingView)property).GetCustomListViewOrientationStyle((Orientation)args.NewValue);
            }
        }

        public Style GetCustomListViewOrientationStyle(Orientation orientation)
        {
            // Returned as an empty Style when the resource key is missing or holds something other
            // than a Style; an exception during lookup returns null instead.
            Style previewStyle = new Style();

            try
            {
                switch (orientation)
                {
                    case Orientation.Horizontal:
                        if (this.Resources.Contains(@"CustomHorizontalListView")
                            && this.Resources[@"CustomHorizontalListView"] is Style)
                        {
                            previewStyle = (Style)this.Resources[@"CustomHorizontalListView"];
                        }
                        break;

                    case Orientation.Vertical:
                        if (this.Resources.Contains(@"CustomVerticalListView")
                            && this.Resources[@"CustomVerticalListView"] is Style)
                        {
                            previewStyle = (Style)this.Resources[@"CustomVerticalListView"];
                        }
                        break;
                }
            }
            catch 
            {
                previewStyle = null;
            }

            return previewStyle;
        }
        #endregion

        #region ▶▶▶ 2. OrderTitleName(오더링제목명) : string ◀◀◀

        public string OrderTitleName
        {
            get { return (string)GetValue(OrderTitleNameProperty); }
            set { SetValue(OrderTitleNameProperty, value); }
        }
        // Using a DependencyProperty as the backing store for OrderTitleName.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty OrderTitleNameProperty =
            DependencyProperty.Register("OrderTitleName", typeof(string), typeof(UC_OrderingView),
                new UIPropertyMetadata("", OrderTitleNamePropertyChangedCallBack));

        private static void OrderTitleNamePropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            // A null title fails the string check, so the label keeps its previous content.
            if (property is UC_OrderingView && args.NewValue is string)
            {
                ((UC_OrderingView)property)._lable_TitleName.Content = (string)args.NewValue;
            }
        }

        #endregion
         
        #region ▶▶▶ 3. OrderCount(오더링카운트) : int ◀◀◀
        public int OrderCount
        {
            get { return (int)GetValue(OrderCountProperty); }
            set { SetValue(OrderCountProperty, value); }
        }
        // Using a DependencyProperty as the backing store for OrderCount.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty OrderCountProperty =
            DependencyProperty.Register("OrderCount", typeof(int), typeof(UC_OrderingView),
                new UIPropertyMetadata(0, OrderCountPropertyChangedCallBack));

        /// <summary>
        /// Changing the count discards all current OrderState values, because every item is
        /// recreated in the off state.
        /// </summary>
        private static void OrderCountPropertyChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is UC_OrderingView && args.NewValue is int)
            {
                ((UC_OrderingView)property).OrderItem_Initialize((int)args.NewValue);
                ((UC_OrderingView)property)._listView_OrderingList.ItemsSource
                   = ((UC_OrderingView)property).OrderingViewList;
            }
        }
        #endregion
        #endregion
    }
}
