/*
 * Shows a list of register items in a WPF DataGrid and forwards what the user does in it to the
 * host. The grid binds through an ObjectDataProvider declared in XAML, which holds one
 * RegDataGridVariables instance; DataGridContentBuild fills that instance, and ContentUpload,
 * SetValue, GetVariable and GetPureVariable read or change it later. Selection changes and focus
 * requests from cell controls feed a description panel and the grid selection, and custom-control
 * events are re-raised through Event_CustomDataGridContentControlResult. The rest of the file
 * holds hex value converters for bindings, user32 messaging helpers that pack a command and two
 * 12-bit parameters into one 32-bit value, a parser for "path:settings" strings, and a check for
 * whether a process is running.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using System.Diagnostics;

using Main_App;



using System.Windows.Media.Converters;
using System.ComponentModel;





namespace Main_App
{
    /// <summary>
    /// interaction logic for UC_RegDataGridContent.xaml
    /// </summary>



    #region >>>> Class(UC_RegDataGridContent) : Implementations <<<<
    //
    // ========================================================================================================== //



    public partial class UC_RegDataGridContent : UserControl
    {
        #region >>> Const <<<

        /// <summary>
        /// Both description panels start switched off; DescriptionViewInitialize applies these
        /// values and mirrors them into the two checkboxes.
        /// </summary>
        public const bool DEFAULT_DESC_VIEW_ENABLE = false;
        public const bool DEFAULT_FIXED_AREA_DESC_VIEW_ENABLE = false;

        #endregion




        #region >>> Class Level Prop. & Field <<<
        
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "REG_DATA_GRID_CONTENT_MAIN";
        public static readonly int DEPTH_IS = 1;
        /// <summary>
        /// Debug logger for this control; every public entry point and inner event handler reports
        /// its method name through it.
        /// </summary>
        private InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.UC_REG_DATAGRID_CONTENT, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);

        // [IMPORTANT]
        // These variables are the main items bounded to the data grid content.
        private RegDataGridVariables InnerItemVariables = new RegDataGridVariables();

        /// <summary>
        /// Rebuilt from scratch on every selection change of the main grid, in the order of the
        /// grid's SelectedItems.
        /// </summary>
        private List<String> SelectedItemIdStrings = new List<String>();
        /// <summary>
        /// Keyed by IdString, so if two selected items share an id the later one's visibility wins
        /// while the id list above keeps both entries.
        /// </summary>
        private Dictionary<String, Visibility> SelectedItemBitPickerVisibles = new Dictionary<String, Visibility>();


        // [IMPORTANT]
        // Main Data Provider of the UC_RegDataGridContent is not defined in this code but given from XAML.        
        private ObjectDataProvider ObjectVariableDataProvider
        {
            // Looked up again on every access; yields null when the resource is missing or is not
            // an ObjectDataProvider, which is why every caller checks for null first.
            get { return TryFindResource("DataGridVariables_RegDataGridContent") as ObjectDataProvider; }
        }

        #endregion


        #region >>> Public Prop. & Field <<<


        #endregion


        #region >>> Event Handler <<<

        /// <summary>
        /// Single outgoing channel to the host: description updates, bit picker events and
        /// cell-control commands are all raised here, often with the original sender and args
        /// passed through unchanged.
        /// </summary>
        public event EventHandler Event_CustomDataGridContentControlResult;

        #endregion


        #region >>>> Constructor <<<<
        public UC_RegDataGridContent()
        {
            // Must run first, because the data provider resource is only defined once the XAML has
            // loaded.
            InitializeComponent();
            

            // Set DataContext for component accesses the binded object(-> ObjectDataProvider)
            if (ObjectVariableDataProvider != null)
            {
                ObjectVariableDataProvider.ObjectInstance = InnerItemVariables;
            }
            // DataContext is set even when the provider lookup returns null, in which case the
            // control has no data context.
            DataContext = ObjectVariableDataProvider;


            // Initialize Variables
            DescriptionViewInitialize();
        }
        #endregion


        /// <summary>
        /// Fills the shared variables object from the given register list; the provider is pointed
        /// at the same instance before and after filling, so bindings keep reading from that one
        /// object.
        /// </summary>
        public void DataGridContentBuild(string contentName, List<RegisterItem> dataGridItem)
        {
            // [IMPORTANT]
            // Set-up the Register Value Collections from given resources as Data grid item to show up.
            //

            if (ObjectVariableDataProvider != null)
            {
                ObjectVariableDataProvider.ObjectInstance = InnerItemVariables;
            }
            DataContext = ObjectVariableDataProvider;

            InnerItemVariables.CreateVariable(dataGridItem, null);


            // Now, all the preparation is completed so let's bind.
            if (ObjectVariableDataProvider != null)
            {
                ObjectVariableDataProvider.ObjectInstance = InnerItemVariables;
            }
        }


        
        /// <summary>
        /// The incoming dictionary is copied first, so later changes the caller makes to uploadVal
        /// don't reach the grid's variables; a null dictionary throws from the Dictionary
        /// constructor.
        /// </summary>
        public void ContentUpload(Dictionary<uint, uint> uploadVal)
        {
            // Local conventional Talker..
            InnerItemVariables.SetValues(new Dictionary<uint, uint>(uploadVal));
        }


        public void SetDataGridRowDetailVisibleControls(bool bit_Picker, bool sel_Desc)
        {
            InnerItemVariables.SetDetailVisibleControls(bit_Picker, sel_Desc);
        }



        /// <summary>
        /// The value is unboxed straight to uint, so it must be a boxed uint: passing 5u works,
        /// while a boxed int 5 throws InvalidCastException.
        /// </summary>
        public void SetValue(string identityName, object value, bool propChangeEvt)
        {
            InnerDebugPrint.LocationInfo(
                "[" + MethodBase.GetCurrentMethod().Name + "]"+ 
                " -> To : " + identityName,
                "","");
            InnerItemVariables.SetValue(identityName, (uint)value, propChangeEvt);
        }


        public RegisterItem GetVariable(string identityName)
        {
            // Returns Copyied Variable -> No data change of the Original(contained in this class).

            InnerDebugPrint.LocationInfo(
                "[" + MethodBase.GetCurrentMethod().Name + "]" +
                " <- From : " + identityName,
                "", "");
            return InnerItemVariables.GetItem(identityName);
        }

        public RegisterItem GetPureVariable(string identityName)
        {
            // Returns Pure Variable -> Everytime data change of this variable, Inner data is also changed too.
            InnerDebugPrint.LocationInfo(
                "[" + MethodBase.GetCurrentMethod().Name + "]" +
                " <- From : " + identityName,
                "", "");
            return InnerItemVariables.GetPureItem(identityName);   
        }



        // ///////////////////////////////////////////////////////////////////
        // EVENT HANDLER OF CUSTOM CELL CONTROL
        //

#region >>>>>>>>>>>>>> Register Description View Controls >>>>>>>>>>>>>>>>>>
        public void DescriptionViewInitialize()
        {
            // Applies the defaults and then redraws the layout from them; the later Dispatcher
            // block makes the checkboxes match without changing the values.
            DescViewEnable = DEFAULT_DESC_VIEW_ENABLE;
            DescViewVisibilitySync();

            FixedAreaDescViewEnable = DEFAULT_FIXED_AREA_DESC_VIEW_ENABLE;
            // Empty title and text leave the panel's current text untouched, but the update event
            // is still raised with blank strings.
            FixedDescAreaValueSync("", "", FixedAreaDescViewEnable);

            // Dispatcher.Invoke runs synchronously, so the checkboxes already show the defaults
            // when this method returns; any failure inside is swallowed.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                try
                {
                    _chkBox_DescViewEnable.IsChecked = DescViewEnable;
                    _chkBox_FixedDescTextArea.IsChecked = FixedAreaDescViewEnable;

                }
                catch
                { }
            }));
        }

        /// <summary>
        /// When true, the description column is shown beside the grid; only DescViewVisibilitySync
        /// applies a change of this flag to the layout.
        /// </summary>
        public Boolean DescViewEnable { get; set; }
        private void DescViewVisibilitySync()
        {
            // Layout changes are marshalled to the UI thread and errors are swallowed, so a
            // missing named element leaves the layout as it was.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                try
                {
                    if (DescViewEnable == true)
                    {
                        _brd_FixedDescSection.Visibility = Visibility.Visible;

                        // With 4* and 1.5* the grid takes 4/5.5, about 73 percent of the width,
                        // and the description column the remaining 27 percent.
                        _gridPartition_DataGrid.Width = new GridLength(4, GridUnitType.Star);
                        _gridPartition_Description.Width = new GridLength(1.5, GridUnitType.Star);

                    }
                    else
                    {
                        _brd_FixedDescSection.Visibility = Visibility.Collapsed;

                        _gridPartition_DataGrid.Width = new GridLength(1, GridUnitType.Star);
                        // Auto width combined with the collapsed border shrinks the description
                        // column to nothing, so the 1* grid column takes the whole width.
                        _gridPartition_Description.Width = GridLength.Auto;
                    }
                }
                catch
                { }
            }));
        }
        private void _chkBox_DescViewEnable_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox tempBox = sender as CheckBox;

                // A three-state checkbox reports null when indeterminate; that state is ignored
                // and the current setting is kept.
                if ((tempBox.IsChecked as bool?) != null)
                {
                    DescViewEnable = tempBox.IsChecked.Value;
                    DescViewVisibilitySync();
                }
            }
        }




        /// <summary>
        /// Toggled only by the fixed-description checkbox; selection changes pass it along to
        /// FixedDescAreaValueSync.
        /// </summary>
        public Boolean FixedAreaDescViewEnable { get; set; }
        private void FixedDescAreaValueSync(string title, string desc, bool visible)
        {
            // Blank or whitespace title and text are skipped, so the fixed area keeps showing the
            // last real description.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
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
                }
                catch
                { }
            }));

            // Raised after the synchronous UI update above, so listeners see the fixed area
            // already updated; the event args also turn blank inputs into empty strings.
            Event_CustomDataGridContentControlResult?.Invoke(this, new DescriptionUpdateRequest_ToRegisterMainView(title, desc));
        }
        private void _chkBox_FixedDescTextArea_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox tempBox = sender as CheckBox;

                if ((tempBox.IsChecked as bool?) != null)
                {
                    FixedAreaDescViewEnable = tempBox.IsChecked.Value;
                    // Re-sends blank values, which leaves the text unchanged and just notifies the
                    // host again.
                    FixedDescAreaValueSync("", "", FixedAreaDescViewEnable);
                }
            }
        }

#endregion
        private void _dataGrid_Main_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string senderInformationString = $"Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo(
                "[Inner Event Handler] " + 
                $"[{MethodBase.GetCurrentMethod().Name} ({Parser_ObjectValue.GetContentControlName(this)})] // " + 
                senderInformationString,
                "", "");


            if (sender is DataGrid)
            {
                DataGrid sendDataGrid = sender as DataGrid;

                // Prints the selected id and the grid's height values to the console.
                if (sendDataGrid.SelectedItem != null && sendDataGrid.SelectedItem is RegisterItem)
                {
                    Console.WriteLine($"[{((RegisterItem)sendDataGrid.SelectedItem).IdString}] / Height : " +
                        $"[{sendDataGrid.Height}] / ActualHeight : [{sendDataGrid.ActualHeight}]");

                }


                // A new list and dictionary replace the old ones on every selection change, so
                // nothing is kept from an earlier selection.
                SelectedItemIdStrings = new List<string>();
                SelectedItemIdStrings.Clear();

                SelectedItemBitPickerVisibles = new Dictionary<String, Visibility>();
                SelectedItemBitPickerVisibles.Clear();

                // With several rows selected, each one pushes its name and description to the
                // fixed area in turn, so the last item in SelectedItems ends up shown and one
                // update event is raised per item.
                for (int i = 0; i < sendDataGrid.SelectedItems.Count; i++)
                {
                    if (sendDataGrid.SelectedItems[i] is RegisterItem)
                    {
                        string idString = ((RegisterItem)sendDataGrid.SelectedItems[i]).IdString;
                        Visibility bitPickerVisible = ((RegisterItem)sendDataGrid.SelectedItems[i]).BitPickerVisible;

                        SelectedItemIdStrings.Add(idString);
                        if (SelectedItemBitPickerVisibles.ContainsKey(idString) == false)
                        {
                            SelectedItemBitPickerVisibles.Add(idString, bitPickerVisible);

                        }
                        else
                        {
                            SelectedItemBitPickerVisibles[idString] = bitPickerVisible;
                        }



                        string name = ((RegisterItem)sendDataGrid.SelectedItems[i]).Name;
                        string desc = ((RegisterItem)sendDataGrid.SelectedItems[i]).RegItemDesc;
                        FixedDescAreaValueSync(name, desc, FixedAreaDescViewEnable);
                    }
                }
            }
        }





        /// <summary>
        /// Depth-first, pre-order search: each child is tested, and when it doesn't match its whole
        /// subtree is searched before the next sibling; returns the first match or null when the
        /// subtree has none.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
    where childItem : DependencyObject
        {
            // Search immediate children first (breadth-first)
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }

                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);

                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Pushes a new value into the bit picker of the selected row; it does nothing unless the
        /// value is a boxed uint, the selected row's IdString equals itemName and that row's bit
        /// picker is visible.
        /// </summary>
        public void SetBitPickerValue(string itemName, Object newObjVal)
        {
            Boolean isUint = (newObjVal is uint);

            InnerDebugPrint.LocationInfo(
                "[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]",
                "", "");

            if (isUint == false)
            {
                InnerDebugPrint.DescInfo("Object value is not UINT", "");
                return;
            }
            else
            {
                InnerDebugPrint.DescInfo("Id-Name : " + itemName + " / Object Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(newObjVal), "");
            }


            UInt32 updateValue = (UInt32)newObjVal;


            // Implementation
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                try
                {
                    // Only the single SelectedItem is considered, never the other rows of a
                    // multi-selection.
                    if (_dataGrid_Main.SelectedItem is RegisterItem)
                    {
                        RegisterItem selectedItem = _dataGrid_Main.SelectedItem as RegisterItem;
                        // Visibility is a byte-based enum, so comparing the byte casts is the same
                        // as comparing the two Visibility values.
                        if (selectedItem.IdString.Equals(itemName) && (byte)selectedItem.BitPickerVisible == (byte)Visibility.Visible)
                        {

                            // Row Details Presenter
                            DataGridDetailsPresenter dataGridRowDetailsPresenter = FindVisualChild<DataGridDetailsPresenter>(
                                _dataGrid_Main.ItemContainerGenerator.ContainerFromItem(_dataGrid_Main.SelectedItem) as DataGridRow);


                            // Any failure in this lookup chain, such as a row with no generated
                            // container, is caught below and the value is not applied.
                            Object UC_BitPicker = dataGridRowDetailsPresenter.ContentTemplate.FindName("_rduc_BitPicker", dataGridRowDetailsPresenter);


                            if (UC_BitPicker is RDUC_BitPickerControl)
                            {
                                ((RDUC_BitPickerControl)UC_BitPicker).PickerHexValue = updateValue;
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




        private void _rduc_BitPickerCheckedEventHandler(object sender, EventArgs e)
        {
            string senderInformationString = $"Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo(
                "[Inner Event Handler] " + 
                $"[{MethodBase.GetCurrentMethod().Name} ({Parser_ObjectValue.GetContentControlName(this)})] // " + 
                senderInformationString,
                "", "");




            // Bit picker events are passed on with the picker as sender, so the host sees the
            // original source.
            Event_CustomDataGridContentControlResult?.Invoke(sender, e);
        }

        private void CUC_FixedHexEditor_Evt_CustomCellCtrlCommand(object sender, EventArgs e)
        {
            string senderInformationString = $"Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo(
                "[Inner Event Handler] " + $"[{MethodBase.GetCurrentMethod().Name}] // " + senderInformationString,
                "", "");


            // Only cell-control event args get their identity and log text written; every event is
            // still forwarded at the end.
            if (e is ICellUserControlEventArgs)
            {
                ICellUserControlEventArgs lcl_ccuc_evtargs = e as ICellUserControlEventArgs;
                InnerDebugPrint.DescInfo(
                    "Content-Identity : " + lcl_ccuc_evtargs.EvtSrcIdentityName + " , Log : " + lcl_ccuc_evtargs.EvtLogString,
                    "");


                // Cell-Custom-User-Control value changed result comes?
                if (e is CUC_ControlValueUpdateResult)
                {
                    if (sender is CUC_HexEditor)
                    {
                        Console.WriteLine("");
                    }
                }
                else if (e is CUC_FocusUpdateRequest)
                {
                    // A focus request names a register by identity; the matching row becomes the
                    // grid selection.
                    CUC_FocusUpdateRequest lcl_ccuc_foc_evtargs = e as CUC_FocusUpdateRequest;
                    // GRID ITEM FOCUS PROCESS
                    Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                    {
                        if (_dataGrid_Main != null)
                        {
                            RegisterItem requestItem = GetVariable(lcl_ccuc_foc_evtargs.EvtSrcIdentityName);

                            try
                            {
                                // GetPureVariable returns the item held inside the shared
                                // variables object, not a copy, so the selection refers to the
                                // same object the grid holds.
                                RegisterItem requestItemNew = GetPureVariable(lcl_ccuc_foc_evtargs.EvtSrcIdentityName);
                                if (requestItemNew != null)
                                {
                                    if (_dataGrid_Main.SelectedItem != null)
                                    {
                                        // An existing selection is replaced only when it has the
                                        // same runtime type as the requested item; with no
                                        // selection, the item is selected directly.
                                        if (_dataGrid_Main.SelectedItem.GetType().Equals(requestItemNew.GetType()))
                                        {
                                            _dataGrid_Main.SelectedItem = requestItemNew;
                                        }
                                    }
                                    else
                                    {
                                        _dataGrid_Main.SelectedItem = requestItemNew;
                                    }
                                }
                            }
                            catch
                            { }
                        }
                    }));
                }
            }

            // Forwarded after the synchronous Dispatcher.Invoke, so the new selection is already
            // in place when the host handles the event.
            Event_CustomDataGridContentControlResult?.Invoke(sender, e);
        }

        private void _btn_LayoutRefresh_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                // Forces an immediate, synchronous layout pass of the grid, for example after
                // row-details content has changed size.
                _dataGrid_Main.UpdateLayout();
            }));
        }

        private void _dataGrid_Main_Initialized(object sender, EventArgs e)
        {

        }

        private void _dataGrid_Main_InitializingNewItem(object sender, InitializingNewItemEventArgs e)
        {

        }

        private void _dataGrid_Main_LoadingRowDetails(object sender, DataGridRowDetailsEventArgs e)
        {

        }

        private void _dataGrid_Main_LayoutUpdated(object sender, EventArgs e)
        {

        }
        private void _dataGrid_Main_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Console.WriteLine("------------------------------->> _dataGrid_Main_PreviewKeyDown");
            // Only Return, Tab and Escape are intercepted, so the grid's normal handling of these
            // keys (committing, moving the current cell, cancelling an edit) is stopped for rows
            // that hold a RegisterItem.
            if ((e.Key == Key.Return || e.Key == Key.Tab || e.Key == Key.Escape)
                && sender is DataGrid)
            {
                DataGrid lcl_dataGrid_Main = sender as DataGrid;

                if (lcl_dataGrid_Main.SelectedItem != null && lcl_dataGrid_Main.SelectedItem is RegisterItem)
                {
                    try
                    {
                        RegisterItem selectedRegItem = lcl_dataGrid_Main.SelectedItem as RegisterItem;

                        DataGridRow selectedRowContainer = lcl_dataGrid_Main.ItemContainerGenerator.ContainerFromItem(lcl_dataGrid_Main.SelectedItem) as DataGridRow;

                        // The hex editor inside the selected row is found by visual-tree search;
                        // when none is found no key is passed on, but the key is still marked
                        // handled below.
                        object forceEnableEvtForHexEdit = UC_RegDataGridContent.FindVisualChild<CUC_RegHexEditor>(selectedRowContainer);
                        bool isBitPickerFocused_SourceValueIsTObit_ = false;

                        if (forceEnableEvtForHexEdit is CUC_RegHexEditor)
                        {
                            bool isFocusedFromHexEdit = ((CUC_RegHexEditor)forceEnableEvtForHexEdit)._txtBox_InlineEditor_FixedHexEdit.IsFocused;

                            DataGridDetailsPresenter dataGridRowDetailsPresenter = FindVisualChild<DataGridDetailsPresenter>(selectedRowContainer);
                            Object UC_BitPicker_Hex = dataGridRowDetailsPresenter.ContentTemplate.FindName("_rduc_BitPicker", dataGridRowDetailsPresenter);
                            if (UC_BitPicker_Hex is RDUC_HexBitPickerControl)
                            {
                                Console.WriteLine("BitPicker Focus State : " + ((RDUC_HexBitPickerControl)UC_BitPicker_Hex).IsCurrentFocus.ToString().ToUpper());
                                // The bit picker in the row details counts as a key source too, so
                                // keys typed while it has focus also reach the hex editor.
                                isBitPickerFocused_SourceValueIsTObit_ = ((RDUC_HexBitPickerControl)UC_BitPicker_Hex).IsCurrentFocus;
                            }


                            // Non-short-circuit OR, so both focus states have already been read;
                            // if either is set, the key is replayed into the hex editor.
                            if (isFocusedFromHexEdit | isBitPickerFocused_SourceValueIsTObit_)
                            {
                                ((CUC_RegHexEditor)forceEnableEvtForHexEdit).ForceKeyDownEventOccur(e.Key);
                            }
                        }
                    }
                    catch
                    {
                        Console.WriteLine("");
                    }


                    // Set whenever a RegisterItem is selected, whether or not the key was passed
                    // on and even after a caught exception, so the DataGrid never gets these three
                    // keys for such rows.
                    e.Handled = true;
                }
            }
        }

        private void _dataGrid_Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Logs only; with the preview handler marking Return, Tab and Escape as handled, those
            // keys normally don't reach this handler.
            Console.WriteLine("------------------------------->> _dataGrid_Main_KeyDown");
        }

        private void _rduc_BitPicker_Evt_BitPickerCommandOperating(object sender, EventArgs e)
        {
        }
    }
    #endregion






    #region >>>> Custom Event class <<<<

    // ========================================================================================================== //
    // [NOTE]
    // Template for Custom Event Class.
    //
    public class DescriptionUpdateRequest_ToRegisterMainView : EventArgs
    {
        /// <summary>
        /// With title "CTRL" and a blank description this yields "[TitleName : [CTRL] / Desc : []".
        /// </summary>
        public string EvtLogString { get { return "[TitleName : [" + TitleName + "] / Desc : [" + Desc + "]"; } }

        public string TitleName { get; private set; } = "";
        public string Desc { get; private set; } = "";


        /// <summary>
        /// Null or whitespace arguments leave the matching property as an empty string, never null.
        /// </summary>
        public DescriptionUpdateRequest_ToRegisterMainView(string title, string desc)
        {
            if (!string.IsNullOrWhiteSpace(title)) { TitleName = title; }
            if (!string.IsNullOrWhiteSpace(desc)) { Desc = desc; }
        }

    }

    #endregion




    #region >>>> Data Converter <<<<
    public class Converter_HexValueToString_Common : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An integer value of 255 formats as "0x000000FF"; a null value gives just "0x".
            return $"0x{value:X08}";
        }
        // ==========================================================
        //
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Input is parsed as hex digits. AllowHexSpecifier does not accept a "0x" prefix,
                // so the prefix produced by Convert is removed first. Text that still fails to
                // parse returns the "ERROR" string instead of a uint.
                string hexText = value as string;
                if (hexText != null && hexText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) { hexText = hexText.Substring(2); }
                // Null maps to 0; "0x1A" and "1A" both give 26; a non-null value that is not a
                // string fails the cast and also ends in the catch.
                return (value == null) ? 00u : uint.Parse(hexText ?? (string)value, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch
            {
                return "ERROR";
            }
        }
        // ==========================================================
    }

    public class Converter_HexValueToObject_Common : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Only a boxed uint passes through; any other value, including a boxed int or null,
        /// becomes 0u.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object ret = null;
            if (value is System.UInt32)
            {
                // This is Hexa-Value
                ret = (uint)value;
            }
            else
            {
                // Not a HexaValue? maybe.
                ret = 00u;
            }

            return ret;
        }
        // ==========================================================
        //
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Values go back to the source unchanged.
                return value;
            }
            catch
            {
                return (uint)00;
            }
        }
    }

    #endregion




    #region >>>> Assistant class <<<<

    #region >>>>>  COMMUNICATION USER32 DLL FOR WINDOW  <<<<<

    public static partial class CommWinAPI
    {
        /// <summary>
        /// Standard Win32 values: the broadcast window handle used with PostMessage and the
        /// display-change message id.
        /// </summary>
        public const uint HWND_BROADCAST = 0xFFFF;
        public const uint WM_DISPLAYCHANGE = 0x007E;

        /// <summary>
        /// Subwnd Queue Send Command character
        /// </summary>
        public static readonly string COMMAND_SPLIT = "$";
        /// <summary>
        /// WM_COPYDATA carries a pointer and a byte count that Windows copies into the receiving
        /// process for the duration of the call.
        /// </summary>
        public static readonly int WM_COPYDATA = 0x4A;


        //User32 DLL used to send messages to windows
        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hWnd,
                 int Msg,
                 IntPtr wParam,
                 ref CopyDataStruct lParam);

        /// <summary>
        /// Returns IntPtr.Zero when no window matches; SendMessageToManager treats a zero target
        /// the same way.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Returns the same message id in every process that registers the same string, which lets
        /// separate programs agree on a private message; 0 means failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

        /// <summary>
        /// Marshals the command struct into unmanaged memory and sends it with WM_COPYDATA; the
        /// target handle must be non-zero, otherwise a message box is shown and nothing is sent or
        /// allocated.
        /// </summary>
        public static void SendMessageToManager(IntPtr srcWndHandle, IntPtr hTargetWnd, ServerMessageStruct messageStruct)
        {
            int command = messageStruct.Cmd_ID;
            if (hTargetWnd == IntPtr.Zero)
            {
                MessageBox.Show("Unable to find the target Window!");
                return;
            }



            // A fresh struct gets the command id and payload of the given struct before
            // marshalling.
            ServerMessageStruct myMessage;
            myMessage.Cmd_ID = command;
            myMessage.Cmd_Payload = messageStruct.Cmd_Payload;

            // The buffer must stay alive until SendMessage returns, because the receiver reads it
            // during that synchronous call.
            IntPtr msgBufPtr = Marshal.AllocHGlobal(Marshal.SizeOf(myMessage));
            // false is correct for fDeleteOld because the freshly allocated buffer holds no
            // earlier structure to release.
            Marshal.StructureToPtr(myMessage, msgBufPtr, false);

            CopyDataStruct copyData = new CopyDataStruct();
            copyData.cbData = Marshal.SizeOf(myMessage);
            copyData.lpData = msgBufPtr;

            // Send command to window message.
            SendMessage(hTargetWnd, WM_COPYDATA, srcWndHandle, ref copyData);


            // Read immediately after the P/Invoke, because SetLastError=true keeps the error code
            // only until another call that sets it.
            int errCode = Marshal.GetLastWin32Error();
            if (errCode != 0)
            {
                MessageBox.Show(string.Format("SendMessage failed w/err 0x{0:X}", errCode));
            }
            // Freed only after the send and the error check, once the receiver can no longer read
            // it.
            Marshal.FreeHGlobal(msgBufPtr);
        }

    }

    #endregion
    #region >>>>>  COMMUNICATION USER32 DLL FOR WINDOW <REGISTER WINDOW MESSAGE> <<<<<

    public static partial class CommWinAPI
    {
        /// <summary>
        /// Stays 0 until RegisterWindowMessage_Init runs, so that method has to be called before
        /// RegWinMessageSend.
        /// </summary>
        public static uint RegWinMessage = 0;
        /// <summary>
        /// Shall register window message.
        /// </summary>
        public static void RegisterWindowMessage_Init()
        {
            RegWinMessage = RegisterWindowMessage("DaemonManager");
        }
        //
        public static void RegWinMessageSend(IntPtr ownHandle, UInt32 sendValue)
        {
            try
            {
                // Broadcast to all top-level windows; wParam carries the sender's window handle
                // narrowed to 32 bits and lParam the packed command value.
                PostMessage((IntPtr)HWND_BROADCAST, RegWinMessage, (uint)(int)ownHandle, sendValue);

                // The sent value is decoded again only to print its command and parameters to the
                // console.
                SendMessageStruct selDaemonData = MessageParsing.GetSendStruct(sendValue);
                Console.WriteLine("---------------------------------------------------------------------------");
                Console.WriteLine("---- Register Window Message Send OK");
                Console.WriteLine(selDaemonData.GetInfoString());
                Console.WriteLine("---------------------------------------------------------------------------");
            }
            catch
            {
                // Any exception from the post or the decoding only prints this failure banner;
                // nothing is rethrown to the caller.
                Console.WriteLine("------------------------------------------------");
                Console.WriteLine("------------ Register Window Message Send Fail");
                Console.WriteLine("------------------------------------------------");
            }
        }


    }
    #endregion
    #region >>>>>  COMMUNICATION USER32 DLL FOR WINDOW <<IMPLEMENTATION 2> <<<<<

    public static class MessageParsing
    {
        /// <summary>
        /// Packs three fields into one uint: command in bits 31-24, param_msb in bits 23-12 and
        /// param_lsb in bits 11-0. For a command with value 3, msb 0x123 and lsb 0x456 the result
        /// is 0x03123456.
        /// </summary>
        public static uint GetSendMessageValue(SendCommand cmd, uint param_msb, uint param_lsb)
        {
            int tempCmd = (int)((int)cmd << 24 & 0xFF000000);
            uint msbVal = param_msb;
            // Each parameter keeps only its low 12 bits, so 0x1234 is stored as 0x234 and anything
            // above 4095 wraps.
            msbVal &= 0xFFF;
            msbVal <<= 12;
            msbVal &= 0x00FFF000;
            uint lsbVal = param_lsb;
            lsbVal &= 0xFFF;

            return (uint)(tempCmd | msbVal | lsbVal);
        }
        //
        public static SendMessageStruct GetSendStruct(uint message)
        {
            return new SendMessageStruct(message);
        }
    }



    /// <summary>
    /// Unpacks a 32-bit value built by GetSendMessageValue back into its command and two 12-bit
    /// parameters.
    /// </summary>
    public class SendMessageStruct
    {
        public uint OrgSrcValue { get; private set; }
        public byte Command { get; private set; }
        public uint Param_MSB { get; set; }
        public uint Param_LSB { get; set; }
        public SendMessageStruct(uint src)
        {
            OrgSrcValue = src;

            // The int cast makes values of 0x80000000 and above negative and the shift carries the
            // sign, but the 0xFF mask on the next line keeps only the top byte, so Command is
            // always 0-255.
            int cmdIs = (int)(src & 0xFF000000) >> 24;
            Command = (byte)(cmdIs & 0xFF);
            // Decoding 0x03123456 gives Command 3, Param_MSB 0x123 and Param_LSB 0x456.
            Param_MSB = (src & 0x00FFF000) >> 12;
            Param_LSB = (src & 0x00000FFF);
        }

        /// <summary>
        /// Builds one tab-separated console line: the raw value, the SendCommand name for Command
        /// and both parameters in hex and decimal.
        /// </summary>
        public string GetInfoString()
        {
            string ret = "";

            ret += ">> Send Original Value : " + string.Format("0x{0:X8}", OrgSrcValue);
            ret += "\t >> Command : " + Enum.GetName(typeof(SendCommand), Command);
            ret += "\t\t >> Parameter (MSB) : " + "(h)" + string.Format("0x{0:X3}", Param_MSB) + " / (d)" + Param_MSB;
            ret += "\t\t >> Parameter (LSB) : " + "(h)" + string.Format("0x{0:X3}", Param_LSB) + " / (d)" + Param_LSB;

            return ret;
        }
    }

    #endregion
    #region >>>>>  COMMUNICATION USER32 DLL FOR WINDOW <<IMPLEMENTATION 3, DaemonManager IMPLEMENTATION> <<<<<

    /// <summary>
    /// Result of parsing a settings string; the defaults (empty path, new settings) are what
    /// GetSettingInfos returns for any rejected input.
    /// </summary>
    public class DaemonMouseGen_FullInfo
    {
        public string DevPath { get; set; } = "";
        public DevOprSetup Settings { get; set; } = new DevOprSetup();

        public DaemonMouseGen_FullInfo()
        {

        }
    }


    public static class DaemonManagerMessageParsing
    {
        /// <summary>
        /// One parser instance shared by every call of GetSettingInfos.
        /// </summary>
        public static DataParserClass DataParser = new DataParserClass();

        /// <summary>
        /// Expects "path:n0,n1,n2,n3,n4,n5". Only the text after the last colon is settings, so
        /// "C:\dev:1,2,3,4,5,6" gives the path "C:\dev" and six decimal numbers.
        /// </summary>
        public static DaemonMouseGen_FullInfo GetSettingInfos(string org_msg)
        {
            DaemonMouseGen_FullInfo ret = new DaemonMouseGen_FullInfo();

            try
            {
                string[] temp = org_msg.Split(':');
                // A string without a colon, or a null one whose exception is caught below, yields
                // the default object.
                if (temp.Length > 1)
                {
                    // path parsing
                    string pathParse = "";
                    // All pieces but the last are joined again with ':', so colons inside the path
                    // survive the split.
                    for (int i = 0; i < temp.Length - 1; i++)
                    {
                        if (i > 0) { pathParse += ":"; }
                        pathParse += temp[i];
                    }

                    if (String.IsNullOrEmpty(pathParse))
                    {
                        return ret;
                    }


                    // Setting parsing
                    string[] settingParse = temp[temp.Length - 1].Split(',');
                    // Fewer than six comma-separated fields rejects the whole string; fields
                    // beyond the sixth are ignored.
                    if (settingParse.Length < 6)
                    {
                        return ret;
                    }
                    else
                    {
                        for (int i = 0; i < settingParse.Length; i++)
                        {
                            // Embedded NUL characters, as can appear in text from a fixed-size
                            // buffer, are removed before the numbers are parsed.
                            settingParse[i] = settingParse[i].Replace("\0", "");
                        }
                    }


                    ret.DevPath = pathParse;
                    // The six fields are read as decimal numbers of WORD size, in the order
                    // monitor index, mouse type, start X, start Y, width and height.
                    ret.Settings.MouseGenMonitor_Idx = DataParser.StringToValue(settingParse[0], NumberBase.Decimal, NumberOfBytes.WORD);
                    ret.Settings.DestScreenInfo.MouseGenType = DataParser.StringToValue(settingParse[1], NumberBase.Decimal, NumberOfBytes.WORD);
                    ret.Settings.DestScreenInfo.StartLocation_X = DataParser.StringToValue(settingParse[2], NumberBase.Decimal, NumberOfBytes.WORD);
                    ret.Settings.DestScreenInfo.StartLocation_Y = DataParser.StringToValue(settingParse[3], NumberBase.Decimal, NumberOfBytes.WORD);
                    ret.Settings.DestScreenInfo.ResWidth = DataParser.StringToValue(settingParse[4], NumberBase.Decimal, NumberOfBytes.WORD);
                    ret.Settings.DestScreenInfo.ResHeight = DataParser.StringToValue(settingParse[5], NumberBase.Decimal, NumberOfBytes.WORD);
                }
            }
            catch
            {
                // A failure partway through parsing discards any fields already set and returns a
                // fresh default.
                ret = new DaemonMouseGen_FullInfo();
            }


            return ret;
        }
    }




    internal class DaemonManagerCommunication
    {
        public DaemonManagerCommunication() { }





    }

    public static class ProcessCheckMethod
    {
        public static bool IsRunning(string proc_name)
        {
            // Process.GetProcessesByName matches the process name without its ".exe" extension;
            // any running instance counts.
            if (Process.GetProcessesByName(proc_name).Length >= 1)
            {
                return true;
            }

            return false;
        }
    }
    #endregion

    #endregion




}
