using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// The daemon panel of the selected device: the monitor its touches are mapped to, and a
    /// firmware reset. Its daemon requests (DaemonEvent.cs) go to the main window through
    /// Evt_MainComm_AdditionalRequest; the reset command goes to the device through
    /// Evt_ContentItem_CommunicationRequest.
    /// </summary>
    public partial class UC_DeviceSettingIPanel : UserControl
    {
        public event EventHandler Evt_MainComm_AdditionalRequest;
        public event EventHandler Evt_ContentItem_CommunicationRequest;

        public DevItemInfo DevItem { get; private set; }

        public UC_DeviceSettingIPanel(DevItemInfo devItem)
        {
            InitializeComponent();
            DevItem = devItem;
            _txtBlk_DevName.Text = "Device " + devItem.ID_ViewString + "[" + devItem.DevIconSpelling + "]";
            _cmbBox_MouseGenMonitor.ItemsSource = new MonitorInfos().getViewNames();
            _cmbBox_MouseGenMonitor.SelectedIndex = devItem.DevOprSetupItems.MouseGenMonitor_Idx;
        }

        /// <summary>
        /// Storing the mapping into the device (SilentMemoryWorker_Write) needs the daemon parameter
        /// table (DaemonParamGen), which the program does not hold, so this panel has no store and
        /// runs no silent worker.
        /// </summary>
        public bool IsDaemonSupport => false;

        public void DaemonParamStore_Start()
        {
        }

        public bool getDevSettingSilent_WorkerRunningState()
        {
            return false;
        }

        public bool getDevSettingWorkerRunningState()
        {
            return false;
        }

        public void DevSettingSilent_WorkerClear()
        {
        }

        /// <summary>
        /// Shows the target mapping of the device beside the one it runs with.
        /// </summary>
        public void ParameterMonitorSyncRun(string devPath, DevOprSetup target, DevOprSetup current)
        {
            DaemonUtility.MonitorSyncRunIndicate("Monitor Sync", devPath, target, true);
            current.DebugPrint("Device");
        }

        /// <summary>
        /// Writes the host SW_RESET command; the main window calls this after it stopped the views.
        /// </summary>
        public void ParamVariableControlWorkerSet_FwReset()
        {
            RequestCommunicationItem item = new RequestCommunicationItem(this, HostCommandControl.ADDRESS, ReqType.WRITE,
                HostCommandControl.SW_RESET.Length, HostCommandControl.SW_RESET.ToList(), null);
            Evt_ContentItem_CommunicationRequest?.Invoke(this, new RequestCommunicationEventArgs(item, Communication_Priorty.HIGHEST));
        }

        private void _cmbBox_MouseGenMonitor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_cmbBox_MouseGenMonitor.SelectedIndex < 0)
                return;

            DevOprSetup setup = new DevOprSetup();
            setup.MouseGenMonitor_Idx = _cmbBox_MouseGenMonitor.SelectedIndex;
            setup.DestScreenInfo = DaemonDestScreenInfos.GetScreenInfo(setup.MouseGenMonitor_Idx, "UC_DeviceSettingIPanel");
            Evt_MainComm_AdditionalRequest?.Invoke(this, new DaemonDevOprSetupItemUpdateRequest(setup, DevItem.DevPath));
        }

        private void _btn_FwReset_Click(object sender, RoutedEventArgs e)
        {
            Evt_MainComm_AdditionalRequest?.Invoke(this, new DaemonDevOprEventButtonOccurRequest(DaemonButtonEventType.FW_Reset, DevItem.DevPath));
        }
    }
}
