/*
 * Collects elapsed-time stamps for timing parts of the program. Each stamp is a text line with the
 * seconds since StampStartTime, the seconds since the previous stamp, and the wall-clock time.
 * Depending on TIME_STAMP_AFTER_VIEW_ENABLE, the stamp is either stored in LoggingInfos for later,
 * or shown at once as a TextBox in the popup window. LoggingViewOutput later creates the window if
 * needed and hands it every stored entry. All state is static and shared by every caller. Both
 * public entry points return without doing anything while TIME_STAMP_VIEW_ENABLE is false, as it
 * is set here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Main_App
{
    /// <summary>
    /// Snapshot of one stamp whose values are fixed at construction; Desc holds the fully formatted
    /// line built by TimeInfoOut.
    /// </summary>
    [Serializable]
    public class CusTimeStampInfos
    {
        public TimeStampType Type { get; private set; }
        public TimeSpan SpanTime_FromStartOn { get; private set; }
        public TimeSpan SpanTime_Delta { get; private set; }
        public string Desc { get; private set; }

        public CusTimeStampInfos (TimeStampType type, TimeSpan fromStart, TimeSpan span, string desc)
        {
            this.Type                   = type;
            this.SpanTime_FromStartOn   = fromStart;
            this.SpanTime_Delta         = span;
            this.Desc                   = desc;
        }
    }

    // UI Customization Property
    public class CusTimeStampUiElementProp
    {
        public Brush Background { get; set; } = Brushes.Black;
        public Brush Foreground { get; set; } = Brushes.Black;
    }

    public static class CusTimeStamp
    {
        public static TimeStampPopUpWindow TimeStampLogging = null;
        public static DateTime PrevTime = DateTime.Now;
        /// <summary>
        /// Static initializers run in text order, so this takes the value PrevTime already has and
        /// both start at the same instant.
        /// </summary>
        public static DateTime StampStartTime { get; private set; } = PrevTime;

        public static readonly bool TIME_STAMP_VIEW_ENABLE                      = false;
        /// <summary>
        /// Picks the deferred path (store in LoggingInfos) over the immediate path (add a TextBox
        /// to TimeStampLogging) when stamps are written.
        /// </summary>
        public static readonly bool TIME_STAMP_AFTER_VIEW_ENABLE                = true;

        public static readonly Brush DefaultBackground = Brushes.White;
        public static readonly Brush DefaultForeground = Brushes.Black;

        /// <summary>
        /// Pre-incremented before each insert, so LoggingInfos keys start at 1 and follow insertion
        /// order.
        /// </summary>
        static int LogCount = 0;
        public static Dictionary<int, CusTimeStampInfos> LoggingInfos { get; private set; } = new Dictionary<int, CusTimeStampInfos>();

        public static void TimeStampInfoInsert(TimeStampType stampType, string desc, bool popup, CusTimeStampUiElementProp ui_prop = null)
        {
            if (TIME_STAMP_VIEW_ENABLE)
            {
                TimeInfoOut(stampType, desc, popup, ui_prop);
            }
        }

        private static void TimeInfoOut(TimeStampType stampType, string desc, bool popup, CusTimeStampUiElementProp ui_prop)
        {
            var currTime = DateTime.Now;
            string textString = "";
            if (string.IsNullOrEmpty(desc) == false)
            {
                textString += "[" + desc + "] <<";
            }
            else
            {
                textString += "[Unknown] <<";
            }

            // Worked example: start 10:00:00.000, previous stamp 10:00:02.500, now 10:00:03.750
            // gives prevTimeSpan 3.75 s and span 1.25 s.
            var prevTimeSpan = currTime - StampStartTime;
            var span = currTime - PrevTime;
            // The "00.000" format pads to two integer digits, so the example above prints
            // "FromStart : (03.750) / / +(01.250)>>" followed by the en-US date.
            textString += ("FromStart : (" + prevTimeSpan.TotalSeconds.ToString("00.000", CultureInfo.CreateSpecificCulture("en-US")) + ") / ");
            textString += ("/ +(" + span.TotalSeconds.ToString("00.000", CultureInfo.CreateSpecificCulture("en-US")) + ")>>");
            textString += currTime.ToString("MMM d yyyy HH:mm:ss.fff", CultureInfo.CreateSpecificCulture("en-US"));
            // Updated even when popup is false, so the next delta is always measured from this
            // call.
            PrevTime = currTime;

            if (popup == true)
            {
                CusTimeStampInfos item = new CusTimeStampInfos(stampType, prevTimeSpan, span, textString);

                if (TIME_STAMP_AFTER_VIEW_ENABLE == true)
                {
                    LogCount++;
                    LoggingInfos.Add(LogCount, item);
                }
                else
                {
                    TextBox textBox = new TextBox();
                    textBox.Text = item.Desc;
                    textBox.IsReadOnly = true;
                    textBox.HorizontalAlignment = HorizontalAlignment.Stretch;
                    textBox.HorizontalContentAlignment = HorizontalAlignment.Right;
                    textBox.Background = DefaultBackground;
                    textBox.Foreground = DefaultForeground;

                    if (ui_prop != null)
                    {
                        textBox.Background = ui_prop.Background;
                        textBox.Foreground = ui_prop.Foreground;
                    }

                    // This path needs TimeStampLogging to exist already; in this class it is only
                    // created by LoggingViewOutput.
                    TimeStampLogging.AddContent(textBox, item);
                }
            }
        }

        public static void LoggingViewOutput()
        {
            if (TIME_STAMP_VIEW_ENABLE == false)
            {
                return;
            }

            if (TimeStampLogging == null)
            {
                TimeStampLogging = new TimeStampPopUpWindow();
            }

            // LoggingInfos is not cleared here, so a second call hands the same entries to the
            // window again.
            foreach (var item in LoggingInfos)
            {
                TimeStampLogging.AddLoggingInfo(item.Value);
            }

            TimeStampLogging.UiElementOutput();
            TimeStampLogging.Show();
        }
    }
}
