/*
 * Plain data row for one log line: an index, time and delta text, and the message text.
 */
namespace Main_App
{
    public class SimpleLoggingItem
    {
        public int Idx { get; set; }
        public string LogTime { get; set; } = "";
        public string DeltaTime { get; set; } = "";
        public string LogData { get; set; } = "";
    }
}
