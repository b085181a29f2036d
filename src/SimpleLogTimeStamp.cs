/*
 * Formats time text for log lines, always with the en-US culture: a wall-clock time to the
 * millisecond, the seconds between two times, or both together.
 */
using System.Globalization;

namespace Main_App
{
    /// <summary>
    /// Log를 남기기 위한 TimeStamp 정보를 얻는 Method
    /// </summary>
    public static class SimpleLogTimeStamp
    {
        public static string GetCurrTimeString(System.DateTime curr_time)
        {
            string retStr = "";

            retStr += curr_time.ToString("HH:mm:ss.fff", CultureInfo.CreateSpecificCulture("en-US"));

            return retStr;
        }

        public static string GetSpanTimeString(System.DateTime curr_time, System.DateTime prev_time)
        {
            string retStr = "";

            var span = curr_time - prev_time;
            // A prev_time later than curr_time gives a negative span, for example "-01.500".
            retStr += span.TotalSeconds.ToString("00.000", CultureInfo.CreateSpecificCulture("en-US"));

            return retStr;
        }

        public static string GetCurrTimeString_WithDelta(System.DateTime curr_time, System.DateTime prev_time)
        {
            string retStr = "";

            var span = curr_time - prev_time;
            // For example, 14:05:09.123 with a previous time 250 ms earlier gives
            // "[14:05:09.123](+00.250)".
            retStr += ""
                      + "["+ curr_time.ToString("HH:mm:ss.fff", CultureInfo.CreateSpecificCulture("en-US")) + "]"
                      + "(+" + span.TotalSeconds.ToString("00.000", CultureInfo.CreateSpecificCulture("en-US")) + ")";

            return retStr;
        }
    }
}
