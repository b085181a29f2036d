using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Main_App
{
    /// <summary>
    /// Firmware download view: UC_SimpleDownloadView's Open/Write/Stop with the options of the
    /// WriterRegister it is given (erase before the write, verify after it, the file name kept in
    /// the register), plus a whole-flash Erase and a whole-flash Read saved to a binary file.
    /// </summary>
    public partial class UC_DownloadView : UserControl, ICustomContent_Control
    {
        public bool CustomControlLoaded { get; set; }
        public string DevelopModeTag { get; set; }

        private byte[] byteArrayforHexFile;
        private WriterRegister writeRegister;
        private bool isReload;
        private string ReadExportFileName;

        private List<IDownloadWorker> WorkReserve = new List<IDownloadWorker>();
        private IDownloadWorker worker;
        private ITouch_Communicator touch_interface;
        private UiContentItemV6 UiLayoutData;

        public event EventHandler Evt_ContentItem_ConfigUpdate;
        public event EventHandler Evt_ContentItem_CommunicationRequest;
        public event EventHandler Evt_MainComm_AdditionalRequest;

        /// <summary>
        /// The register is the layout map's own, so the file chosen here is saved with the map; a
        /// file kept from an earlier session is read again at write time.
        /// </summary>
        public UC_DownloadView(WriterRegister writerRegister, UiContentItemV6 layoutData, ITouch_Communicator input_inter)
        {
            this.CustomControlLoaded = false;
            this.writeRegister = writerRegister;
            this.touch_interface = input_inter;
            this.Loaded += (s, e) => this.CustomControlLoaded = true;
            this.isReload = true;
            InitializeComponent();

            this.loadingProgressBar.Tag = "";
            this.DataContext = writerRegister;
            this.SetUiLayoutDelegator(layoutData);
        }

        #region Buttons

        /// <summary>
        /// Opens a firmware file and accepts it only if its parse result suits the interface mode,
        /// as UC_SimpleDownloadView does.
        /// </summary>
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog hexfileOpenDialog = new OpenFileDialog();
            string temp_str = "Binary file |";
            for (int i = 0; i < BinControlMethod.FileExtensions.Length; i++)
            {
                temp_str += "*." + BinControlMethod.FileExtensions[i] + ";";
            }
            hexfileOpenDialog.Filter = temp_str + "|All files (*.*)|*.*";
            if (File.Exists(writeRegister.Filename))
                hexfileOpenDialog.InitialDirectory = Path.GetDirectoryName(writeRegister.Filename);

            VirtualMouse.MOUSE_LEFT_DOWN_AUTO_UP = true;
            bool? result = hexfileOpenDialog.ShowDialog();
            VirtualMouse.MOUSE_LEFT_DOWN_AUTO_UP = false;
            if (result != true)
                return;

            byteArrayforHexFile = File.ReadAllBytes(hexfileOpenDialog.FileName);
            BinParsingStream parsed = new DownloadBin_Parsing().AppBinary_Parsing(byteArrayforHexFile, false);

            if (this.touch_interface != null)
            {
                bool valid_state = false;
                switch (this.touch_interface.InterfaceInfos.Mode)
                {
                    case INTERFACE_MODE.USB_HID:
                        valid_state = (parsed.isResult == BinParsingResult.ONLY_APPLICATION);
                        break;
                    case INTERFACE_MODE.USB_HID_TO_I2C:
                        valid_state = (parsed.isResult != BinParsingResult.NULL_INPUT);
                        break;
                }
                ButtonWrite.IsEnabled = valid_state;
                if (valid_state == false)
                {
                    MessageBox.Show("The selected file is an abnormal file\r\n (Can't be Analyze F/W Struct)", "Invalid F/W File", MessageBoxButton.OK);
                    return;
                }
            }

            writeRegister.Filename = hexfileOpenDialog.FileName;
            isReload = true;
            Evt_ContentItem_ConfigUpdate?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonStart_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(writeRegister.Filename) == false)
            {
                byteArrayforHexFile = new byte[32 * 1024];
                writeRegister.Filename = "";
                ButtonWrite.IsEnabled = false;
                isReload = false;
                MessageBox.Show("File does not exist", "Invalid F/W File", MessageBoxButton.OK);
                return;
            }
            if (this.touch_interface == null)
            {
                UtilityMethod.DeviceNotConnectMessageBoxOut(this);
                return;
            }

            if (isReload == true)
            {
                // Changes made to the file on disk since Open are written; if it can't be read the
                // buffer loaded earlier is kept.
                try { byteArrayforHexFile = File.ReadAllBytes(writeRegister.Filename); }
                catch { isReload = false; }
            }

            BinParsingStream parsed = new DownloadBin_Parsing().AppBinary_Parsing(byteArrayforHexFile, false);
            if (parsed.isResult == BinParsingResult.NULL_INPUT)
            {
                Console.WriteLine("FW Download Start Worker create Fail ");
                return;
            }

            UpdateUserControls(false);
            WorkerChain_Start(DownloadWriteChain(parsed.infoValues));
        }

        private void ButtonErase_Click(object sender, RoutedEventArgs e)
        {
            if (this.touch_interface == null)
            {
                UtilityMethod.DeviceNotConnectMessageBoxOut(this);
                return;
            }
            UpdateUserControls(false);
            WorkerChain_Start(new List<IDownloadWorker>() { new WorkerErase(FlashWorkProp(true)) { PrepareWorkRun = true, FinishWorkRun = true } });
        }

        /// <summary>
        /// Reads the whole flash and saves it to the chosen file; the image read also becomes the
        /// buffer the next write uses, as in UC_SimpleDownloadView.
        /// </summary>
        private void ButtonRead_Click(object sender, RoutedEventArgs e)
        {
            if (this.touch_interface == null)
            {
                UtilityMethod.DeviceNotConnectMessageBoxOut(this);
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog() { Filter = "Binary file|*.bin|All files (*.*)|*.*", FileName = "FlashRead.bin" };
            string lastFile = UiLayoutData.ContentSetFileMgmt.DownloadViewExport.Binary;
            if (File.Exists(lastFile))
                dlg.FileName = lastFile;
            if (dlg.ShowDialog() != true)
                return;

            ReadExportFileName = dlg.FileName;
            UiLayoutData.ContentSetFileMgmt.DownloadViewExport.Binary = dlg.FileName;
            Evt_ContentItem_ConfigUpdate?.Invoke(this, EventArgs.Empty);

            FlashAccess_CommonProp readProp = new FlashAccess_CommonProp() { TargetDevCtrlProp = ConnDevPropMethod.GetDevProp(touch_interface) };
            UpdateUserControls(false);
            WorkerChain_Start(new List<IDownloadWorker>() { new WorkerRead(readProp) });
        }

        /// <summary>
        /// Dropping the queue first makes the running worker's completion the last one.
        /// </summary>
        private void ButtonStop_Click(object sender, RoutedEventArgs e)
        {
            WorkReserve.Clear();
            if (this.worker != null)
                this.worker.RequestStop();
        }

        #endregion

        #region Worker chain

        /// <summary>
        /// Running means a worker is active or steps are still queued.
        /// </summary>
        public bool getDownloadWorkerRunningState()
        {
            return (worker != null || WorkReserve.Count > 0);
        }

        /// <summary>
        /// The steps and run-mode options UC_SimpleDownloadView queues for a write; a flash erase
        /// comes first when the register asks for it (and then takes the switch into the
        /// bootloader), the verify after it when asked (and then takes the switch back), and the
        /// device is looked for again last.
        /// </summary>
        private List<IDownloadWorker> DownloadWriteChain(List<BinWrite_info> parseResult)
        {
            FlashAccess_CommonProp fwVerifyWorkProp = new FlashAccess_CommonProp()
            {
                PrepareOpt =
                {
                    NextMode = FLASH_RUN_MODE.UNKNOWN_MODE, RstType = CPU_RESET_MODE.ACTIVE,
                    Remap = RemapStatus.REMAP_FLASH, PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD,
                },
                FinishOpt =
                {
                    HotPlugAt_WorkExit = true, NextMode = FLASH_RUN_MODE.UNKNOWN_MODE, RstType = CPU_RESET_MODE.INACTIVE,
                    Remap = RemapStatus.REMAP_FLASH, PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD,
                },
            };
            bool erase = writeRegister.IsEraseAtWrite;
            bool verify = writeRegister.IsVerifyAtWrite;

            List<IDownloadWorker> chain = new List<IDownloadWorker>();
            if (erase)
                chain.Add(new WorkerErase(FlashWorkProp(true)) { PrepareWorkRun = true });
            chain.Add(new FlashWorkerWrite(parseResult, FlashWorkProp(false)) { PrepareWorkRun = !erase, FinishWorkRun = !verify });
            if (verify)
                chain.Add(new WorkerVerify(parseResult, fwVerifyWorkProp) { FinishWorkRun = true });
            chain.Add(new DeviceDetectWorker(RecovertReqItemMake.Build_for_Download(touch_interface.CurrentSel_Dev)));
            return chain;
        }

        /// <summary>
        /// Enters the bootloader with the CPU reset held active and returns to the application on
        /// finish, as the simple view's write step does. The erase also needs the device's memory
        /// map.
        /// </summary>
        private FlashAccess_CommonProp FlashWorkProp(bool withDevProp)
        {
            FlashAccess_CommonProp prop = new FlashAccess_CommonProp()
            {
                PrepareOpt =
                {
                    NextMode = FLASH_RUN_MODE.BOOTLOADER, RstType = CPU_RESET_MODE.ACTIVE,
                    Remap = RemapStatus.REMAP_FLASH, PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD,
                },
                FinishOpt =
                {
                    NextMode = FLASH_RUN_MODE.APPLICATION, RstType = CPU_RESET_MODE.INACTIVE,
                    Remap = RemapStatus.REMAP_FLASH, PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD,
                },
            };
            if (withDevProp)
                prop.TargetDevCtrlProp = ConnDevPropMethod.GetDevProp(touch_interface);
            return prop;
        }

        /// <summary>
        /// Hot-plug scanning is paused before the first step and resumed after the last.
        /// </summary>
        private void WorkerChain_Start(List<IDownloadWorker> chain)
        {
            Evt_MainComm_AdditionalRequest?.Invoke(this, new RequestDownloadWorkerStatus(true));
            this.ProgressBarVisableControl(true, true);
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
        /// Runs on the finishing worker's thread: on success the next queued step starts;
        /// otherwise the chain ends, hot-plug scanning is resumed and the controls are unlocked.
        /// </summary>
        private void worker_OnWorkerComplete(object sender, EventArgs e)
        {
            WorkerResult result = e as WorkerResult;

            if (sender is WorkerRead)
            {
                this.byteArrayforHexFile = result.resultData;
                isReload = false;
                if (result.IsSuccess == Touch_Comm_result.SUCCESS)
                    File.WriteAllBytes(ReadExportFileName, result.resultData);
            }

            if (result.IsSuccess == Touch_Comm_result.SUCCESS && this.WorkReserve.Count > 0)
            {
                WorkerStartNext();
                return;
            }

            WorkReserve.Clear();
            worker = null;
            // After device detection hot-plug is resumed without re-initialisation.
            this.Evt_MainComm_AdditionalRequest?.Invoke(sender, new RequestHotPlugThreadEnable(true, !(sender is DeviceDetectWorker)));
            this.Evt_MainComm_AdditionalRequest?.Invoke(sender, new RequestDownloadWorkerStatus(false));
            ProgressBarVisableControl(false, result.IsSuccess == Touch_Comm_result.SUCCESS);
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

        #endregion

        #region Controls

        private void ProgressBarVisableControl(bool enable, bool result)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.loadingProgressBar.Visibility = Visibility.Visible;
                this.loadingProgressBar.Foreground = (result == false) ? System.Windows.Media.Brushes.Red : System.Windows.Media.Brushes.Green;
                if (enable)
                    this.loadingProgressBar.Tag = "....Work Prepare";
                else if (result)
                    this.loadingProgressBar.Tag = "Complete";
            }));
        }

        /// <summary>
        /// Write and Stop swap places while a chain runs, and the other buttons are locked.
        /// </summary>
        private void UpdateUserControls(bool en)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                ButtonWrite.Visibility = en ? Visibility.Visible : Visibility.Hidden;
                ButtonStop.Visibility = en ? Visibility.Hidden : Visibility.Visible;
                ButtonOpen.IsEnabled = en;
                ButtonRead.IsEnabled = en;
                ButtonErase.IsEnabled = en;
            }));
        }

        #endregion

        #region Common Members

        public void SetITouchDelegator(ITouch_Communicator d)
        {
            if (d != null)
            {
                this.touch_interface = d;
                if (this.worker != null)
                    this.worker.SetTouch_Interface(d);
            }
        }

        /// <summary>
        /// The Erase button is shown only when the item enables it.
        /// </summary>
        public void SetUiLayoutDelegator(UiContentItemV6 _uiLayout)
        {
            this.UiLayoutData = _uiLayout;
            ButtonErase.Visibility = UiLayoutData.IsDownloadProp_EraseButtonEnable ? Visibility.Visible : Visibility.Collapsed;
        }

        public UiContentItemV6 GetUiContentItemDelegator()
        {
            return UiLayoutData;
        }

        public void ContentItem_WorkStop()
        {
            this.ButtonStop_Click(this, null);
        }

        public void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false)
        {
            this.SetUiLayoutDelegator(NewLayoutReg);
        }

        /// <summary>
        /// Results are handed to the running worker, which matches them to its request.
        /// </summary>
        public UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null)
        {
            if (arg is ResultCommCompleteEventArgs && worker != null)
                worker.SetResult(arg);
            return null;
        }

        #endregion
    }
}
