/*
 * Integer cell editor that holds one int, keeps it in the shared CellControlProperties.ObjectValue
 * and reports changes to its parent through Evt_CustomCellCtrlCommand. CreateContent and
 * SetContentProperties install the property object and push its ObjectValue through
 * Upload_CellObjectValue. That method validates the value, writes it back and redraws the editor
 * through ElementObjectValueUpdate. Typed characters are filtered one input at a time. Enter or
 * Tab commits the current value with a notification, and the spin buttons step it by one inside
 * NumberMinValue..NumberMaxValue. Focus changes take a snapshot and then commit or roll back
 * according to CommanderType.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Main_App
{
    public partial class CUC_IntegerNumberEditor : System.Windows.Controls.UserControl, ICellContentControl, System.ComponentModel.INotifyPropertyChanged
    {
        //For Debug
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "CELL_CONTROL_NUMBER_SPIN";
        public static readonly int DEPTH_IS = 4;
        /// <summary>
        /// Debug tracer tagged with this editor's feature, class name and depth; the calls to it
        /// below only log and their results are not used.
        /// </summary>
        private InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.CUC_DEC_NUMBER, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
        /// //////////////////

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Copies the handler to a local before the null check, so a subscriber removed between the
        /// check and the call cannot cause a null invocation; CallerMemberName supplies the name
        /// when a caller omits it.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            System.ComponentModel.PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        //개별 프로퍼티 구현           
        private int _numberValue;
        /// <summary>
        /// Integer shown by the editor. Its setter also writes _currObjectValue directly, bypassing
        /// CellObjectValue's logging setter, so after a spin step or a redraw CellObjectValue is an
        /// int equal to this value before any upload reads it.
        /// </summary>
        public int NumberValue
        {
            get { return _numberValue; }
            set
            {
                _numberValue = value;

                //properties Update

                _currObjectValue = _numberValue;

                //
                InnerDebugPrint.LocationInfo("Element Property Change :: " + Parser_ObjectValue.GetObjValStringWithObjectType(_numberValue), "", "");
                OnPropertyChanged("NumberValue");
            }
        }



        /// <summary>
        /// Inclusive spin limits. The spin handler steps only while the value is strictly inside
        /// them, so +1 and -1 cannot overflow int.
        /// </summary>
        public int NumberMaxValue { get; set; } = int.MaxValue;//2147483647
        public int NumberMinValue { get; set; } = int.MinValue;//-2147483648

        private EditLevel _isEditLevel;

        /// <summary>
        /// Commit mode. WRITABLE turns LostFocus into a rollback and tags Enter or Tab commits as
        /// WRITE_CMD; any other value commits on focus loss.
        /// </summary>
        private EditorCommander _commanderType = EditorCommander.ONLY_SYNC;

        //For Paring
        private object _currObjectValue = 0;


        /// <summary>
        /// Starts with a fresh CellControlProperties so that uploads and focus handlers have an
        /// object to read before CreateContent installs the real one.
        /// </summary>
        public CUC_IntegerNumberEditor()
        {
            InitializeComponent();

            //DataContext whole Implementation
            this.DataContext = (CUC_IntegerNumberEditor)this;


            //For CellControl
            InnerCellProperties = new CellControlProperties();
            IsEditLevel = EditLevel.ReadOnly;

            NumberMaxValue = int.MaxValue;
            NumberMinValue = int.MinValue;
        }
        /// <summary>
        /// Single outbound channel to the parent, carrying both value-update results and focus
        /// requests as different event-argument types.
        /// </summary>
        public event System.EventHandler? Evt_CustomCellCtrlCommand;

        //////////////////////////////////////////
        //ICellContentControl 구현

        //Using in When ReadOnly
        public EditLevel IsEditLevel
        {
            get
            {
                return _isEditLevel;
            }
            set
            {
                _isEditLevel = value;
                OnPropertyChanged("IsEditLevel");

            }

        }
        public EditorCommander CommanderType
        {
            get
            {
                return _commanderType;
            }
            set
            {
                _commanderType = value;
                OnPropertyChanged("CommanderType");
            }
        }

        //Content의 Data는 Object Type으로 구현해야 한다.

        public object CellObjectValue
        {
            get
            {
                return _currObjectValue;
            }
            set
            {
                 _currObjectValue = value;

                //
                InnerDebugPrint.LocationInfo("CurrentObjectValue Property Change :: " + Parser_ObjectValue.GetObjValString(_currObjectValue), "", "");
                //

            }

        }

        public CellControlProperties InnerCellProperties { get; set; }
        /// <summary>
        /// Entry point when the cell is built; it does the same as SetContentProperties without an
        /// extended option.
        /// </summary>
        public bool CreateContent(CellControlProperties init_item)
        {
            //
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), "", "");
            //

            return SetContentProperties(init_item);
        }

        public CellControlProperties GetContentProperties(object? extended_option = null)
        {

            //
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), "", "");
            //

            return InnerCellProperties;
        }
        /// <summary>
        /// Returns the parsed value. Because the CellObjectValue setter is public, this can differ
        /// from InnerCellProperties.ObjectValue until the next upload reconciles them.
        /// </summary>
        public object GetCellObjectValue()
        {

            //
            string temp_ = Parser_ObjectValue.GetObjValStringWithObjectType(this.CellObjectValue);
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), temp_, "");

            return CellObjectValue;
        }
        /// <summary>
        /// Stores newItem and copies its commander type and edit level before uploading, because
        /// the upload reads InnerCellProperties. The initial upload runs with notification off
        /// (NotiReason.DISABLE), so building a cell sends no event.
        /// </summary>
        public bool SetContentProperties(CellControlProperties newItem, object? extended_option = null)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), "", "");

            InnerCellProperties = newItem;
            CommanderType = newItem.CommanderType;
            IsEditLevel = InnerCellProperties.EditLevel;

            //ObjectValue 초기화
            return Upload_CellObjectValue(false, NotiReason.DISABLE, InnerCellProperties.ObjectValue);


        }

        /// <summary>
        /// Reconciles a proposed value with the stored ObjectValue and redraws the editor from
        /// whatever ends up stored. When notiEnable is set, it reports the previous and stored
        /// values to the parent. Returns true when the stored value is an int. This can be true
        /// even when param was not taken: a stored 3 with param 7L keeps 3 and still returns true.
        /// </summary>
        public bool Upload_CellObjectValue(bool notiEnable, NotiReason notiReason, object? param)
        {

            ////////////////////////////////////////

            string log_msg1 = "";
            string log_msg2 = "";

            if (param != null)
            {
                log_msg1 = "[PrevObj] : " + Parser_ObjectValue.GetObjValStringWithObjectType(this.CellObjectValue) + " //  ";
                log_msg2 = "[NewObj] : " + Parser_ObjectValue.GetObjValStringWithObjectType(param);
            }


            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), log_msg1 + log_msg2, "");
            ////////////////////////////////////////

            bool result = false;
            // Snapshot of the value before this call; it is reported as the previous value in the
            // notification.
            object? prev_objValue = null;


            //Prev Value Alloc
            prev_objValue = this.CellObjectValue;

            //New Value Validate

            object new_ = this.InnerCellProperties.ObjectValue;
            if (param != null)
            {
                // A parameter is taken when no ObjectValue is stored or its runtime type equals
                // that of the stored one. Otherwise the stored value stays, and the editor is
                // redrawn from it below.
                if (new_ == null || param.GetType().Equals(new_.GetType()))
                {
                    new_ = param;
                }
            }


            //
            if (new_ != null && new_ is int && this.InnerCellProperties != null)
            {
                // Only ints are written back. An accepted param becomes the stored value, and the
                // edit level is reloaded from the properties.
                this.InnerCellProperties.ObjectValue = new_;
                this.IsEditLevel = InnerCellProperties.EditLevel;
                result = true;
            }



            //Value Update
            string log_ = "Update Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(this.InnerCellProperties.ObjectValue);
            InnerDebugPrint.DescInfo("[ElementObject Update Call] :::  " + log_, "");
            // The redraw runs whether or not the value was accepted, so a refused param leaves the
            // editor showing the stored value again.
            ElementObjectValueUpdate(this.InnerCellProperties.ObjectValue);

            //Event Notification
            if (notiEnable)
            {
                // Carries the cell identity, the reason, the snapshot from before the call, the
                // stored value after it and the acceptance flag.
                CUC_ControlValueUpdateResult value_update_result = new CUC_ControlValueUpdateResult(InnerCellProperties.Identity, notiReason, prev_objValue, InnerCellProperties.ObjectValue, result);
                Evt_CustomCellCtrlCommand?.Invoke(this, value_update_result);

                //
                InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- [[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]", value_update_result.EvtLogString);
                //

            }

            return result;
        }

        /// <summary>
        /// Sets CellObjectValue and PrevObjValue to the same value, making it the rollback point
        /// for a later WRITABLE focus loss. NumberValue changes only for an int, so a null or
        /// non-int value leaves the displayed number as it was.
        /// </summary>
        public void ElementObjectValueUpdate(object value)
        {
            /////////////////////

            //Current Value Init

            CellObjectValue = value;

            //Prev Value Init
            PrevObjValue = CellObjectValue;

            //ParsingLogic
            if (value is int)
            {
                NumberValue = (int)value;

            }

        }

        /// <summary>
        /// Cancels any typed input that contains a character other than a digit, '.' or '-': '7'
        /// and '-' pass, 'a' is blocked. Only the incoming characters are tested, not where they
        /// land in the text.
        /// </summary>
        private void _txtBox_InlineEditor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //발생 위치 보고
            string sender_name = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + sender_name, "", "");
            //

            Regex regEx = new Regex("[^0-9.-]");
            // Setting Handled to true stops the input from reaching the text box.
            e.Handled = regEx.IsMatch(e.Text);
        }

        /// <summary>
        /// Rollback value, captured on focus and on each redraw; WRITABLE mode restores it when
        /// focus leaves.
        /// </summary>
        private object? PrevObjValue { get; set; }
        /// <summary>
        /// Non-WRITABLE modes commit the current value and notify. WRITABLE mode re-uploads
        /// PrevObjValue without notifying, which discards changes not committed with Enter or Tab.
        /// ElementObjectValueUpdate resets PrevObjValue, so a value committed with Enter or Tab is
        /// what a later rollback restores.
        /// </summary>
        private void _txtBox_InlineEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            //발생 위치 보고
            string sender_name = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + sender_name, "", "");
            //

            //
            string desc_msg = "Commander Type : [" + System.Enum.GetName(typeof(EditorCommander), this.CommanderType) + "]";
            InnerDebugPrint.DescInfo("[CurrObjValue] >> " + Parser_ObjectValue.GetObjValString(this.CellObjectValue) + "  /  [PrevObjValue] >> " + Parser_ObjectValue.GetObjValString(this.PrevObjValue), desc_msg);
            //
            object value_init = this.CellObjectValue;
            bool broadCast = true;

            if (this.CommanderType == EditorCommander.WRITABLE)
            {
                value_init = this.PrevObjValue;
                broadCast = false;
                //**포커스가 이탈해도 객체 업데이트를 하지 않는다.
            }



            Upload_CellObjectValue(broadCast, NotiReason.COMMON, value_init);

        }



        /// <summary>
        /// Records the rollback point before editing starts, then sends the parent a focus request
        /// with this cell's identity and true.
        /// </summary>
        private void _txtBox_InlineEditor_GotFocus(object sender, RoutedEventArgs e)
        {
            //발생 위치 보고
            string sender_name = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + sender_name, "", "");
            //

            this.PrevObjValue = this.CellObjectValue;

            CUC_FocusUpdateRequest focus_request = new CUC_FocusUpdateRequest(InnerCellProperties.Identity, true);

            Evt_CustomCellCtrlCommand?.Invoke(this, focus_request);

            //
            InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- [[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]", focus_request.EvtLogString);
            //
        }

        /// <summary>
        /// Enter or Tab commits the current value with a notification, tagged WRITE_CMD in WRITABLE
        /// mode. e.Handled takes the upload result: an accepted commit consumes the key, so Tab
        /// does not move focus, while a refused one lets the key pass on. Keyboard focus is cleared
        /// afterwards, and any exception raised inside the try block is swallowed.
        /// </summary>
        private void _txtBox_InlineEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return | e.Key == Key.Tab)
            {
                //발생 위치 보고
                string sender_name = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
                InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + sender_name, "", "");
                InnerDebugPrint.DescInfo("[Key Matching OK] [ENTER] or [TAB]", "");
                //

                /////////////////////
                //Update OK

                try
                {
                    if (sender is System.Windows.Controls.TextBox)
                    {
                        NotiReason notiReasonAdjust = NotiReason.COMMON;
                        if (this.CommanderType == EditorCommander.WRITABLE)
                        {
                            notiReasonAdjust = NotiReason.WRITE_CMD;
                        }

                        e.Handled = Upload_CellObjectValue(true, notiReasonAdjust, this.CellObjectValue);


                        Keyboard.ClearFocus();
                        /////////////////////


                    }
                }
                catch
                {
                }




            }
        }



        /// <summary>
        /// Steps the value by one from either spin button, identifying the button by comparing its
        /// name with the two named buttons; any other button returns without changes. At a limit
        /// the value stays the same but the upload still runs and notifies: value 5 with
        /// NumberMaxValue 5 sends an update carrying 5.
        /// </summary>
        private void _btn_SpinButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.Button)
            {

                //발생 위치 보고
                string sender_name = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
                InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + sender_name, "", "");
                //

                /////////////////////
                //Inc or Dec

                System.Windows.Controls.Button thisBtn = sender as System.Windows.Controls.Button;

                {

                    bool incOrDec = false;
                    if (thisBtn.Name == _btn_IncreaseButton.Name)
                    {
                        incOrDec = true;
                    }
                    else if (thisBtn.Name == _btn_DecreaseButton.Name)
                    {
                        incOrDec = false;
                    }
                    else
                    {
                        return;
                    }

                    //
                    string log_ = incOrDec ? "[ + ] (Increase)" : "[ - ](Decrease)";
                    InnerDebugPrint.DescInfo("[SpinButton Press] :::  " + log_, "");

                    //
                    if (incOrDec)
                    {
                        // The strict comparison keeps the result no higher than NumberMaxValue: 4
                        // with a maximum of 5 becomes 5, then stays 5.
                        if (NumberMaxValue > NumberValue)
                        {
                            NumberValue += 1;
                        }
                    }
                    else
                    {
                        // Mirror of the increase case: -9 with a minimum of -10 becomes -10, then
                        // stays there.
                        if (NumberMinValue < NumberValue)
                        {
                            NumberValue -= 1;
                        }
                    }

                    // NumberValue's setter has already put the new int into CellObjectValue, so
                    // this stores it in ObjectValue and notifies the parent.
                    Upload_CellObjectValue(true, NotiReason.COMMON, this.CellObjectValue);


                }
                /////////////////////
            }
        }
    }
}
