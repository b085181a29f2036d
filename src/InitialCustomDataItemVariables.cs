/*
 * Keeps one shared table of grid items keyed by identity string and the operations that fill it,
 * change it and read from it. CreateVariable copies a source list into new items, each with its
 * own CellControlProperties and InitCustomCellSelector, and then raises PropertyChanged for
 * InnerItems so a bound view reloads. SetValue and SetValues write a value into three places that
 * must stay equal: the item's ItemValue, its ControlProp.ObjectValue, and the selector through
 * UpdateCellProp. The getters look up by identity and return null, -1 or an empty string when the
 * table is not built or the key is absent. Cell events are passed on through a static event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Main_App
{
    /// <summary>
    /// Implements INotifyPropertyChanged so a bound view can re-read InnerItems; "InnerItems" is
    /// the only property name this class ever raises.
    /// </summary>
    public class InitialCustomDataItemVariables : INotifyPropertyChanged
    {
        /// <summary>
        /// These two values are passed to InnerDebugMsg as this class's label and depth for its
        /// debug output.
        /// </summary>
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "DATA_INSTANCE_VARIABLE";
        public static readonly int DEPTH_IS = 2;

        /// <summary>
        /// Created on the first read of Instance; the private constructor means this is the only
        /// instance.
        /// </summary>
        private static InitialCustomDataItemVariables instance = null;
        public static InitialCustomDataItemVariables Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InitialCustomDataItemVariables();
                }
                return instance;
            }
        }

        // Viewer에 직접적으로 반영되는 요소들 =========================
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the event to a local before the null check, so the check and the call use the
        /// same handler list.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Static event that DataGridContent_ResultUpdate raises again with the original sender and
        /// arguments.
        /// </summary>
        public static event EventHandler CellItemControlEventInterface;
        /// <summary>
        /// Each get builds a new ObservableCollection from the dictionary values, so the view
        /// receives a snapshot in dictionary order. Value changes show through because the item
        /// objects are shared. The view only sees a rebuilt table after
        /// PropertyChanged("InnerItems").
        /// </summary>
        public ObservableCollection<CustomDataGridItem> InnerItems
        {
            get
            {
                if (ItemDictionary == null) { return null; }
                return new ObservableCollection<CustomDataGridItem>(ItemDictionary.Values);
            }
            set
            {

            }
        }
        // Viewer에 직접적으로 반영되는 요소들 =========================

        public int NumberOfRecords
        {
            // Returns 0 until CreateVariable has built the table, and otherwise the number of
            // identity keys.
            get
            {
                int nTemp = 0;
                if (ItemDictionary != null)
                {
                    nTemp = ItemDictionary.Count;
                }
                return nTemp;
            }
        }

        InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.UC_DATAGRID_INSTANCE_VARIABLES, InitialCustomDataItemVariables.CUS_DATAGRID_CLASS_NAME_IS, InitialCustomDataItemVariables.DEPTH_IS);

        /// <summary>
        /// The constructor sets this to null, so the table stays null until CreateVariable runs,
        /// and every reader checks for null first.
        /// </summary>
        public Dictionary<string, CustomDataGridItem> ItemDictionary = new Dictionary<string, CustomDataGridItem>();

        private InitialCustomDataItemVariables() 
        {
            ItemDictionary = null; 
        }

        /// <summary>
        /// Runs the rebuild as a task on the caller's synchronization context and blocks until it
        /// ends, so both the rebuild and the notification happen on that context.
        /// </summary>
        public void CreateVariable(List<CustomDataGridItem> source, Action<EventArgs> callback)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + MethodBase.GetCurrentMethod().Name + "]");
            // FromCurrentSynchronizationContext throws InvalidOperationException when the calling
            // thread has no synchronization context, so the caller must be on a thread that has
            // one, such as a UI thread.
            TaskScheduler context = TaskScheduler.FromCurrentSynchronizationContext();

            Task.Factory.StartNew(() =>
            {
                // A new dictionary replaces the old one, so earlier items are dropped rather than
                // merged.
                ItemDictionary = null;
                List<CustomDataGridItem> InnerSource = new List<CustomDataGridItem>();
                ItemDictionary = new Dictionary<string, CustomDataGridItem>();
                // Each source item becomes a new item with a new ControlProp and selector.
                // ItemValue and the other reference fields are assigned, not cloned.
                for (int i = 0; i < source.Count; i++)
                {
                    CustomDataGridItem NewDataItem = new CustomDataGridItem();
                    NewDataItem.Id = source.ToArray()[i].Id;
                    NewDataItem.Name = source.ToArray()[i].Name;
                    NewDataItem.Address = source.ToArray()[i].Address;
                    NewDataItem.ObjectEditLevel = source.ToArray()[i].ObjectEditLevel;
                    NewDataItem.ItemValue = source.ToArray()[i].ItemValue;
                    NewDataItem.Description = source.ToArray()[i].Description;
                    NewDataItem.CommanderType = source.ToArray()[i].CommanderType;
                    NewDataItem.BitPickerVisible = source.ToArray()[i].BitPickerVisible;
                    NewDataItem.BitPickerSize = source.ToArray()[i].BitPickerSize;
                    
                    // EditLevel, ID, Name, Identity and ObjectValue come from the source item
                    // itself. Type, EditMaxLength, TextEditorLengthViewEnable and
                    // SpecialStringFormat come from the source's ControlProp, so that ControlProp
                    // must be non-null.
                    NewDataItem.ControlProp = new CellControlProperties();
                    NewDataItem.ControlProp.EditLevel = source.ToArray()[i].ObjectEditLevel;
                    NewDataItem.ControlProp.CommanderType = NewDataItem.CommanderType;
                    NewDataItem.ControlProp.Type = source.ToArray()[i].ControlProp.Type;
                    NewDataItem.ControlProp.ID = source.ToArray()[i].Id;
                    NewDataItem.ControlProp.Name = source.ToArray()[i].Name;
                    NewDataItem.ControlProp.Identity = source.ToArray()[i].IdString;
                    NewDataItem.ControlProp.ObjectValue = source.ToArray()[i].ItemValue;
                    NewDataItem.ControlProp.EditMaxLength = source.ToArray()[i].ControlProp.EditMaxLength;
                    NewDataItem.ControlProp.TextEditorLengthViewEnable = source.ToArray()[i].ControlProp.TextEditorLengthViewEnable;
                    NewDataItem.ControlProp.SpecialStringFormat = source.ToArray()[i].ControlProp.SpecialStringFormat;
                    

                    // Each item gets its own selector, which is given the finished ControlProp so
                    // the selected cell starts with the initial value.
                    NewDataItem.CellControlManager = new InitCustomCellSelector();
                    NewDataItem.CellControlManager.UpdateCellProp(NewDataItem.ControlProp);

                    InnerSource.Add(NewDataItem);
                    // Dictionary.Add throws on a duplicate IdString. That faults the task, and
                    // Wait then rethrows it wrapped in an AggregateException.
                    ItemDictionary.Add(NewDataItem.IdString, NewDataItem);
                }

                // Raised even with an empty source, since the table was replaced.
                OnPropertyChanged("InnerItems");
            }, System.Threading.CancellationToken.None, TaskCreationOptions.None, context).Wait();
        }

        // 본 경로는 원천 데이타가 변동될 경우 발생하는 이벤트를 받아서 처리하는 하나의 메커니즘
        public void DataGridContent_ResultUpdate(object sender, EventArgs e)
        {
            // Only arguments that implement ICellUserControlEventArgs are logged, but every event
            // is passed on at 138.
            if(e is ICellUserControlEventArgs)
            {
                string str = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
                InnerDebugPrint.LocationInfo(" [Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name + "] <- " + str);
                InnerDebugPrint.DescInfo("Content-Identity : " + ((ICellUserControlEventArgs)e).EvtSrcIdentityName + " , Log : " + ((ICellUserControlEventArgs)e).EvtLogString);
            }
            // Does nothing when no handler is subscribed.
            CellItemControlEventInterface?.Invoke(sender, e);
            
        }

        // 특정 인덱스를 지정해서, 값을 설정시키는 루틴
        public void SetValue(string identityName, object value, bool ChangedEvent)
        {
            string TempInfo;
            TempInfo = "IdName : ";
            TempInfo += identityName;

            TempInfo += " / Value : ";
            TempInfo += Parser_ObjectValue.GetObjValStringWithObjectType(value);

            TempInfo += " / InnerItemsChange : ";
            TempInfo += ChangedEvent.ToString().ToUpper();

            InnerDebugPrint.LocationInfo("FUNC >> [" + MethodBase.GetCurrentMethod().Name + "]", TempInfo);

            
            // An unbuilt table or an unknown identity is skipped silently, and no notification is
            // raised even when ChangedEvent is true.
            if (ItemDictionary != null)
            {
                if(ItemDictionary.ContainsKey(identityName))
                {
                    // The same value goes into ItemValue and ControlProp.ObjectValue, and is then
                    // pushed to the selector, keeping all three equal. PrintValues shows all three
                    // side by side.
                    ItemDictionary[identityName].ItemValue = value;
                    ItemDictionary[identityName].ControlProp.ObjectValue = value;
                    ItemDictionary[identityName].CellControlManager.UpdateCellProp(ItemDictionary[identityName].ControlProp);
                    // Passing false lets the caller update quietly and refresh the view later.
                    if (ChangedEvent) { OnPropertyChanged("InnerItems"); }
                }
            }
            
        }

        // 여러개의 인덱스값을 설정하는 루틴
        public void SetValues(Dictionary<string, object> values, bool ChangedEvent)
        {
            // A null dictionary is logged as a count of 0.
            int numberOfCount = 0;
            if(values != null)
            {
                numberOfCount = values.Count;
            }
            string TempInfo;
            TempInfo = "Values count : ";
            TempInfo += numberOfCount.ToString();

            TempInfo += " / InnerItemsChange : ";
            TempInfo += ChangedEvent.ToString().ToUpper();

            InnerDebugPrint.LocationInfo("FUNC >> [" + MethodBase.GetCurrentMethod().Name + "]", TempInfo);

            if (values != null)
            {
                foreach (KeyValuePair<string, object> entry in values)
                {
                    string IdName = entry.Key;
                    object value = entry.Value;
                    // Keys that are not in the table are skipped. For example, with three keys of
                    // which two are known, two items are updated.
                    if (ItemDictionary != null)
                    {
                        if(ItemDictionary.ContainsKey(IdName))
                        {
                            ItemDictionary[IdName].ItemValue = value;
                            ItemDictionary[IdName].ControlProp.ObjectValue = value;
                            ItemDictionary[IdName].CellControlManager.UpdateCellProp(ItemDictionary[IdName].ControlProp);
                        }
                    }
                        
                }
            }
            // Unlike SetValue, this raises once after the loop whenever ChangedEvent is true, even
            // if no key matched or values was null.
            if (ChangedEvent) { OnPropertyChanged("InnerItems"); }
        }

        // 교체 주행한 필드의 속성을 반환하는 루틴
        public CellControlProperties GetProp(string identityName)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + MethodBase.GetCurrentMethod().Name + "]");

            // Stays null when the table is missing, the key is absent, or the selector has no
            // selected content. Otherwise it holds the properties reported by the selected
            // content, not the stored ControlProp.
            CellControlProperties cellProp = null;
            if (
                (ItemDictionary != null) &&
                (ItemDictionary.ContainsKey(identityName)) &&
                (ItemDictionary[identityName].CellControlManager.SelectedCustomCellContent != null)
                )
            {
                cellProp = ItemDictionary[identityName].CellControlManager.SelectedCustomCellContent.GetContentProperties(null);
            }

            return cellProp;
        }

        // 교체 주행한 필드의 객체를 반환하는 루틴
        public CustomDataGridItem GetValue(string identityName)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + MethodBase.GetCurrentMethod().Name + "]");

            CustomDataGridItem eTemp = null;
            // Also requires selected content, so a known item whose selector has nothing selected
            // returns null here, while GetViewIndex and GetOriginalName still find it.
            if (
                (ItemDictionary != null) &&
                (ItemDictionary.ContainsKey(identityName)) &&
                (ItemDictionary[identityName].CellControlManager.SelectedCustomCellContent != null)
                )
            {
                eTemp = ItemDictionary[identityName];
            }

            return eTemp;
        }

        // 교체 주행한 필드의 View Index를 반환하는 루틴
        public int GetViewIndex(string identityName)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + MethodBase.GetCurrentMethod().Name + "]");

            // -1 means not found; otherwise the result is the Id copied from the source item in
            // CreateVariable.
            int nTemp = -1;
            if (
                (ItemDictionary != null) &&
                (ItemDictionary.ContainsKey(identityName))
                )
            {
                nTemp = ItemDictionary[identityName].Id;
            }

            return nTemp;
        }
        // 교체 주행한 필드의 초기 생성된 이름 반환하는 루틴
        public string GetOriginalName(string identityName)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + MethodBase.GetCurrentMethod().Name + "]");

            // An empty string is returned when nothing is found, so a caller cannot tell a missing
            // item from an item whose name is empty.
            string nTemp = "";
            if (
                (ItemDictionary != null) &&
                (ItemDictionary.ContainsKey(identityName))
                )
            {
                nTemp = ItemDictionary[identityName].Name;
            }

            return nTemp;
        }

        // Value 확인용
        public void PrintValues()
        {
            // For each item, prints ItemValue, ControlProp.ObjectValue and the selected cell's
            // value, so a caller can check the three copies still agree.
            if (ItemDictionary != null)
            {
                Console.WriteLine("");
                Console.WriteLine("-------------------- Current Item Dictionary View");
                foreach (KeyValuePair<string, CustomDataGridItem> item in ItemDictionary)
                {
                    string Temp = "";
                    Temp += "ItemValue : ";
                    Temp += Parser_ObjectValue.GetObjValStringWithObjectType(item.Value.ItemValue);
                    Temp += "\t / ControlProp>ObjectValue : ";
                    Temp += Parser_ObjectValue.GetObjValStringWithObjectType(item.Value.ControlProp.ObjectValue);
                    Temp += "\t / CellControlManager>ObjectValue : ";
                    Temp += Parser_ObjectValue.GetObjValStringWithObjectType(item.Value.CellControlManager.SelectedCustomCellContent.GetCellObjectValue());
                    if(!String.IsNullOrEmpty(Temp))
                    {
                        Console.WriteLine(item.Key + " -> " + Temp);
                    }
                    
                }
                Console.WriteLine("------------------------------------------------------");
            }
        }
    }
}
