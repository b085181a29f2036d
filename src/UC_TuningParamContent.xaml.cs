/*
 * Hosts a WPF DataGrid of tuning parameters whose rows come from the shared
 * CusDataItemTuningParamVariables singleton, reached through an ObjectDataProvider resource that
 * becomes the control's DataContext. DataGridContentBuild fills the singleton and subscribes to
 * its static cell event; cell events are handled here (bit picker sync, row focus) and then
 * re-raised through Event_CustomDataGridContentControlResult. Selection changes record the
 * selected ids and bit picker visibility, which the hex-editor update path reads later. Checkboxes
 * toggle row details and a fixed description panel. The file also has an id-string helper, the row
 * item class, a cell-control factory and two bit-picker-size converters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using System.Windows.Threading;
using System.CodeDom.Compiler;

namespace Main_App
{
    /// <summary>
    /// UC_CusDataGridContent_TuningParam.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_CusDataGridContent_TuningParam : UserControl
    {
        public const bool DEFAULT_DESC_VIEW_ENABLE = true;
        public const bool DEFAULT_FIXED_AREA_DESC_VIEW_ENABLE = false;

        public static readonly String CUS_DATAGRID_CLASS_NAME_IS = "DATA_GRID_CONTENT_MAIN";
        public static readonly int DEPTH_IS = 1;
        /// <summary>
        /// Debug logger tagged with this class name and depth; every handler below logs its entry
        /// through it.
        /// </summary>
        InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.UC_DATAGRID_CONTENT, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
        /// <summary>
        /// Ids of the rows selected at the last SelectionChanged, in SelectedItems order; replaced,
        /// not edited, on each change.
        /// </summary>
        List<string> SelectedItemIdStrings = new List<string>();
        /// <summary>
        /// Id to BitPickerVisible for the current selection, rebuilt by
        /// _dataGrid_Main_SelectionChanged and read when a hex editor reports a new value.
        /// </summary>
        Dictionary<string, Visibility> SelectedItemBitPickerVisibles = new Dictionary<string, Visibility>();

        public UC_CusDataGridContent_TuningParam()
        {
            // Must run first so the XAML resources exist when ObjectVariableDataProvider calls
            // TryFindResource.
            this.InitializeComponent();

            if (ObjectVariableDataProvider != null)
            {
                ObjectVariableDataProvider.ObjectInstance = CusDataItemTuningParamVariables.Instance;
            }

            // The provider, not the singleton itself, becomes the DataContext, so XAML bindings go
            // through ObjectDataProvider; this is null if the resource was not found.
            this.DataContext = ObjectVariableDataProvider;

            DescriptionViewInitialize();
        }

        /// <summary>
        /// Looks the resource up again on every access, so it returns null while the resource
        /// cannot be found.
        /// </summary>
        ObjectDataProvider ObjectVariableDataProvider
        {
            get
            {
                return TryFindResource("DataGridVariables_TuningParam") as ObjectDataProvider;
            }
        }

        /// <summary>
        /// Binds the grid to the singleton, hooks cell events, then has the singleton create its
        /// variables from the given items; the provider is pointed at the same instance before and
        /// after the build.
        /// </summary>
        public void DataGridContentBuild(List<CustomDataGridItem> dataGridItem)
        {
            if (ObjectVariableDataProvider != null)
            {
                ObjectVariableDataProvider.ObjectInstance = CusDataItemTuningParamVariables.Instance;
            }

            this.DataContext = ObjectVariableDataProvider;

            // The event is static and each call adds one more subscription, so after n calls every
            // cell event reaches CellCustomItemEventHandler n times.
            CusDataItemTuningParamVariables.CellItemControlEventInterface += CellCustomItemEventHandler;

            CusDataItemTuningParamVariables.Instance.CreateVariable(dataGridItem, null);

            if (ObjectVariableDataProvider != null)
            {
                ObjectVariableDataProvider.ObjectInstance = CusDataItemTuningParamVariables.Instance;
            }
        }

        #region Utility Method (UI Tree)

        /// <summary>
        /// Walks the visual tree to find some type. 
        /// Returns child item.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            // Depth-first, pre-order search: each child is tested before its own subtree, so the
            // first match in document order is returned; null when nothing in the tree matches.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childresult = FindVisualChild<childItem>(child);
                    if (childresult != null)
                        return childresult;
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Raised for every cell event handled by CellCustomItemEventHandler and every bit picker
        /// checked event, with the original sender and args passed through.
        /// </summary>
        public event EventHandler Event_CustomDataGridContentControlResult;

        /// <summary>
        /// Handles events from the singleton's cell controls by their args type, then always
        /// forwards them to Event_CustomDataGridContentControlResult, whether or not the type was
        /// recognised.
        /// </summary>
        void CellCustomItemEventHandler(object sender, EventArgs e)
        {
            string SenderElementTypeProfile = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] " + "[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "]" + " // " + SenderElementTypeProfile, "", "");

            if (e is ICellUserControlEventArgs)
            {
                InnerDebugPrint.DescInfo("Content-Identity : " + ((ICellUserControlEventArgs)e).EvtSrcIdentityName + " , Log : " + ((ICellUserControlEventArgs)e).EvtLogString, "");

                if (e is CUC_ControlValueUpdateResult)
                {
                    CUC_ControlValueUpdateResult UCGridUpdateResult = e as CUC_ControlValueUpdateResult;

                    if (sender is CUC_HexEditor)
                    {
                        // Works on a copy, because _dataGrid_Main_SelectionChanged swaps in a new
                        // dictionary on each selection change.
                        Dictionary<string, Visibility> SelectedItemBitPickerVisible = new Dictionary<string, Visibility>(SelectedItemBitPickerVisibles);

                        string ItemIdName = (sender as CUC_HexEditor).GetContentProperties(null).Identity;

                        // The bit picker is only updated when the editor's row is among the
                        // selected rows and that row's bit picker was Visible at selection time.
                        bool isSelectedItem = (SelectedItemBitPickerVisible.Count > 0 && SelectedItemBitPickerVisible.ContainsKey(ItemIdName));

                        if (isSelectedItem && SelectedItemBitPickerVisible[ItemIdName] == Visibility.Visible)
                        {
                            SetBitPickerValue(UCGridUpdateResult.EvtSrcIdentityName, UCGridUpdateResult.NewObjectValue);
                        }
                        Console.WriteLine("");
                    }

                    if (UCGridUpdateResult.UpdateReason == NotiReason.WRITE_CMD)
                    {
                    }
                }

                else if (e is CUC_FocusUpdateRequest)
                {
                    CUC_FocusUpdateRequest FocusUpdateRequest = e as CUC_FocusUpdateRequest;

                    // Runs synchronously on the UI thread, since the grid may only be touched
                    // there and the event may arrive from elsewhere.
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        if (_dataGrid_Main != null)
                        {
                            CustomDataGridItem dataItem = GetValue(FocusUpdateRequest.EvtSrcIdentityName);
                            int updateRequestIndex = -1;
                            try
                            {
                                // Returns null for a row that has no generated container (for
                                // example one scrolled out of a virtualized grid), in which case
                                // selection is left as is.
                                DataGridRow row = (DataGridRow)_dataGrid_Main.ItemContainerGenerator.ContainerFromItem(dataItem);
                                if (row != null)
                                {
                                    updateRequestIndex = row.GetIndex();

                                    // Setting SelectedIndex only when it differs avoids raising
                                    // SelectionChanged for a row that is already selected.
                                    if (_dataGrid_Main.SelectedIndex != updateRequestIndex)
                                    {
                                        _dataGrid_Main.SelectedIndex = updateRequestIndex;
                                    }
                                }
                            }
                            catch
                            {
                                updateRequestIndex = -1;
                            }
                        }
                    }));
                }
                else if (e is CUC_BitPickerToCellContentSyncRequest)
                {
                    if (_dataGrid_Main.SelectedItem is CustomDataGridItem)
                    {
                        CustomDataGridItem gridItem = _dataGrid_Main.SelectedItem as CustomDataGridItem;
                    }
                }
            }

            if (Event_CustomDataGridContentControlResult != null)
            {
                Event_CustomDataGridContentControlResult(sender, e);
            }
        }

        /// <summary>
        /// Pushes a new value into the bit picker shown in the details area of the selected row;
        /// values that are not UInt32 are logged and ignored, so an Int32 of the same number is
        /// rejected too.
        /// </summary>
        public void SetBitPickerValue(string itemName, object newObjVal)
        {
            var castCheck = newObjVal is UInt32;

            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "]", "", "");
            if (!castCheck)
            {
                InnerDebugPrint.DescInfo("Object value is not UINT", "");
                return;
            }

            InnerDebugPrint.DescInfo("Id-Name : " + itemName + " / Object Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(newObjVal), "");

            UInt32 updateValue = (UInt32)newObjVal;

            this.Dispatcher.Invoke((Action)(() =>
            {
                try
                {
                    // Only the grid's primary SelectedItem is checked, so with several rows
                    // selected the picker changes only if that row carries itemName.
                    if (_dataGrid_Main.SelectedItem is CustomDataGridItem)
                    {
                        CustomDataGridItem gridItem = _dataGrid_Main.SelectedItem as CustomDataGridItem;

                        if (gridItem.IdString.Equals(itemName))
                        {
                            if (gridItem.BitPickerVisible == Visibility.Visible)
                            {
                                DataGridRow raw = (DataGridRow)_dataGrid_Main.ItemContainerGenerator.ContainerFromItem(_dataGrid_Main.SelectedItem);
                                // The bit picker lives in the row details template, so it is
                                // reached by walking from the row container to its
                                // DataGridDetailsPresenter and looking it up by name in that
                                // presenter's template.
                                DataGridDetailsPresenter presenter = FindVisualChild<DataGridDetailsPresenter>(raw);
                                object bitPickerContent = presenter.ContentTemplate.FindName("_rduc_BitPicker", presenter);
                                if (bitPickerContent is RDUC_BitPickerControl)
                                {
                                    (bitPickerContent as RDUC_BitPickerControl).PickerHexValue = updateValue;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    Console.WriteLine("");
                }
            }));
        }

        /// <summary>
        /// Thin pass-throughs to the shared singleton, keyed by the item's identity name;
        /// propChangeEvt is handed on unchanged.
        /// </summary>
        public void SetValue(string identityName, object value, bool propChangeEvt)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] -> To : " + identityName, "", "");
            CusDataItemTuningParamVariables.Instance.SetValue(identityName, value, propChangeEvt);
        }

        public void SetValues(Dictionary<string, object> values, bool propChangeEvt)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "]", "", "");
            CusDataItemTuningParamVariables.Instance.SetValues(values, propChangeEvt);
        }

        public CustomDataGridItem GetValue(string identityName)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] <- From : " + identityName, "", "");
            return CusDataItemTuningParamVariables.Instance.GetValue(identityName);
        }
        /// <summary>
        /// Reads CommanderType from the property that the singleton stores under this identity
        /// name.
        /// </summary>
        public EditorCommander GetEditorCommander(string identityName)
        {
            return CusDataItemTuningParamVariables.Instance.GetProp(identityName).CommanderType;
        }

        public void DataGridVariablePrint()
        {
            CusDataItemTuningParamVariables.Instance.PrintValues();
        }

        /// <summary>
        /// For Enter and Tab only logs the key; e.Handled is not set, so the key still reaches the
        /// grid's default handling.
        /// </summary>
        private void _dataGrid_Main_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                string SenderElementTypeProfile = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
                InnerDebugPrint.LocationInfo("[Inner Event Handler] " + "[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")]" + " // " + SenderElementTypeProfile, "", "");

                InnerDebugPrint.DescInfo("[Key Matching OK] [ENTER] or [TAB]", "");
                if (!(e.OriginalSource is UIElement))
                {
                    Console.WriteLine("[e.OriginalSource] is not UIElement");
                }
            }
        }

        /// <summary>
        /// Rebuilds the selection snapshot from all currently selected rows, not only the added
        /// ones, and refreshes the fixed description panel.
        /// </summary>
        private void _dataGrid_Main_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string SenderElementTypeProfile = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] " + "[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")]" + " // " + SenderElementTypeProfile, "", "");

            if (sender is DataGrid)
            {
                DataGrid rDgrid = sender as DataGrid;

                SelectedItemIdStrings = new List<string>();
                SelectedItemIdStrings.Clear();

                SelectedItemBitPickerVisibles = new Dictionary<string, Visibility>();
                SelectedItemBitPickerVisibles.Clear();

                for (int i = 0; i < rDgrid.SelectedItems.Count; i++)
                {
                    if (rDgrid.SelectedItems[i] is CustomDataGridItem)
                    {

                        string SelectedItem_IdStr = ((CustomDataGridItem)rDgrid.SelectedItems[i]).IdString;
                        Visibility SelectedItem_BitPickerVisible = ((CustomDataGridItem)rDgrid.SelectedItems[i]).BitPickerVisible;

                        SelectedItemIdStrings.Add(SelectedItem_IdStr);
                        // A duplicated IdString keeps a single entry whose visibility comes from
                        // the last selected row carrying it.
                        if (!SelectedItemBitPickerVisibles.ContainsKey(SelectedItem_IdStr))
                        {
                            SelectedItemBitPickerVisibles.Add(SelectedItem_IdStr, SelectedItem_BitPickerVisible);
                        }
                        else
                        {
                            SelectedItemBitPickerVisibles[SelectedItem_IdStr] = SelectedItem_BitPickerVisible;
                        }

                        string desc_title = ((CustomDataGridItem)rDgrid.SelectedItems[i]).Name;
                        string desc_content = ((CustomDataGridItem)rDgrid.SelectedItems[i]).Description;
                        // Called once per selected row, so with several rows the panel ends up
                        // showing the last row in SelectedItems; a blank Name or Description
                        // leaves the previous text.
                        FixedDescAreaValueSync(desc_title, desc_content, FixedAreaDescViewEnable);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards bit picker checked events unchanged to the same public event used for cell
        /// events.
        /// </summary>
        private void _rduc_BitPickerCheckedEventHandler(object sender, EventArgs e)
        {
            string SenderElementTypeProfile = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] " + "[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")]" + " // " + SenderElementTypeProfile, "", "");

            if (Event_CustomDataGridContentControlResult != null)
            {
                Event_CustomDataGridContentControlResult(sender, e);
            }
        }

        #region Extra function Control DataGrid Description

        /// <summary>
        /// When true, row details show for selected rows; when false they are collapsed.
        /// DescViewVisibilitySync applies it.
        /// </summary>
        public bool DescViewEnable { get; set; }

        /// <summary>
        /// Starts with row details on and the fixed panel hidden, then mirrors both flags into
        /// their checkboxes.
        /// </summary>
        public void DescriptionViewInitialize()
        {
            DescViewEnable = true;
            DescViewVisibilitySync();

            FixedAreaDescViewEnable = false;
            FixedDescAreaValueSync("", "", FixedAreaDescViewEnable);

            this.Dispatcher.Invoke((Action)(() =>
            {
                try
                {
                    // Setting IsChecked may raise the checkbox handlers, which reapply the same
                    // values, so the result is unchanged.
                    _chkBox_DescViewEnable.IsChecked = DescViewEnable;
                    _chkBox_FixedDescTextArea.IsChecked = FixedAreaDescViewEnable;
                }
                catch
                {

                }
            }));
        }

        /// <summary>
        /// Applies DescViewEnable to the grid on the UI thread; any exception while doing so is
        /// ignored.
        /// </summary>
        private void DescViewVisibilitySync()
        {
            this.Dispatcher.Invoke((Action)(() =>
            {
                try
                {
                    if (DescViewEnable)
                    {
                        _dataGrid_Main.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.VisibleWhenSelected;
                    }
                    else
                    {
                        _dataGrid_Main.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Collapsed;
                    }
                }
                catch
                {

                }
            }));
        }

        /// <summary>
        /// A null IsChecked (the indeterminate state) fails the Boolean test and changes nothing.
        /// </summary>
        private void _chkBox_DescViewEnable_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox CB_sender = sender as CheckBox;
                if (CB_sender.IsChecked is Boolean)
                {
                    DescViewEnable = (Boolean)CB_sender.IsChecked;
                    DescViewVisibilitySync();
                }
            }
        }

        /// <summary>
        /// When true the fixed description border is Visible, otherwise Collapsed; it also decides
        /// visibility on every selection change.
        /// </summary>
        public bool FixedAreaDescViewEnable { get; set; }
        /// <summary>
        /// Updates the fixed panel on the UI thread: a null or whitespace title or description
        /// keeps the current text, so passing empty strings only changes visibility.
        /// </summary>
        private void FixedDescAreaValueSync(string title, string desc, bool visible)
        {
            this.Dispatcher.Invoke((Action)(() =>
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(title))
                    {
                        _txtBlk_FixedAreaDescription_TitleName.Text = title;
                    }

                    if (!string.IsNullOrWhiteSpace(desc))
                    {
                        _txtBlk_FixedAreaDescription.Text = desc;
                    }

                    if (visible)
                    {
                        _brd_FixedDescSection.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        _brd_FixedDescSection.Visibility = Visibility.Collapsed;
                    }
                }
                catch
                {

                }
            }));
        }

        /// <summary>
        /// Like the description checkbox, a null IsChecked is ignored; a real value only toggles
        /// the panel and keeps its text.
        /// </summary>
        private void _chkBox_FixedDescTextArea_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox CB_sender = sender as CheckBox;
                if (CB_sender.IsChecked is Boolean)
                {
                    FixedAreaDescViewEnable = (Boolean)CB_sender.IsChecked;
                    FixedDescAreaValueSync("", "", FixedAreaDescViewEnable);
                }
            }
        }

        #endregion

    }

    /// <summary>
    /// Builds and splits id strings of the form number, underscore, name.
    /// </summary>
    public static class IdSearcher
    {
        /// <summary>
        /// Object들을 변별하기 위해 사용될 고유 Id 생성
        /// 문자열 포멧으로 (Id_Name)을 사용.
        /// </summary>
        public static String GetIdString(int id, string Name)
        {
            // For example id 12 and name "Gain" give "12_Gain".
            return id.ToString() + "_" + Name;
        }
        /// <summary>
        /// Returns everything after the first underscore, provided the part before it parses as a
        /// base-10 Int64; otherwise, or on null input, returns "".
        /// </summary>
        public static string GetOnlyName(string idString)
        {
            string RET = "";
            try
            {
                // Underscores inside the name are kept: "12_Gain_Max" splits into "12", "Gain",
                // "Max", and the loop below rejoins the last two as "Gain_Max".
                string[] splitStrings = idString.Split('_');

                RET = "";
                if (splitStrings.Length > 0)
                {
                    // A non-numeric first part such as "(000)" throws here, so the catch returns
                    // "".
                    Int64 Id = Convert.ToInt64(splitStrings[0], 10);

                    for (int i = 1; i < splitStrings.Length; i++)
                    {
                        RET += splitStrings[i];

                        if (i < (splitStrings.Length - 1))
                        {
                            RET += "_";
                        }
                    }
                }
            }
            catch
            {
                RET = "";
            }
            return RET;
        }
    }

    /// <summary>
    /// Row model bound to the grid; IdString is derived, read-only, and recomputed whenever Id or
    /// Name is set.
    /// </summary>
    public class CustomDataGridItem
    {
        private string _name = "";

        private int _id;
        public int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                // Rebuilt from the current Id and Name, so setting either one alone still yields a
                // key that reflects both.
                this._idString = PropDictionaryNameMethod.BuildPropKeyName(this._id, this._name);
            }
        }
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
                this._idString = PropDictionaryNameMethod.BuildPropKeyName(this._id, this._name);
            }
        }

        /// <summary>
        /// Shown until Id or Name is first set.
        /// </summary>
        private string _idString = "(000)_Unknown";
        public string IdString
        {
            get { return this._idString; }
        }

        public UInt32 Address { get; set; } = 0;

        public EditLevel ObjectEditLevel { get; set; }

        public EditorCommander CommanderType { get; set; } = EditorCommander.ONLY_SYNC;

        public object ItemValue { get; set; } = null;
        public string Description { get; set; }

        public ISelectorCustomCell CellControlManager { get; set; } = null;

        public CellControlProperties ControlProp { get; set; }

        public CustomBitPickSize BitPickerSize { get; set; } = CustomBitPickSize.BIT_32;
        /// <summary>
        /// Read by SelectionChanged into the visibility snapshot and checked again by
        /// SetBitPickerValue before the picker is touched.
        /// </summary>
        public Visibility BitPickerVisible { get; set; }
        public UInt32 BitPickerHexValue { get; set; } = 0;

        public List<object> ExtendedInfos { get; set; }
    }

    public static class CustomCellMethod
    {
        /// <summary>
        /// Returns a new editor control for each supported cell type on every call, and null for
        /// any type not listed in the switch.
        /// </summary>
        public static ICellContentControl ContentBuild(CUCellType propType)
        {
            ICellContentControl RET = null;

            switch (propType)
            {
                case CUCellType.HEX_EDITOR:
                    {
                        RET = new CUC_HexEditor();
                        break;
                    }
                case CUCellType.BOOLEAN_CHECK:
                    {
                        RET = new CUC_BooleanComboBox();
                        break;
                    }
                case CUCellType.TEXT_EDITOR:
                    {
                        RET = new CUC_TextEditor();
                        break;
                    }
                case CUCellType.INTEGER_EDITOR:
                    {
                        RET = new CUC_IntegerNumberEditor();
                        break;
                    }
                case CUCellType.SPECIAL_STR_EDITOR:
                    {
                        RET = new CUC_SpecialStringEditor();
                        break;
                    }
            }

            return RET;
        }
    }

    /// <summary>
    /// Maps a bit picker size to the number of hex digits an editor should accept: 4 for 16 bits, 8
    /// for 32 bits.
    /// </summary>
    public class Converter_BitPickerSizeToMaxLength_ForFixedHexEditor : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-enum input and sizes other than BIT_16 and BIT_32 fall back to 8 digits.
            int RET = 8;

            if (value is CustomBitPickSize)
            {
                CustomBitPickSize tValue = (CustomBitPickSize)value;

                switch (tValue)
                {
                    case CustomBitPickSize.BIT_16:
                        {
                            RET = 4;
                            break;
                        }
                    case CustomBitPickSize.BIT_32:
                        {
                            RET = 8;
                            break;
                        }
                }
            }

            return RET;
        }

        /// <summary>
        /// Builds a composite format string for zero-padded hex, with lengths of 0 or below treated
        /// as 1; for example 8 gives "{0:X08}".
        /// </summary>
        private String GetHexStringFormat(int length)
        {
            int storeLength = 0;

            if (length <= 0)
                storeLength = 1;
            else
                storeLength = length;

            return "{0:X" + String.Format("{0:D02}", storeLength) + "}";
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Inverse of Convert: 4 gives BIT_16, 8 and any other value or non-int input give
            // BIT_32.
            CustomBitPickSize RET = CustomBitPickSize.BIT_32;

            if (value is int)
            {
                int tValue = (int)value;

                switch (tValue)
                {
                    case 4:
                        {
                            RET = CustomBitPickSize.BIT_16;
                            break;
                        }
                    case 8:
                        {
                            RET = CustomBitPickSize.BIT_32;
                            break;
                        }
                }
            }

            return RET;
        }
    }
    /// <summary>
    /// Shows the bit picker only for BIT_32; other sizes collapse it, and non-enum input keeps it
    /// Visible.
    /// </summary>
    public class Converter_BitPickSizeToBitPickVisible : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is CustomBitPickSize)
            {
                return ((CustomBitPickSize)value) == CustomBitPickSize.BIT_32 ? Visibility.Visible : Visibility.Collapsed;
            }
            else return Visibility.Visible;
        }
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Visibility)
            {
                // Maps Visible to the enum value cast from 32 and any other visibility to the
                // value cast from 16; non-Visibility input gives BIT_32.
                return ((CustomBitPickSize)(((Visibility)value) == Visibility.Visible ? 32 : 16));
            }
            else return CustomBitPickSize.BIT_32;
        }
    }
}
