/*
 * Holds the rows of a data grid of TimeLoggingItem records in an observable collection, giving
 * each added row a one-based index. ItemAdd appends, ItemsClear replaces the collection with an
 * empty one, and NumberOfRecords returns the current count. The InnerItems setter raises
 * PropertyChanged so a view bound to the property rebinds when the collection object changes,
 * while the collection itself reports individual adds.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.Windows.Threading;


namespace Main_App
{
    //========================================================================================================
    public class TimeLoggingVariables : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        //Create the OnPropertyChanged method to raise the event
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Reading the event into a local avoids calling a handler list that was emptied after
            // the null check.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        //========================================================
        //  Variable Packing -
        public Dictionary<string, TimeLoggingItem> ItemDictionary = new Dictionary<string, TimeLoggingItem>();

        ObservableCollection<TimeLoggingItem> _innerItems = new ObservableCollection<TimeLoggingItem>();
        public ObservableCollection<TimeLoggingItem> InnerItems
        {
            get { return _innerItems; }
            set
            {
                this._innerItems = value;
                // Raising the event with the exact property name tells bindings that the
                // collection object itself changed.
                OnPropertyChanged("InnerItems");
            }
        }
        //========================================================================================================
        public int NumberOfRecords
        {
            get
            {
                // The count is derived from InnerItems on every read, so it returns 0 when the
                // collection is null. It raises no change notification of its own.
                int nVal = 0;

                if (InnerItems != null)
                {
                    nVal = InnerItems.Count;
                }

                return nVal;
            }
        }
        //========================================================================================================
        public TimeLoggingVariables()
        {
            // NumberOfRecords counts InnerItems; added items are kept there, not here.
            ItemDictionary = null;
        }
        //========================================================================================================
        public void ItemAdd(TimeLoggingItem newItem)
        {
            // A null collection is replaced through the setter before adding, so the view is
            // notified of the new object.
            if (InnerItems == null)
            {
                InnerItems = new ObservableCollection<TimeLoggingItem>();
            }

            // Idx is the count before the add plus one. With 5 rows present, the new item gets Idx
            // 6.
            newItem.Idx = InnerItems.Count + 1;

            InnerItems.Add(newItem);
        }
        //========================================================================================================
        public void ItemsClear()
        {
            // Replacing rather than clearing resets numbering for later ItemAdd calls and triggers
            // the setter's notification.
            InnerItems = new ObservableCollection<TimeLoggingItem>();
        }
        //========================================================================================================
    }
}
