/*
 * Holds a scheduled task's name, path, notes, option and time limit, and gives a copy of them
 * through Clone.
 */
using System;

namespace Main_App
{
    public class TaskSchedulerItem : ICloneable
    {
        public string Name { set; get; }
        public string ExecutePath {  set; get; }
        public string Desc_Author { set; get; }
        public string Desc_Note { set; get; }
        public string Option { set; get; }
        public TimeSpan ExeLimitTime { set; get; }
        public TaskSchedulerItem()
        {
            Name = "";
            ExecutePath = "";
            Desc_Author = "";
            Desc_Note = "";
            Option = "";
            ExeLimitTime = new TimeSpan(0, 0, 0, 0, 0);
        }

        public object Clone()
        {
            var item = new TaskSchedulerItem()
            {
                Name = this.Name,
                ExecutePath = this.ExecutePath,
                Desc_Author = this.Desc_Author,
                Desc_Note = this.Desc_Note,
                Option = this.Option
            };
            // The limit is rebuilt from days down to milliseconds, so any ticks below one
            // millisecond are dropped. Example: 1.5 ms becomes 1 ms.
            item.ExeLimitTime = new TimeSpan(ExeLimitTime.Days, ExeLimitTime.Hours, ExeLimitTime.Minutes, ExeLimitTime.Seconds, ExeLimitTime.Milliseconds);
            return item;
        }
    }
}
