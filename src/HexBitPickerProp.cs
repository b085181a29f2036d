/*
 * Holds the bindable state of one bit cell in a bit-picker list: its index, a tip text, whether
 * the bit is set, a background brush and the visibility of its left margin. Each setter stores the
 * value and raises PropertyChanged with that property's name, so bound views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace Main_App
{
    #region "BitPicker Property For List"

    public class HexBitPickerProp : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Copies the handler to a local so an unsubscribe between the check and the call cannot
        /// leave it null.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        // 'Element index <getter, setter> 
        private int _bitIndex = 0;
        /// <summary>
        /// Also rewrites the tip to the index in decimal (7 gives "7") through the backing field,
        /// so only BitIndex raises a notification for that change.
        /// </summary>
        public int BitIndex
        {
            get
            {
                return _bitIndex;
            }
            set
            {
                _bitIndex = value;
                this._indexTip = _bitIndex.ToString();
                OnPropertyChanged("BitIndex");
            }
        }

        private string _indexTip = "";
        public string IndexTip
        {
            get
            {
                return _indexTip;
            }
            set
            {
                _indexTip = value;
                OnPropertyChanged("IndexTip");
            }
        }

        private bool _isBitSet = false;
        public bool IsBitSet
        {
            get
            {
                return _isBitSet;
            }
            set
            {
                _isBitSet = value;
                OnPropertyChanged("IsBitSet");
            }
        }

        private SolidColorBrush _checkBoxBackGround;

        public SolidColorBrush CheckBoxBackground
        {
            get
            {
                return _checkBoxBackGround;
            }
            set
            {
                _checkBoxBackGround = value;
                OnPropertyChanged("CheckBoxBackground");
            }
        }

        /// <summary>
        /// Starts collapsed, so the margin shows only after a caller sets it to Visible.
        /// </summary>
        private Visibility _leftMarginVisible = Visibility.Collapsed;
        public Visibility LeftMarginVisible
        {
            get
            {
                return _leftMarginVisible;
            }
            set
            {
                _leftMarginVisible = value;
                OnPropertyChanged("LeftMarginVisible");
            }
        }
    }

    #endregion
}
