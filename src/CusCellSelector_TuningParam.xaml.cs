/*
 * Hosts one editable cell inside a content presenter and keeps it in step with a
 * CellControlProperties value. The first value, whether it comes through the InnerCellProp
 * dependency property or through UpdateCellProp, builds the content via
 * CustomCellMethod.ContentBuild from the value's Type, initializes it, subscribes to its command
 * event and shows it. Later values are only pushed into the existing content with
 * Upload_CellObjectValue. Every command event the content raises is logged and forwarded to the
 * CusDataItemTuningParamVariables singleton, which re-raises it to the rest of the program.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// CusCellSelector_TuningParam.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CusCellSelector_TuningParam : UserControl, INotifyPropertyChanged, ISelectorCustomCell
    {
        #region <<<<< FOR DEBUG MESSAGE >>>>>
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "CELL_SELECTOR";
        public static readonly int DEPTH_IS = 3;
        /// <summary>
        /// Static, so one logger with this tag and depth serves every instance of the control.
        /// </summary>
        private static InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.UC_DATAGRID_CELL_SELECTOR, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
        #endregion

        #region 1. INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The delegate is copied first so the null check and the call use the same handler
            // list even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion 1. INotifyPropertyChanged

        #region 2. PROPERTY
        #region A) FOR BIND CONTROL
        #endregion FOR BIND CONTROL

        #region B) NORMAL PROPERTY

        #endregion NORMAL PROPERTY
        #endregion 2. PROPERTY

        public CellControlProperties InnerCellProp
        {
            get { return (CellControlProperties)GetValue(CurrCreatorValueProperty); }
            set { SetValue(CurrCreatorValueProperty, value); }
        }

        /// <summary>
        /// Registered under the name "InnerCellProp", which bindings must use, not the field name.
        /// The callback runs each time the value changes.
        /// </summary>
        public static readonly DependencyProperty CurrCreatorValueProperty =
            DependencyProperty.Register("InnerCellProp", typeof(CellControlProperties), typeof(CusCellSelector_TuningParam),
            new UIPropertyMetadata(new CellControlProperties(), new PropertyChangedCallback(CurrCreatorValueChangedCallBack)));

        private static void CurrCreatorValueChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            // The callback is static and shared by all instances, so the target control is
            // recovered from the DependencyObject argument.
            if (property is CusCellSelector_TuningParam)
            {
                CusCellSelector_TuningParam sender = (CusCellSelector_TuningParam)property;
                if (args.NewValue is CellControlProperties)
                {
                    string SenderStr = "(DEPENDENCY OBJECT) Sender is " + Parser_ObjectValue.GetSenderElementType(property);
                    InnerDebugPrint.LocationInfo("(DEPENDENCY OBJECT) Inner Event Handler //>> [" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // " + SenderStr);

                    CellControlProperties InnerCellProp = args.NewValue as CellControlProperties;

                    // Writing back the value just set does not re-enter this callback, because WPF
                    // only calls it when the value actually changes.
                    sender.InnerCellProp = InnerCellProp;

                    if (InnerCellProp == null)
                        return;

                    // Content is built only once per control. After that, each new value only
                    // updates what is already shown.
                    if (sender.SelectedCustomCellContent == null)
                    {
                        InnerDebugPrint.DescInfo("(DEPENDENCY OBJECT) CellContentControl [Not exist] >> Content Create");

                        // The presenter is cleared first so a failed build leaves it empty rather
                        // than showing stale content.
                        sender._contentPresenter_CellContent.Content = null;

                        ICellContentControl localCreate = null;

                        localCreate = CustomCellMethod.ContentBuild(sender.InnerCellProp.Type);

                        // If ContentBuild returns null for this Type, SelectedCustomCellContent
                        // stays null and the next value tries the build again.
                        if (localCreate != null)
                        {
                            sender.SelectedCustomCellContent = localCreate;

                            // CreateContent runs before the handler is attached, so any command
                            // event raised while the content initializes is not forwarded.
                            sender.SelectedCustomCellContent.CreateContent(sender.InnerCellProp);
                            sender.SelectedCustomCellContent.Evt_CustomCellCtrlCommand += sender.CellCtrlSelector_EventFromCellItem;
                            // The built content must derive from UserControl; otherwise this cast
                            // throws InvalidCastException.
                            sender._contentPresenter_CellContent.Content = (UserControl)sender.SelectedCustomCellContent;


                        }
                    }
                    else
                    {
                        InnerDebugPrint.DescInfo("(DEPENDENCY OBJECT) CellContentControl [EXIST] >> Value Update");

                        // Uses NotiReason.DISABLE, whereas UpdateCellProp uses NotiReason.COMMON
                        // for the same kind of update. Neither path raises the content's own
                        // callback event.
                        sender.SelectedCustomCellContent.Upload_CellObjectValue(isCallbackEventExposed: false, NotiReason.DISABLE, InnerCellProp.ObjectValue);
                    }
                }
            }

        }
        public ICellContentControl SelectedCustomCellContent { get; set; }

        public CusCellSelector_TuningParam()
        {
            InitializeComponent();
        }

        #region 3. METHOD

        /// <summary>
        /// Same build-or-update logic as the dependency property callback, for callers that hold
        /// the control directly, such as the variable table. selValue must not be null, because its
        /// Identity is read for the log before anything else.
        /// </summary>
        public void UpdateCellProp(CellControlProperties selValue)
        {
            InnerDebugPrint.LocationInfo("Method : " + System.Reflection.MethodBase.GetCurrentMethod().Name + " // ID : " + selValue.Identity);

            if (SelectedCustomCellContent != null)
            {
                InnerDebugPrint.DescInfo("CellContentControl [EXIST] >> Value Update");

                SelectedCustomCellContent.Upload_CellObjectValue(isCallbackEventExposed: false, NotiReason.COMMON, selValue.ObjectValue);
            }
            else
            {
                InnerDebugPrint.DescInfo("CellContentControl [Not exist] >> Content Create");

                _contentPresenter_CellContent.Content = null;

                ICellContentControl localCreate = null;

                localCreate = CustomCellMethod.ContentBuild(selValue.Type);

                if (localCreate != null)
                {
                    SelectedCustomCellContent = localCreate;

                    SelectedCustomCellContent.CreateContent(selValue);
                    SelectedCustomCellContent.Evt_CustomCellCtrlCommand += CellCtrlSelector_EventFromCellItem;
                    _contentPresenter_CellContent.Content = (UserControl)SelectedCustomCellContent;
                }
            }
        }
        /// <summary>
        /// Receives Evt_CustomCellCtrlCommand from the hosted content. Type checks here only affect
        /// the logging.
        /// </summary>
        private void CellCtrlSelector_EventFromCellItem(object sender, EventArgs e)
        {
            InnerDebugPrint.LocationInfo("CELL SELECTOR EVENT HANDLER !!", "Variables instance result update SEND");

            if (sender is ICellContentControl)
            {
                string contentName = ((sender as ICellContentControl).GetContentProperties()).Name;

                string SenderStr = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);
                InnerDebugPrint.LocationInfo("Inner Event Handler // [" + System.Reflection.MethodBase.GetCurrentMethod().Name + " (" + contentName + ")] // " + SenderStr);

                if (e is ICellUserControlEventArgs)
                {
                    InnerDebugPrint.DescInfo("Content-Identity : " + (e as ICellUserControlEventArgs).EvtSrcIdentityName +
                        " , Log : " + (e as ICellUserControlEventArgs).EvtLogString);
                }
                else
                {
                    InnerDebugPrint.DescInfo("Unknown Event Argument");
                }
            }

            // The event is forwarded even when the sender or the arguments are not the expected
            // cell types.
            CusDataItemTuningParamVariables tmp = CusDataItemTuningParamVariables.Instance;

            tmp.DataGridContent_ResultUpdate(sender, e);
        }
        #endregion 3. METHOD 

    }

}
