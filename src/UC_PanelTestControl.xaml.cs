using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using Main_App.Std.Class;

namespace Main_App
{
    /// <summary>
    /// Panel test view: the panel-test workbook's settings are written to the device, the device
    /// runs a reference gathering or a mass-production test, its result buffers are read and
    /// appended to the Excel workbook of that test type, and the pass/fail of the panel is shown.
    /// </summary>
    public partial class UC_PanelTestControl : UserControl, ICustomContent_Control
    {
        private static readonly PanelTestType[] TestTypes = { PanelTestType.Reference_Gathering, PanelTestType.MassProduct_Test };

        private UiContentItemV6 UiLayoutData;
        private ITouch_Communicator touch_interface;
        private DataParserClass DataParser = new DataParserClass();

        private List<IDownloadWorker> WorkReserve = new List<IDownloadWorker>();
        private IDownloadWorker worker;

        /// <summary>
        /// One workbook per test type and panel layout: each test run adds its panel to it.
        /// </summary>
        private IPanelExcelBuild ExcelBuilder;
        private PanelTestType ExcelBuilderType;
        private PanelTestResultVariables PanelYield = new PanelTestResultVariables();
        private int PanelTestCount;

        private PanelTestResultReadWorker ResultReader;
        private PanelTestExcelRawBuildWorker ResultExporter;

        public string DevelopModeTag { get; set; }
        public bool CustomControlLoaded { get; set; }

        public event EventHandler Evt_ContentItem_ConfigUpdate;
        public event EventHandler Evt_ContentItem_CommunicationRequest;
        public event EventHandler Evt_MainComm_AdditionalRequest;

        public UC_PanelTestControl(UiContentItemV6 layoutData)
        {
            this.CustomControlLoaded = false;
            this.UiLayoutData = layoutData;
            this.Loaded += (s, e) => this.CustomControlLoaded = true;
            InitializeComponent();

            _cmb_TestType.ItemsSource = TestTypes;
            _cmb_TestType.SelectedItem = UiLayoutData.PanelTest_Type;
        }

        private void _cmb_TestType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UiLayoutData.PanelTest_Type = (PanelTestType)_cmb_TestType.SelectedItem;
            Evt_ContentItem_ConfigUpdate?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog() { Filter = "Panel test parameter|*.xlsx;*.xls|All files (*.*)|*.*" };
            string lastFile = UiLayoutData.ContentSetFileMgmt.PanelTestViewImport.PanelTestParamVariable;
            if (File.Exists(lastFile))
                dlg.InitialDirectory = Path.GetDirectoryName(lastFile);
            if (dlg.ShowDialog() != true)
                return;

            FileParsing_PanelTestParameter parser = new FileParsing_PanelTestParameter(dlg.FileName);
            parser.OnWorkerComplete += result => UiLayoutData.PanelTestParameter_List = result;
            parser.WorkerMethod();

            UiLayoutData.ManualPropSourceFile_PanelTestParam = dlg.FileName;
            UiLayoutData.ContentSetFileMgmt.PanelTestViewImport.PanelTestParamVariable = dlg.FileName;
            // The next test starts a new workbook for the (possibly new) panel.
            ExcelBuilder = null;
            Evt_ContentItem_ConfigUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The chain: the settings are written in the bootloader (PARAM_SET), a mass-production
        /// test first inserts the gathered references (REF_INSERT), the result buffer addresses
        /// are read, the test is started and waited for, its result buffers are read and added to
        /// the workbook.
        /// </summary>
        private void ButtonStart_Click(object sender, RoutedEventArgs e)
        {
            if (this.touch_interface == null)
            {
                UtilityMethod.DeviceNotConnectMessageBoxOut(this);
                return;
            }

            PanelTestType testType = UiLayoutData.PanelTest_Type;
            PanelBasicInfo basicInfo = new PanelBasicInfo();
            List<BinWrite_info> settings = new List<BinWrite_info>();
            List<ParamStream> resultAddressItems = new List<ParamStream>();
            ParamStream doneStream = null;
            foreach (KeyValuePair<string, ParamStream> item in UiLayoutData.PanelTestParameter_List.getList())
            {
                ParamStream p = item.Value;
                basicInfo.setPanelBasicInfo(item.Key, p);
                // Result words (PanelResult, NearFarResult) have no write form and are not written.
                byte[] data = ParameterParser.getObjectValueToWriteValue(p, PARAM_AREA_SEL.Ram);
                if (data != null)
                    settings.Add(new BinWrite_info() { wrData = data, Dest_Addr = p.Addr.Apply });
                if (p.Type > ParamValueType.AddrStart && p.Type < ParamValueType.AddrEnd)
                    resultAddressItems.Add(p);
                if (p.Type == ParamValueType.PanelResult)
                    doneStream = p;
            }
            if (doneStream == null)
            {
                MessageBox.Show("The panel test parameters have no " + ParamValueType.PanelResult + " item.", "Panel Test", MessageBoxButton.OK);
                return;
            }

            string[] folders = PanelTestFolders();
            if (ExcelBuilder == null || ExcelBuilderType != testType)
            {
                ExcelBuilder = (testType == PanelTestType.Reference_Gathering)
                    ? (IPanelExcelBuild)new ExcelBuilder_ReferenceNPOI(basicInfo, folders[0], folders[1])
                    : new ExcelBuilder_TestResultNPOI(basicInfo, folders[2], folders[3]);
                ExcelBuilderType = testType;
                PanelTestCount = 0;
                PanelYield = new PanelTestResultVariables();

                bool formBuilt = false;
                PanelTestWorker_ExcelFormBuilder form = new PanelTestWorker_ExcelFormBuilder(ExcelBuilder);
                form.OnWorkerComplete += result => formBuilt = result;
                form.WorkerMethod();
                if (!formBuilt)
                    ExcelBuilder = null;
            }

            FlashAccess_CommonProp setProp = new FlashAccess_CommonProp()
            {
                PrepareOpt = { NextMode = FLASH_RUN_MODE.BOOTLOADER, RstType = CPU_RESET_MODE.PULSE, Remap = RemapStatus.REMAP_FLASH },
                TargetDevCtrlProp = ConnDevPropMethod.GetDevProp(touch_interface),
            };
            List<IDownloadWorker> chain = new List<IDownloadWorker>();
            chain.Add(new PanelTestPropertiesSetWorker(PanelSetOp.PARAM_SET, settings, setProp) { PrepareWorkRun = true });
            if (testType == PanelTestType.MassProduct_Test)
            {
                List<int> refValues = new List<int>();
                FileParsing_PanelRefData refParser = new FileParsing_PanelRefData(Path.Combine(folders[0], PANEL_EXCEL_BUILDER.REF_GATHER_FILE_NAME + PANEL_EXCEL_BUILDER.OUTPUT_FILE_EXTENSION), PANEL_EXCEL_BUILDER.REF_GATHER_DATA_SHEET_NAME, basicInfo);
                refParser.OnWorkerComplete += result => refValues = result;
                refParser.WorkerMethod();
                BinWrite_info refInsert = new BinWrite_info() { wrData = DataParser.ParsingUnitToByte(refValues, NumberOfBytes.HWORD).ToArray(), Dest_Addr = basicInfo.RefBuffAddress };
                chain.Add(new PanelTestPropertiesSetWorker(PanelSetOp.REF_INSERT, new List<BinWrite_info>() { refInsert }, setProp));
            }
            PanelTestResultAddressSetWorker addressWorker = new PanelTestResultAddressSetWorker(resultAddressItems);
            addressWorker.setBasicInfo(basicInfo);
            chain.Add(addressWorker);
            chain.Add(new RamWorkerWrite_HostCmd(HostCommandControl.ADDRESS, (testType == PanelTestType.Reference_Gathering) ? HostCommandControl.DO_PANEL_REF_GATHERING : HostCommandControl.DO_PANEL_TEST));
            chain.Add(new PanelTestDoneCheckWorker(doneStream));
            ResultReader = new PanelTestResultReadWorker(testType);
            chain.Add(ResultReader);
            ResultExporter = new PanelTestExcelRawBuildWorker(PanelTestCount + 1);
            ResultExporter.ExcelBuilderUpdate(ExcelBuilder);
            chain.Add(ResultExporter);

            loadingProgressBar.Foreground = System.Windows.Media.Brushes.Green;
            UpdateUserControls(false);
            WorkerChain_Start(chain);
        }

        /// <summary>
        /// The reference folder, its backup, the result folder and its backup of the account's
        /// folder set, chosen as the main window chooses its folders.
        /// </summary>
        private string[] PanelTestFolders()
        {
            switch (UiLayoutData.UserAccount)
            {
                case UserAccount.ADMIN:
                case UserAccount.BEGIN_CUSTOMER:
                    return new[] { StudioFolderDef_Admin.DEPTH_REF, StudioFolderDef_Admin.DEPTH_REF_BACKUP, StudioFolderDef_Admin.DEPTH_PANEL_RESULT, StudioFolderDef_Admin.DEPTH_PANEL_RESULT_BACKUP };
                case UserAccount.CUSTOMER:
                    return new[] { StudioFolderDef_Customer.DEPTH_REF, StudioFolderDef_Customer.DEPTH_REF_BACKUP, StudioFolderDef_Customer.DEPTH_PANEL_RESULT, StudioFolderDef_Customer.DEPTH_PANEL_RESULT_BACKUP };
                default:
                    return new[] { StudioFolderDef_EndCustomer.DEPTH_REF, StudioFolderDef_EndCustomer.DEPTH_REF_BACKUP, StudioFolderDef_EndCustomer.DEPTH_PANEL_RESULT, StudioFolderDef_EndCustomer.DEPTH_PANEL_RESULT_BACKUP };
            }
        }

        #region Worker chain

        /// <summary>
        /// Hot-plug scanning is paused before the first step and resumed after the last.
        /// </summary>
        private void WorkerChain_Start(List<IDownloadWorker> chain)
        {
            Evt_MainComm_AdditionalRequest?.Invoke(this, new RequestDownloadWorkerStatus(true));
            WorkReserve = chain;
            WorkerStartNext();
        }

        private void WorkerStartNext()
        {
            worker = WorkReserve[0];
            WorkReserve.RemoveAt(0);
            worker.SetProgressBar(loadingProgressBar);
            worker.SetTouch_Interface(touch_interface);
            worker.OnWorkerComplete += worker_OnWorkerComplete;
            worker.OnWorkerRequest += worker_OnWorkerRequest;
            worker.evt_MainCommandRequest += Evt_MainComm_Request;
            new Thread(worker.Do).Start();
        }

        private void worker_OnWorkerRequest(object sender, EventArgs e)
        {
            RequestCommunicationItem args = e as RequestCommunicationItem;
            Evt_ContentItem_CommunicationRequest?.Invoke(this, new RequestCommunicationEventArgs(
                new RequestCommunicationItem(this, args.address, args.rw, args.byteLength, args.writeData, args),
                Communication_Priorty.HIGHEST));
        }

        /// <summary>
        /// Runs on the finishing worker's thread. Each step hands what it found to the step that
        /// needs it; on success the next starts, otherwise the chain ends.
        /// </summary>
        private void worker_OnWorkerComplete(object sender, EventArgs e)
        {
            WorkerResult result = e as WorkerResult;
            bool success = (result.IsSuccess == Touch_Comm_result.SUCCESS);

            if (success && sender is PanelTestResultAddressSetWorker)
            {
                ResultReader.ResultSourceUpdate((sender as PanelTestResultAddressSetWorker).resultAddressList);
            }
            else if (success && sender is PanelTestDoneCheckWorker)
            {
                PanelTestStatus status = new PanelTestStatus(BitConverter.ToUInt32(result.resultData, 0));
                PanelTestYield yield = PanelYield.getYieldResultItem(++PanelTestCount, status);
                ResultExporter.YieldUpdate(PanelYield);

                string text = string.Format("{0} #{1} : {2}   (Pass {3} / Total {4}, {5:F1} %)",
                    UiLayoutData.PanelTest_Type, PanelTestCount, status.getIsSuccess() ? "PASS" : "FAIL",
                    yield.PassCount, yield.TotalCount, yield.Yield);
                this.Dispatcher.BeginInvoke(new Action(() => _txt_Result.Text = text));
            }
            else if (success && sender is PanelTestResultReadWorker)
            {
                ResultExporter.ResultInfoUpdate(ResultReader.PanelResultData);
            }

            if (success && WorkReserve.Count > 0)
            {
                WorkerStartNext();
                return;
            }

            WorkReserve.Clear();
            worker = null;
            this.Evt_MainComm_AdditionalRequest?.Invoke(sender, new RequestHotPlugThreadEnable(true, true));
            this.Evt_MainComm_AdditionalRequest?.Invoke(sender, new RequestDownloadWorkerStatus(false));
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                loadingProgressBar.Foreground = success ? System.Windows.Media.Brushes.Green : System.Windows.Media.Brushes.Red;
                if (!success)
                    _txt_Result.Text += Environment.NewLine + sender.GetType().Name + " : " + result.IsSuccess;
            }));
            UpdateUserControls(true);
        }

        /// <summary>
        /// Worker side-requests go to the main window with the worker as sender, which the main
        /// window signals back.
        /// </summary>
        public void Evt_MainComm_Request(object sender, EventArgs e)
        {
            Evt_MainComm_AdditionalRequest?.Invoke(sender, e);
        }

        private void UpdateUserControls(bool en)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                ButtonOpen.IsEnabled = en;
                ButtonStart.IsEnabled = en;
                _cmb_TestType.IsEnabled = en;
            }));
        }

        #endregion

        public UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null)
        {
            if (arg is ResultCommCompleteEventArgs && worker != null)
                worker.SetResult(arg);
            return null;
        }

        public void SetITouchDelegator(ITouch_Communicator d)
        {
            if (d != null)
                this.touch_interface = d;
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
        /// Drops the steps still queued and asks the running one to stop.
        /// </summary>
        public void ContentItem_WorkStop()
        {
            WorkReserve.Clear();
            if (worker != null)
                worker.RequestStop();
        }

        public void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false)
        {
            this.SetUiLayoutDelegator(NewLayoutReg);
        }
    }
}
