/*
 * A WPF cell control that edits a string value, keeps it in step with a shared
 * CellControlProperties object, and reports changes through Evt_CustomCellCtrlCommand.
 * CreateContent or SetContentProperties copies the settings in and then calls
 * Upload_CellObjectValue, which chooses the value, stores it back into the properties and
 * refreshes the displayed text through ElementObjectValueUpdate. GotFocus saves the value as
 * PrevObjValue and raises a focus request. LostFocus and Enter/Tab then commit the value or, for
 * WRITABLE commanders on LostFocus, put back the saved one. The control is its own DataContext, so
 * bound properties raise PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Main_App
{
    /// <summary>
    /// CUC_TextEditor.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CUC_TextEditor :
        UserControl, ICellContentControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this with no
        /// argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #region ================ Inner Property

        #region ==== [public Tag] ====

        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "CELL_CONTROL_TEXT_EDITOR";
        public static readonly int DEPTH_IS = 4;

        /// <summary>
        /// Debug logger tagged with this control's feature flag, class name string and depth value;
        /// every handler below writes its trace through it.
        /// </summary>
        InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(
            DataGridDebugFeature.CUC_TEXT_EDIT, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);

        #endregion

        #region ==  TextBox Editor Property

        /// <summary>
        /// Starts at 16 characters until SetContentProperties supplies the cell's own limit.
        /// </summary>
        private int _editMaxLength = 16;
        public int EditMaxLength
        {
            get
            {
                return _editMaxLength;
            }

            set
            {
                // Zero or negative limits become 1: setting -5 stores 1, so InlineText can never
                // be truncated to an empty string by the limit alone.
                _editMaxLength = (value <= 0) ? 1 : value;
                // The limit is mirrored into the shared properties so GetContentProperties reports
                // the value actually in force.
                if (InnerCellProperties != null)
                {
                    InnerCellProperties.EditMaxLength = _editMaxLength;
                }
                OnPropertyChanged();
            }
        }

        private string _inlineText = "";
        public string InlineText
        {
            get
            {
                return _inlineText;
            }

            set
            {
                var changedText = value;
                // Text longer than the limit is cut: a 20-character value with a limit of 16 keeps
                // its first 16 characters.
                if (changedText.Length > _editMaxLength)
                {
                    changedText = changedText.Substring(0, _editMaxLength);
                }

                _inlineText = changedText;
                // Setting the text also sets the backing field of CellObjectValue directly, so
                // text typed into the bound editor becomes the value that LostFocus and Enter/Tab
                // upload.
                _currObjectValue = _inlineText;
                InnerDebugPrint.LocationInfo("Element Property Change :: " +
                    Parser_ObjectValue.GetObjValStringWithObjectType(_inlineText));
                OnPropertyChanged();
            }
        }

        // TextLength Viewer 스타일링.
        private System.Windows.Visibility _textLengthViewVisibility = System.Windows.Visibility.Collapsed;
        public System.Windows.Visibility TextLengthViewVisibility
        {
            get
            {
                return _textLengthViewVisibility;
            }

            set
            {
                _textLengthViewVisibility = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The margin is 9 on the left only once the length viewer is enabled in
        /// SetContentProperties; otherwise it stays at zero.
        /// </summary>
        private Thickness _textLengthViewMargin = new Thickness(0, 0, 0, 0);
        public Thickness TextLengthViewMargin
        {
            get
            {
                return _textLengthViewMargin;
            }

            set
            {
                _textLengthViewMargin = value;
                OnPropertyChanged();
            }
        }

        #endregion


        #endregion


        public CUC_TextEditor()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties such as
            // InlineText and EditMaxLength.
            this.DataContext = this;
            // An empty properties object exists from construction so setters and uploads have a
            // target before CreateContent supplies the real one.
            InnerCellProperties = new CellControlProperties();
            IsEditLevel = EditLevel.ReadOnly;
        }


        #region ============ Public Inteface Property

        /// <summary>
        /// Carries both value-update results and focus requests to whoever hosts the cell.
        /// </summary>
        public event EventHandler Evt_CustomCellCtrlCommand;

        private EditLevel _isEditLevel;
        public EditLevel IsEditLevel
        {
            get
            {
                return _isEditLevel;
            }

            set
            {
                _isEditLevel = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Only WRITABLE changes behaviour here: LostFocus restores the saved value silently and
        /// Enter/Tab report WRITE_CMD; other values commit with COMMON.
        /// </summary>
        private EditorCommander _commanderType = EditorCommander.ONLY_SYNC;
        public EditorCommander CommanderType
        {
            get
            {
                return _commanderType;
            }

            set
            {
                _commanderType = value;
                OnPropertyChanged();
            }
        }

        private Object _currObjectValue = "";
        public Object CellObjectValue
        {
            get
            {
                return _currObjectValue;
            }
            set
            {
                // Unlike the other properties, this setter raises no PropertyChanged, so bound UI
                // does not see the change unless InlineText is also set.
                _currObjectValue = value;
                InnerDebugPrint.LocationInfo("CurrentObjectValue Property Change :: " +
                    Parser_ObjectValue.GetObjValString(_currObjectValue));
            }
        }

        public CellControlProperties InnerCellProperties { get; set; }
        
        #endregion
        

        #region ================ Public Interface Method

        /// <summary>
        /// Creating content is the same as applying properties; the return value is
        /// Upload_CellObjectValue's result.
        /// </summary>
        public bool CreateContent(CellControlProperties init_item)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                "] // From : " + Parser_ObjectValue.GetContentControlName(this));

            return SetContentProperties(init_item);
        }
        /// <summary>
        /// Returns the live shared instance, not a copy; the option argument is not used.
        /// </summary>
        public CellControlProperties GetContentProperties(Object extended_option = null)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                "] // From : " + Parser_ObjectValue.GetContentControlName(this));
            return InnerCellProperties;
        }
        public Object GetCellObjectValue()
        {
            string objTypeWithValueStr = Parser_ObjectValue.GetObjValStringWithObjectType(CellObjectValue);

            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                "] // From : " + Parser_ObjectValue.GetContentControlName(this), objTypeWithValueStr);

            return CellObjectValue;
        }
        /// <summary>
        /// Settings are applied before the upload so that the new EditMaxLength governs truncation
        /// and the edit level is in place when the value is shown.
        /// </summary>
        public bool SetContentProperties(CellControlProperties newItem, Object extended_option = null)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                 "] // From : " + Parser_ObjectValue.GetContentControlName(this));

            // The control adopts the caller's object itself, so later uploads write their value
            // back into it.
            InnerCellProperties = newItem;
            CommanderType = newItem.CommanderType;

            IsEditLevel = InnerCellProperties.EditLevel;
            EditMaxLength = newItem.EditMaxLength;

            // When the flag is false, visibility and margin are left as they were rather than
            // reset to collapsed.
            if (newItem.TextEditorLengthViewEnable)
            {
                TextLengthViewVisibility = Visibility.Visible;
                TextLengthViewMargin = new Thickness(9, 0, 0, 0);
            }

            // Notification is off here, so loading a cell raises no value-update event.
            return Upload_CellObjectValue(false, NotiReason.DISABLE, InnerCellProperties.ObjectValue);
        }

        /// <summary>
        /// Picks the value to apply, writes string values into the shared properties, pushes the
        /// stored value to the display and, if asked, raises an update event; returns true only
        /// when the resulting value is a string.
        /// </summary>
        public bool Upload_CellObjectValue(bool notiEnable, NotiReason notiReason, Object param)
        {
            string curr_obj_word = "";
            string new_obj_word = "";
            if (param != null)
            {
                curr_obj_word = "[PrevObj] : " + Parser_ObjectValue.GetObjValStringWithObjectType(CellObjectValue) + " //  ";
                new_obj_word = "[NewObj] : " + Parser_ObjectValue.GetObjValStringWithObjectType(param);
            }

            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                "] // From : " + Parser_ObjectValue.GetContentControlName(this), curr_obj_word + new_obj_word);

            bool otherThreadInfoReSync_trigger = false;

            // Captured before anything changes so the event can report the old and new values side
            // by side.
            Object PrevObjectValue = null;
            PrevObjectValue = CellObjectValue;

            Object currObjValue = InnerCellProperties.ObjectValue;
            // The argument replaces the stored value when none is stored or its runtime type matches
            // exactly; an int passed for a stored string is ignored and the stored string is applied again.
            if ((param != null) && ((currObjValue == null) || param.GetType().Equals(currObjValue.GetType())))
            {
                currObjValue = param;
            }

            // Only string values are written back; a non-string stored value leaves the properties
            // untouched and the result false.
            if (currObjValue != null)
            {
                if (currObjValue is string)
                {
                    if (InnerCellProperties != null)
                    {
                        InnerCellProperties.ObjectValue = currObjValue;
                        IsEditLevel = InnerCellProperties.EditLevel;
                        // Re-reading EditLevel keeps the control's edit level equal to the stored
                        // one whenever a value is written.
                        otherThreadInfoReSync_trigger = true;
                    }
                }
            }

            string updateValDesc = "Update Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(InnerCellProperties.ObjectValue);
            InnerDebugPrint.DescInfo("[ElementObject Update Call] :::  " + updateValDesc);

            ElementObjectValueUpdate(InnerCellProperties.ObjectValue); // 중복코드이더라도 실 Element 값 강제 업데이트 !!!
            
            // The event carries the cell identity, reason, previous value, stored value and the
            // same flag this method returns.
            if (notiEnable)
            {
                CUC_ControlValueUpdateResult eventArg = new CUC_ControlValueUpdateResult(InnerCellProperties.Identity,
                                                                          notiReason,
                                                                          PrevObjectValue,
                                                                          InnerCellProperties.ObjectValue,
                                                                          otherThreadInfoReSync_trigger);

                Evt_CustomCellCtrlCommand?.Invoke(this, eventArg);


                string target_dst = "[CellSelector] <- [[" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                 "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]";

                InnerDebugPrint.DescInfo("[Event Send] :::  " +  target_dst , eventArg.EvtLogString);
            }

            return otherThreadInfoReSync_trigger;
        }
       
        /// <summary>
        /// PrevObjValue is set before InlineText, so it holds the value as passed, while
        /// CellObjectValue ends up as the possibly truncated text.
        /// </summary>
        public void ElementObjectValueUpdate(Object value)
        {
            CellObjectValue = value;
            PrevObjValue = CellObjectValue;
            if ((value) is string)
            {
                // Non-string values leave the displayed text unchanged.
                InlineText = (string)(value);
            }
        }

        #endregion


        #region ================ WPF Standard Event Handler
        
        /// <summary>
        /// Only traces the input; characters are not filtered here.
        /// </summary>
        private void _txtBox_InlineEditor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string senderName = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                 " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + senderName);
        }
        
        private void _txtBox_InlineEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            string senderName = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                 " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + senderName);

            string commanderKeyDesc = "Commander Type : [" + System.Enum.GetName(typeof(EditorCommander), CommanderType) + "]";
            InnerDebugPrint.DescInfo("[CurrObjValue] >> " + Parser_ObjectValue.GetObjValString(CellObjectValue) +
                "  /  [PrevObjValue] >> " + Parser_ObjectValue.GetObjValString(PrevObjValue), commanderKeyDesc);

            // By default the current value, including any typed text, is uploaded with
            // notification and reason COMMON.
            var usedValue = CellObjectValue;
            bool syncEnable = true;
            // CommanderType 이 WRITABLE 인 경우
            // 현재값을 원래값으로 복원하고 알림 없이 반영.
            if (CommanderType == EditorCommander.WRITABLE)
            {
                usedValue = PrevObjValue;
                syncEnable = false;
            }

            Upload_CellObjectValue(syncEnable, NotiReason.COMMON, usedValue);
        }

        /// <summary>
        /// Snapshot of the value when focus arrives, refreshed on every upload; WRITABLE LostFocus
        /// reverts to it.
        /// </summary>
        private Object PrevObjValue { get; set; }



        private void _txtBox_InlineEditor_GotFocus(object sender, RoutedEventArgs e)
        {
            string senderName = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                 " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + senderName);
            
            // Saved before the focus request is raised so a later LostFocus can return to this
            // value.
            PrevObjValue = CellObjectValue;

            // CellSeletor에 해당 컨트롤에게 포커스를 업데이트할것을 요청.
            CUC_FocusUpdateRequest evtArgs = new CUC_FocusUpdateRequest(
                InnerCellProperties.Identity, true);

            Evt_CustomCellCtrlCommand?.Invoke(this, evtArgs);

            string target_dst = "[CellSelector] <- [[" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                 "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]";

            InnerDebugPrint.DescInfo("[Event Send] :::  " + target_dst, evtArgs.EvtLogString);
        }

        /// <summary>
        /// Only Enter and Tab act; all other keys pass through unhandled.
        /// </summary>
        private void _txtBox_InlineEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                string senderName = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
                InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                     " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + senderName);
                InnerDebugPrint.DescInfo("[Key Matching OK] [ENTER] or [TAB]");

                try
                {
                    if (sender is TextBox)
                    {
                        NotiReason reason = NotiReason.COMMON;

                        if (CommanderType == EditorCommander.WRITABLE)
                        {
                            reason = NotiReason.WRITE_CMD;
                        }

                        // The key is marked handled only when a string value was applied. Because
                        // the upload also resets PrevObjValue, a later LostFocus in WRITABLE mode
                        // restores the committed value, not the pre-edit one.
                        e.Handled = Upload_CellObjectValue(true, reason, CellObjectValue);
                        
                        // 커서 제거
                        Keyboard.ClearFocus();
                    }
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}
