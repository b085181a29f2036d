/*
 * Keeps the rows of a data grid of SimpleLoggingItem records in an observable collection and
 * numbers each row as it is added. ItemAdd appends a row, ItemsClear swaps in an empty collection,
 * and NumberOfRecords reads the count. The InnerItems setter raises PropertyChanged so a bound
 * view follows a replaced collection, while adds inside the collection are reported by
 * ObservableCollection itself.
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
    public class InternalDataGridVariables : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        //Create the OnPropertyChanged method to raise the event
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave the call on a null field.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        //========================================================
        //  Variable Packing -
        public Dictionary<string, SimpleLoggingItem> ItemDictionary = new Dictionary<string, SimpleLoggingItem>();

        ObservableCollection<SimpleLoggingItem> _innerItems = new ObservableCollection<SimpleLoggingItem>();
        public ObservableCollection<SimpleLoggingItem> InnerItems
        {
            get { return _innerItems; }
            set
            {
                this._innerItems = value;
                // The literal name must match the property name exactly, or bound views will not
                // pick up the new collection.
                OnPropertyChanged("InnerItems");
            }
        }
        //========================================================================================================
        public int NumberOfRecords
        {
            get
            {
                // This is computed on each read and is 0 when InnerItems is null. No
                // PropertyChanged is raised for it.
                int nVal = 0;

                if (InnerItems != null)
                {
                    nVal = InnerItems.Count;
                }

                return nVal;
            }
        }
        //========================================================================================================
        public InternalDataGridVariables()
        {
            // NumberOfRecords counts InnerItems; added items are kept in
            // InnerItems, not here.
            ItemDictionary = null;
        }
        //========================================================================================================
        public void ItemAdd(SimpleLoggingItem newItem)
        {
            // If InnerItems was set to null, a new collection is created through the setter so
            // bindings see it.
            if (InnerItems == null)
            {
                InnerItems = new ObservableCollection<SimpleLoggingItem>();
            }

            // Numbering is one-based and follows the current count. With 3 rows present, the new
            // item gets Idx 4; after ItemsClear, numbering restarts at 1.
            newItem.Idx = InnerItems.Count + 1;

            InnerItems.Add(newItem);
        }
        //========================================================================================================
        public void ItemsClear()
        {
            // A new collection is assigned instead of clearing the old one, so the change goes
            // through the setter and its notification.
            InnerItems = new ObservableCollection<SimpleLoggingItem>();
        }
        //========================================================================================================
    }
}
