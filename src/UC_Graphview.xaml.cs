using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// GRAPH view: draws the ByteLength bytes at Address, read on every tick of Update_Interval
    /// seconds, with the item's graph settings.
    /// </summary>
    public partial class UC_Graphview : UserControl, ICustomContent_Control
    {
        private UiContentItemV6 UiLayoutData;
        private DispatcherTimer readTimer = new DispatcherTimer();

        public UC_Graphview(UiContentItemV6 layoutData)
        {
            this.Loaded += (s, e) => this.CustomControlLoaded = true;
            InitializeComponent();

            readTimer.Tick += (s, e) => Evt_ContentItem_CommunicationRequest?.Invoke(this, new RequestCommunicationEventArgs(
                new RequestCommunicationItem(this, UiLayoutData.Address, ReqType.READ, UiLayoutData.ByteLength, null, null), UiLayoutData.priorty));
            ContentItem_Refresh(layoutData);
        }

        private void _chkBox_AutoRunning_Checked(object sender, RoutedEventArgs e)
        {
            UiLayoutData.AutoRunning = _chkBox_AutoRunning.IsChecked == true;
            if (_chkBox_AutoRunning.IsChecked == true)
                readTimer.Start();
            else
                readTimer.Stop();
        }

        #region CustomContent Common Interface

        public string DevelopModeTag { get; set; }
        public bool CustomControlLoaded { get; set; }

        public event EventHandler Evt_ContentItem_ConfigUpdate;
        public event EventHandler Evt_ContentItem_CommunicationRequest;
        public event EventHandler Evt_MainComm_AdditionalRequest;

        /// <summary>
        /// Reads go through Evt_ContentItem_CommunicationRequest, so the view keeps no communicator.
        /// </summary>
        public void SetITouchDelegator(ITouch_Communicator d)
        {
        }

        public void SetUiLayoutDelegator(UiContentItemV6 _uiLayout)
        {
            this.UiLayoutData = _uiLayout;
        }

        public UiContentItemV6 GetUiContentItemDelegator()
        {
            return UiLayoutData;
        }

        /// <summary>
        /// Called on the communicator's thread; the graph control draws on its own dispatcher.
        /// </summary>
        public UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null)
        {
            ResultCommCompleteEventArgs result = arg as ResultCommCompleteEventArgs;
            if (result != null && result.isSuccess == Touch_Comm_result.SUCCESS)
            {
                _graphCtrl.GraphCtrl_DataUpload(result.Value);
            }
            return null;
        }

        public void ContentItem_WorkStop()
        {
            this.Dispatcher.BeginInvoke(new Action(() => _chkBox_AutoRunning.IsChecked = false));
        }

        public void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false)
        {
            this.SetUiLayoutDelegator(NewLayoutReg);
            readTimer.Interval = TimeSpan.FromSeconds(UiLayoutData.Update_Interval);
            _chkBox_AutoRunning.IsChecked = UiLayoutData.AutoRunning;

            _graphCtrl.GraphCtrl_ClearItems();
            _graphCtrl.GraphPropertiesUpload(new ManualGraphProperties()
            {
                UnitOfLength = UiLayoutData.Unit,
                sign = UiLayoutData.Graph_sign,
                NumberOfData = UiLayoutData.Graph_numberOfDataForTime,
                IsAuto = UiLayoutData.Graph_Range.IsAuto,
                Minimum = UiLayoutData.Graph_Range.Min,
                Maximum = UiLayoutData.Graph_Range.Max,
                KindOfChart = UiLayoutData.Graph_KindOfGraph,
                isShowLabel = UiLayoutData.Graph_IsShowLabel,
                isView3D = UiLayoutData.Graph_View3D,
                GraphType = UiLayoutData.Graph_Type,
                IsZigZag = UiLayoutData.Graph_ZigZag_Enable,
                ZigzagAxisName_Prefix = UiLayoutData.Graph_ZigzagAxisName_Prefix,
                ZigzagAxisName_Suffix = UiLayoutData.Graph_ZigzagAxisName_Suffix,
                UnitCount = UiLayoutData.Length,
                ByteLength = UiLayoutData.ByteLength,
                Description = UiLayoutData.Name,
            });
        }

        #endregion
    }
}
