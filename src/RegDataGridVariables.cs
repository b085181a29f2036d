/*
 * Holds the rows of a register table for a WPF data grid. RegisterItem is one register with an
 * address, a hex value and display settings, and RegDataGridVariables owns the
 * ObservableCollection of those rows plus the yes/no status choices offered to the grid. Rows
 * arrive in one of two ways: as clones of a source list through CreateVariable, which also builds
 * a name-keyed dictionary, or one at a time through ItemAdd, which numbers them. Later reads and
 * writes find rows by linear search, by Address or by IdString, always taking the first match.
 * Most setters raise their own change event, and bulk operations then announce InnerItems as a
 * whole.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// Idx and Name together determine IdString. Setting IdString directly overrides the built key
    /// until Idx or Name is next assigned.
    /// </summary>
    [Serializable()]
    public class RegisterItem : INotifyPropertyChanged, ICloneable
    {
        private int _idx;
        private string _name = "";
        private uint _address;

        private string _idString = ""; // main unique key

        private uint _hexValue;
        private string _regItemDesc = "";
        private EditorCommander _commanderType;
        /// <summary>
        /// Visibility.Visible is the enum's zero value, so a new item starts with both the bit
        /// picker and the sub-description visible until told otherwise.
        /// </summary>
        private Visibility _bitPickerVisible;
        private Visibility _subDescVisible;
        private bool _itemViewEnable = true;
        private CustomBitPickSize _bitPickerSize = CustomBitPickSize.BIT_32;
        private EditLevel _objectEditLevel;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before the null test so that a subscriber removing itself
        /// between the test and the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }
        }

        /// <summary>
        /// Each set rebuilds IdString through PropDictionaryNameMethod.BuildPropKeyName from the
        /// current Idx and Name pair. No Idx change event is raised, only the IdString one.
        /// </summary>
        public int Idx
        {
            get { return _idx; }
            set 
            {
                _idx = value;
                this.IdString = PropDictionaryNameMethod.BuildPropKeyName(_idx, _name);
            }
        }

        /// <summary>
        /// Renaming also rewrites IdString, so SetValue, GetItem and GetPureItem stop finding this
        /// row under its old key.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set 
            { 
                _name = value;
                this.IdString = PropDictionaryNameMethod.BuildPropKeyName(_idx, _name);
            }
        }

        public string IdString
        {
            get { return _idString; }
            set
            {
                _idString = value;
                this.OnPropertyChanged("IdString");
            }
        }

        public uint Address
        {
            get { return _address; }
            set 
            { 
                _address = value;
                this.OnPropertyChanged("Address");
            }
        }

        public uint HexValue
        {
            get { return _hexValue; }
            set 
            { 
                _hexValue = value;
                this.OnPropertyChanged("HexValue");
            }
        }

        public string RegItemDesc
        {
            get { return _regItemDesc; }
            set 
            {
                _regItemDesc = value;
                this.OnPropertyChanged("RegItemDesc");
            }
        }

        public EditorCommander CommanderType
        {
            get { return _commanderType; }
            set
            {
                _commanderType = value;
                this.OnPropertyChanged("CommanderType");
            }
        }

        public Visibility BitPickerVisible
        {
            get { return _bitPickerVisible; }
            set
            {
                _bitPickerVisible = value;
                this.OnPropertyChanged("BitPickerVisible");
            }
        }

        public Visibility SubDescVisible
        {
            get { return _subDescVisible; }
            set
            {
                _subDescVisible = value;
                this.OnPropertyChanged("SubDescVisible");
            }
        }

        public bool ItemViewEnable
        {
            get { return _itemViewEnable; }
            set
            {
                _itemViewEnable = value;
                this.OnPropertyChanged("ItemViewEnable");
            }
        }

        public CustomBitPickSize BitPickerSize
        {
            get { return _bitPickerSize; }
            set
            {
                _bitPickerSize = value;
                this.OnPropertyChanged("BitPickerSize");
            }
        }

        public EditLevel ObjectEditLevel
        {
            get { return _objectEditLevel; }
            set
            {
                _objectEditLevel = value;
                this.OnPropertyChanged("ObjectEditLevel");
            }
        }

        /// <summary>
        /// Builds the copy through the public setters. Idx and Name each rebuild IdString, and the
        /// explicit IdString copy afterwards makes the clone keep the source's key even if that key
        /// was set apart from Idx and Name. The clone takes SubDescVisible and ItemViewEnable from
        /// its field initialisers, Visible and true, whatever the source holds.
        /// </summary>
        public object Clone()
        {
            RegisterItem regItem = new RegisterItem();
            regItem.Idx = this.Idx;
            regItem.Name = this.Name;
            regItem.IdString = this.IdString;
            regItem.Address = this.Address;
            regItem.Idx = this.Idx;
            regItem.IdString = this.IdString;
            regItem.HexValue = this.HexValue;
            regItem.RegItemDesc = this.RegItemDesc;
            regItem.CommanderType = this.CommanderType;
            regItem.BitPickerVisible = this.BitPickerVisible;
            regItem.BitPickerSize = this.BitPickerSize;
            regItem.ObjectEditLevel = this.ObjectEditLevel;

            return regItem;
        }
    }

    /// <summary>
    /// Backing model for the grid: the row collection, a name-keyed dictionary, and the status
    /// choices for boolean columns.
    /// </summary>
    public class RegDataGridVariables : INotifyPropertyChanged
    {
        /// <summary>
        /// Two choices for a boolean grid column: false is shown as "-" and true as "O".
        /// CustomStatusList is refilled from this array, so the same status objects are shared by
        /// every list built from it within one instance.
        /// </summary>
        private readonly CustomDataGridStatus[] BOOL_STATUS = new CustomDataGridStatus[]
        {
            new CustomDataGridStatus() { Id=false, Name = "-" },
            new CustomDataGridStatus() { Id=true, Name = "O" },
        };

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }
        }

        private ObservableCollection<CustomDataGridStatus> customStatusList = new ObservableCollection<CustomDataGridStatus>();
        public ObservableCollection<CustomDataGridStatus> CustomStatusList
        {
            get { return customStatusList; }
            set
            {
                customStatusList = value;
                this.OnPropertyChanged("CustomStatusList");
            }
        }

        private ObservableCollection<RegisterItem> _innerItems = new ObservableCollection<RegisterItem>();
        public ObservableCollection<RegisterItem> InnerItems
        {
            get { return _innerItems; }
            set 
            {
                _innerItems = value;
                this.OnPropertyChanged("InnerItems");
            }
        }

        /// <summary>
        /// Keyed by Name, not IdString. ItemAdd and ItemsClear leave it untouched, so it reflects
        /// only the last CreateVariable call.
        /// </summary>
        public Dictionary<string, RegisterItem> ItemDictionary = new Dictionary<string, RegisterItem>();

        /// <summary>
        /// Returns 0 when InnerItems has been set to null. No change event is raised for this
        /// property, so a binding to it updates only when it is read again.
        /// </summary>
        public int NumberOfRecords
        {
            get 
            {
                int count = 0;
                // Counts InnerItems, so rows added through ItemAdd are counted too.
                if(InnerItems != null)
                {
                    count = InnerItems.Count;
                }
                return count;
            }
        }

        public RegDataGridVariables()
        {
            // Discards the empty dictionary from the field initialiser, so ItemDictionary is null
            // until CreateVariable runs.
            ItemDictionary = null;
            CustomStatusList = new ObservableCollection<CustomDataGridStatus>(BOOL_STATUS.ToList());
        }

        /// <summary>
        /// Numbers rows from 1 using the count before adding, so with three rows the new item gets
        /// Idx 4, which also rebuilds its IdString. The caller's own object is stored, not a copy.
        /// Idx stays unique only while the existing rows are numbered 1 to Count, as after
        /// ItemsClear followed by ItemAdd calls.
        /// </summary>
        public void ItemAdd(RegisterItem newItem)
        {
            if (this.InnerItems == null)
            {
                this.InnerItems = new ObservableCollection<RegisterItem>();
            }

            newItem.Idx = this.InnerItems.Count + 1;

            this.InnerItems.Add(newItem);
        }

        /// <summary>
        /// Replaces the collection through the setter, which raises the InnerItems change.
        /// ItemDictionary keeps its entries.
        /// </summary>
        public void ItemsClear()
        {
            this.InnerItems = new ObservableCollection<RegisterItem>();
        }

        /// <summary>
        /// Stores clones, so later edits to the source list's items do not reach the grid. The
        /// field is assigned directly, bypassing the setter, which is why InnerItems is announced
        /// by hand further down. Cloned items keep their own Idx values.
        /// </summary>
        public void CreateVariable(List<RegisterItem> source, Action<EventArgs>callback)
        {
            this._innerItems = new ObservableCollection<RegisterItem>();

            for(int i = 0; i < source.Count; i++)
            {
                this._innerItems.Add(source.ToArray()[i].Clone() as RegisterItem);
            }

            this.ItemDictionary = null;
            this.ItemDictionary = new Dictionary<string, RegisterItem>();

            // Dictionary.Add throws on a repeated or null Name. By then _innerItems has already
            // been replaced and the dictionary is partly filled, and no InnerItems change has been
            // raised.
            foreach(RegisterItem item in this._innerItems)
            {
                ItemDictionary.Add(item.Name, item);    
            }

            // Raised even with an empty source, since the collection was replaced.
            OnPropertyChanged("InnerItems");

            // Resets the status choices through the setter, so CustomStatusList is announced as
            // well.
            this.CustomStatusList = new ObservableCollection<CustomDataGridStatus>(BOOL_STATUS.ToList());
        }

        /// <summary>
        /// Each key is a register address and each value is the new HexValue. For every pair, only
        /// the first row with that Address is written, and addresses with no row are skipped
        /// without error. For example, {0x10: 5} with two rows at 0x10 changes only the earlier
        /// one. A null dictionary or a null InnerItems throws.
        /// </summary>
        public void SetValues(Dictionary<uint, uint> uploadValues)
        {
            foreach(KeyValuePair<uint, uint> keyPair in uploadValues)
            {
                bool exist = false;
                int foundIndex = 0;
                int totalCount = this.InnerItems.Count;

                for(int i = 0; i < totalCount; i++)
                {
                    if(this._innerItems[i].Address.Equals(keyPair.Key))
                    {
                        foundIndex = i;
                        exist = true;
                        break;
                    }
                }

                if(exist)
                {
                    this._innerItems[foundIndex].HexValue = keyPair.Value;
                }
            }

            // Raised once after all pairs, even if nothing matched. Each HexValue write has
            // already raised its own item change.
            OnPropertyChanged("InnerItems");
        }

        /// <summary>
        /// true maps to Visible and false to Collapsed. An item is written only when its state
        /// differs, so item-level events fire only for real changes, while the InnerItems change is
        /// raised regardless.
        /// </summary>
        public void SetDetailVisibleControls(bool bitPicker, bool selDesc)
        {
            Visibility bitPickerVisible = (bitPicker == true) ? Visibility.Visible : Visibility.Collapsed;
            Visibility selDescVisible = (selDesc == true) ? Visibility.Visible : Visibility.Collapsed;

            int totalCount = this.InnerItems.Count;
            for(int i = 0; i < totalCount; i++)
            {
                if(this._innerItems[i].BitPickerVisible.Equals(bitPickerVisible) == false)
                {
                    this._innerItems[i].BitPickerVisible = bitPickerVisible;
                }

                if(this._innerItems[i].SubDescVisible.Equals(selDescVisible) == false)
                {
                    this._innerItems[i].SubDescVisible = selDescVisible;
                }
            }

            OnPropertyChanged("InnerItems");
        }

        /// <summary>
        /// Matches on IdString with the first match winning, and ignores an unknown name. changeEvt
        /// controls only the collection-level InnerItems event; the row's own HexValue change is
        /// raised whenever a row is found. Passing false lets a series of writes be announced once
        /// at the end.
        /// </summary>
        public void SetValue(string identityName, uint value, bool changeEvt)
        {
            bool exist = false;
            int foundIndex = 0;
            int totalCount = this._innerItems.Count;

            for(int i = 0; i < totalCount; i++)
            {
                if(_innerItems[i].IdString.Equals(identityName))
                {
                    foundIndex = i;
                    exist = true;
                    break;
                }
            }

            if(exist)
            {
                this._innerItems[foundIndex].HexValue = value;
            }

            if(changeEvt)
            {
                OnPropertyChanged("InnerItems");
            }

        }

        /// <summary>
        /// Unlike GetPureItem, does not hand back the stored row. It passes a Clone of the first
        /// IdString match through UtilityMethod.DeepClone and returns that result, or null when no
        /// row matches.
        /// </summary>
        public RegisterItem GetItem(string identityName)
        {
            RegisterItem retValue = null;

            bool exist = false;
            int foundIndex = 0;
            int totalCount = this.InnerItems.Count;

            for (int i = 0; i < totalCount; i++)
            {
                if (this.InnerItems[i].IdString.Equals(identityName))
                {
                    foundIndex = i;
                    exist = true;
                    break;
                }
            }

            if (exist)
            {
                retValue = UtilityMethod.DeepClone<RegisterItem>( InnerItems[foundIndex].Clone() as RegisterItem );
            }
            
            return retValue;
        }

        /// <summary>
        /// Returns the stored row itself, so writes through it change the grid directly and raise
        /// that item's events. Returns null when no IdString matches.
        /// </summary>
        public RegisterItem GetPureItem(string identityName)
        {
            RegisterItem retValue = null;

            bool exist = false;
            int foundIndex = 0;
            int totalCount = this.InnerItems.Count;

            for (int i = 0; i < totalCount; i++)
            {
                if (this.InnerItems[i].IdString.Equals(identityName))
                {
                    foundIndex = i;
                    exist = true;
                    break;
                }
            }

            if (exist)
            {
                return InnerItems[foundIndex];
            }

            return retValue;
        }

        /// <summary>
        /// Looks up by Address and takes the first match. It returns 0 both when no row has the
        /// address and when the matching row holds 0, so the result alone cannot tell the two
        /// apart.
        /// </summary>
        public uint GetHexValue(uint address)
        {
            uint retValue = 0;

            bool exist = false;
            int foundIndex = 0;
            int totalCount = this.InnerItems.Count;

            for (int i = 0; i < totalCount; i++)
            {
                if (this.InnerItems[i].Address.Equals(address))
                {
                    foundIndex = i;
                    exist = true;
                    break;
                }
            }

            if (exist)
            {
                retValue = InnerItems[foundIndex].HexValue;
            }

            return retValue;
        }
    }
}
