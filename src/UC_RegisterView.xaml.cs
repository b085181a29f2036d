using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Main_App
{
    /// <summary>
    /// Register view: the registers of a register-map workbook in a grid, read from the device
    /// with one read per run of consecutive 32-bit registers, and an edited value written back to
    /// its register.
    /// </summary>
    public partial class UC_RegisterView : UserControl, ICustomContent_Control
    {
        private const int REGISTER_BYTES = 4;

        private UiContentItemV6 UiLayoutData;
        private DataParserClass DataParser = new DataParserClass();

        public string DevelopModeTag { get; set; }
        public bool CustomControlLoaded { get; set; }

        public event EventHandler Evt_ContentItem_ConfigUpdate;
        public event EventHandler Evt_ContentItem_CommunicationRequest;
        public event EventHandler Evt_MainComm_AdditionalRequest;

        /// <summary>
        /// The grid is built at once from the registers the item kept from its last workbook.
        /// </summary>
        public UC_RegisterView(UiContentItemV6 layoutData)
        {
            this.CustomControlLoaded = false;
            this.UiLayoutData = layoutData;
            this.Loaded += (s, e) => this.CustomControlLoaded = true;
            InitializeComponent();

            RegisterGridBuild();
        }

        private void RegisterGridBuild()
        {
            List<RegisterItem> rows = new List<RegisterItem>();
            foreach (CustomProperty reg in UiLayoutData.Register_List.getList().Values)
            {
                rows.Add(RegDataGridConverter.RegisterItemToGridItem(reg, rows.Count + 1));
            }
            _uc_RegGrid.DataGridContentBuild(UiLayoutData.ManualPropSourceFile_Register, rows);
        }

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog() { Filter = "Register map|*.xlsx;*.xls|All files (*.*)|*.*" };
            string lastFile = UiLayoutData.ContentSetFileMgmt.RegViewImport.RegisterFile;
            if (File.Exists(lastFile))
                dlg.InitialDirectory = Path.GetDirectoryName(lastFile);

            if (dlg.ShowDialog() != true)
                return;

            FileParsing_RegisterMap parser = new FileParsing_RegisterMap(dlg.FileName);
            parser.OnWorkerComplete += result => UiLayoutData.Register_List = result;
            parser.WorkerMethod();

            UiLayoutData.ManualPropSourceFile_Register = dlg.FileName;
            UiLayoutData.ContentSetFileMgmt.RegViewImport.RegisterFile = dlg.FileName;
            RegisterGridBuild();
            Evt_ContentItem_ConfigUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Registers in address order are grouped while each one follows the last by one register;
        /// each group is one read.
        /// </summary>
        private void ButtonRead_Click(object sender, RoutedEventArgs e)
        {
            RegisterAddressStep_Group group = null;
            List<RegisterAddressStep_Group> groups = new List<RegisterAddressStep_Group>();
            foreach (CustomProperty reg in UiLayoutData.Register_List.getList().Values.OrderBy(r => r.address))
            {
                if (group == null || reg.address != group.StartAddr + group.Count * REGISTER_BYTES)
                {
                    group = new RegisterAddressStep_Group(reg.address);
                    groups.Add(group);
                }
                group.Count++;
            }

            foreach (RegisterAddressStep_Group readGroup in groups)
            {
                SendRequest(readGroup.StartAddr, ReqType.READ, (int)readGroup.Count * REGISTER_BYTES, null);
            }
        }

        private void SendRequest(uint address, ReqType rw, int byteLength, List<byte> writeData)
        {
            Evt_ContentItem_CommunicationRequest?.Invoke(this, new RequestCommunicationEventArgs(
                new RequestCommunicationItem(this, address, rw, byteLength, writeData, null), UiLayoutData.priorty));
        }

        /// <summary>
        /// Enter (or Tab) in a writable cell gives WRITE_CMD: the value is kept in the grid and
        /// written to the row's register. The bit-picker syncs go back into the grid.
        /// </summary>
        private void RegGrid_ContentControlResult(object sender, EventArgs e)
        {
            if (e is CUC_ControlValueUpdateResult)
            {
                CUC_ControlValueUpdateResult result = e as CUC_ControlValueUpdateResult;
                if (result.IsSuccess && result.UpdateReason == NotiReason.WRITE_CMD && result.NewObjectValue is uint)
                {
                    _uc_RegGrid.SetValue(result.EvtSrcIdentityName, result.NewObjectValue, false);
                    RegisterItem row = _uc_RegGrid.GetVariable(result.EvtSrcIdentityName);
                    if (row != null)
                    {
                        List<byte> data = DataParser.ParsingUint32ToByte((uint)result.NewObjectValue, NumberOfBytes.WORD);
                        SendRequest(row.Address, ReqType.WRITE, REGISTER_BYTES, data);
                    }
                }
            }
            else if (e is CUC_BitPickerToCellContentSyncRequest)
            {
                CUC_BitPickerToCellContentSyncRequest sync = e as CUC_BitPickerToCellContentSyncRequest;
                _uc_RegGrid.SetValue(sync.EvtSrcIdentityName, sync.NewHexValue, true);
            }
            else if (e is CUC_CellToBitPickerSyncRequest)
            {
                CUC_CellToBitPickerSyncRequest sync = e as CUC_CellToBitPickerSyncRequest;
                _uc_RegGrid.SetBitPickerValue(sync.EvtSrcIdentityName, sync.NewHexValue);
            }
        }

        /// <summary>
        /// Called on the communicator's thread: a successful read fills the rows of the registers
        /// it covered.
        /// </summary>
        public UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null)
        {
            if (arg is ResultCommCompleteEventArgs)
            {
                ResultCommCompleteEventArgs args = arg as ResultCommCompleteEventArgs;
                if (args.requestedItem.rw == ReqType.READ && args.isSuccess == Touch_Comm_result.SUCCESS)
                {
                    Dictionary<uint, uint> values = RegDataGridConverter.Get_ValueByAddress(args.requestedItem.address, args.Value, REGISTER_BYTES);
                    this.Dispatcher.BeginInvoke(new Action(() => _uc_RegGrid.ContentUpload(values)));
                }
            }
            return null;
        }

        /// <summary>
        /// Requests go through Evt_ContentItem_CommunicationRequest, so the view keeps no communicator.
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
        /// Reads are sent on demand only, so there is nothing running to stop.
        /// </summary>
        public void ContentItem_WorkStop()
        {
        }

        public void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false)
        {
            this.SetUiLayoutDelegator(NewLayoutReg);
            RegisterGridBuild();
        }
    }
}
