using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Main_App
{
    /// <summary>
    /// Tuning-parameter view: the parameters of a tuning-parameter workbook in a grid, all read
    /// from the device RAM in one block, an edited one written to RAM followed by the parameter
    /// re-init host command, and a text export of the list.
    /// </summary>
    public partial class UC_ParameterControl : UserControl, ICustomContent_Control
    {
        private UiContentItemV6 UiLayoutData;
        private ITouch_Communicator touch_interface;

        private List<IDownloadWorker> WorkReserve = new List<IDownloadWorker>();
        private IDownloadWorker worker;

        public string DevelopModeTag { get; set; }
        public bool CustomControlLoaded { get; set; }

        public event EventHandler Evt_ContentItem_ConfigUpdate;
        public event EventHandler Evt_ContentItem_CommunicationRequest;
        public event EventHandler Evt_MainComm_AdditionalRequest;

        public UC_ParameterControl(UiContentItemV6 layoutData, string tuningParamVer)
        {
            this.CustomControlLoaded = false;
            this.UiLayoutData = layoutData;
            this.Loaded += (s, e) => this.CustomControlLoaded = true;
            InitializeComponent();

            if (UiLayoutData.Parameter_List.ItemCount > 0)
                ParamGridBuild();
        }

        /// <summary>
        /// The grid's data set is shared by all parameter views, and each build subscribes its
        /// cell handler once more, so it is built only when the parameter list changes.
        /// </summary>
        private void ParamGridBuild()
        {
            List<CustomDataGridItem> rows = UiLayoutData.Parameter_List.getList().Values
                                            .Select(DataGridCvt_TuningParam.TuningParamToGridItem)
                                            .Where(row => row != null).ToList();
            _uc_ParamGrid.DataGridContentBuild(rows);
        }

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog() { Filter = "Tuning parameter|*.xlsx;*.xls|All files (*.*)|*.*" };
            string lastFile = UiLayoutData.ContentSetFileMgmt.TunningParamViewImport.TunningParamVariable;
            if (File.Exists(lastFile))
                dlg.InitialDirectory = Path.GetDirectoryName(lastFile);

            if (dlg.ShowDialog() != true)
                return;

            bool parsed = false;
            FileParsing_TuningParameter parser = new FileParsing_TuningParameter(dlg.FileName);
            parser.OnWorkerComplete += (result, isSuccess, desc) =>
            {
                parsed = isSuccess;
                if (isSuccess)
                    UiLayoutData.Parameter_List = result;
            };
            parser.WorkerMethod();
            if (!parsed)
                return;

            UiLayoutData.ManualPropSourceFile_TuningParam = dlg.FileName;
            UiLayoutData.ContentSetFileMgmt.TunningParamViewImport.TunningParamVariable = dlg.FileName;
            ParamGridBuild();
            Evt_ContentItem_ConfigUpdate?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonRead_Click(object sender, RoutedEventArgs e)
        {
            if (UiLayoutData.Parameter_List.ItemCount > 0)
                WorkerChain_Add(new RamWorkerRead_AllOfParameter(PARAM_AREA_SEL.Ram, UiLayoutData.Parameter_List));
        }

        /// <summary>
        /// Writes every parameter of the selected sheet as an aligned text line, after the header
        /// line.
        /// </summary>
        private void ButtonExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog() { Filter = "Text file|*.txt|All files (*.*)|*.*", FileName = "TuningParameter.txt" };
            string lastFile = UiLayoutData.ContentSetFileMgmt.TunningParamViewExport.TunningParamVariable;
            if (File.Exists(lastFile))
                dlg.FileName = lastFile;

            if (dlg.ShowDialog() != true)
                return;

            ParamTextWriterVariable writer = new ParamTextWriterVariable(true);
            Dictionary<string, ParamStream> parameters = UiLayoutData.Parameter_List.getList();
            foreach (ParamStream p in parameters.Values)
                writer.StreamAdd(p);

            List<string> lines = new List<string>() { writer.StreamFormOut() };
            lines.AddRange(parameters.Keys.Select(writer.StreamOut));
            File.WriteAllLines(dlg.FileName, lines);

            UiLayoutData.ContentSetFileMgmt.TunningParamViewExport.TunningParamVariable = dlg.FileName;
            Evt_ContentItem_ConfigUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A cell reports its value on Enter and when it loses focus; only a value that differs
        /// from the parameter's is written, then the device re-inits its parameters.
        /// </summary>
        private void ParamGrid_ContentControlResult(object sender, EventArgs e)
        {
            CUC_ControlValueUpdateResult result = e as CUC_ControlValueUpdateResult;
            if (result == null || !result.IsSuccess)
                return;

            ParamStream param = UiLayoutData.Parameter_List.GetParamStream(result.EvtSrcIdentityName);
            CustomDataGridItem row = _uc_ParamGrid.GetValue(result.EvtSrcIdentityName);
            if (param == null || row == null)
                return;

            object value = DataGridCvt_TuningParam.DataGridObjectToVariableObject(row, result.NewObjectValue, param);
            if (value == null || value.Equals(param.objVal))
                return;

            UiLayoutData.Parameter_List.SetParamStream(result.EvtSrcIdentityName, value);
            BinWrite_info write = new BinWrite_info()
            {
                wrData = ParameterParser.getObjectValueToWriteValue(param, PARAM_AREA_SEL.Ram),
                Dest_Addr = param.Addr.Apply,
            };
            WorkerChain_Add(new RamWorkerPartialWrite(new List<BinWrite_info>() { write }),
                            new RamWorkerWrite_HostCmd(HostCommandControl.ADDRESS, HostCommandControl.DO_PARAM_REINIT));
        }

        /// <summary>
        /// The whole parameter block was read from the first parameter's address; each parameter
        /// takes its bytes at its own offset into it.
        /// </summary>
        private void ParametersUpdate(byte[] block)
        {
            uint start = UiLayoutData.Parameter_List.getStartAddress().Apply;
            Dictionary<string, object> gridValues = new Dictionary<string, object>();
            foreach (KeyValuePair<string, ParamStream> item in UiLayoutData.Parameter_List.getList())
            {
                ParamStream p = item.Value;
                byte[] bytes = block.Skip((int)(p.Addr.Apply - start)).Take(p.ByteSize).ToArray();
                UiLayoutData.Parameter_List.SetParamStream(item.Key, ParameterParser.ByteArrayToParamObjectValue(p, bytes));
                gridValues.Add(item.Key, DataGridCvt_TuningParam.VariableObjectToDataGridObject(DataGridCvt_TuningParam.GetCellType(p.Type), p));
            }
            this.Dispatcher.BeginInvoke(new Action(() => _uc_ParamGrid.SetValues(gridValues, true)));
        }

        #region Worker chain

        /// <summary>
        /// Steps are queued; the next starts when the running one succeeds.
        /// </summary>
        private void WorkerChain_Add(params IDownloadWorker[] steps)
        {
            lock (WorkReserve)
            {
                WorkReserve.AddRange(steps);
                if (worker == null)
                    WorkerStartNext();
            }
        }

        private void WorkerStartNext()
        {
            worker = WorkReserve[0];
            WorkReserve.RemoveAt(0);
            worker.SetTouch_Interface(touch_interface);
            worker.OnWorkerComplete += worker_OnWorkerComplete;
            worker.OnWorkerRequest += worker_OnWorkerRequest;
            worker.evt_MainCommandRequest += Evt_MainComm_Request;
            new Thread(worker.Do).Start();
        }

        /// <summary>
        /// The worker's request goes to the main window with the worker's item as extendInfo, so
        /// the result finds its way back through SetResultOfCommunication.
        /// </summary>
        private void worker_OnWorkerRequest(object sender, EventArgs e)
        {
            RequestCommunicationItem args = e as RequestCommunicationItem;
            Evt_ContentItem_CommunicationRequest?.Invoke(this, new RequestCommunicationEventArgs(
                new RequestCommunicationItem(this, args.address, args.rw, args.byteLength, args.writeData, args),
                Communication_Priorty.HIGHEST));
        }

        /// <summary>
        /// Runs on the finishing worker's thread. A failure drops the steps still queued.
        /// </summary>
        private void worker_OnWorkerComplete(object sender, EventArgs e)
        {
            WorkerResult result = e as WorkerResult;
            if (sender is RamWorkerRead_AllOfParameter && result.IsSuccess == Touch_Comm_result.SUCCESS)
                ParametersUpdate(result.resultData);

            string status = sender.GetType().Name + " : " + Enum.GetName(typeof(Touch_Comm_result), result.IsSuccess);
            this.Dispatcher.BeginInvoke(new Action(() => _txt_Status.Text = status));

            lock (WorkReserve)
            {
                worker = null;
                if (result.IsSuccess != Touch_Comm_result.SUCCESS)
                    WorkReserve.Clear();
                else if (WorkReserve.Count > 0)
                    WorkerStartNext();
            }
        }

        /// <summary>
        /// Worker side-requests go to the main window with the worker as sender, which the main
        /// window signals back.
        /// </summary>
        public void Evt_MainComm_Request(object sender, EventArgs e)
        {
            Evt_MainComm_AdditionalRequest?.Invoke(sender, e);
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

        public void ContentItem_WorkStop()
        {
            lock (WorkReserve)
            {
                WorkReserve.Clear();
                if (worker != null)
                    worker.RequestStop();
            }
        }

        public void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false)
        {
            this.SetUiLayoutDelegator(NewLayoutReg);
        }
    }
}
