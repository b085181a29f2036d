using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// SIMPLE view: reads Length units of Unit at Address on every tick of Update_Interval seconds
    /// and shows one value a line.
    /// </summary>
    public partial class UC_BasicView : UserControl, ICustomContent_Control
    {
        private UiContentItemV6 UiLayoutData;
        private DispatcherTimer readTimer = new DispatcherTimer();
        private DataParserClass DataParser = new DataParserClass();

        public UC_BasicView(UiContentItemV6 layoutData)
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

        private void ShowValues(List<byte> rawValues)
        {
            List<string> lines = new List<string>();
            List<int> values = DataParser.ParsingByteToUnit(rawValues, UiLayoutData.Unit);
            for (int i = 0; i < values.Count; i++)
            {
                lines.Add(string.Format("0x{0:X8} : ", UiLayoutData.Address + i * (int)UiLayoutData.Unit)
                    + DataParser.ValueToString(values[i], UiLayoutData.Simple_numberBase, UiLayoutData.Simple_sign, UiLayoutData.Unit));
            }
            _itemsCtrl_Values.ItemsSource = lines;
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
        /// Called on the communicator's thread.
        /// </summary>
        public UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null)
        {
            ResultCommCompleteEventArgs result = arg as ResultCommCompleteEventArgs;
            if (result != null && result.isSuccess == Touch_Comm_result.SUCCESS)
            {
                this.Dispatcher.BeginInvoke(new Action(() => ShowValues(result.Value)));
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
        }

        #endregion
    }
}
