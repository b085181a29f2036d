/*
 * Provides a reusable logging control whose grid binds to a TimeLoggingVariables holder through an
 * ObjectDataProvider resource, plus static helpers that format timestamps. AddLog, the colour and
 * title setters and the clear handler all do their work on the UI thread through
 * Dispatcher.Invoke, so background code can call them directly. Each entry carries a clock time
 * from LogRealTimeStamp and the seconds since the previous entry, tracked in PrevTime. A text box
 * and a button let a user log whatever text was last typed.
 */
using System;
using XamlControls = System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// UC_RealTimeLogging.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_RealTimeLogging : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The resource is looked up on each access and is null if it is not found, so every use
        /// checks it first.
        /// </summary>
        private ObjectDataProvider ObjectVariableDataProvider => TryFindResource("DataGridVariables_RealTimeLogging") as ObjectDataProvider;
        private TimeLoggingVariables InnerItemVariables = new TimeLoggingVariables();
        private DateTime PrevTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 수동 로그 추가용
        /// </summary>
        string ManualLoggingString = "";



        public UC_RealTimeLogging()
        {
            InitializeComponent();
            PrevTime = DateTime.Now;
            // Gives the provider the same holder that AddLog appends to, so the grid displays
            // these items.
            if (ObjectVariableDataProvider != null)
                ObjectVariableDataProvider.ObjectInstance = InnerItemVariables;
            DataContext = ObjectVariableDataProvider;
        }

        /// <summary>
        /// Log 데이터 추가
        /// </summary>
        /// <param name="desc">샘플 설명</param>
        public void AddLog(string desc)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                DateTime LogTime = DateTime.Now;
                InnerItemVariables.ItemAdd(GetBuildLogItem(LogTime, PrevTime, desc));
                // The next entry's delta is measured from this entry.
                PrevTime = LogTime;

                // Auto-scroll runs only when the grid has rows and visual children, which exist
                // only after its template is applied.
                if (_dataGrid_Main.Items.Count > 0 && VisualTreeHelper.GetChildrenCount(_dataGrid_Main) > 0)
                {
                    // The first visual child is expected to be a decorator wrapping the
                    // ScrollViewer. With any other template the type checks fail and no scrolling
                    // happens.
                    if (VisualTreeHelper.GetChild(_dataGrid_Main, 0) is XamlControls.Decorator border)
                    {
                        if (border.Child is XamlControls.ScrollViewer scroll)
                            scroll.ScrollToEnd();
                    }
                }
            }));
        }

        public void SetBackgroundColor(System.Windows.Media.SolidColorBrush backgroundColor)
        {
            // The control is recoloured on the UI thread, so callers on other threads need no
            // dispatching of their own.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.Background = backgroundColor;
            }));
        }

        public void SetTitleName(string set_name)
        {
            // The title label is only touched on the UI thread, whichever thread calls this.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                _label_TitleName.Content = set_name;
            }));
        }

        /// <summary>
        /// LogItem 생성 로직
        /// </summary>
        /// <param name="currT">현재 시각</param>
        /// <param name="prevT">사전 시각</param>
        private TimeLoggingItem GetBuildLogItem(DateTime currT, DateTime prevT, string desc)
        {
            var item = new TimeLoggingItem();
            string currTimeString = "";
            string deltaString = "";
            try
            {
                currTimeString = LogRealTimeStamp.GetCurrTimeString(currT);
                // A gap of 1.5 seconds comes back as 01.500 and is shown as (+01.500) below.
                deltaString = LogRealTimeStamp.GetSpanTimeString(currT, prevT);
            }
            catch
            {
                // Any exception leaves the entry with 0 and (+0) rather than failing AddLog.
                currTimeString = "0";
                deltaString = "0";
            }
            item.LogTime = currTimeString ?? "";
            item.DeltaTime = "(+" + deltaString + ")";
            item.LogData = desc;
            return item;
        }

        public void _btn_LogClear_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => 
            {
                // The baseline restarts here, so the first entry after a clear measures from the
                // clear.
                PrevTime = DateTime.Now;
                InnerItemVariables.ItemsClear();
                if (ObjectVariableDataProvider != null)
                    ObjectVariableDataProvider.ObjectInstance = InnerItemVariables;
            }));
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancels the close and collapses instead, keeping the instance and its log.
            e.Cancel = true;
            Visibility = Visibility.Collapsed;
        }

        private void _btn_ManualLogAdd_Click(object sender, RoutedEventArgs e)
        {
            // Logs the text last stored by the text-box handler. With nothing typed, this adds an
            // entry with an empty description.
            AddLog(ManualLoggingString);
        }

        private void _txtBox_ManualLogString_TextChanged(object sender, XamlControls.TextChangedEventArgs e)
        {
            if (sender is XamlControls.TextBox)
            {
                XamlControls.TextBox txtBox = sender as XamlControls.TextBox;
                // The name check limits updates to the manual-entry box if this handler is
                // attached to other text boxes.
                if (txtBox.Name.Equals(_txtBox_ManualLogString.Name))
                {
                    ManualLoggingString = txtBox.Text;
                }
            }
        }
    }

    /// <summary>
    /// Both formats use the en-US culture, so the time and decimal separators do not change with
    /// the machine's regional settings.
    /// </summary>
    public static class LogRealTimeStamp
    {
        /// <summary>
        /// 현재 시각 [HH:mm:ss.fff]
        /// </summary>
        public static string GetCurrTimeString(DateTime curr_time) => curr_time.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

        /// <summary>
        /// 경과 시간 [#.#]
        /// </summary>
        public static string GetSpanTimeString(DateTime curr_time, DateTime prev_time) => (curr_time - prev_time).TotalSeconds.ToString("00.000", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

        /// <summary>
        /// Combines both formats. At 14:05:09.042, a 1.5 second gap gives [14:05:09.042](+01.500)
        /// and a 125.25 second gap gives (+125.250). A previous time later than the current one
        /// gives a negative value such as (+-01.500).
        /// </summary>
        public static string GetCurrTimeString_WithDelta(DateTime curr_time, DateTime prev_time)
        {
            string res = "";
            var spantime = (curr_time - prev_time);

            res += "";
            res += "[";
            res += curr_time.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
            res += "]";
            res += "(+";
            res += spantime.TotalSeconds.ToString("00.000", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
            res += ")";

            return res;
        }

    }
}
