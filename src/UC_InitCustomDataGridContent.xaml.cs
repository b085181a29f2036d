/*
 * Hosts a WPF DataGrid bound, through the "DataGridVariables" ObjectDataProvider resource, to the
 * InitialCustomDataItemVariables singleton, and routes its cell events. Cell events arrive through
 * the singleton's static CellItemControlEventInterface and go to CellCustomItemEventHandler. That
 * handler pushes hex editor values into the selected row's bit picker, or selects the row a focus
 * request names, and then re-raises every event through Event_CustomDataGridContentControlResult.
 * Selection changes rebuild the id and bit picker visibility snapshots that gate those bit picker
 * updates, and they feed the fixed description panel. Two checkboxes switch row details and the
 * fixed panel, and all UI writes run through Dispatcher.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Collections.Concurrent;
using System.Windows.Documents;
using System.Reflection;

namespace Main_App
{
    /// <summary>
    /// UC_InitCustomDataGridContent.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_InitCustomDataGridContent : UserControl
    {
        /// <summary>
        /// Passed with DEPTH_IS to the InnerDebugMsg that every logging call here goes through.
        /// </summary>
        public static readonly   string            CUS_DATAGRID_CLASS_NAME_IS              = "DATA_GRID_CONTENT_MAIN";
        public static readonly   int               DEPTH_IS                                = 1;
                                 InnerDebugMsg     InnerDebugPrint                         = new InnerDebugMsg(DataGridDebugFeature.UC_DATAGRID_CONTENT, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);

        /// <summary>
        /// Rebuilt on each DataGrid selection change with the IdString of every selected
        /// CustomDataGridItem, in SelectedItems order, with duplicates kept.
        /// </summary>
        List<string>                                    SelectedItemIdStrings             = new List<string>();
        /// <summary>
        /// Maps each selected IdString to its BitPickerVisible as of the last selection change;
        /// CellCustomItemEventHandler reads it to decide whether a hex editor value reaches the bit
        /// picker. For a duplicate id, the last occurrence wins.
        /// </summary>
        Dictionary<string, Visibility>                  SelectedItemBitPickerVisibles     = new Dictionary<string, Visibility>();


        /// <summary>
        /// Looked up again on every access, so it is null when no "DataGridVariables" resource is
        /// reachable. The null checks then skip the instance assignment, and DataContext becomes
        /// null.
        /// </summary>
        private ObjectDataProvider ObjectVariableDataProvider
        {
            get { return this.TryFindResource("DataGridVariables") as ObjectDataProvider; }
        }

        /// <summary>
        /// Raised with the original sender and arguments after local handling of every cell event,
        /// and for each bit picker checked event.
        /// </summary>
        public event EventHandler Event_CustomDataGridContentControlResult;

        /// <summary>
        /// The provider is pointed at the singleton before it becomes the DataContext, so bindings
        /// resolve against InitialCustomDataItemVariables.Instance; the default description
        /// settings are applied last.
        /// </summary>
        public UC_InitCustomDataGridContent()
        {
            this.InitializeComponent();

            if(this.ObjectVariableDataProvider != null)
            {
                this.ObjectVariableDataProvider.ObjectInstance = InitialCustomDataItemVariables.Instance;
            }
            this.DataContext = this.ObjectVariableDataProvider;

            DescriptionViewInitialize();

        }


        /// <summary>
        /// Hooks the cell event handler to the static CellItemControlEventInterface and fills the
        /// singleton from dataGridItem. The handler is taken off before it is added, so each cell
        /// event reaches CellCustomItemEventHandler once however often this is called.
        /// </summary>
        public void DataGridContentBuild(List<CustomDataGridItem> dataGridItem)
        {
            // Repeats the constructor's binding, so a control whose resource was not found at
            // construction still gets its DataContext here.
            if(this.ObjectVariableDataProvider != null)
            {
                this.ObjectVariableDataProvider.ObjectInstance = InitialCustomDataItemVariables.Instance;
            }
            this.DataContext = this.ObjectVariableDataProvider;


            InitialCustomDataItemVariables.CellItemControlEventInterface -= CellCustomItemEventHandler;
            InitialCustomDataItemVariables.CellItemControlEventInterface += CellCustomItemEventHandler;

            // Fills the singleton with the given items; the second argument is always null from
            // this control.
            InitialCustomDataItemVariables.Instance.CreateVariable(dataGridItem, null);

            // Points the provider at the singleton again once its contents have been created.
            if (this.ObjectVariableDataProvider != null)
            {
                this.ObjectVariableDataProvider.ObjectInstance = InitialCustomDataItemVariables.Instance;
            }
        }


        /// <summary>
        /// 데이터 그리드 객체 찾기
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }


        /// <summary>
        /// Chooses the work by the type of the arguments. A value update from a CUC_HexEditor
        /// reaches the bit picker only if that editor's row was selected with its picker visible at
        /// the last selection change. A focus request selects the row of the named item. Every
        /// event, handled or not, is then re-raised outward.
        /// </summary>
        private void CellCustomItemEventHandler(object sender, EventArgs e)
        {
            var SenderTypeIs = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);

            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name + "] // " + SenderTypeIs, "", "");

            if (e is ICellUserControlEventArgs)
            {
                InnerDebugPrint.DescInfo("Content-Identity : " + ((ICellUserControlEventArgs)e).EvtSrcIdentityName + " , Log : " + ((ICellUserControlEventArgs)e).EvtLogString, "");

                if (e is CUC_ControlValueUpdateResult)
                {
                    CUC_ControlValueUpdateResult value = e as CUC_ControlValueUpdateResult;

                    if (sender is CUC_HexEditor)
                    {
                        // Works on a copy, so the lookup sees one fixed snapshot even if a
                        // selection change replaces the field in the meantime.
                        Dictionary<string, Visibility> readOnlySelectedItemBitPickerVisiblesSync = new Dictionary<string, Visibility>(SelectedItemBitPickerVisibles);

                        var idString = ((CUC_HexEditor)sender).GetContentProperties(null).Identity;

                        // An editor whose row was not selected, or whose picker was collapsed at
                        // selection time, leaves the bit picker alone.
                        if ((readOnlySelectedItemBitPickerVisiblesSync.Count > 0) && readOnlySelectedItemBitPickerVisiblesSync.ContainsKey(idString) && (readOnlySelectedItemBitPickerVisiblesSync[idString] == Visibility.Visible))
                        {
                            // Passes the event's identity name; SetBitPickerValue checks it again
                            // against the grid's current SelectedItem.
                            SetBitPickerValue(value.EvtSrcIdentityName, value.NewObjectValue);
                        }

                        Console.WriteLine("");
                    }
                }
                else if (e is CUC_FocusUpdateRequest)
                {
                    CUC_FocusUpdateRequest arg = e as CUC_FocusUpdateRequest;

                    // Runs synchronously on the UI thread, since ItemContainerGenerator and
                    // SelectedIndex belong to the DataGrid's dispatcher.
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                    {
                        if (this._dataGrid_Main != null)
                        {
                              CustomDataGridItem   _customItemTarget   = GetValue(arg.EvtSrcIdentityName);
                              int                  _rowIndex           = -1;

                            try
                            {
                                // ContainerFromItem gives null for an item whose row has not been
                                // generated, for example when it is scrolled out of a virtualized
                                // view; the selection then stays as it is.
                                DataGridRow row = (DataGridRow)this._dataGrid_Main.ItemContainerGenerator.ContainerFromItem(_customItemTarget);

                                if(row != null)
                                {
                                    _rowIndex = row.GetIndex();

                                    // Assigns only on a difference, so a request for the row that
                                    // is already selected leaves the selection untouched.
                                    if(this._dataGrid_Main.SelectedIndex != _rowIndex)
                                    {
                                        this._dataGrid_Main.SelectedIndex = _rowIndex;
                                    }
                                }

                            }
                            catch
                            {
                                // Any failure in the lookup leaves the selection unchanged.
                                _rowIndex = -1;
                            }

                        }
                    }));
                }
            }

            Event_CustomDataGridContentControlResult?.Invoke(sender, e);
        }


        /// <summary>
        /// Accepts only boxed UInt32; any other type, including a boxed int or null, is logged and
        /// ignored. On the UI thread, it sets PickerHexValue of the "_rduc_BitPicker" in the
        /// selected row's details, but only when that item's IdString equals itemName and its
        /// BitPickerVisible is Visible. For example, 5u for item "A" with row A selected and its
        /// picker shown gives PickerHexValue = 5.
        /// </summary>
        public void SetBitPickerValue(string itemName, object newObjVal)
        {
            Boolean IsUInt = (newObjVal is UInt32);

            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "]", "", "");

            if (IsUInt.Equals(false))
            {
                InnerDebugPrint.DescInfo("Object value is not UINT", "");
                return;
            }

            InnerDebugPrint.DescInfo("Id-Name : " + itemName + " / Object Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(newObjVal), "");

            // Unboxed before dispatching, so the delegate captures a plain UInt32.
            UInt32  updateValue = (UInt32)newObjVal;
 
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                try
                {
                    if (this._dataGrid_Main.SelectedItem is CustomDataGridItem)
                    {
                        CustomDataGridItem item = (CustomDataGridItem)this._dataGrid_Main.SelectedItem;

                        if (item.IdString.Equals(itemName) && (item.BitPickerVisible == Visibility.Visible))
                        {
                            // If the selected row or its details are not realized, the resulting
                            // null ends in the catch, and nothing is set.
                            DataGridDetailsPresenter detailsPresenter = FindVisualChild<DataGridDetailsPresenter>((DataGridRow)this._dataGrid_Main.ItemContainerGenerator.ContainerFromItem(this._dataGrid_Main.SelectedItem));

                            // FindName needs the presenter as templated parent in order to search
                            // the template instance it applied.
                            object findedBitPicker = detailsPresenter.ContentTemplate.FindName("_rduc_BitPicker", detailsPresenter);

                            if(findedBitPicker is RDUC_BitPickerControl)
                            {
                                ((RDUC_BitPickerControl)findedBitPicker).PickerHexValue = updateValue;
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
        /// Forwards to the singleton, with propChangeEvt passed through unchanged.
        /// </summary>
        public void SetValue(string identityName, object value, bool propChangeEvt)
        {
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "] -> To : " + identityName, "", "");

            InitialCustomDataItemVariables.Instance.SetValue(identityName, value, propChangeEvt);
        }



        /// <summary>
        /// Batch form of SetValue; the dictionary goes to the singleton as given.
        /// </summary>
        public void SetValues(Dictionary<string, object> values, bool propChangeEvt)
        {
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "]", "", "");

            InitialCustomDataItemVariables.Instance.SetValues(values, propChangeEvt);
        }


        /// <summary>
        /// Returns whatever the singleton holds for identityName; the focus handler uses this to
        /// find the row to select.
        /// </summary>
        public CustomDataGridItem GetValue(string identityName)
        {
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "] <- From : " + identityName, "", "");

            return InitialCustomDataItemVariables.Instance.GetValue(identityName);
        }


        /// <summary>
        /// Reads CommanderType from the singleton's property entry for identityName.
        /// </summary>
        public EditorCommander GetEditorCommander(string identityName)
        {
            return InitialCustomDataItemVariables.Instance.GetProp(identityName).CommanderType;
        }


        public void DataGridVariablePrint()
        {
            InitialCustomDataItemVariables.Instance.PrintValues();
        }

        /// <summary>
        /// Matches only Return and Tab, and `|` evaluates both comparisons. The handler only logs
        /// and never sets e.Handled, so both keys go on to the grid's normal handling.
        /// </summary>
        private void _dataGrid_Main_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return | e.Key == Key.Tab)
            {
                var SenderTypeIs = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);

                InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + SenderTypeIs, "", "");
                InnerDebugPrint.DescInfo("[Key Matching OK] [ENTER] or [TAB]", "");

                if(!(e.OriginalSource is UIElement))
                {
                    Console.WriteLine("[e.OriginalSource] is not UIElement");
                }
            }
        }

        /// <summary>
        /// Both snapshots are rebuilt from all selected rows. Each selected CustomDataGridItem also
        /// sends its name and description to the fixed panel, so with several rows the panel ends
        /// on the last one in SelectedItems order. Because blank values are skipped there, an item
        /// with an empty description leaves the previous description showing.
        /// </summary>
        private void _dataGrid_Main_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var SenderTypeIs = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);

            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + SenderTypeIs, "", "");


            if (sender is DataGrid)
            {
                DataGrid dataGridSync = sender as DataGrid;

                // A new instance replaces the old list, so rows selected earlier leave no entries
                // behind.
                SelectedItemIdStrings = new List<string>();
                SelectedItemIdStrings.Clear();

                SelectedItemBitPickerVisibles = new Dictionary<string, Visibility>();
                SelectedItemBitPickerVisibles.Clear();

                for (int i = 0; i < dataGridSync.SelectedItems.Count; i++)
                {
                    if (dataGridSync.SelectedItems[i] is CustomDataGridItem)
                    {
                        var idString           = ((CustomDataGridItem)dataGridSync.SelectedItems[i]).IdString;
                        var BitPickerVisible   = ((CustomDataGridItem)dataGridSync.SelectedItems[i]).BitPickerVisible;
                        
                        SelectedItemIdStrings.Add(idString);

                        // Keeps one entry per id when the same IdString appears in more than one
                        // selected row.
                        if (!SelectedItemBitPickerVisibles.ContainsKey(idString))
                        {
                            SelectedItemBitPickerVisibles.Add(idString, BitPickerVisible);
                        }
                        else
                        {
                            SelectedItemBitPickerVisibles[idString] = BitPickerVisible;
                        }
                        
                        var name        = ((CustomDataGridItem)dataGridSync.SelectedItems[i]).Name;
                        var description = ((CustomDataGridItem)dataGridSync.SelectedItems[i]).Description;

                        FixedDescAreaValueSync(name, description, FixedAreaDescViewEnable);
                    }
                }
            }
        }



        /// <summary>
        /// Forwards bit picker checks to the same outward event as cell events, with no local
        /// handling.
        /// </summary>
        private void _rduc_BitPickerCheckedEventHandler(object sender, EventArgs e)
        {
            var SenderTypeIs = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);

            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + SenderTypeIs, "", "");

            Event_CustomDataGridContentControlResult?.Invoke(sender, e);
        }





        /// <summary>
        /// Resets both toggles to their defaults (row details shown when selected, fixed panel
        /// hidden), applies them to the grid and the panel, then mirrors them onto the two
        /// checkboxes. The constructor calls it after InitializeComponent, so the named elements
        /// already exist.
        /// </summary>
        public void DescriptionViewInitialize()
        {
            DescViewEnable = DEFAULT_DESC_VIEW_ENABLE;
            DescViewVisibilitySync();

            FixedAreaDescViewEnable = DEFAULT_FIXED_AREA_DESC_VIEW_ENABLE;
            FixedDescAreaValueSync(string.Empty, string.Empty, FixedAreaDescViewEnable);


            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                try
                {
                    this._chkBox_DescViewEnable.IsChecked           = DescViewEnable;
                    this._chkBox_FixedDescTextArea.IsChecked        = FixedAreaDescViewEnable;
                }
                catch { }
            }));
        }


        /// <summary>
        /// Setting this changes nothing on screen until DescViewVisibilitySync applies it to
        /// RowDetailsVisibilityMode.
        /// </summary>
        public bool DescViewEnable
        {
            get;
            set;
        }

        public const bool DEFAULT_DESC_VIEW_ENABLE = true;
        /// <summary>
        /// True shows details for the selected row only; false collapses details for all rows.
        /// </summary>
        private void DescViewVisibilitySync()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                try
                {
                    if (DescViewEnable)
                    {
                        this._dataGrid_Main.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.VisibleWhenSelected;
                    }
                    else
                    {
                        this._dataGrid_Main.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Collapsed;           
                    }
                }
                catch { }
            }));
        }


        /// <summary>
        /// Follows the checkbox's IsChecked; a null (indeterminate) state is ignored, and the
        /// current setting stays.
        /// </summary>
        private void _chkBox_DescViewEnable_Checked(object sender, RoutedEventArgs e)
        {
            if(sender is CheckBox)
            {
                CheckBox chkObj = sender as CheckBox;

                if (chkObj.IsChecked is Boolean)
                {
                    DescViewEnable = ((Boolean)chkObj.IsChecked);
                    DescViewVisibilitySync();
                }
            }
        }


        /// <summary>
        /// Like DescViewEnable, it takes effect only through FixedDescAreaValueSync.
        /// </summary>
        public bool FixedAreaDescViewEnable
        {
            get;
            set;
        }


        public const bool DEFAULT_FIXED_AREA_DESC_VIEW_ENABLE = false;
        /// <summary>
        /// A null, empty or whitespace title or desc keeps the text already shown, so passing
        /// string.Empty only switches visibility. For example, ("Gain", "", true) sets the title to
        /// Gain, keeps the old description and shows the panel.
        /// </summary>
        private void FixedDescAreaValueSync(string title, string desc, bool visible)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                try
                {
                    if(!string.IsNullOrWhiteSpace(title))
                    {
                        this._txtBlk_FixedAreaDescription_TitleName.Text = title;
                    }

                    if (!string.IsNullOrWhiteSpace(desc))
                    {
                        this._txtBlk_FixedAreaDescription.Text = desc;
                    }

                    if (visible)
                    {
                        this._brd_FixedDescSection.Visibility = Visibility.Visible;

                    }
                    else
                    {
                        this._brd_FixedDescSection.Visibility = Visibility.Collapsed;
                    }
                }
                catch { }
            }));
        }


        /// <summary>
        /// Empty strings are passed so only visibility changes, and the last shown title and
        /// description stay in place.
        /// </summary>
        private void _chkBox_FixedDescTextArea_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {          
                CheckBox chkObj = sender as CheckBox;

                if (chkObj.IsChecked is Boolean)
                {
                    FixedAreaDescViewEnable = ((Boolean)chkObj.IsChecked);

                    FixedDescAreaValueSync(string.Empty, string.Empty, FixedAreaDescViewEnable);
                }
            }
        }
    }
}
