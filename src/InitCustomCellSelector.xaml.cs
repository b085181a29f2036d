/*
 * Hosts one cell content control inside a content presenter. The control is built from the first
 * CellControlProperties value that arrives, and later values only push a new object value into it.
 * Values come through the InnerCellProp dependency property, whose change callback does the work,
 * or through a direct call to UpdateCellProp. Both paths build content with
 * CustomCellMethod.ContentBuild by the value's Type, call CreateContent, subscribe to its command
 * event and show it. On updates they pass NotiReason.DISABLE and NotiReason.COMMON respectively.
 * Command events from the content are forwarded to the shared InitialCustomDataItemVariables
 * instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Main_App
{
    /// <summary>
    /// InitCustomCellSelector.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class InitCustomCellSelector : UserControl, INotifyPropertyChanged, ISelectorCustomCell
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local before the null check, so the delegate invoked is the
        /// one that was checked even if a subscriber is removed in between.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }                 
        }

        //  Cell View contents :
        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "CELL_SELECTOR";
        public static readonly int DEPTH_IS = 3;

        /// <summary>
        /// Static, so one logger with this class name and depth 3 is shared by every selector
        /// instance.
        /// </summary>
        private static InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.UC_DATAGRID_CELL_SELECTOR, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);
        //  ---------------------

        //  UI Logic binding section
        //  1. Data binding
        //1-1. Dependency Property
        //      using DependencyProperty
        public static readonly DependencyProperty CurrCreatorValueProperty = DependencyProperty.Register("InnerCellProp", typeof(CellControlProperties), typeof(InitCustomCellSelector),
                new UIPropertyMetadata(new CellControlProperties(), new PropertyChangedCallback(CurrCreatorValueChangedCallBack)));
        /// <summary>
        /// Its default is a single CellControlProperties created at registration and shared by
        /// every instance that has not been given its own value.
        /// </summary>
        public CellControlProperties InnerCellProp
        {
            get { return (CellControlProperties)GetValue(CurrCreatorValueProperty); }
            set { SetValue(CurrCreatorValueProperty, value); }
        }
              
        /// <summary>
        /// WPF calls this only when InnerCellProp changes to a different value. A null new value
        /// fails the type test below, so it leaves the existing content untouched.
        /// </summary>
        private static void CurrCreatorValueChangedCallBack(DependencyObject property, DependencyPropertyChangedEventArgs args)
        { 
            
            if (property is InitCustomCellSelector)
            {
                InitCustomCellSelector cellSelectorControl = (InitCustomCellSelector)property;

                if (args.NewValue is CellControlProperties)
                {
                    String senderTypeStr = "(DEPENDENCY OBJECT) Sender is " + Parser_ObjectValue.GetSenderElementType(property);

                    InnerDebugPrint.LocationInfo("(DEPENDENCY OBJECT) Inner Event Handler //>> [" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                        "] // " + senderTypeStr);
                    CellControlProperties currValue = args.NewValue as CellControlProperties;

                    cellSelectorControl.InnerCellProp = currValue;

                    if (currValue == null)
                        return;

                    // The first value fixes the content type: once content exists, later values
                    // with another Type only update the value and never rebuild the content.
                    if (cellSelectorControl.SelectedCustomCellContent == null)
                    {
                        InnerDebugPrint.DescInfo("(DEPENDENCY OBJECT) CellContentControl [Not exist] >> Content Create", "");
                        // The presenter is cleared before building. If ContentBuild returns null
                        // for the Type, the cell stays empty and SelectedCustomCellContent stays
                        // null, so the next value tries creation again.
                        cellSelectorControl._contentPresenter_CellContent.Content = null;

                        ICellContentControl newContent = null;

                        newContent = CustomCellMethod.ContentBuild(cellSelectorControl.InnerCellProp.Type);

                        if (newContent != null)
                        {
                            cellSelectorControl.SelectedCustomCellContent = newContent;
                            cellSelectorControl.SelectedCustomCellContent.CreateContent(cellSelectorControl.InnerCellProp);
                            // The handler is subscribed only after CreateContent has run, so
                            // commands raised during CreateContent are not forwarded.
                            cellSelectorControl.SelectedCustomCellContent.Evt_CustomCellCtrlCommand += cellSelectorControl.CellCtrlSelector_EventFromCellItem;

                            cellSelectorControl._contentPresenter_CellContent.Content = cellSelectorControl.SelectedCustomCellContent as UserControl;
                        }
                    }
                    else
                    {
                        InnerDebugPrint.DescInfo("(DEPENDENCY OBJECT) CellContentControl [EXIST] >> Value Update", "");
                        // Only ObjectValue is passed on; other fields of the new value, such as
                        // Name or Type, do not reach the existing content.
                        cellSelectorControl.SelectedCustomCellContent.Upload_CellObjectValue(false, NotiReason.DISABLE, currValue.ObjectValue);
                    }

                }
            }
            
        }
        //1-2. UI Logic instance pointer
        public ICellContentControl SelectedCustomCellContent { get;  set; }
        //  -----------------

        public InitCustomCellSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// selValue must not be null, because its Identity is read for the log first. Unlike the
        /// property path, it does not store selValue in InnerCellProp.
        /// </summary>
        public void UpdateCellProp(CellControlProperties selValue)
        {
            InnerDebugPrint.LocationInfo("Method : " + System.Reflection.MethodBase.GetCurrentMethod().Name + " // ID : " + selValue.Identity);

            if (SelectedCustomCellContent != null)
            {
                InnerDebugPrint.DescInfo("CellContentControl [EXIST] >> Value Update", "");
                SelectedCustomCellContent.Upload_CellObjectValue(false, NotiReason.COMMON, selValue.ObjectValue);
               
            }
            else
            {
                InnerDebugPrint.DescInfo("CellContentControl [Not exist] >> Content Create", "");
                _contentPresenter_CellContent.Content = null;

                ICellContentControl newContent = null;

                newContent = CustomCellMethod.ContentBuild(selValue.Type);

                if (newContent != null)
                {
                    SelectedCustomCellContent = newContent;
                    SelectedCustomCellContent.CreateContent(selValue);
                    SelectedCustomCellContent.Evt_CustomCellCtrlCommand += CellCtrlSelector_EventFromCellItem;

                    _contentPresenter_CellContent.Content = SelectedCustomCellContent as UserControl;
                }
            }

        }

        /// <summary>
        /// Logging happens only for ICellContentControl senders, but the forward at the end runs
        /// for every sender and argument type.
        /// </summary>
        private void CellCtrlSelector_EventFromCellItem(object sender, EventArgs e)
        {
            InnerDebugPrint.LocationInfo("CELL SELECTOR EVENT HANDLER !!", "Variables instance result update SEND");

            if (sender is ICellContentControl)
            {
                String senderNameStr = (sender as ICellContentControl).GetContentProperties().Name;

                String senderTypeStr = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);

                InnerDebugPrint.LocationInfo("Inner Event Handler // [" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                    " (" + senderNameStr + ")] // " + senderTypeStr);

                if (e is ICellUserControlEventArgs)
                {
                    InnerDebugPrint.DescInfo("Content-Identity : " + ((ICellUserControlEventArgs)e).EvtSrcIdentityName + " , Log : " + ((ICellUserControlEventArgs)e).EvtLogString);
                }
                else
                {
                    InnerDebugPrint.DescInfo("Unknown Event Argument", "");
                }
            }

            InitialCustomDataItemVariables.Instance.DataGridContent_ResultUpdate(sender, e);
        }

    }
}
