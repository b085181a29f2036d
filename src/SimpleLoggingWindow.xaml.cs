/*
 * Keeps an in-memory log behind a window whose grid binds through an ObjectDataProvider resource.
 * AddLog can be called from any thread: it moves onto the UI thread, stamps the entry with the
 * current time and the time since the previous entry, and appends it to the shared item holder.
 * Clearing resets both the list and the timing baseline. Closing only hides the window, so the
 * same instance keeps collecting entries.
 */
using System;
using XamlControls = System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// SimpleLoggingWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SimpleLoggingWindow : Window
    {
        /// <summary>
        /// The resource is looked up on each access and is null when it is missing, which is why
        /// each use checks it first.
        /// </summary>
        private ObjectDataProvider ObjectVariableDataProvider => TryFindResource("DataGridVariables_SimpleLogging") as ObjectDataProvider;
        private InternalDataGridVariables InnerItemVariables = new InternalDataGridVariables();
        private DateTime PrevTime { get; set; } = DateTime.Now;

        public SimpleLoggingWindow()
        {
            InitializeComponent();
            PrevTime = DateTime.Now;
            // Points the XAML provider at the holder that AddLog appends to, so the bound grid
            // shows those items.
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
            // Invoke runs the work on the UI thread and blocks the caller until it finishes, so
            // PrevTime is read and written there.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                DateTime LogTime = DateTime.Now;
                InnerItemVariables.ItemAdd(GetBuildLogItem(LogTime, PrevTime, desc));
                // The first entry's delta is measured from construction or from the last clear.
                PrevTime = LogTime;
            }));
        }

        /// <summary>
        /// LogItem 생성 로직
        /// </summary>
        /// <param name="currT">현재 시각</param>
        /// <param name="prevT">사전 시각</param>
        private SimpleLoggingItem GetBuildLogItem(DateTime currT, DateTime prevT, string desc)
        {
            var item = new SimpleLoggingItem();
            string currTimeString = "";
            string deltaString = "";
            try
            {
                currTimeString = SimpleLogTimeStamp.GetCurrTimeString(currT);
                deltaString = SimpleLogTimeStamp.GetSpanTimeString(currT, prevT);
            }
            catch
            {
                // If either formatting call throws, the entry shows 0 and (+0) instead of failing
                // AddLog.
                currTimeString = "0";
                deltaString = "0";
            }
            item.LogTime = currTimeString ?? "";
            item.DeltaTime = "(+" + deltaString + ")";
            item.LogData = desc;
            return item;
        }

        private void _btn_LogClear_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => 
            {
                // Resetting the baseline makes the next delta count from the clear.
                PrevTime = DateTime.Now;
                InnerItemVariables.ItemsClear();
                if (ObjectVariableDataProvider != null)
                    ObjectVariableDataProvider.ObjectInstance = InnerItemVariables;
            }));
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close and collapsing keeps the window object alive, so it can be
            // shown again and AddLog keeps working.
            e.Cancel = true;
            Visibility = Visibility.Collapsed;
        }
    }
}
