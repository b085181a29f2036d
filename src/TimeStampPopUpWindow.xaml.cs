/*
 * Collects timestamp records in a numbered dictionary and shows them in the window's MainContent
 * panel. A record can arrive together with an element, which is added to the panel at once, or
 * alone, without touching the UI. UiElementOutput then replaces the panel's content with one
 * read-only text box per stored record and highlights the hooking-init-complete type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using XamlControls = System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// TimeStampPopUpWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TimeStampPopUpWindow : Window
    {
        public readonly static Brush DefaultBackground = Brushes.White;
        public readonly static Brush DefaultForeground = Brushes.Black;
        public readonly static Brush HookingBackground = Brushes.SkyBlue;
        public readonly static Brush HookingForeground = Brushes.Red;

        /// <summary>
        /// Numbering starts at 1 and each record takes the next value, so dictionary keys never
        /// repeat.
        /// </summary>
        private int LogCount = 0;
        public DateTime StampStartTime { get; private set; }
        public Dictionary<int, CusTimeStampInfos> LoggingInfos { get; private set; } = new Dictionary<int, CusTimeStampInfos>();

        public TimeStampPopUpWindow()
        {
            StampStartTime = DateTime.Now;
            LoggingInfos = new Dictionary<int, CusTimeStampInfos>();
            LogCount = 0;
            InitializeComponent();
        }

        public void AddContent(object Content, CusTimeStampInfos infos)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => 
            {
                // Content that is not a UIElement is ignored, but the record is still stored and
                // numbered.
                if (Content is UIElement)
                    MainContent.Children.Add(Content as UIElement);

                LogCount++;
                LoggingInfos.Add(LogCount, infos);
            }));
        }

        /// <summary>
        /// Updates only the dictionary, on the caller's thread, so nothing appears until
        /// UiElementOutput runs.
        /// </summary>
        public void AddLoggingInfo(CusTimeStampInfos infos)
        {
            LogCount++;
            LoggingInfos.Add(LogCount, infos);
        }

        public void UiElementOutput()
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => 
            {
                // Clearing first drops the elements added by AddContent, so afterwards the panel
                // holds only the rebuilt boxes, in dictionary enumeration order.
                if (MainContent.Children.Count > 0)
                {
                    MainContent.Children.Clear();
                }
                foreach (var Info in LoggingInfos)
                {
                    XamlControls.TextBox box = new TextBox();
                    box.Text = Info.Value.Desc;
                    box.IsReadOnly = true;
                    box.HorizontalAlignment = HorizontalAlignment.Stretch;
                    box.HorizontalContentAlignment = HorizontalAlignment.Right;
                    box.Background = DefaultBackground;
                    box.Foreground = DefaultForeground;
                    // Defaults are set above, so only this record type gets the highlight colours.
                    if (Info.Value.Type == TimeStampType.HOOKING_INIT_COMPLETE)
                    {
                        box.Background = HookingBackground;
                        box.Foreground = HookingForeground;
                    }
                    MainContent.Children.Add(box);
                }
            }));
        }
    }
}
