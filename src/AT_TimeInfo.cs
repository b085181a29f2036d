/*
 * Holds three time values (elapsed, waiting and remaining) as plain doubles and raises
 * PropertyChanged when any of them is set, so bound views refresh. Nothing here computes or links
 * the three values.
 */
namespace Main_App
{
    public class AT_TimeInfo : System.ComponentModel.INotifyPropertyChanged
    {
        double _elapsedTimeRaw;
        double _waitingTime;
        double _remaining;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        public double ElapsedTime
        {
            get { return _elapsedTimeRaw; }
            // The event fires on every assignment, even when the new value equals the old one.
            set { _elapsedTimeRaw = value; OnPropertyChanged("ElapsedTime"); }
        }

        public double WaitingTime
        {
            get { return _waitingTime; }
            set { _waitingTime = value; OnPropertyChanged("WaitingTime"); }
        }

        public double RemainTime
        {
            get { return _remaining; }
            set { _remaining = value; OnPropertyChanged("RemainTime"); }
        }
    }
}
