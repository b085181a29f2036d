/*
 * Hex cell editor that holds one UInt32, shows it as fixed-width uppercase hex text and keeps it
 * in the shared CellControlProperties.ObjectValue. SetContentProperties installs the properties,
 * applies EditMaxLength to rebuild the display format, and uploads the stored value.
 * Upload_CellObjectValue accepts only UInt32, writes it back, redraws InlineText and optionally
 * notifies the parent through Evt_CustomCellCtrlCommand. Keystrokes are limited to hex digits, and
 * each real text change sends a bit-picker sync request with the parsed number. Enter, Tab and
 * focus loss commit or roll back according to CommanderType, using the value parsed from
 * InlineText.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Main_App
{
    public partial class CUC_HexEditor : System.Windows.Controls.UserControl, ICellContentControl, System.ComponentModel.INotifyPropertyChanged
    {
        //For Debug
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "CELL_CONTROL_HEX_EDITOR";
        public static readonly int DEPTH_IS = 4;
        /// <summary>
        /// Debug tracer for this editor; the calls to it below only log.
        /// </summary>
        private InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.CUC_HEX_EDIT, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
        /// //////////////////

        private string ViewStringFormat = "{0:X08}";

        public event PropertyChangedEventHandler? PropertyChanged;


        /// <summary>
        /// Copies the handler to a local before the null check, so a subscriber removed in between
        /// cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        //개별 프로퍼티 구현
        private int _editMaxLength = 8;// 0x00 - ~
        /// <summary>
        /// Number of hex digits shown, mirrored into InnerCellProperties.EditMaxLength when
        /// properties exist. The display format is rebuilt from it: 8 gives "{0:X08}" and 4 gives
        /// "{0:X04}", so 0x1F is shown as "001F".
        /// </summary>
        public int EditMaxLength
        {
            get { return _editMaxLength; }
            set
            {
                // Zero or a negative count is raised to 1, which gives the format "{0:X01}".
                if (value <= 0)
                {
                    _editMaxLength = 1;
                }
                else
                {
                    _editMaxLength = value;
                }

                //Cell Control Property Update

                if (InnerCellProperties != null)
                {
                    this.InnerCellProperties.EditMaxLength = this._editMaxLength;
                }


                //
                ViewStringFormat = "{0:X";
                // D02 pads the count to two digits, so 4 becomes "04" inside the format.
                ViewStringFormat += string.Format("{0:D02}", _editMaxLength);
                ViewStringFormat += "}";
                OnPropertyChanged("EditMaxLength");
            }
        }

        private string _inlineText = "";
        /// <summary>
        /// Display text. Setting it reparses the text as hex into the object value, so "FF" gives
        /// 255. Only the parsed value changes here; the stored ObjectValue waits for an upload.
        /// </summary>
        public string InlineText
        {
            get { return _inlineText; }
            set
            {
                _inlineText = value;

                //Object Value Parsing
                //우선 HEX String으로 Parsing한다.
                try
                {
                    // AllowHexSpecifier accepts hex digits only, without a sign or a 0x prefix.
                    // Text that fails, or nine digits such as "FFFFFFFFF" that overflow UInt32,
                    // throws and is caught below.
                    _currObjectValue = UInt32.Parse(_inlineText, NumberStyles.AllowHexSpecifier);
                }
                catch (Exception)
                {
                    // Any parse failure falls back to zero, boxed as UInt32 so the type check in
                    // Upload_CellObjectValue still accepts it.
                    _currObjectValue = (UInt32)0;
                }

                //
                InnerDebugPrint.LocationInfo("Element Property Change :: " + Parser_ObjectValue.GetObjValStringWithObjectType(_inlineText), "", "");

                OnPropertyChanged("InlineText");

            }
        }



        private EditLevel _isEditLevel;

        private EditorCommander _commanderType = EditorCommander.ONLY_SYNC;

        //For Parsing
        private object _currObjectValue = (UInt32)0;
        /// <summary>
        /// Seeds PrevTextValue with the initial text so that the first TextChanged compares against
        /// it.
        /// </summary>
        public CUC_HexEditor()
        {
            InitializeComponent();

            //DataContext whole Implementation
            this.DataContext = (CUC_HexEditor)this;

            //For CellControl
            InnerCellProperties = new CellControlProperties();
            IsEditLevel = EditLevel.ReadOnly;

            PrevTextValue = InlineText;
        }

        /// <summary>
        /// Outbound channel to the parent for value updates, focus requests and bit-picker sync
        /// requests.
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
        /// Returns the parsed value, which follows InlineText and so can differ from the stored
        /// ObjectValue until the next upload.
        /// </summary>
        public object GetCellObjectValue()
        {

            //
            string temp_ = Parser_ObjectValue.GetObjValStringWithObjectType(this.CellObjectValue);
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), temp_, "");

            return CellObjectValue;
        }
        /// <summary>
        /// Copies commander type and edit level first, then applies EditMaxLength before the
        /// upload, because the upload's redraw formats the text with the format EditMaxLength
        /// builds. No event is sent while building.
        /// </summary>
        public bool SetContentProperties(CellControlProperties newItem, object? extended_option = null)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), "", "");

            InnerCellProperties = newItem;
            CommanderType = newItem.CommanderType;
            IsEditLevel = InnerCellProperties.EditLevel;

            //ObjectValue 초기화

            int maxlen_ = InnerCellProperties.EditMaxLength;
            this.EditMaxLength = maxlen_;

            //ObjectVale Upload
            return Upload_CellObjectValue(false, NotiReason.DISABLE, InnerCellProperties.ObjectValue);

        }

        /// <summary>
        /// Same contract as the integer editor but for UInt32. Returns true when the stored value
        /// is a UInt32 after reconciliation, whether or not param itself was taken; notification
        /// happens only when notiEnable is set.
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
            // Value before this call, reported as the previous value in the notification.
            object? prev_objValue = null;


            //Prev Value Alloc
            prev_objValue = this.CellObjectValue;

            //New Value Validate

            object new_ = this.InnerCellProperties.ObjectValue;
            if (param != null)
            {
                // A param replaces the stored value only when nothing is stored or their runtime
                // types match. A stored (UInt32)5 refuses an int 7 and keeps 5.
                if (new_ == null || param.GetType().Equals(new_.GetType()))
                {
                    new_ = param;
                }
            }


            //
            if (new_ != null && new_ is UInt32 && this.InnerCellProperties != null)
            {
                // Only a UInt32 is written back; the edit level is reloaded at the same time.
                this.InnerCellProperties.ObjectValue = new_;
                this.IsEditLevel = InnerCellProperties.EditLevel;
                result = true;
            }



            //Value Update
            string log_ = "Update Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(this.InnerCellProperties.ObjectValue);
            InnerDebugPrint.DescInfo("[ElementObject Update Call] :::  " + log_, "");
            // The redraw uses the stored value whether or not param was accepted, rewriting
            // InlineText and therefore CellObjectValue.
            ElementObjectValueUpdate(this.InnerCellProperties.ObjectValue);

            //Event Notification
            if (notiEnable)
            {
                // Carries the identity, the reason, the pre-call snapshot, the stored value after
                // the call and the acceptance flag.
                CUC_ControlValueUpdateResult value_update_result = new CUC_ControlValueUpdateResult(InnerCellProperties.Identity, notiReason, prev_objValue, InnerCellProperties.ObjectValue, result);

                //Send To Parent
                Evt_CustomCellCtrlCommand?.Invoke(this, value_update_result);
                //

                //
                InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- [[" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]", value_update_result.EvtLogString);
                //
            }

            return result;
        }

        /// <summary>
        /// Makes value both the current value and the rollback point for a WRITABLE focus loss,
        /// then renders it into InlineText. The InlineText setter parses that text again, so
        /// CellObjectValue ends as a UInt32 read back from its own rendering.
        /// </summary>
        public void ElementObjectValueUpdate(object value)
        {
            /////////////////////

            //Current Value Init
            CellObjectValue = value;


            //Prev Value Init
            PrevObjValue = CellObjectValue;


            //Init With TextBox
            InlineText = string.Format(ViewStringFormat, (UInt32)CellObjectValue);


        }



        /// <summary>
        /// Lets a typed chunk through only if it parses as hex on its own: 'a' or 'F' passes, while
        /// 'G' or '-' is blocked. Only the new characters are checked, not the resulting text.
        /// </summary>
        private void _txtBox_InlineEditor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            //발생 위치 보고
            string sender_name = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + sender_name, "", "");

            /////////////////////
            //Hex2Bin Management
            //true- 입력 가능, false-입력 불가능

            UInt32 uncareData;
            bool result = false;

            try
            {
                result = UInt32.TryParse(e.Text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out uncareData);
            }
            catch (Exception)
            {
                result = false;
                uncareData = 0;
                InnerDebugPrint.DescInfo("[Text To Object Parse Exception Occur]", "");
            }

            //Hex Data Management
            if (result == true)
            {
                if (sender is System.Windows.Controls.TextBox)
                {
                    string prev_text = (sender as System.Windows.Controls.TextBox).Text;
                }




            }
            else
            {

            }

            // Setting Handled to true stops the refused input from reaching the text box.
            e.Handled = !result;
        }


        /// <summary>
        /// Text seen at the previous TextChanged, used to skip sync requests when the text did not
        /// really change.
        /// </summary>
        public string PrevTextValue { get; set; }
        /// <summary>
        /// Sends a bit-picker sync request only when the text differs from the last seen text, then
        /// records the current text for the next comparison.
        /// </summary>
        private void _txtBox_InlineEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            //발생 위치 보고
            string sender_name = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodInfo.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + sender_name, "", "");

            string currText = "";

            if (sender is System.Windows.Controls.TextBox)
            {
                currText = (sender as System.Windows.Controls.TextBox).Text;

                //
                InnerDebugPrint.DescInfo("Info ::Prev : " + PrevTextValue + ", New : " + currText, "");
                //

                string prevText = PrevTextValue;
                EditorCommander dgModeInfo = CommanderType;



                //////////////////
                /// Request BitPicker

                if (!currText.Equals(prevText))
                {
                    BitPickerSyncRequest(currText);
                }


                //
                PrevTextValue = currText;

            }

        }
        /// <summary>
        /// Parses the text as hex and sends the number to the parent as a bit-picker sync request.
        /// A failed parse sends 0 with the parse flag false. The return value only says whether
        /// sending finished without an exception, because result is set to true after the event
        /// call.
        /// </summary>
        private bool BitPickerSyncRequest(string CurrText)
        {


            //
            UInt32 updatedData = 0;
            bool result = false;

            try
            {

                result = UInt32.TryParse(CurrText, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out updatedData);


                CUC_CellToBitPickerSyncRequest cell2bit_syncRequest = new CUC_CellToBitPickerSyncRequest(InnerCellProperties.Identity, updatedData, result);

                Evt_CustomCellCtrlCommand?.Invoke(this, cell2bit_syncRequest);

                //
                string log_sub = "[CellSelector]<- Cell Content(" + Parser_ObjectValue.GetContentControlName(this) + ") :: " + cell2bit_syncRequest.EvtLogString;
                string log_desc = "";
                log_desc += "NewObjValue : [" + Parser_ObjectValue.GetObjValString(updatedData) + "]";
                log_desc += "   /   ";
                log_desc += "PrevObjValue : [" + Parser_ObjectValue.GetObjValString(CellObjectValue) + "]";
                InnerDebugPrint.DescInfo("[Bit Picker Sync Request Send] :: " + log_sub, log_desc);
                //
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;

        }


        /// <summary>
        /// Non-WRITABLE modes commit the current parsed value and notify. WRITABLE mode re-uploads
        /// PrevObjValue silently, discarding typed changes not committed with Enter or Tab; the
        /// redraw then puts the matching text back.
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
        /// Rollback value, captured on focus and on each redraw.
        /// </summary>
        private object? PrevObjValue { get; set; }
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
        /// Enter or Tab uploads CellObjectValue, the value last parsed from InlineText, with a
        /// notification tagged WRITE_CMD in WRITABLE mode and COMMON otherwise. An accepted commit
        /// marks the key handled, so Tab does not move focus. Keyboard focus is then cleared, and
        /// any exception raised inside the try block is swallowed.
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
                        else
                        {
                            notiReasonAdjust = NotiReason.COMMON;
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





    }
}
