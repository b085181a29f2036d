/*
 * Holds bindable state for one ordering item: a channel index with a bracketed, zero-padded label,
 * an order flag, a background brush and a visibility. Each setter raises PropertyChanged on every
 * assignment, even an unchanged value, and setting Channel_Idx also rebuilds ChIdxTip.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Main_App
{
    public class OrderingProp : INotifyPropertyChanged
    {
        private int _channel_Idx;
        private string _chIdxTip = "";
        private bool _orderState;
        private SolidColorBrush _contentBackground;
        private Visibility _rectLeftMarginVisible = Visibility.Collapsed;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        public int Channel_Idx
        {
            get => _channel_Idx;
            set
            {
                _channel_Idx = value;
                // D2 pads to at least two digits: 7 gives "[07]", 123 gives "[123]", -5 gives
                // "[-05]".
                _chIdxTip = "[" + string.Format("{0:D2}", _channel_Idx) + "]";
                OnPropertyChanged("Channel_Idx");
                // Both names are raised so bindings to the derived label refresh too.
                OnPropertyChanged("ChIdxTip");
            }
        }

        public string ChIdxTip
        {
            get => _chIdxTip;
            set
            {
                // A label set here lasts only until Channel_Idx is next assigned, which rebuilds
                // it.
                _chIdxTip = value;
                OnPropertyChanged("ChIdxTip");
            }
        }

        public bool OrderState
        {
            get => _orderState;
            set
            {
                _orderState = value;
                OnPropertyChanged("OrderState");
            }
        }

        public SolidColorBrush ContentBackground
        {
            get => _contentBackground;
            set
            {
                _contentBackground = value;
                OnPropertyChanged("ContentBackground");
            }
        }

        public Visibility RectLeftMarginVisible
        {
            get => _rectLeftMarginVisible;
            set
            {
                _rectLeftMarginVisible = value;
                OnPropertyChanged("RectLeftMarginVisible");
            }
        }
    }
}
