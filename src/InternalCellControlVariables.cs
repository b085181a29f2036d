/*
 * Keeps a table of data grid items keyed by identity string and tells bound controls to refresh by
 * raising PropertyChanged for "InnerItems". CreateVariable rebuilds the table on the UI thread's
 * scheduler from a source list, copying each item and giving it its own CellControlProperties.
 * SetValue and SetValues write a value into both an item and its control properties, and can raise
 * the change. The lookups fall back to null, -1 or an empty string when an identity is absent. The
 * table starts null, so CreateVariable must run before any lookup can succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Main_App
{
    public class InternalCellControlVariables : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so a subscriber leaving between the null check
        /// and the call cannot null it out. Every caller in this class passes "InnerItems"
        /// explicitly.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs arg = new PropertyChangedEventArgs(propertyName);
                handler(this, arg);
            }
        }


        /// <summary>
        /// Each read builds a new collection from the current dictionary values, so a binding only
        /// sees changes after PropertyChanged makes it read again. The setter discards what it is
        /// given.
        /// </summary>
        public ObservableCollection<CustomDataGridItem> InnerItems
        {
            get
            {
                if (ItemDictionary == null) return null;

                return new ObservableCollection<CustomDataGridItem>(ItemDictionary.Values);
            }
            set { }
        }

        /// <summary>
        /// Gives 0 both before CreateVariable has run and when it was given an empty list.
        /// </summary>
        public int NumberOfRecords
        {
            get
            {
                int num = 0;
                if (ItemDictionary != null)
                    num = ItemDictionary.Count;
                return num;
            }
        }

        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "FIXED_DATA_VARIABLE_INSTANCE";
        public static readonly int DEPTH_IS = 2;

        /// <summary>
        /// Each public method except PrintValues logs its own name through this on entry, and
        /// SetValue and SetValues also log their arguments.
        /// </summary>
        InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.UC_DATAGRID_VARIABLES, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);

        public Dictionary<string, CustomDataGridItem> ItemDictionary = new Dictionary<string, CustomDataGridItem>();

        // 생성자.
        public InternalCellControlVariables()
        {
            // Overrides the field initializer, so until CreateVariable runs InnerItems is null and
            // every lookup returns its not-found value.
            ItemDictionary = null;
        }               

        /// <summary>
        /// 변수에 새로운 아이템들을 생성
        /// </summary>
        /// <param name="source">아이템 리스트</param>
        public void CreateVariable(List<CustomDataGridItem> source, Action<System.EventArgs> callback)
        {
            InnerDebugPrint.LocationInfo($"FUNC >> [{System.Reflection.MethodBase.GetCurrentMethod().Name}]", "", "");

            //? UI 쓰레드에서 호출됨.
            TaskScheduler _uiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            // The body runs on the scheduler captured above, and Wait blocks the caller until the
            // table is rebuilt and the event raised. When CreateVariable returns, the new items
            // can be read at once.
            Task.Factory.StartNew(() =>
            {
                // 너무 많은 그리드에서 v_Variable.clear() 시 시간이 많이 걸림 => v_Variable 을 null로 했다가 다시 생성해줌.
                ItemDictionary = null;

                // 지역 변수 생성.
                List<CustomDataGridItem> LtemList = new List<CustomDataGridItem>();

                // A fresh dictionary replaces the old one, so items from an earlier call never
                // survive.
                ItemDictionary = new Dictionary<string, CustomDataGridItem>();

                // Fields are copied one by one into new objects, so later edits through SetValue
                // change only the copies and leave the caller's list untouched.
                for (int i = 0; i < source.Count; i++)
                {
                    CustomDataGridItem TmpItem = new CustomDataGridItem();

                    TmpItem.Id = source.ToArray()[i].Id;
                    TmpItem.Name = source.ToArray()[i].Name;
                    TmpItem.Address = source.ToArray()[i].Address;
                    TmpItem.ObjectEditLevel = source.ToArray()[i].ObjectEditLevel;
                    TmpItem.ItemValue = source.ToArray()[i].ItemValue; // 값 복사.
                    TmpItem.Description = source.ToArray()[i].Description;
                    TmpItem.CommanderType = source.ToArray()[i].CommanderType;
                    TmpItem.BitPickerVisible = source.ToArray()[i].BitPickerVisible;
                    TmpItem.BitPickerSize = source.ToArray()[i].BitPickerSize;

                    // EditLevel and CommanderType come from the item-level fields, while Type,
                    // EditMaxLength, TextEditorLengthViewEnable and SpecialStringFormat are read
                    // from the source item's own ControlProp, which therefore has to be set.
                    TmpItem.ControlProp = new CellControlProperties();
                    TmpItem.ControlProp.EditLevel = source.ToArray()[i].ObjectEditLevel;
                    TmpItem.ControlProp.CommanderType = TmpItem.CommanderType;
                    TmpItem.ControlProp.Type = source.ToArray()[i].ControlProp.Type; // object type 복사.
                    TmpItem.ControlProp.ID = source.ToArray()[i].Id;
                    TmpItem.ControlProp.Name = source.ToArray()[i].Name;
                    TmpItem.ControlProp.Identity = source.ToArray()[i].IdString;
                    // ObjectValue starts equal to ItemValue, and SetValue and SetValues keep the
                    // two in step.
                    TmpItem.ControlProp.ObjectValue = source.ToArray()[i].ItemValue;

                    TmpItem.ControlProp.EditMaxLength = source.ToArray()[i].ControlProp.EditMaxLength;
                    TmpItem.ControlProp.TextEditorLengthViewEnable = source.ToArray()[i].ControlProp.TextEditorLengthViewEnable;
                    TmpItem.ControlProp.SpecialStringFormat = source.ToArray()[i].ControlProp.SpecialStringFormat;

                    LtemList.Add(TmpItem);
                    // The key is the new item's IdString. Dictionary.Add throws on a key already
                    // present, Wait rethrows that wrapped in an AggregateException, and items
                    // added before it stay in the table.
                    ItemDictionary.Add(TmpItem.IdString, TmpItem);

                }
                

                // Raised even with an empty source, since the table was replaced.
                // 컨트롤 업데이트 이벤트.
                OnPropertyChanged("InnerItems");
                
            }, System.Threading.CancellationToken.None, TaskCreationOptions.None, _uiTaskScheduler).Wait();

            
            
        }               

        /// <summary>
        /// 해당 아이디의 값을 할당.
        /// </summary>
        /// <param name="identityName"></param>
        /// <param name="value"></param>
        public void SetValue(string identityName, object value, bool ChangedEvent)
        {
            string frag1 = $"IdName : {identityName}";
            string frag2 = $" / Value : {Parser_ObjectValue.GetObjValStringWithObjectType(value)}";
            string frag3 = $" / InnerItemsChange : {ChangedEvent.ToString().ToUpper()}";

            InnerDebugPrint.LocationInfo($"FUNC >> [{System.Reflection.MethodBase.GetCurrentMethod().Name}]", $"{frag1}{frag2}{frag3}", "");

            // An unknown identity or an unbuilt table is skipped silently, and no event is raised
            // in that case even when ChangedEvent is true.
            if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName))
            {
                ItemDictionary[identityName].ItemValue = value;
                ItemDictionary[identityName].ControlProp.ObjectValue = value;

                if (ChangedEvent)
                { 
                    //컨트롤 업데이트 이벤트.
                    OnPropertyChanged("InnerItems");
                }
                
            }
        }

        /// <summary>
        /// 해당 아이디의 값을 할당.
        /// </summary>
        public void SetValues(Dictionary<string, object> values, bool ChangedEvent)
        {
            // The count is only for the log line, so a null dictionary is logged as 0.
            int valuesCount = 0;

            if (values != null)
            {
                valuesCount = values.Count;
            }

            string frag1 = $"Values count : {valuesCount.ToString()}";
            string frag2 = $" / InnerItemsChange : {ChangedEvent.ToString().ToUpper()}";
            InnerDebugPrint.LocationInfo($"FUNC >> [{System.Reflection.MethodBase.GetCurrentMethod().Name}]", $"{frag1}{frag2}", "");

            if (values != null)
            {
                foreach (var value in values)
                {
                    var identityName = value.Key;

                    var data = value.Value;

                    // Keys with no matching item are ignored one by one, so {"A": 1, "Z": 2} with
                    // only "A" present updates "A" and drops "Z".
                    if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName))
                    {
                        ItemDictionary[identityName].ItemValue = data;
                        ItemDictionary[identityName].ControlProp.ObjectValue = data;
                    }
                }
            }

            // Unlike SetValue, the event is raised whenever ChangedEvent is true, even if values
            // was null or nothing matched, so a batch causes one refresh instead of one per key.
            if (ChangedEvent)
            { 
                //컨트롤 업데이트 이벤트.
                OnPropertyChanged("InnerItems");
            }
        }

        /// <summary>
        /// 해당 아이디의 프로퍼티 조회 (항상 null 반환).
        /// </summary>
        /// <param name="identityName"></param>
        /// <returns></returns>
        public CellControlProperties GetProp(string identityName)
        {
            InnerDebugPrint.LocationInfo($"FUNC >> [{System.Reflection.MethodBase.GetCurrentMethod().Name}]", "", "");

            if (ItemDictionary != null)
            {
                ItemDictionary.ContainsKey(identityName);
            }

            return null;

        }

        /// <summary>
        /// 해당 아이디의 아이템을 반환.
        /// </summary>
        /// <param name="identityName"></param>
        /// <returns></returns>
        public CustomDataGridItem GetItem(string identityName)
        {
            InnerDebugPrint.LocationInfo($"FUNC >> [{System.Reflection.MethodBase.GetCurrentMethod().Name}]", "", "");

            CustomDataGridItem retItem = null;

            // The stored instance itself is returned, so changing it alters the table without
            // raising PropertyChanged.
            if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName))
            {
                retItem = ItemDictionary[identityName];
            }

            return retItem;
        }
        /// <summary>
        /// 전체 아이템들의 복사본을 반환.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, CustomDataGridItem> GetItems()
        {
            InnerDebugPrint.LocationInfo($"FUNC >> [{System.Reflection.MethodBase.GetCurrentMethod().Name}]", "", "");

            // Returns an empty dictionary rather than null when the table is unbuilt, unlike
            // InnerItems.
            Dictionary<string, CustomDataGridItem> retItem = new Dictionary<string, CustomDataGridItem>();

            retItem.Clear();

            if (ItemDictionary != null)
            {
                // The dictionary is a new one, but its values are the same item objects held in
                // the table.
                retItem = new Dictionary<string, CustomDataGridItem>(ItemDictionary);
            }

            return retItem;
        }

        /// <summary>
        /// 행 순서에 의한 인덱스
        /// </summary>
        /// <param name="identityName"></param>
        /// <returns></returns>
        public int GetViewIndex(string identityName)
        {
            InnerDebugPrint.LocationInfo($"FUNC >> [{System.Reflection.MethodBase.GetCurrentMethod().Name}]", "", "");

            int retNum = -1;

            // The index is the item's Id as copied from the source in CreateVariable, or -1 when
            // the identity is not found.
            if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName))
            {
                retNum = ItemDictionary[identityName].Id;
            }

            return retNum;
        }

        /// <summary>
        /// 해당 아이디의 이름을 반환.
        /// </summary>
        /// <param name="identityName"></param>
        /// <returns></returns>
        public string GetOriginalName(string identityName)
        {
            InnerDebugPrint.LocationInfo($"FUNC >> [{System.Reflection.MethodBase.GetCurrentMethod().Name}]", "", "");

            string retStr = "";

            // A missing identity or an unbuilt table gives an empty string, not null.
            if ((ItemDictionary != null) && (ItemDictionary.ContainsKey(identityName)))
            {
                retStr = ItemDictionary[identityName].Name;
            }

            return retStr;
        }

        /// <summary>
        /// 임시로 현재값 출력.
        /// </summary>
        public void PrintValues()
        {
            // Writes nothing at all before CreateVariable has run; otherwise one line per item,
            // key first.
            if (ItemDictionary != null)
            {
                Console.WriteLine("");
                Console.WriteLine("-------------------- Current Item Dictionary View");

                foreach (var item in ItemDictionary)
                {
                    string lineStr = "";
                    lineStr += "ItemValue : ";
                    lineStr += Parser_ObjectValue.GetObjValStringWithObjectType(item.Value.ItemValue);

                    Console.WriteLine($"{item.Key}" + " -> " + $"{lineStr}");
                }
                Console.WriteLine("------------------------------------------------------");

            }
        }
    }
}
