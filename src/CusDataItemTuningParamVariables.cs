/*
 * Keeps one process-wide table of tuning-parameter items, keyed by identity string, each with its
 * own CusCellSelector_TuningParam cell control. CreateVariable rebuilds the whole table from a
 * source list on the caller's synchronization context. SetValue and SetValues then write a value
 * into an item, into its ControlProp and into its cell control together. The Get methods read
 * items back, returning null, -1 or an empty name when the table has not been built or the key is
 * unknown. Cell command events reach the table through DataGridContent_ResultUpdate and are
 * re-raised on the static CellItemControlEventInterface event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Main_App
{
    public class CusDataItemTuningParamVariables : INotifyPropertyChanged
    {
        #region <<<<< FOR DEBUG MESSAGE >>>>>
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "DATA_INSTANCE_VARIABLE";
        public static readonly int DEPTH_IS = 2;
        /// <summary>
        /// Unlike the cell control's logger, this one is per instance, though the singleton means
        /// only one exists.
        /// </summary>
        private InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.UC_DATAGRID_INSTANCE_VARIABLES, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
        #endregion
        #region A) INOTIFY PROPERTY DECLARE & RELATED

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Static event, so subscribers receive cell commands from every item without holding the
        /// instance.
        /// </summary>
        public static event EventHandler CellItemControlEventInterface;
        #endregion 
        #region B) FOR BIND OBJECT

        // Dictionary 를 ObservableCollection 로 변환하여 사용하며, 외부에서는 Set 을 막는다 ( Read only )
        public ObservableCollection<CustomDataGridItem> InnerItems
        {
            // Builds a new snapshot collection on each read. Adding to or removing from the
            // returned collection does not change ItemDictionary.
            get
            {
                if (ItemDictionary == null) return null;

                return new ObservableCollection<CustomDataGridItem>(ItemDictionary.Values);
            }
            // Assignments are ignored, so the property stays bindable while callers cannot replace
            // its contents.
            set
            {
                return;
            }
        }
        /// <summary>
        /// Returns 0 before the table is built. No change notification is raised for this property.
        /// </summary>
        public int NumberOfRecords
        {
            get
            {
                int count = 0;

                if (ItemDictionary != null)
                {
                    count = ItemDictionary.Count;
                }

                return count;
            }
        }


        #endregion
        #region C) INSIDE INSTANCE VALUE
        /// <summary>
        /// Lazily creates the single instance without locking, so first access is expected from one
        /// thread.
        /// </summary>
        public static CusDataItemTuningParamVariables Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CusDataItemTuningParamVariables();
                }

                return instance;
            }
        }

        private static CusDataItemTuningParamVariables instance = null;
        #endregion


        /// <summary>
        /// The initializer's empty dictionary is replaced with null by the constructor. Until
        /// CreateVariable runs, every reader sees null, and each method checks for it.
        /// </summary>
        public Dictionary<string, CustomDataGridItem> ItemDictionary = new Dictionary<string, CustomDataGridItem>();

        private CusDataItemTuningParamVariables()
        {
            ItemDictionary = null;
        }

        /// <summary>
        /// Rebuilds the table from scratch. Each source item is copied into a new item with a fresh
        /// ControlProp and its own cell control, so the table shares no item objects with source.
        /// Wait makes the method return only after the table is rebuilt and InnerItems has been
        /// announced. Any exception surfaces as an AggregateException, leaving ItemDictionary
        /// partly filled.
        /// </summary>
        public void CreateVariable(List<CustomDataGridItem> source, Action<EventArgs> callback)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]");

            // Requires a SynchronizationContext on the calling thread, such as the WPF UI thread;
            // otherwise this throws InvalidOperationException. Running the task there creates the
            // cell controls on that thread.
            var scheduler = TaskScheduler.FromCurrentSynchronizationContext();

            Task.Factory.StartNew(() =>
            {
                // The old table is discarded before the new one is filled, so readers during the
                // rebuild see null or a partial table.
                ItemDictionary = null;

                List<CustomDataGridItem> items = new List<CustomDataGridItem>();

                ItemDictionary = new Dictionary<string, CustomDataGridItem>();

                for (int i = 0; i < source.Count; i++)
                {
                    CustomDataGridItem cusItem = new CustomDataGridItem();

                    cusItem.Id = source.ToArray()[i].Id;
                    cusItem.Name = source.ToArray()[i].Name;
                    cusItem.Address = source.ToArray()[i].Address;
                    cusItem.ObjectEditLevel = source.ToArray()[i].ObjectEditLevel;
                    cusItem.ItemValue = source.ToArray()[i].ItemValue;
                    cusItem.Description = source.ToArray()[i].Description;

                    cusItem.CommanderType = source.ToArray()[i].CommanderType;
                    cusItem.BitPickerVisible = source.ToArray()[i].BitPickerVisible;
                    cusItem.BitPickerSize = source.ToArray()[i].BitPickerSize;

                    // ControlProp is assembled from two sources: EditLevel, CommanderType, ID,
                    // Name, Identity and ObjectValue come from the item-level fields, while Type,
                    // EditMaxLength, TextEditorLengthViewEnable and SpecialStringFormat come from
                    // the source's own ControlProp. The source ControlProp must therefore be
                    // non-null.
                    cusItem.ControlProp = new CellControlProperties();
                    cusItem.ControlProp.EditLevel = source.ToArray()[i].ObjectEditLevel;
                    cusItem.ControlProp.CommanderType = cusItem.CommanderType;
                    cusItem.ControlProp.Type = source.ToArray()[i].ControlProp.Type;
                    cusItem.ControlProp.ID = source.ToArray()[i].Id;
                    cusItem.ControlProp.Name = source.ToArray()[i].Name;
                    cusItem.ControlProp.Identity = source.ToArray()[i].IdString;
                    cusItem.ControlProp.ObjectValue = source.ToArray()[i].ItemValue;
                    cusItem.ControlProp.EditMaxLength = source.ToArray()[i].ControlProp.EditMaxLength;
                    cusItem.ControlProp.TextEditorLengthViewEnable = source.ToArray()[i].ControlProp.TextEditorLengthViewEnable;
                    cusItem.ControlProp.SpecialStringFormat = source.ToArray()[i].ControlProp.SpecialStringFormat;

                    cusItem.CellControlManager = new CusCellSelector_TuningParam();
                    // Builds the cell's content immediately, using the Type just copied.
                    cusItem.CellControlManager.UpdateCellProp(cusItem.ControlProp);

                    items.Add(cusItem);
                    // Dictionary.Add throws ArgumentException when two items share an IdString,
                    // which ends the rebuild.
                    ItemDictionary.Add(cusItem.IdString, cusItem);
                }

                // Raised even with an empty source, since the table was replaced.
                OnPropertyChanged("InnerItems");
            }, System.Threading.CancellationToken.None, TaskCreationOptions.None, scheduler).Wait();
        }

        /// <summary>
        /// 함수 목적 : 배정된 DataGrid 프로퍼티가 사용자 선택으로 Value 값이 변경 되었을 때, Variables 로 Return(Value 변경 사항을 기록 하도록 함)
        /// 함수 호출자 : DataItem/DataRowItem/CusCellSelector_DataGrid ( CusCellSelector_DataGrid 의 이벤트 핸들러를 표현 : DateItem, DataRowItem 같은 경우 내장하고 있는 DataGrid 이다 , To-Be : 결국 Variables 에 연계되게 되게 하기 위해서는 깊은 계층의 CellSelector 이벤트 핸들러에 FIRE 되어야 한다 )
        ///         이벤트 인자값의 내용을 확인하여 핸들러 추가 가능  -> Contents.Command -> 일반 선택일 때는 CELL_CONTENT_UPDATE 로 제한 하는 조건 Etc
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataGridContent_ResultUpdate(object sender, EventArgs e)
        {
            // Called by every cell control when its content raises a command. The type check only
            // controls logging.
            if (e is ICellUserControlEventArgs)
            {
                string SenderStr = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
                InnerDebugPrint.LocationInfo(" [Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] <- " + SenderStr);

                InnerDebugPrint.DescInfo("Content-Identity : " + (e as ICellUserControlEventArgs).EvtSrcIdentityName +
                                        " , Log : " + (e as ICellUserControlEventArgs).EvtLogString);
            }

            // Passes along the original sender, which is the content control rather than the cell
            // selector. With no subscribers, nothing happens.
            CusDataItemTuningParamVariables.CellItemControlEventInterface?.Invoke(sender, e);
        }
        /// <summary>
        /// Keeps the three copies of a value in step: ItemValue, ControlProp.ObjectValue and the
        /// value shown by the cell control. An unknown identity is ignored silently, and in that
        /// case no notification is raised even when ChangedEvent is true.
        /// </summary>
        public void SetValue(string identityName, object value, bool ChangedEvent)
        {
            string strTmp = "IdName : " + identityName +
                            " / Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(value) +
                            " / InnerItemsChange : " + ChangedEvent.ToString().ToUpper();

            InnerDebugPrint.LocationInfo("FUNC >> [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]", strTmp);

            if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName))
            {
                ItemDictionary[identityName].ItemValue = value;

                ItemDictionary[identityName].ControlProp.ObjectValue = value;

                // Goes through UpdateCellProp, which updates existing content without raising its
                // callback event, so this write does not come back through
                // DataGridContent_ResultUpdate.
                ItemDictionary[identityName].CellControlManager.UpdateCellProp(ItemDictionary[identityName].ControlProp);

                if (ChangedEvent)
                {
                    OnPropertyChanged("InnerItems");
                }
            }
        }
        /// <summary>
        /// Batch form of SetValue that skips unknown keys. Example: with values {"A": 1, "X": 2}
        /// where only "A" exists, "A" is updated, "X" is skipped, and one InnerItems notification
        /// follows if ChangedEvent is true.
        /// </summary>
        public void SetValues(Dictionary<string, object> values, bool ChangedEvent)
        {
            int valCount = 0;
            if (values != null) valCount = values.Count;

            string strTmp = "Values count : " + valCount +
                            " / InnerItemsChange : " + ChangedEvent.ToString().ToUpper();

            InnerDebugPrint.LocationInfo("FUNC >> [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]", strTmp);

            if (values != null)
            {
                // Each entry's object value is read as dynamic, so it is stored with its runtime
                // type, as in SetValue.
                foreach (KeyValuePair<string, dynamic> valsItem in values)
                {
                    string uniqueKey = valsItem.Key;
                    dynamic uniqueVal = valsItem.Value;

                    if (ItemDictionary != null && ItemDictionary.ContainsKey(uniqueKey))
                    {
                        ItemDictionary[uniqueKey].ItemValue = uniqueVal;
                        ItemDictionary[uniqueKey].ControlProp.ObjectValue = uniqueVal;
                        ItemDictionary[uniqueKey].CellControlManager.UpdateCellProp(ItemDictionary[uniqueKey].ControlProp);
                    }
                }
            }

            // Unlike SetValue, this notifies even when values is null or no key matched.
            if (ChangedEvent)
            {
                OnPropertyChanged("InnerItems");
            }
        }
        /// <summary>
        /// Reads the properties from the cell's live content, not from the stored ControlProp.
        /// Returns null if the key is unknown or its content was never built.
        /// </summary>
        public CellControlProperties GetProp(string identityName)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]");

            CellControlProperties retValue = null;

            if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName) && (ItemDictionary[identityName].CellControlManager.SelectedCustomCellContent != null))
            {
                retValue = ItemDictionary[identityName].CellControlManager.SelectedCustomCellContent.GetContentProperties();
            }

            return retValue;
        }
        /// <summary>
        /// Returns null both for an unknown key and for a known item whose cell content was never
        /// built.
        /// </summary>
        public CustomDataGridItem GetValue(string identityName)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]");

            CustomDataGridItem retValue = null;

            if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName) && (ItemDictionary[identityName].CellControlManager.SelectedCustomCellContent != null))
            {
                retValue = ItemDictionary[identityName];
            }

            return retValue;
        }
        /// <summary>
        /// The index returned is the item's Id copied from the source, or -1 when the key is
        /// unknown.
        /// </summary>
        public int GetViewIndex(string identityName)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]");

            int index = -1;

            if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName))
            {
                index = ItemDictionary[identityName].Id;
            }

            return index;
        }
        public string GetOriginalName(string identityName)
        {
            InnerDebugPrint.LocationInfo("FUNC >> [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]");

            string name = "";

            if (ItemDictionary != null && ItemDictionary.ContainsKey(identityName))
            {
                name = ItemDictionary[identityName].Name;
            }

            return name;
        }

        /// <summary>
        /// Writes each entry's three copies of its value to the console so they can be compared.
        /// </summary>
        public void PrintValues()
        {
            if (ItemDictionary != null)
            {
                Console.WriteLine("");
                Console.WriteLine("-------------------- Current Item Dictionary View");

                foreach (KeyValuePair<string, CustomDataGridItem> items in ItemDictionary)
                {
                    string tmpStr = "";
                    tmpStr += "ItemValue : ";
                    tmpStr += Parser_ObjectValue.GetObjValStringWithObjectType(items.Value.ItemValue);

                    tmpStr += "\t / ControlProp>ObjectValue : ";
                    tmpStr += Parser_ObjectValue.GetObjValStringWithObjectType(items.Value.ControlProp.ObjectValue);

                    tmpStr += "\t / CellControlManager>ObjectValue : ";
                    // Assumes every item's content was built; an item without content throws
                    // NullReferenceException here.
                    tmpStr += Parser_ObjectValue.GetObjValStringWithObjectType(items.Value.CellControlManager.SelectedCustomCellContent.GetCellObjectValue());

                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        Console.WriteLine(items.Key + " -> " + tmpStr);
                    }
                }
                Console.WriteLine("------------------------------------------------------");
            }
        }
    }

}
