/*
 * Edits one unsigned 32-bit value as a fixed-width hex string in a text box and reports edits to
 * its owner through Evt_CustomCellCtrlCommand. HexRawValue is the model: its change callback
 * reformats the box to the width given by InnerBitPickerSize, and each text change copies the box
 * into CurrentTextBoxValue. Gaining focus snapshots the value. Return or Tab commits the text with
 * a notification, while focus loss or Escape either commits it or, in WRITABLE mode, silently
 * restores the snapshot. Upload_CellHexValue is the shared exit that applies a value, raises the
 * update event and advances the snapshot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.ComponentModel;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Contexts;
using System.IO.Packaging;

using System.Windows.Markup;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;

namespace Main_App
{
    public partial class CUC_RegHexEditor : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Copies the event to a local first so a handler removed between the null check and the
        /// call cannot lead to a null invocation.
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

        #region "DataGrid Custom Cell Control Global Event Fire Interface"

        /// <summary>
        /// Carries both focus requests (CUC_FocusUpdateRequest from GotFocus) and value results
        /// (CUC_ControlValueUpdateResult from Upload_CellHexValue); subscribers tell them apart by
        /// the argument type.
        /// </summary>
        public event EventHandler? Evt_CustomCellCtrlCommand;

        #endregion


        #region "DataGrid -- CellControl -- HexContainer (hex Editor) -- Dependency Property"

        /// <summary>
        /// Passed as the first argument of every event this control raises, so the owner can tell
        /// cells apart.
        /// </summary>
        public static readonly DependencyProperty IdentifyNameProperty = DependencyProperty.Register("IdentifyName", typeof(string), typeof(CUC_RegHexEditor), new UIPropertyMetadata(""));
        public string IdentifyName
        {
            get { return (string)this.GetValue(IdentifyNameProperty); }
            set { this.SetValue(IdentifyNameProperty, value); }
        }

        /// <summary>
        /// ONLY_SYNC by default; WRITABLE tags Return/Tab commits as WRITE_CMD and throws away
        /// uncommitted text on focus loss.
        /// </summary>
        public static readonly DependencyProperty CommanderTypeProperty = DependencyProperty.Register("CommanderType", typeof(EditorCommander), typeof(CUC_RegHexEditor), new UIPropertyMetadata(EditorCommander.ONLY_SYNC));
        public EditorCommander CommanderType
        {
            get { return (EditorCommander)this.GetValue(CommanderTypeProperty); }
            set { this.SetValue(CommanderTypeProperty, value); }
        }

        /// <summary>
        /// Refreshed by UpdateHexRawValue after every update and only read for the text-change log
        /// line.
        /// </summary>
        public uint PrevHexRawValue { get; set; }

        public static readonly DependencyProperty InnerBitPickerSizeProperty = DependencyProperty.Register("InnerBitPickerSize", typeof(CustomBitPickSize), typeof(CUC_RegHexEditor), new UIPropertyMetadata(CustomBitPickSize.BIT_UNKNOWN, InnerBitPickerSizeChangedCallBack));
        public CustomBitPickSize InnerBitPickerSize
        {
            get { return (CustomBitPickSize)this.GetValue(InnerBitPickerSizeProperty); }
            set { this.SetValue(InnerBitPickerSizeProperty, value); }
        }
        /// <summary>
        /// Rewrites the box only if the new nibble count differs from the current MaxLength, so
        /// switching between sizes of equal length leaves the text alone; a length of zero or less
        /// changes nothing.
        /// </summary>
        static void InnerBitPickerSizeChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is CUC_RegHexEditor)
            {
                var hm = (CUC_RegHexEditor)property;
                if (args.NewValue is CustomBitPickSize)
                {
                    int tt = HexConverter_Method.GetNibbleLength((CustomBitPickSize)args.NewValue);
                    if (tt > 0)
                    {
                        if(((CUC_RegHexEditor)(property))._txtBox_InlineEditor_FixedHexEdit.MaxLength != tt)
                        {
                            ((CUC_RegHexEditor)(property))._txtBox_InlineEditor_FixedHexEdit.MaxLength = tt;
                            // Keeps the rightmost tt characters of the formatted value; the string
                            // must be at least tt long or Substring throws.
                            string h = HexConverter_Method.GetHexStringValue(((CUC_RegHexEditor)(property)).HexRawValue, tt);
                            ((CUC_RegHexEditor)(property))._txtBox_InlineEditor_FixedHexEdit.Text = h.Substring(h.Length - tt);
                        }
                    }
                }
            }
                
        }

        public static readonly DependencyProperty HexRawValueProperty = DependencyProperty.Register("HexRawValue", typeof(uint), typeof(CUC_RegHexEditor), new UIPropertyMetadata((UInt32)0, HexRawValueValueChangedCallBack));
        public uint HexRawValue
        {
            get { return (uint)this.GetValue(HexRawValueProperty); }
            set { this.SetValue(HexRawValueProperty, value); }
        }
        /// <summary>
        /// Setting Text raises TextChanged, which copies the text into CurrentTextBoxValue, so the
        /// parsed text follows the model. WPF calls this only on a real change, so assigning the
        /// same number does not refresh the box.
        /// </summary>
        static void HexRawValueValueChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            if (property is CUC_RegHexEditor)
            {
                var hm = (CUC_RegHexEditor)property;
                if (args.NewValue is UInt32)
                {
                    int tt = HexConverter_Method.GetNibbleLength(((CUC_RegHexEditor)(property)).InnerBitPickerSize);
                    if (tt > 0)
                    {
                        ((CUC_RegHexEditor)(property))._txtBox_InlineEditor_FixedHexEdit.MaxLength = tt;
                        ((CUC_RegHexEditor)(property))._txtBox_InlineEditor_FixedHexEdit.Text = HexConverter_Method.GetHexStringValue((UInt32)args.NewValue, tt);
                    }
                }
            }
        }

        string _hexStringValue = "";
        public string HexStringValue
        {
            get
            {
                return _hexStringValue;
            }
            set
            {
                _hexStringValue = value;
                OnPropertyChanged("HexStringValue");
            }
        }
        #endregion


        /// <summary>
        /// The static name and depth below are initialised before any instance exists, so their
        /// later declaration does not leave this initialiser with null or zero.
        /// </summary>
        private InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.CUC_REG_HEX_EDIT, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "CELL_CONTROL_REG_HEX_EDITOR";
        public static readonly int DEPTH_IS = 4;

        public CUC_RegHexEditor()
        {


            this.InitializeComponent();
        }

        public string DebugPrevNewHexValueString(UInt32 prevH, UInt32 newH)
        {
            string prev = "[Prev-HEX] : " + HexConverter_Method.GetCompletelyHexString(prevH, this.InnerBitPickerSize) + " //  ";
            string newS = "[New-HEX] : " + HexConverter_Method.GetCompletelyHexString(newH, this.InnerBitPickerSize);

            return prev + newS;
        }

        /// <summary>
        /// Assigns only on a real change and then returns true; for example, 0x10 over 0x10 returns
        /// false and fires no change callback. PrevHexRawValue is refreshed either way.
        /// </summary>
        public bool UpdateHexRawValue(UInt32 newUpData)
        {
            bool bRet = false;


            UInt32 prev = this.HexRawValue;
            if (prev != newUpData)
            {

                this.HexRawValue = newUpData;
                bRet = true;
            }
            this.PrevHexRawValue = this.HexRawValue;
            return bRet;
        }

        /// <summary>
        /// The event's old value is the snapshot from focus gain or the previous upload, and its
        /// new value is HexRawValue after the update. The snapshot advances even when notiEnable is
        /// false, so the next upload compares against this value. The return value says whether
        /// HexRawValue changed.
        /// </summary>
        public bool Upload_CellHexValue(bool notiEnable, NotiReason notiReason, UInt32 param)
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this), DebugPrevNewHexValueString(this.HexRawValue, param), "");

            bool bRet = UpdateHexRawValue(param);

            string updCmdStr = "Update Value : " + HexConverter_Method.GetCompletelyHexString(param, this.InnerBitPickerSize);
            InnerDebugPrint.DescInfo("[ElementObject Update Call] :::  " + updCmdStr, "");

            // Notify Hex Value Updated To Bitpicker and Parent DataGrid
            if (notiEnable == true)
            {
                var evtObj = new CUC_ControlValueUpdateResult(this.IdentifyName, notiReason, this.GotFocusBackupHexValue, this.HexRawValue, true);
                this.Evt_CustomCellCtrlCommand?.Invoke(this, evtObj);
                InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- [[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]", evtObj.EvtLogString);
            }
            GotFocusBackupHexValue = HexRawValue;
            return bRet;
        }

        private bool BitPickerSyncRequest(string CurrText)
        {
            return false;
        }

        //
        // << HEX Editor Event Handler >>
        //

        
        private void _txtBox_InlineEditor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string dbgStr = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + dbgStr, "", "");

            UInt32 hValue;
            bool isNumber = false;
            try
            {
                // Parses only the typed fragment, not the whole box, so each keystroke is judged
                // on its own.
                isNumber = UInt32.TryParse(e.Text, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out hValue);
            }
            catch
            {
                isNumber = false;
                hValue = 0;
                InnerDebugPrint.DescInfo("[Text To Object Parse Exception Occur]", "");
            }
            if (isNumber == true)
            {
                if (sender is TextBox)
                {
                    var TextBox1 = sender as TextBox;
                    var currentTxt = TextBox1.Text;
                }
            }
            // Marking the event handled drops the input, so only hex digits reach the box: 'G' is
            // rejected, while 'f' and 'F' are accepted.
            e.Handled = !isNumber;
        }

        public string CurrentTextBoxValue { get; set; }
        /// <summary>
        /// Runs for typed edits and for text written by the HexRawValue callback; focus loss and
        /// Return/Tab read this copy, not the TextBox.
        /// </summary>
        private void _txtBox_InlineEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            string dbgStr = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + dbgStr, "", "");

            if (sender is TextBox)
            {
                var TextBox1 = sender as TextBox;
                CurrentTextBoxValue = TextBox1.Text;

                string prevH = HexConverter_Method.Debug_GetHexStr(PrevHexRawValue, InnerBitPickerSize);
                InnerDebugPrint.DescInfo("Info ::Prev : " + prevH + ", New : " + CurrentTextBoxValue, "");

                BitPickerSyncRequest(CurrentTextBoxValue);
            }
        }
        /// <summary>
        /// Value seen when the box gained focus, advanced after every upload; WRITABLE mode
        /// restores it when focus leaves without Return/Tab.
        /// </summary>
        public UInt32 GotFocusBackupHexValue { get; set; }
        private void _txtBox_InlineEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            string dbgStr = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + dbgStr, "", "");


            HexRawValue = HexConverter_Method.GetHexRawValue(CurrentTextBoxValue);

            var lastestValue = HexRawValue;
            bool notiEnable = true;
            // In WRITABLE mode the snapshot is uploaded back without an event, so only Return/Tab
            // can commit a write. Otherwise the typed value goes out with a COMMON event; because
            // HexRawValue already holds it, the upload returns false.
            if (CommanderType == EditorCommander.WRITABLE)
            {
                lastestValue = GotFocusBackupHexValue;
                notiEnable = false;
            }

            Upload_CellHexValue(notiEnable, NotiReason.COMMON, lastestValue);
        }

        private void _txtBox_InlineEditor_GotFocus(object sender, RoutedEventArgs e)
        {
            string dbgStr = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + dbgStr, "", "");


            GotFocusBackupHexValue = HexRawValue;

            // Notify Gotfocus Event To CellSelector

            var evtObj = new CUC_FocusUpdateRequest(IdentifyName, true);
            this.Evt_CustomCellCtrlCommand?.Invoke(this, evtObj);
            InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- [[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this) + "]", evtObj.EvtLogString);



        }

        /// <summary>
        /// Commits the box text and always notifies, tagged WRITE_CMD in WRITABLE mode and COMMON
        /// otherwise.
        /// </summary>
        private bool HexEditorUpdate_InputKey()
        {
            var curr = HexConverter_Method.GetHexRawValue(CurrentTextBoxValue);
            NotiReason notiReason = NotiReason.COMMON;
            if(this.CommanderType == EditorCommander.WRITABLE)
            {
                notiReason = NotiReason.WRITE_CMD;
            }
            else
            {
                notiReason = NotiReason.COMMON;
            }

            bool bRet = Upload_CellHexValue(true, notiReason, curr);

            // When the value was already zero, assigning zero fires no change callback, so the
            // zero-filled string is written here to refill an emptied box.
            if (string.IsNullOrWhiteSpace(CurrentTextBoxValue))
            {
                if (HexRawValue == 0)
                {
                    // Update Text Box UI
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        int tt = HexConverter_Method.GetNibbleLength(this.InnerBitPickerSize);
                        if (tt > 0)
                        {
                            this._txtBox_InlineEditor_FixedHexEdit.MaxLength = tt;
                            this._txtBox_InlineEditor_FixedHexEdit.Text = HexConverter_Method.GetHexStringValue(0, tt);
                        }
                    }));
                }
            }


            // The upload has already moved GotFocusBackupHexValue to the committed value, so a
            // later WRITABLE focus loss keeps this value rather than reverting past it.
            Keyboard.ClearFocus();
            return bRet;
        }
        private void _txtBox_InlineEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Escape runs the focus-loss handler directly, with null arguments that it never reads. In
        /// WRITABLE mode this reverts to the snapshot; in other modes it commits the typed value
        /// with a COMMON event.
        /// </summary>
        public void ForceKeyDownEventOccur(System.Windows.Input.Key key)
        {
            if((key == Key.Return) || (key == Key.Tab))
            {
                HexEditorUpdate_InputKey();
            }
            else if (key == Key.Escape)
            {
                _txtBox_InlineEditor_LostFocus(this, null);
                Keyboard.ClearFocus();
            }
        }
    }
}
