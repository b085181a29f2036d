/*
 * A WPF check-box cell editor that keeps one boolean in step between the check box, its own
 * CellObjectValue and the ObjectValue inside a CellControlProperties item. SetContentProperties
 * (or CreateContent) loads an item and pushes its value to the element without raising events.
 * Check-box clicks, focus changes and Enter/Tab all go through Upload_CellObjectValue, which picks
 * the value to keep, writes it back to the item and the element, and can raise
 * Evt_CustomCellCtrlCommand. CommanderType decides whether leaving the box reverts to PrevObjValue
 * and whether Enter/Tab reports a write command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Main_App
{
    /// <summary>
    /// CUC_BooleanCheck.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CUC_BooleanCheck : UserControl, ICellContentControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #region Debugging_Purpose ::        
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "CELL_CONTROL_BOOLEAN_CHECK";
        public static readonly int DEPTH_IS = 4;
        
        /// <summary>
        /// All LocationInfo and DescInfo logging in this control goes through this instance, tagged
        /// with the feature flag, class name and depth above.
        /// </summary>
        private InnerDebugMsg InnerDebugPrint = 
            new InnerDebugMsg(DataGridDebugFeature.CUC_BOOLEAN_CHECK, 
                              CUS_DATAGRID_CLASS_NAME_IS, 
                              DEPTH_IS);
        #endregion

        #region Properties_For_Controling_This_CellContentControl ::
        bool _booleanChecked;
        public bool BooleanChecked
        {
            get { return _booleanChecked; }
            set { 
                try
                {
                    _booleanChecked = value;
                    // Keeps CellObjectValue equal to the new state, but
                    // InnerCellProperties.ObjectValue is not touched here; it only changes in
                    // Upload_CellObjectValue.
                    _currObjectValue = this._booleanChecked;
                }
                catch
                {
                    _booleanChecked = false;
                    _currObjectValue = false;
                }
                InnerDebugPrint.LocationInfo($"Element Property Change :: {Parser_ObjectValue.GetObjValStringWithObjectType(_booleanChecked)}", "", "");
                OnPropertyChanged(nameof(BooleanChecked));
            }
        }

        EditLevel _isEditLevel;
        public EditLevel IsEditLevel
        {
            get { return _isEditLevel; }
            set
            {  
                _isEditLevel = value;
                OnPropertyChanged(nameof(IsEditLevel));
            }
        }
        
        /// <summary>
        /// Stays ONLY_SYNC until SetContentProperties copies a commander type from the supplied
        /// item.
        /// </summary>
        EditorCommander _commanderType = EditorCommander.ONLY_SYNC;
        public EditorCommander CommanderType
        {
            get { return _commanderType; }
            set
            {                
                _commanderType = value;
                OnPropertyChanged(nameof(CommanderType));
            }
        }
        #endregion


        #region Constructer(UserControl && Interface Property Members) ::        
        public CUC_BooleanCheck()
        {
            InitializeComponent();
            // Binding the control to itself lets the XAML bind to BooleanChecked, IsEditLevel and
            // CommanderType.
            this.DataContext = this;
            // A default item is created so Upload_CellObjectValue, which reads
            // InnerCellProperties, has an object to use before any content is set.
            InnerCellProperties = new CellControlProperties();            
            IsEditLevel = EditLevel.ReadOnly;
        }
        /// <summary>
        /// Subscribers receive either a CUC_ControlValueUpdateResult (value uploads with
        /// notifications on) or a CUC_FocusUpdateRequest (on got focus) as the event args.
        /// </summary>
        public event EventHandler Evt_CustomCellCtrlCommand;

        #endregion



        #region Exclusive_Interal_Members ::
        /// <summary>
        /// Element-side value, starting as boxed false; the check box, the BooleanChecked setter
        /// and each upload write it.
        /// </summary>
        object _currObjectValue = false;
        public object CellObjectValue
        {
            get { return _currObjectValue; }
            // Only stores and logs: no PropertyChanged is raised and the stored item's ObjectValue
            // is left as it was.
            set { 
                _currObjectValue = value;
                InnerDebugPrint.LocationInfo($"CellObjectValue Property Change :: {Parser_ObjectValue.GetObjValString(_currObjectValue)}", "", "");
            }
        }

        public CellControlProperties InnerCellProperties { get; set; }        
        #endregion

        #region Methods_Defined_By_ICellContentControl(Sync_Mandatory) ::
        public bool CreateContent(CellControlProperties init_item)
        {
            InnerDebugPrint.LocationInfo($"[{MethodBase.GetCurrentMethod().Name}] // From : {Parser_ObjectValue.GetContentControlName(this)}", "", "");
            // Creating content is the same as setting it; the result is that of
            // SetContentProperties.
            return SetContentProperties(init_item);
        }

        /// <summary>
        /// extended_option is not used; the method returns whatever InnerCellProperties holds,
        /// which Upload_CellObjectValue keeps updating.
        /// </summary>
        public CellControlProperties GetContentProperties(object extended_option = null)
        {
            InnerDebugPrint.LocationInfo($"[{MethodBase.GetCurrentMethod().Name}] // From : {Parser_ObjectValue.GetContentControlName(this)}", "", "");
            return InnerCellProperties;
        }

        public object GetCellObjectValue()
        {
            string newObjinfo = Parser_ObjectValue.GetObjValStringWithObjectType(this.CellObjectValue);            
            InnerDebugPrint.LocationInfo($"[{MethodBase.GetCurrentMethod().Name}] // From : {Parser_ObjectValue.GetContentControlName(this)}", $"{newObjinfo}", "");
            // Returns the element-side value rather than InnerCellProperties.ObjectValue.
            return CellObjectValue;
        }

        public bool SetContentProperties(CellControlProperties newItem, object extended_option = null)
        {
            InnerDebugPrint.LocationInfo($"[{MethodBase.GetCurrentMethod().Name}] // From : {Parser_ObjectValue.GetContentControlName(this)}", "", "");

            InnerCellProperties = newItem;
            
            // Commander type and edit level are copied before the upload so the element reflects
            // the new item's settings.
            this.CommanderType = newItem.CommanderType;
            IsEditLevel = InnerCellProperties.EditLevel;
            // The item's own value is passed as the parameter, so the types match and it is kept;
            // notifications are off, so no event reaches subscribers while content is loaded.
            return Upload_CellObjectValue(false, NotiReason.DISABLE, InnerCellProperties.ObjectValue);
        }

        #endregion

        #region Methods_Defined_By_Inner_Usage :: 

        /// <summary>
        /// Returns true whenever the value it settles on is a bool, even if it equals the previous
        /// one. Example: stored true, param false gives false, written to the item and the check
        /// box, result true. A string param against a stored bool keeps the bool and still returns
        /// true.
        /// </summary>
        public bool Upload_CellObjectValue(bool notiEnable, NotiReason notiReason, object param)
        {
            string objinfo_prev = "";
            string objinfo_curr = "";
            if (param != null)
            {
                objinfo_prev = $"[PrevObj] : {Parser_ObjectValue.GetObjValStringWithObjectType(this.CellObjectValue)} //  ";
                objinfo_curr = $"[NewObj] : {Parser_ObjectValue.GetObjValStringWithObjectType(param)}";
            }
            InnerDebugPrint.LocationInfo($"[{MethodBase.GetCurrentMethod().Name}] // From : {Parser_ObjectValue.GetContentControlName(this)}", $"{objinfo_prev}{objinfo_curr}", "");

            bool isValueChanged = false;
            object prevObjectValue = null;

            // Captured before any change so the notification can report both the old and the new
            // value.
            prevObjectValue = this.CellObjectValue;            
            object newValue = InnerCellProperties.ObjectValue;            
            if(param != null)
            {
                // The parameter is used when no value is stored or its runtime type equals the
                // stored value's type; otherwise the stored value is kept and pushed back to the element.
                if (newValue == null || param.GetType().Equals(newValue.GetType()))
                {
                    newValue = param;
                }                
            }
            // Only boolean values are written back to the item; anything else leaves the item's
            // ObjectValue and edit level untouched and the result false.
            if (newValue != null && newValue is bool && InnerCellProperties != null)
            {                
                InnerCellProperties.ObjectValue = newValue;
                IsEditLevel = InnerCellProperties.EditLevel;
                isValueChanged = true;
            }
            string updateValue = $"Update Value : {Parser_ObjectValue.GetObjValStringWithObjectType(InnerCellProperties.ObjectValue)}";
            InnerDebugPrint.DescInfo($"[ElementObject Update Call] :::  {updateValue}", "");

            {
                // The element is refreshed from the item even when nothing was written, so a
                // rejected parameter is replaced by the stored value.
                ElementObjectValueUpdate(InnerCellProperties.ObjectValue);
            }

            if(notiEnable)
            {
                // The event carries the item's identity, the reason, the value before the call and
                // the value now stored.
                var noti = new CUC_ControlValueUpdateResult(InnerCellProperties.Identity, notiReason, prevObjectValue, InnerCellProperties.ObjectValue, isValueChanged);
                Evt_CustomCellCtrlCommand?.Invoke(this, noti);
                InnerDebugPrint.DescInfo($"[Event Send] :::  [CellSelector] <- [[{MethodBase.GetCurrentMethod().Name}] // From : {Parser_ObjectValue.GetContentControlName(this)}]", noti.EvtLogString);
            }
            
            
            return isValueChanged;
        }


        /// <summary>
        /// Sets CellObjectValue and PrevObjValue to the given value, then updates the check box
        /// state only if the value is a bool.
        /// </summary>
        public void ElementObjectValueUpdate(object value)
        {            
            this.CellObjectValue = value;
            PrevObjValue = this.CellObjectValue;
            if(value.GetType() == this.BooleanChecked.GetType())
            {                
                // Writes the field directly, so the BooleanChecked setter's side effects are
                // skipped, and raises PropertyChanged for BooleanChecked.
                _booleanChecked = (bool)value;
                OnPropertyChanged(nameof(BooleanChecked));
            }
        }
        #endregion

        #region INNER ELEMENT EVENT HANDLERS ::        
        /// <summary>
        /// IsChecked is a nullable bool; a checked or unchecked box boxes as a plain bool, while
        /// null leaves the stored value in place during the upload.
        /// </summary>
        private void _chkBox_BooleanCtrlCheckedChanged(object sender, RoutedEventArgs e)
        {
            string senderElType = $"Sender is {Parser_ObjectValue.GetSenderElementType(sender)}";
            InnerDebugPrint.LocationInfo($"[Inner Event Handler] [{MethodBase.GetCurrentMethod().Name} ({Parser_ObjectValue.GetContentControlName(this)})] // {senderElType}", "", "");


            if (sender is CheckBox)
            {
                CheckBox chkBox = sender as CheckBox;
                InnerDebugPrint.DescInfo($"Info ::Prev : {Parser_ObjectValue.GetObjValString(CellObjectValue)}, New : {Parser_ObjectValue.GetObjValString(chkBox.IsChecked)}", "");
                this.CellObjectValue = chkBox.IsChecked;
                Upload_CellObjectValue(true, NotiReason.COMMON, this.CellObjectValue);
            }
        }

        /// <summary>
        /// Baseline value, recorded on got focus and on every element update, that LostFocus
        /// returns to in WRITABLE mode.
        /// </summary>
        object PrevObjValue { get; set; }
        private void _chkBox_BooleanCtrl_LostFocus(object sender, RoutedEventArgs e)
        {
            string senderElType = $"Sender is {Parser_ObjectValue.GetSenderElementType(sender)}";
            InnerDebugPrint.LocationInfo($"[Inner Event Handler] [{MethodBase.GetCurrentMethod().Name} ({Parser_ObjectValue.GetContentControlName(this)})] // {senderElType}", "", "");

            string ctrlCmd = $"Commander Type : [{Enum.GetName(typeof(EditorCommander), this.CommanderType)}]";
            InnerDebugPrint.DescInfo($"[CurrObjValue] >> {Parser_ObjectValue.GetObjValString(this.CellObjectValue)}  /  [PrevObjValue] >> {Parser_ObjectValue.GetObjValString(this.PrevObjValue)}", ctrlCmd);


            object curObjVal = this.CellObjectValue;
            bool notiEnable = true;
            // In WRITABLE mode, leaving the box re-uploads the baseline without raising an event;
            // any other mode uploads the current value and notifies.
            if (this.CommanderType == EditorCommander.WRITABLE)
            {
                curObjVal = this.PrevObjValue;
                notiEnable = false;
            }
            Upload_CellObjectValue(notiEnable, NotiReason.COMMON, curObjVal);            
        }

        private void _chkBox_BooleanCtrl_GotFocus(object sender, RoutedEventArgs e)
        {
            string senderElType = $"Sender is {Parser_ObjectValue.GetSenderElementType(sender)}";
            InnerDebugPrint.LocationInfo($"[Inner Event Handler] [{MethodBase.GetCurrentMethod().Name} ({Parser_ObjectValue.GetContentControlName(this)})] // {senderElType}", "", "");

            // The baseline is saved before the focus request is sent.
            PrevObjValue = this.CellObjectValue;

            var gotFocusResult = new CUC_FocusUpdateRequest(InnerCellProperties.Identity, true);
            Evt_CustomCellCtrlCommand?.Invoke(this, gotFocusResult);
            InnerDebugPrint.DescInfo($"[Event Send] :::  [CellSelector] <- [[{MethodBase.GetCurrentMethod().Name}] // From : {Parser_ObjectValue.GetContentControlName(this)}]", gotFocusResult.EvtLogString);
        }
        

        private void _chkBox_BooleanCtrl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The non-short-circuit OR evaluates both key tests; either Enter or Tab qualifies.
            if (e.Key == Key.Enter | e.Key == Key.Tab)
            {
                string senderElType = $"Sender is {Parser_ObjectValue.GetSenderElementType(sender)}";
                InnerDebugPrint.LocationInfo($"[Inner Event Handler] [{MethodBase.GetCurrentMethod().Name} ({Parser_ObjectValue.GetContentControlName(this)})] // {senderElType}", "", "");
                InnerDebugPrint.DescInfo($"[Key Matching OK] [ENTER] or [TAB]", "");

                // If the upload throws, the exception is discarded, e.Handled stays unchanged and
                // keyboard focus is not cleared.
                try
                {
                    if (sender is CheckBox)
                    {
                        NotiReason reasonCmd = NotiReason.COMMON;
                        // WRITABLE mode reports Enter/Tab as a write command; other modes send the
                        // common reason.
                        if (this.CommanderType == EditorCommander.WRITABLE)
                        {
                            reasonCmd = NotiReason.WRITE_CMD;
                        }
                        // if this event handled, then mouse click selection be released.
                        e.Handled = Upload_CellObjectValue(true, reasonCmd, this.CellObjectValue);
                        // Keyboard focus is cleared only after the value has been uploaded and the
                        // event raised.
                        Keyboard.ClearFocus();
                    }
                }
                catch
                { }
            }            
        }


        #endregion
    }
}
