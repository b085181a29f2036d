/*
 * Shows one boolean data-grid cell as a WPF combo box with "Disable" and "Enable" items, plus a
 * coloured mark whose fill follows the value. The control is its own DataContext, so its XAML
 * binds directly to these properties, and INotifyPropertyChanged keeps the view in step. A host
 * fills it through CreateContent or SetContentProperties, which funnel into Upload_CellObjectValue
 * with notification off. Selection changes, focus changes and Enter/Tab run through the same
 * method and report back through Evt_CustomCellCtrlCommand. PrevObjValue holds the last committed
 * value, which lets a writable cell roll back an edit that was never committed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Reflection;

namespace Main_App
{
    /// <summary>
    /// CUC_BooleanComboBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CUC_BooleanComboBox : UserControl, ICellContentControl, INotifyPropertyChanged
    {
        /*--------------------------------------------------------------------------------------------------------------------------------
        Custom Control Base Class Usability : 20220212
        ---------------------------------------------------------------------------------------------------------------------------------*/

        #region [[INotifyPropertyChanged 상속 멤버]] ##########
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter can call this with
        /// no argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local first, so a subscriber that detaches between the
            // null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler evt = PropertyChanged;
            if (evt != null)
            {
                PropertyChangedEventArgs e;
                e = new PropertyChangedEventArgs(propertyName);

                evt(this, e);
            }
        }
        #endregion ####################################################

        /* Boolean SelectedItem Property ########################################### */
        #region [[[[[ Boolean Type Custom Control Property ]]]]]    ##################
        private InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.CUC_BOOLEAN_COMBOBOX, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
        /// <summary>
        /// These are static fields, so they are set before any instance initializer runs, including
        /// InnerDebugPrint's, even though they are declared after it.
        /// </summary>
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "CELL_CONTROL_BOOLEAN_COMBOBOX";
        public static readonly int DEPTH_IS = 4;

        /// <summary>
        /// This default seeds both the boolean backing field and the object value, and the
        /// BooleanSelectionValue setter falls back to it in its catch block.
        /// </summary>
        private const bool INITIALIZE_DEFAULT_VALUE = false;

        /// <summary>
        /// Returns the single static list that every instance shares, so a change to an item or to
        /// the list shows up in all cells.
        /// </summary>
        public List<BooleanComboBoxItemm> ComboBoxItems => _comboBoxItems;

        /// <summary>
        /// One combo entry, with the text shown to the user and the bool it stands for.
        /// </summary>
        public class BooleanComboBoxItemm
        {
            public BooleanComboBoxItemm() { }
            public string ViewString { get; set; } = "";
            public bool Value { get; set; }
        }

        //=====================================================================================================================================

        /// <summary>
        /// Boolean Type Values
        /// </summary>
        private static readonly List<BooleanComboBoxItemm> _comboBoxItems = new List<BooleanComboBoxItemm>()
        {
            new BooleanComboBoxItemm(){ViewString = "Disable", Value = false, },
            new BooleanComboBoxItemm(){ViewString = "Enable", Value = true, },
        };

        /// <summary>
        /// This backing field is written both by the BooleanSelectionValue setter and directly by
        /// ElementObjectValueUpdate, and the direct write raises no change notification.
        /// </summary>
        private bool _booleanSelectionValue;
        private EditLevel _isEditLevel;

        #region ##### WPF Control Xaml 매칭 멤버 - BOOLEAN 마크 ############
        /// <summary>
        /// The stroke, fill and thickness properties each raise PropertyChanged on set, so the
        /// bound mark in the XAML redraws.
        /// </summary>
        private SolidColorBrush _booleanMark_Stroke = Brushes.Transparent;
        public SolidColorBrush BooleanMark_Stroke
        {
            get { return _booleanMark_Stroke; }
            set { _booleanMark_Stroke = value; 
                OnPropertyChanged();
            }
        }
        private SolidColorBrush _booleanMark_Fill = Brushes.Transparent;
        public SolidColorBrush BooleanMark_Fill
        {
            get { return _booleanMark_Fill; }
            set { 
                _booleanMark_Fill = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The fill is DimGray for false and this green for true, and the green brush instance is
        /// shared by all instances.
        /// </summary>
        private static readonly SolidColorBrush BooleanMarkFill_Disable = Brushes.DimGray;
        private static readonly SolidColorBrush BooleanMarkFill_Enable = new SolidColorBrush(Color.FromRgb(148, 218, 78));

        private Thickness _booleanMark_Thickness = new Thickness(0,0,0,0);
        public Thickness BooleanMark_Thickness
        {
            get { return _booleanMark_Thickness; }
            set
            {
                _booleanMark_Thickness = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs only for a boxed bool. Any other object, null included, leaves all three mark
        /// properties as they were. Example: true gives the green fill, false gives DimGray.
        /// </summary>
        private void BooleanMark_Set(object setValue)
        {
            if(setValue is bool)
            {
                // Both branches here, and both in the stroke assignment below, produce the same
                // value, so only the fill actually depends on the bool.
                BooleanMark_Thickness = ((bool)setValue == false) ? 
                                                new Thickness(0, 0, 0, 0) :
                                                new Thickness(0, 0, 0, 0);

                BooleanMark_Fill = ((bool)setValue == false) ? BooleanMarkFill_Disable : BooleanMarkFill_Enable;

                BooleanMark_Stroke = ((bool)setValue == false) ?
                                                Brushes.Transparent :
                                                Brushes.Transparent;
            }
        }
        #endregion #################################################

        #endregion #####################################################

        /// <summary>
        /// Sets an empty CellControlProperties before any value is assigned, so later code that
        /// reads InnerCellProperties does not start from null.
        /// </summary>
        public CUC_BooleanComboBox()
        {
            InitializeComponent();
            // Makes the control its own binding source, so the XAML bindings resolve against the
            // properties of this class.
            this.DataContext = this;

            // INIT_CELL_CTRL_PROPERITES
            InnerCellProperties = new CellControlProperties();

            // INIT Element Value
            IsEditLevel = EditLevel.ReadOnly;
            // Going through the setter rather than the field also makes _currObjectValue false and
            // paints the mark DimGray.
            BooleanSelectionValue = INITIALIZE_DEFAULT_VALUE;
        }

        /// <summary>
        /// ONLY_SYNC is the starting mode until SetContentProperties copies the host's
        /// CommanderType.
        /// </summary>
        private EditorCommander _commanderType = EditorCommander.ONLY_SYNC;

        /// <summary>
        /// The boxed value that CellObjectValue exposes. It is kept in step with
        /// _booleanSelectionValue by the setter below.
        /// </summary>
        private object _currObjectValue = INITIALIZE_DEFAULT_VALUE;
        /// <summary>
        /// Sets the bool and its boxed copy together, updates the mark, logs and notifies the
        /// binding. Example: assigning true makes CellObjectValue a boxed true and the fill green.
        /// </summary>
        public bool BooleanSelectionValue
        {
            get { return _booleanSelectionValue; }
            set
            {
                // GUI 표출 구조체 & Object Value 업데이트 수행
                try
                {
                    _booleanSelectionValue = value;
                    _currObjectValue = _booleanSelectionValue;
                }
                catch
                { // Error 발생시에는 예약된 Default Init 값으로 변경
                    // Resets both stores to the default, so they stay consistent if the assignment
                    // above fails.
                    _booleanSelectionValue = INITIALIZE_DEFAULT_VALUE;
                    _currObjectValue = INITIALIZE_DEFAULT_VALUE;
                }

                // BooleanMark 업데이트 수행
                BooleanMark_Set(_booleanSelectionValue);

                // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
                InnerDebugPrint.LocationInfo("Element Property Change :: " + Parser_ObjectValue.GetObjValStringWithObjectType(_booleanSelectionValue));
         

                // Called with no argument, so CallerMemberName raises the notification for
                // BooleanSelectionValue.
                OnPropertyChanged();
            }
        }
 
        #region ######### Boolean Control 내 COMBO ITEM <셀렉트 함수> 수행 ############
        /// <summary>
        /// ComboBox 내 Select 진행될 경우 실행될 이벤트 처리 Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _cmbBox_BooleanCtrl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            string senderTypeIs = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            // Handles a selection in the combo box and pushes the new value out to listeners with
            // the COMMON reason.
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name +
                                                        " (" + Parser_ObjectValue.GetContentControlName(this) + ")]" +
                                                        " // " + senderTypeIs);

            // Acts only when the sender is a ComboBox and its selected item is one of the
            // BooleanComboBoxItemm entries. A cleared selection (null) is ignored.
            if (sender is ComboBox)
            {
                if((sender as ComboBox).SelectedItem is BooleanComboBoxItemm)
                {
                    // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
                    InnerDebugPrint.DescInfo(
                        "Info ::Prev : " + Parser_ObjectValue.GetObjValString(CellObjectValue) + ", " 
                        + "New : " + Parser_ObjectValue.GetObjValString(BooleanSelectionValue) );

                    // Takes the value from BooleanSelectionValue, not from the Value of the
                    // selected item, then uploads it with notification on.
                    CellObjectValue = BooleanSelectionValue;
                    Upload_CellObjectValue(true, NotiReason.COMMON, CellObjectValue);
                }
            }
        }
        #endregion ########

        #region ########### Cell Interface 표준 멤버 //  멤버 ##################
        // Interface 표준 구현 Event
        public event EventHandler Evt_CustomCellCtrlCommand;

        // Interface 표준 구현 Property
        public EditLevel IsEditLevel
        {
            // Set from InnerCellProperties.EditLevel in SetContentProperties and again on every
            // successful upload.
            get { return _isEditLevel; }
            set { 
                _isEditLevel = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Chooses how focus and key handling behave. WRITABLE turns on rollback when focus is lost
        /// and the WRITE_CMD reason on Enter/Tab.
        /// </summary>
        public EditorCommander CommanderType
        {
            get { return _commanderType; }
            set
            {
                _commanderType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike BooleanSelectionValue, this setter raises no PropertyChanged. It refreshes only
        /// the mark, and only when the value is a bool.
        /// </summary>
        public object CellObjectValue
        {
            get { return _currObjectValue; }
            set {
                _currObjectValue = value;

                // BooleanMark 업데이트 수행
                BooleanMark_Set(_currObjectValue);

                // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
                InnerDebugPrint.LocationInfo("CellObjectValue Property Change :: " + Parser_ObjectValue.GetObjValString(_currObjectValue));
            }
        }

        public CellControlProperties InnerCellProperties { get; set; }
        /// <summary>
        /// Simply delegates to SetContentProperties, so its return value is whether a bool value
        /// was applied.
        /// </summary>
        public bool CreateContent(CellControlProperties init_item)
        {
            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "]" +
                                                " // From : " + Parser_ObjectValue.GetContentControlName(this));

            // 전달받은 인자로 Content 초기화 수행
            return SetContentProperties(init_item);
        }

        /// <summary>
        /// The extended option is ignored, and the same stored instance is returned rather than a
        /// copy.
        /// </summary>
        public CellControlProperties GetContentProperties(object extended_option = null)
        {
            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "]" +
                                " // From : " + Parser_ObjectValue.GetContentControlName(this));

            return this.InnerCellProperties;
        }

        /// <summary>
        /// Logs the value, then returns the current boxed value unchanged.
        /// </summary>
        public object GetCellObjectValue()
        {
            string objValueString = Parser_ObjectValue.GetObjValStringWithObjectType(this.CellObjectValue);

            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "]" +
                                " // From : " + Parser_ObjectValue.GetContentControlName(this),
                                objValueString);

            return this.CellObjectValue;
        }

        /// <summary>
        /// The order matters: the properties are stored first, because the upload below reads both
        /// its fallback value and its EditLevel from them. The upload runs silently with the
        /// DISABLE reason, so filling a cell raises no event.
        /// </summary>
        public bool SetContentProperties(CellControlProperties newItem, object extended_option = null)
        {
            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "]" +
                                " // From : " + Parser_ObjectValue.GetContentControlName(this));

            // 메시지 전달
            this.InnerCellProperties = newItem;

            // Commander Type 초기화 수행
            this.CommanderType = newItem.CommanderType;

            // ReadOnly, Write 여부
            this.IsEditLevel = InnerCellProperties.EditLevel;

            // 할당된 OBJECT로 값 업데이트 수행
            return Upload_CellObjectValue(notiEnable: false, NotiReason.DISABLE, InnerCellProperties.ObjectValue);
        }

        /// <summary>
        /// INTERFACE BASE WRITE CELL CONTROLL
        /// </summary>
        /// <param name="param">데이터 전달 매개변수</param>
        /// <returns></returns>
        public bool Upload_CellObjectValue(bool notiEnable, NotiReason notiReason, object param)
        {
            // LOG
            string prevObjString = "";
            string newObjString = "";
            // The before and after text is built only for a non-null param, so a null upload logs
            // empty strings.
            if (param != null)
            {
                prevObjString = "[PrevObj] : " + Parser_ObjectValue.GetObjValStringWithObjectType(CellObjectValue) + " //  ";
                newObjString = "[NewObj] : " + Parser_ObjectValue.GetObjValStringWithObjectType(param);
            }
            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            InnerDebugPrint.LocationInfo("[" + MethodBase.GetCurrentMethod().Name + "]" +
                                                " // From : " + Parser_ObjectValue.GetContentControlName(this),
                                                 prevObjString + newObjString);




            // 캐리어 Value가 변경되었는진 FLAG가 처음에 false로 주고,
            // Param이 유효하냐에 따라 최종 결정
            bool isValueChanged = false;

            // 기존 인스턴스 값 "임시" 스냅샷
            object currValue = null;
            // A snapshot taken before any change, which the notification reports as the previous
            // value.
            currValue = this.CellObjectValue;


            // 전달받은 param이 null이면 현재 대상 컨트롤이 보유한 값을 복사재활용
            object setValue = this.InnerCellProperties.ObjectValue;
            // The stored ObjectValue is the fallback, and param replaces it only when both have
            // the same runtime type. A null param, or one of another type such as a string, leaves
            // the stored value in place. When no value is stored yet, any non-null param is taken.
            if ((param != null) && (setValue == null || param.GetType().Equals(setValue.GetType())))
            {
                setValue = param;
            }


            // 캐리어 오브젝트 사용
            if (setValue != null && setValue is bool && this.InnerCellProperties != null)
            {
                // 현재 컨트롤 인스턴스의 값 업데이트 수행 - 비교 대상은 copied_value
                this.InnerCellProperties.ObjectValue = setValue;


                // ReadOnly, Write 여부
                this.IsEditLevel = this.InnerCellProperties.EditLevel;

                // 캐리어 값 갱신 성공 관련 FLAG 활성화.
                isValueChanged = true;
            }

            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            string settingObjString = "Update Value : " + Parser_ObjectValue.GetObjValStringWithObjectType(InnerCellProperties.ObjectValue);
            // Logs the value that InnerCellProperties holds after the selection above, whether or
            // not it changed.
            InnerDebugPrint.DescInfo("[ElementObject Update Call] :::  " + settingObjString);

            // 컨트롤 내부의 Object Value에 COMMON로 업데이트 진행
            ElementObjectValueUpdate(InnerCellProperties.ObjectValue);

            
            // When notification is on, listeners get the identity, the reason, the old and new
            // values and the changed flag, even if no bool was applied.
            if (notiEnable)
            {
                CUC_ControlValueUpdateResult res = new CUC_ControlValueUpdateResult(
                                                        this.InnerCellProperties.Identity, notiReason,
                                                        currValue, this.InnerCellProperties.ObjectValue,
                                                        isValueChanged);
                
                // Does nothing when there are no subscribers.
                Evt_CustomCellCtrlCommand?.Invoke(this, res);


                // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
                InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- " +
                                                       "[[" + MethodBase.GetCurrentMethod().Name + "]" +
                                                       " // From : " + Parser_ObjectValue.GetContentControlName(this) + "]",
                                                       res.EvtLogString);
            }

            // True whenever a bool was applied, even one equal to the old value. Example: stored
            // true with param "abc" keeps true and still returns true. Stored null with param null
            // returns false.
            return isValueChanged;
        }

        /// <summary>
        /// Object Param이 무조건 Cell Control인 경우만 핸들링, 불분명한 경우에 별도 Type Check를 수행하도록 수정
        /// </summary>
        /// <param name="value">Element Object (Cell Control Object이 아니어도 될 수 있음)</param>
        public void ElementObjectValueUpdate(object value)
        {
            // 실제 값 업데이트 수행
            this.CellObjectValue = value;
            // Every upload passes through here, so the committed value also becomes the rollback
            // point used by the LostFocus handler.
            this.PrevObjValue = this.CellObjectValue;

            // Comparing against the runtime type of the bool property means only a boxed bool
            // reaches the cast below.
            if (value != null && value.GetType() == this.BooleanSelectionValue.GetType())
            {
                // Writes the field directly, so BooleanSelectionValue raises no notification, and
                // the mark has already been updated through CellObjectValue.
                this._booleanSelectionValue = (bool)value;
            }
        }
        #endregion ########################################################

        /// <summary>
        /// Last committed value. It is set on GotFocus and by every ElementObjectValueUpdate.
        /// </summary>
        private object PrevObjValue { get; set; }

        /// <summary>
        /// Handler function of LostFocus for controls mapped with XAML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _cmbBox_BooleanCtrl_LostFocus(object sender, RoutedEventArgs e)
        {
            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            string senderTypeIs = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name +
                                                        " (" + Parser_ObjectValue.GetContentControlName(this) + ")]" +
                                                        " // " + senderTypeIs);

            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // DescInfo
            string commandMsg = "Commander Type : [" + Enum.GetName(typeof(EditorCommander), CommanderType) + "]";
            // Logs the current value, the rollback value and the commander mode before choosing
            // what to upload.
            InnerDebugPrint.DescInfo("[CurrObjValue] >> " + Parser_ObjectValue.GetObjValString(CellObjectValue) + "  /  " +
                                                "[PrevObjValue] >> " + Parser_ObjectValue.GetObjValString(PrevObjValue),
                                                    commandMsg);


            
            // By default the current value is committed and announced to listeners.
            object setValue = this.CellObjectValue;
            bool notiEnable = true;
            // In WRITABLE mode, leaving the cell drops the pending edit. Example: focus on true,
            // choose false, click away, and the value goes back to true with no event raised.
            // Pressing Enter first would have committed false.
            if(CommanderType == EditorCommander.WRITABLE)
            {
                // 이전에 Commit한 Last Value 복구
                setValue = PrevObjValue;
                notiEnable = false;
            }

            // Either path goes through the same upload, so the mark, the stored properties and
            // PrevObjValue stay consistent.
            Upload_CellObjectValue(notiEnable, NotiReason.COMMON, setValue);
        }

        private void _cmbBox_BooleanCtrl_GotFocus(object sender, RoutedEventArgs e)
        {
            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
            string senderTypeIs = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
            // Records the value on entry as the rollback point, then asks listeners to focus this
            // cell by its identity.
            InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name +
                                                        " (" + Parser_ObjectValue.GetContentControlName(this) + ")]" +
                                                        " // " + senderTypeIs);

            // 이벤트 핸들러 (State의 셀렉터 대상 Focus 요청)
            PrevObjValue = CellObjectValue;
            // The true argument is passed through to the focus request built from this cell's
            // identity.
            CUC_FocusUpdateRequest eventInstance;
            eventInstance = new CUC_FocusUpdateRequest(InnerCellProperties.Identity, true);

            //event 실제 이벤트 수행부
            Evt_CustomCellCtrlCommand?.Invoke(this, eventInstance);

            // ▶▶▶▶▶▶▶▶ IDE 창 출력 // DescInfo
            InnerDebugPrint.DescInfo("[Event Send] :::  [CellSelector] <- " +
                                    "[[" + MethodBase.GetCurrentMethod().Name + "]" +
                                    " // From : " + Parser_ObjectValue.GetContentControlName(this) + "]",
                                    eventInstance.EvtLogString);
        }

        
        /// <summary>
        /// Treats Enter and Tab as a commit for this cell.
        /// </summary>
        private void _cmbBox_BooleanCtrl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The non-short-circuit | evaluates both comparisons but gives the same result as ||.
            if(e.Key == Key.Return | e.Key == Key.Tab)
            {
                // ▶▶▶▶▶▶▶▶ IDE 창 출력 // LocationInfo
                string senderTypeIs = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
                InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + MethodBase.GetCurrentMethod().Name +
                                                            " (" + Parser_ObjectValue.GetContentControlName(this) + ")]" +
                                                            " // " + senderTypeIs);
                // ▶▶▶▶▶▶▶▶ IDE 창 출력 // DescInfo
                InnerDebugPrint.DescInfo("[Key Matching OK] [ENTER] or [TAB]");

                try
                {
                    // Only a ComboBox sender commits. Any exception in this block is swallowed by
                    // the empty catch below, so the key then goes unhandled.
                    if(sender is ComboBox)
                    {
                        NotiReason notiReason = NotiReason.COMMON;
                        // A WRITABLE cell reports the commit as WRITE_CMD, and every other mode
                        // reports COMMON.
                        if (CommanderType == EditorCommander.WRITABLE)
                        {
                            notiReason = NotiReason.WRITE_CMD;
                        }

                        // The key is marked handled only when a bool value was applied. Otherwise
                        // Enter or Tab passes on to the next handler.
                        e.Handled = Upload_CellObjectValue(true, notiReason, CellObjectValue);

                        // Removes keyboard focus after the commit has already been uploaded and
                        // announced.
                        Keyboard.ClearFocus();
                    }

                }
                catch { }
            }
        }
    }
}
