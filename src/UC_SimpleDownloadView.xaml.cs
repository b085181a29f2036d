/*
 * WPF control that lets a user pick a firmware binary, checks that it parses in a form the
 * connected interface accepts, and writes it to the device through a chain of workers. Write
 * starts a prepare worker and queues a flash write, a verify and a device-detect worker in
 * WorkReserve. Each completion pops the next worker and runs it on a new thread, and a failure or
 * an empty queue ends the chain. The current worker, the queue, the loaded bytes and isReload are
 * shared by UI handlers and worker threads, and worker requests and host results are relayed
 * through this control.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Threading;
using static Main_App.CustomContentControl_CommonEvents;

namespace Main_App
{
    /// <summary>
    /// UC_SimpleDownloadView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UC_SimpleDownloadView : UserControl, ICustomContent_Control
    {
        /// <summary>
        /// False until the Loaded event has fired.
        /// </summary>
        public bool CustomControlLoaded { get; set; }

        /// <summary>
        /// Closing stops work the same way as the Stop button; the null event argument is not read
        /// there.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ButtonStop_Click(this, null);
        }

        //---------------------------------------------------------------------------

        public UserAccount ContentAccount { get; set; }

        /// <summary>
        /// Uses a default layout item and no communicator; with no communicator, Open skips file
        /// validation and Write shows the not-connected message.
        /// </summary>
        public UC_SimpleDownloadView() : this(new UiContentItemV6(), null)
        {
        }

        /// <summary>
        /// Write options copied from writeRegister in the constructor; Target and the specific
        /// address and length are used to build DeviceMemory when writing starts.
        /// </summary>
        DownloadProperties optionProperty = new DownloadProperties();
        /// <summary>
        /// Bytes of the last opened file, or data handed back by a WorkerRead; they are parsed
        /// again each time writing starts.
        /// </summary>
        private byte[] byteArrayforHexFile;
        private WriterRegister writeRegister;
        /// <summary>
        /// True when writeRegister.Filename should be read again from disk at write start; cleared
        /// when a read worker supplies the bytes or the file is missing.
        /// </summary>
        private bool isReload;


        /// <summary>
        /// Workers waiting to run, in order; index 0 runs next when the current one completes
        /// successfully.
        /// </summary>
        private List<IDownloadWorker> WorkReserve = new List<IDownloadWorker>();
        /// <summary>
        /// Running worker; while it is non-null, DownloadWorker_WriteStart refuses to start another
        /// chain.
        /// </summary>
        private IDownloadWorker worker;
        private ITouch_Communicator touch_interface;

        private BinParsingStream _ParsingResultStream;
        private bool HexLoad_ValidState;
        /// <summary>
        /// Device selected when writing started; it seeds the final detect worker and raises
        /// recoveryMax to 2 in the completion handler.
        /// </summary>
        private Management_HID.USBDeviceInfo RecoveryDeviceInfo;
        private UiContentItemV6 UiLayoutData;


        ExecutionTime_Look executionTime_Look = new ExecutionTime_Look("");

        /// <summary>
        /// layoutData must not be null because UserAccount is read from it first. Loaded is hooked
        /// before InitializeComponent, and the loadingProgressBar tag is set only after it, since
        /// the XAML-named elements exist only once InitializeComponent has run.
        /// </summary>
        public UC_SimpleDownloadView(UiContentItemV6 layoutData, ITouch_Communicator input_inter)
        {
            ContentAccount = layoutData.UserAccount;

            this.executionTime_Look.ExecutionTimeWatch_init();
            this.executionTime_Look.ExecutionTimeWatch_Start("InitializeComponent !!", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name);
            this.CustomControlLoaded = false;

            HexLoad_ValidState = false;

            this.writeRegister = new WriterRegister();

            this.touch_interface = input_inter;
            this.UiLayoutData = layoutData;
            this.Loaded += UserCustomControl_Loaded;
            InitializeComponent();

            this.optionProperty.Target = writeRegister.MemType;
            this.optionProperty.Erase = writeRegister.IsEraseAtWrite;
            this.optionProperty.Verify = writeRegister.IsVerifyAtWrite;
            this.optionProperty.SpecificAddress = writeRegister.addressSpecific;
            this.optionProperty.SpecificLength = writeRegister.lengthSpecific;
            this.loadingProgressBar.Tag = "";
        }
    }

    public partial class UC_SimpleDownloadView : UserControl, ICustomContent_Control //Common Members
    {
        //---------------------------------------------------------------------------

        private void UserCustomControl_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("\t\t\t'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
            Console.WriteLine("");
            Console.WriteLine("\t\t\t >> [ C U S T O M   C O N T E N T S   L O A D E D ] << Name is [" + this.UiLayoutData.Name + "] / \t Base [" + this.GetType().Name + "]");
            Console.WriteLine("");
            Console.WriteLine("\t\t\t'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");

            this.CustomControlLoaded = true;
        }

        private AutoResetEvent ARE = new AutoResetEvent(true);

        /// <summary>
        /// Queues the tag change asynchronously on the UI thread, so worker threads can call it
        /// without blocking.
        /// </summary>
        private void ProgressBarTagControl(string tagVal)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal
                , new Action(() =>
                {
                    try
                    {
                        this.loadingProgressBar.Tag = tagVal;
                    }
                    catch (Exception e)
                    {
                        this.loadingProgressBar.Tag = "";
                    }
                }));
        }

        /// <summary>
        /// When enable is true, the bar turns green with a prepare text. When it is false, the bar
        /// stays visible and turns red on failure with the tag unchanged, or green with "Complete"
        /// on success. Both changes are queued without waiting.
        /// </summary>
        private void ProgressBarVisableControl(bool enable, bool result = true)
        {
            if (enable == true)
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal
                      , new Action(() =>
                      {
                          this.loadingProgressBar.Visibility = System.Windows.Visibility.Visible;
                          this.loadingProgressBar.Foreground = System.Windows.Media.Brushes.Green;
                          this.loadingProgressBar.Tag = "....Work Prepare";
                      }));
            }
            else
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal
                      , new Action(() =>
                      {
                          this.loadingProgressBar.Visibility = System.Windows.Visibility.Visible;
                          if (result == false)                  //error
                              this.loadingProgressBar.Foreground = System.Windows.Media.Brushes.Red;
                          else
                          {
                              this.loadingProgressBar.Foreground = System.Windows.Media.Brushes.Green;
                              this.loadingProgressBar.Tag = "Complete";
                          }
                      }));
            }
        }

        /// <summary>
        /// Uses a synchronous Invoke, so a caller on another thread waits until the buttons are
        /// updated. Passing false hides Write, shows Stop and disables Open for the duration of a
        /// download; passing true restores them.
        /// </summary>
        private void UpdateUserControls(bool en)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (en == true)
                {
                    ButtonWrite.Visibility = Visibility.Visible;
                    ButtonStop.Visibility = Visibility.Hidden;
                }
                else
                {
                    ButtonWrite.Visibility = Visibility.Hidden;
                    ButtonStop.Visibility = Visibility.Visible;
                }

                // Check Control Area
                ButtonOpen.IsEnabled = en;
            }));
        }


        /// <summary>
        /// Builds a filter from BinControlMethod.FileExtensions, e.g. {"bin","fw"} gives "Binary
        /// file |*.bin;*.fw;|All files (*.*)|*.*", and starts in the folder of the previous file
        /// when that folder still exists.
        /// </summary>
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            bool valid_state;
            Microsoft.Win32.OpenFileDialog hexfileOpenDialog = new Microsoft.Win32.OpenFileDialog();
            string temp_str = "Binary file |";
            for (int i = 0; i < BinControlMethod.FileExtensions.Length; i++)
            {
                temp_str += "*.";
                temp_str += BinControlMethod.FileExtensions[i];
                temp_str += ";";
            }
            temp_str += "|All files (*.*)|*.*";

            hexfileOpenDialog.Filter = temp_str;
            int index;
            // A result of 0 or -1 means there is no usable folder part, which leaves the dialog's
            // default folder.
            index = writeRegister.Filename.LastIndexOf("\\");
            if (index > 0)
            {
                string dr = writeRegister.Filename.Remove(index);
                if (Directory.Exists(dr) == true)
                {
                    hexfileOpenDialog.InitialDirectory = dr;
                }
            }

            // The VirtualMouse flag is raised only while the modal dialog is open.
            VirtualMouse.MOUSE_LEFT_DOWN_AUTO_UP = true;
            bool? result = hexfileOpenDialog.ShowDialog();
            VirtualMouse.MOUSE_LEFT_DOWN_AUTO_UP = false;

            if (result ?? false)
            {
                // The bytes are read and parsed before validation, so byteArrayforHexFile holds
                // this file even if it is rejected below, while writeRegister.Filename keeps the
                // earlier name.
                byteArrayforHexFile = File.ReadAllBytes(hexfileOpenDialog.FileName);
                valid_state = false;

                DownloadBin_Parsing Parsing = new DownloadBin_Parsing();
                this._ParsingResultStream = Parsing.AppBinary_Parsing(byteArrayforHexFile, false);

                // Without a communicator no mode check is made, and the file is accepted without
                // changing ButtonWrite.
                if (this.touch_interface != null)
                {

                    switch (this.touch_interface.InterfaceInfos.Mode)
                    {
                        // Plain HID accepts only an application-only image; any result other than
                        // ONLY_APPLICATION leaves valid_state false.
                        case INTERFACE_MODE.USB_HID:

                            if (_ParsingResultStream.isResult == BinParsingResult.NULL_INPUT)
                            {
                                valid_state = false;
                            }
                            else if (_ParsingResultStream.isResult == BinParsingResult.ONLY_APPLICATION)
                            {
                                valid_state = true;
                            }
                            break;

                        // HID-to-I2C accepts every parse result except NULL_INPUT.
                        case INTERFACE_MODE.USB_HID_TO_I2C:
                            if (_ParsingResultStream.isResult == BinParsingResult.NULL_INPUT)
                            {
                                valid_state = false;
                            }
                            else
                            {
                                valid_state = true;
                            }

                            break;

                        // Any other mode leaves valid_state false, so the file is rejected.
                        default:
                            break;
                    }


                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        HexLoad_ValidState = valid_state;
                        ButtonWrite.IsEnabled = HexLoad_ValidState;
                    }));


                    // On rejection Filename and isReload stay as they were, so a later Write
                    // re-reads the previously accepted file if isReload is set.
                    if (valid_state == false)
                    {
                        MessageBox.Show("The selected file is an abnormal file\r\n (Can't be Analyze F/W Struct)", "Invalid F/W File", MessageBoxButton.OK);
                        return;
                    }
                }

                writeRegister.Filename = hexfileOpenDialog.FileName;
                isReload = true;
            }
        }


        /// <summary>
        /// Starts a download only when the remembered file still exists and a communicator is set.
        /// Controls are locked before the chain is created and unlocked again if creation fails,
        /// for example when a chain is already running or the file parses as NULL_INPUT.
        /// </summary>
        private void ButtonStart_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(writeRegister.Filename) == true)
            {
                if (this.touch_interface == null)
                {
                    UtilityMethod.DeviceNotConnectMessageBoxOut(this);
                    return;
                }


                UpdateUserControls(false);
                if (DownloadWorker_WriteStart() == false)
                {
                    System.Console.WriteLine("=================================================");
                    System.Console.WriteLine("");
                    System.Console.WriteLine("FW Download Start Worker create Fail ");
                    System.Console.WriteLine("");
                    System.Console.WriteLine("=================================================");
                    Thread.Sleep(10);
                    UpdateUserControls(true);
                    return;
                }
            }
            else
            {
                // A missing file resets the buffer to a zero-filled 32 × 1024 = 32768-byte array,
                // clears the file name and disables Write until a file is opened again.
                byteArrayforHexFile = new byte[32 * 1024];
                writeRegister.Filename = "";

                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    HexLoad_ValidState = false;

                    ButtonWrite.IsEnabled = HexLoad_ValidState;
                }));

                isReload = false;
                MessageBox.Show("File does not exist", "Invalid F/W File", MessageBoxButton.OK);
            }

        }

        /// <summary>
        /// The queue is cleared before the stop request, so when the running worker completes, the
        /// completion handler finds nothing to chain. It then takes the final branch, which resumes
        /// scanning and unlocks the controls.
        /// </summary>
        private void ButtonStop_Click(object sender, RoutedEventArgs e)
        {
            WorkReserve.Clear();

            if (this.worker != null)
                this.worker.RequestStop();
        }


        /// <summary>
        /// True while a worker runs or any remain queued.
        /// </summary>
        public bool getDownloadWorkerRunningState()
        {
            bool setReturn = false;

            // working 완료 않된 worker가 하나라도 있으면 Trye
            if (worker != null || WorkReserve.Count > 0)
                setReturn = true;

            return setReturn;
        }

        /// <summary>
        /// Raises RequestDownloadWorkerStatus(true) for the main side and shows the progress bar,
        /// then returns the prepare worker that heads every chain.
        /// </summary>
        private IDownloadWorker get_InitWorker()
        {
            // Work Start 시점에서 Device Detect Thread 를 Off 시켜준다.
            Evt_MainComm_AdditionalRequest?.Invoke(this, new RequestDownloadWorkerStatus(true));
            this.ProgressBarVisableControl(true, true);
            return new WorkerProcessPrepareWork();
        }


        /// <summary>
        /// Bin file을 다운로드 하기 위해 Work을 생성해서 순차적으로 일을 처리 하도록 Write 하는 시작 지점
        /// </summary>
        /// <returns></returns>
        private bool DownloadWorker_WriteStart()
        {
            // Does nothing and returns false when a chain is already running.
            if (worker == null)
            {
                // If the re-read fails, isReload becomes false and the previous buffer contents
                // are parsed instead; only a log line marks this case.
                if (isReload == true)
                {
                    //open file
                    try
                    {
                        byte[] byteArrayforHexFile = File.ReadAllBytes(writeRegister.Filename);

                        this.byteArrayforHexFile = byteArrayforHexFile;
                        isReload = true;
                    }
                    catch
                    {
                        isReload = false;
                    }
                }


                if (isReload == false)
                {
                    System.Console.WriteLine("");
                    System.Console.WriteLine("Download Worker ::::::::::::::: Return :: Nothing");
                    System.Console.WriteLine("");
                }

                WorkReserve.Clear();
                // get_InitWorker has already paused scanning and set worker by this point, so a
                // NULL_INPUT return below clears worker and releases the pause again.
                this.worker = this.get_InitWorker();

                DeviceMemory TargetMemory
                      = new DeviceMemory(
                        this.optionProperty.Target,
                        new MemoryInformation(
                          this.optionProperty.SpecificAddress,
                          this.optionProperty.SpecificLength));

                List<BinWrite_info> parseResult = null;
                DownloadBin_Parsing Parsing = new DownloadBin_Parsing();
                var ParsedStreamBuffer = new BinParsingStream();

                // The buffer is parsed again here, so the write uses the bytes current at this
                // moment rather than the result from Open.
                ParsedStreamBuffer = Parsing.AppBinary_Parsing(byteArrayforHexFile, false);

                switch (ParsedStreamBuffer.isResult)
                {
                    // Only NULL_INPUT aborts; it undoes the start by clearing worker, sending
                    // RequestDownloadWorkerStatus(false) and showing a red bar. Other results go
                    // ahead, including those Open would reject for plain HID.
                    case BinParsingResult.NULL_INPUT:
                        {
                            this.worker = null;
                            Evt_MainComm_AdditionalRequest?.Invoke(this, new RequestDownloadWorkerStatus(false));
                            this.ProgressBarVisableControl(false, false);
                            return false;
                        }

                    default:
                        {
                            parseResult = ParsedStreamBuffer.infoValues;
                        }
                        break;
                }

                // Write stage: prepare switches the device to BOOTLOADER with an active reset, and
                // finish returns it to APPLICATION with an inactive reset; hot-plug handling stays
                // off on entry and exit.
                FlashAccess_CommonProp fwWriteWorkProp
                    = new FlashAccess_CommonProp()
                    {
                        PrepareOpt =
                        {
                            HotPlugAt_WorkEnter = false,
                            HotPlugAt_WorkExit = false,
                            NextMode = FLASH_RUN_MODE.BOOTLOADER,
                            RstType = CPU_RESET_MODE.ACTIVE,
                            Remap = RemapStatus.REMAP_FLASH,
                            PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD,
                        },

                        FinishOpt =
                        {
                            HotPlugAt_WorkEnter = false,
                            HotPlugAt_WorkExit = false,
                            NextMode = FLASH_RUN_MODE.APPLICATION,
                            RstType = CPU_RESET_MODE.INACTIVE,
                            Remap = RemapStatus.REMAP_FLASH,
                            PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD,
                        }
                    };

                WorkReserve.Add(new FlashWorkerWrite(parseResult, fwWriteWorkProp));


                // Verify stage: requests UNKNOWN_MODE for both steps, and differs from the write
                // stage by turning hot-plug handling on when its finish step exits.
                FlashAccess_CommonProp fwVerifyWorkProp
                    = new FlashAccess_CommonProp()
                    {
                        PrepareOpt =
                        {
                            HotPlugAt_WorkEnter = false,
                            HotPlugAt_WorkExit = false,
                            NextMode = FLASH_RUN_MODE.UNKNOWN_MODE,
                            RstType = CPU_RESET_MODE.ACTIVE,
                            Remap = RemapStatus.REMAP_FLASH,
                            PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD,
                        },
                        FinishOpt =
                        {
                            HotPlugAt_WorkEnter = false,
                            HotPlugAt_WorkExit = true,
                            NextMode = FLASH_RUN_MODE.UNKNOWN_MODE,
                            RstType = CPU_RESET_MODE.INACTIVE,
                            Remap = RemapStatus.REMAP_FLASH,
                            PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD,
                        },

                    };


                WorkReserve.Add(new WorkerVerify(parseResult, fwVerifyWorkProp));

                this.RecoveryDeviceInfo = null;
                // touch_interface is non-null here because the only caller checks it first.
                this.RecoveryDeviceInfo = touch_interface.CurrentSel_Dev;

                // The detect worker runs last and is built from the device captured just above, so
                // the chain is prepare, write, verify, detect.
                WorkReserve.Add(new DeviceDetectWorker(RecovertReqItemMake.Build_for_Download(this.RecoveryDeviceInfo)));

                // The prepare worker gets the progress bar, communicator and event handlers before
                // its thread starts; later workers are wired the same way in the completion
                // handler.
                this.worker_contentSet(worker);

                Thread FirmwareUpdateThread = new Thread(worker.Do);
                FirmwareUpdateThread.Start();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each worker is wired once, when it becomes the current worker, so its events reach this
        /// control's handlers.
        /// </summary>
        private void worker_contentSet(IDownloadWorker in_work)
        {
            in_work.SetProgressBar(loadingProgressBar);
            in_work.SetTouch_Interface(this.touch_interface);        //2020-05-21, De-Encap

            in_work.OnWorkerComplete += new EventHandler(this.worker_OnWorkerComplete);
            in_work.OnWorkerRequest += new EventHandler(this.worker_OnWorkerRequest);
            in_work.evt_MainCommandRequest += new EventHandler(Evt_MainComm_Request);
        }

        /// <summary>
        /// Only RequestCommunicationItem arguments are forwarded. They are rebuilt with this
        /// control as requester and the worker's item attached, and sent at HIGHEST priority;
        /// nothing is sent when no one subscribes.
        /// </summary>
        private void worker_OnWorkerRequest(object sender, EventArgs e)
        {
            if (e is RequestCommunicationItem)
            {
                RequestCommunicationItem args = e as RequestCommunicationItem;
                if (this.Evt_ContentItem_CommunicationRequest != null)
                {
                    this.Evt_ContentItem_CommunicationRequest(this,
                                                              new RequestCommunicationEventArgs(
                                                                new RequestCommunicationItem(
                                                                        this, args.address,
                                                                        args.rw, args.byteLength,
                                                                        args.writeData, args),
                                                                    Communication_Priorty.HIGHEST));
                }
            }
        }

        /// <summary>
        /// Runs whenever a worker finishes and decides whether to chain the next one. Example with
        /// a recovery device: recoveryMax is 2. After the prepare worker the queue holds 3, so
        /// write starts with PrepareWorkRun true and FinishWorkRun false. After write, 2 remain, so
        /// verify gets FinishWorkRun true; after verify, 1 remains, so detect also gets
        /// FinishWorkRun true.
        /// </summary>
        private void worker_OnWorkerComplete(object sender, EventArgs e)
        {
            if (e is WorkerResult)
            {
                WorkerResult result = e as WorkerResult;
                bool workerPrepareCheck = false;
                bool workerFinishCheck = false;
                int recoveryMax = 0;

                if (this.RecoveryDeviceInfo != null)
                    recoveryMax = 2;
                else
                    recoveryMax = 1;

                if (sender is WorkerProcessPrepareWork) workerPrepareCheck = true;
                // Counted before the next worker is removed from the queue, so the count includes
                // that worker.
                if (WorkReserve.Count <= recoveryMax) workerFinishCheck = true;

                // Read work is received file capacity, manage working buffer infomation from Content Control when receive input read buffers type
                if (sender is WorkerRead)
                {

                    // Data read back by a read worker replaces the buffer, and isReload is cleared
                    // so the next write uses it instead of re-reading the file.
                    this.byteArrayforHexFile = result.resultData;

                    isReload = false;
                }

                // Any non-success result, or an empty queue, ends the chain and drops whatever was
                // still queued.
                if (result.IsSuccess == Touch_Comm_result.SUCCESS && this.WorkReserve.Count > 0)
                {
                    this.worker = this.WorkReserve[0];
                    WorkReserve.RemoveAt(0);
                    this.ProgressBarTagControl("...");
                    this.worker_contentSet(this.worker);
                    this.worker.PrepareWorkRun = workerPrepareCheck;
                    this.worker.FinishWorkRun = workerFinishCheck;

                    Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~");

                    if (sender is WorkerProcessPrepareWork)
                        Console.WriteLine("First Worker Start Position");
                    else
                        Console.WriteLine($"Worker Running State : {WorkReserve.Count}");


                    Console.WriteLine("\t Worker PrepareJob : " + this.worker.PrepareWorkRun.ToString() +
                                      " / FinishJob : " + this.worker.FinishWorkRun.ToString());
                    Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~");

                    Console.WriteLine("===================================================================================");
                    Console.WriteLine(" ");
                    Console.WriteLine(this.GetType().Name + " Complete Class [" + sender.GetType().Name + "]");
                    Console.WriteLine($"{this.GetType().Name} Reserved Worker Start Class [{this.worker.GetType().Name}], (Remain Reserved Worker : {WorkReserve.Count})");
                    Console.WriteLine(" ");
                    Console.WriteLine("===================================================================================");
                    this.worker.SetTouch_Interface(touch_interface);
                    // Each worker runs on its own new thread.
                    Thread classThread = new Thread(worker.Do);
                    classThread.Start();
                }
                else
                {
                    // 마지막 Work이 끝났을 경우

                    WorkReserve.Clear();
                    // Clearing worker and RecoveryDeviceInfo lets a new chain start and makes
                    // getDownloadWorkerRunningState return false.
                    worker = null;
                    this.RecoveryDeviceInfo = null;

                    Console.WriteLine("===================================================================================");
                    Console.WriteLine(" ");
                    Console.WriteLine("Download Worker Complete Class [" + sender.GetType().Name + "]");
                    Console.WriteLine("Result : " + Enum.GetName(typeof(Touch_Comm_result), result.IsSuccess));
                    Console.WriteLine(" ");
                    Console.WriteLine("===================================================================================");

                    // Work Complete 시점에서 Device Detect Thread 를 On 시켜준다.
                    if (sender is DeviceDetectWorker)
                    {
                        // Scanning is re-enabled in both cases; the second flag is false only when
                        // the chain ended on the detect worker.
                        this.Evt_MainComm_AdditionalRequest?.Invoke(sender, new RequestHotPlugThreadEnable(true, false));
                    }
                    else
                    {
                        this.Evt_MainComm_AdditionalRequest?.Invoke(sender, new RequestHotPlugThreadEnable(true, true));
                    }
                    // Pairs with the RequestDownloadWorkerStatus(true) sent when the chain
                    // started.
                    Evt_MainComm_AdditionalRequest?.Invoke(sender, new RequestDownloadWorkerStatus(false));

                    if (result.IsSuccess == Touch_Comm_result.SUCCESS)
                        ProgressBarVisableControl(false, true);
                    else
                        ProgressBarVisableControl(false, false);

                    // Unlocks Write and Open again after either success or failure.
                    UpdateUserControls(true);
                }
            }
        }
    }


    public partial class UC_SimpleDownloadView : UserControl, ICustomContent_Control //Common Members
    {
        //---------------------------------------------------------------------------
        ///////////////////////////////////////////
        //                                       //
        //	Custom Control Communication Items	 //
        //                                       //
        ///////////////////////////////////////////	


        public string DevelopModeTag { get; set; }

        #region Common Send Method & Control

        /// <summary>
        /// A null communicator is ignored. A running worker gets the new one at once, and queued
        /// workers receive touch_interface when they start.
        /// </summary>
        public void SetITouchDelegator(ITouch_Communicator d)
        {
            // UiLayout의 Update Interval 이 만들어지기 전에 Set 하는 경우가 존재 함
            if (d != null)
            {
                this.touch_interface = d;
                Console.WriteLine("=============================================================");
                Console.WriteLine(" ");

                if (this.worker != null)
                {
                    Console.WriteLine("[Download Contents] -> [worker] -> :: Interface Set");
                    this.worker.SetTouch_Interface(d);      //2020-05-21, De-Encap
                }
                Console.WriteLine(" ");
                Console.WriteLine("=============================================================");
            }
        }
        /// <summary>
        /// The erase-button flag carries over from the previous layout, or becomes false when there
        /// was none; a null new layout throws when that flag is assigned.
        /// </summary>
        public void SetUiLayoutDelegator(UiContentItemV6 _uiLayout)
        {
            UiContentItemV6 backup = this.UiLayoutData;
            this.UiLayoutData = _uiLayout;

            // 예전 데이터에는 NULL이 존재함.
            if (backup != null)
            {
                this.UiLayoutData.IsDownloadProp_EraseButtonEnable = backup.IsDownloadProp_EraseButtonEnable;
            }
            else
            {
                this.UiLayoutData.IsDownloadProp_EraseButtonEnable = false;
            }
        }

        public UiContentItemV6 GetUiContentItemDelegator()
        {
            return UiLayoutData;
        }
        public ITouch_Communicator GetITouchDelegator()
        {
            return touch_interface;
        }

        /// <summary>
        /// Stops through the same path as the Stop button: the queue is cleared, then the current
        /// worker is asked to stop.
        /// </summary>
        public void ContentItem_WorkStop()
        {
            Console.WriteLine("ContentItem_WorkStop :::>>>> at DownloadView Control");
            this.ButtonStop_Click(this, null);
        }

        public void ContentItem_CommandControl(CustomContentControl_Command cmd)
        {
            switch (cmd)
            {
                case CustomContentControl_Command.RESET_MFIO_CONTROL:

                    break;
            }
        }
        ////////////////////////////
        #endregion

        #region CustomContent Common Interface override-Method & Event

        public event EventHandler Evt_ContentItem_ConfigUpdate;
        /// <summary>
        /// Raised by worker_OnWorkerRequest with the rebuilt communication request.
        /// </summary>
        public event EventHandler Evt_ContentItem_CommunicationRequest;
        /// <summary>
        /// 외부에서 데이터 내용및 UIContentItemDefinition을 갱신할 수 있는 API
        /// </summary>
        /// <param name="NewLayoutReg"></param>
        /// <param name="reinit">데이타 가져오는 방식 변경 요청시 호출 </param>
        public void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false)
        {
            // Only replaces the layout through SetUiLayoutDelegator, so the erase-button flag
            // carries over.
            this.SetUiLayoutDelegator(NewLayoutReg);
        }

        /// <summary>
        /// Packet을 전송한 후, Host 응답에 따른 결과 값을 받아서 동작하기 위한 Method
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="extendedInfo"></param>
        /// <returns></returns>
        public UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null)
        {
            // Host results go only to the current worker and are dropped when no worker is
            // running; the method always returns null.
            if (arg is ResultCommCompleteEventArgs)
            {
                ResultCommCompleteEventArgs args = arg as ResultCommCompleteEventArgs;

                if (worker != null)
                {
                    worker.SetResult(args);
                }
            }
            return null;
        }

        /// <summary>
        /// 0 is the value Renewal_UpdateThread_Interval stores in the layout's Update_Interval.
        /// </summary>
        public double GetUpdateThread_Interval()
        {
            return 0;
        }

        /// <summary>
        ///  ITouchCommunicator에서 Interval Update 요청이 있을 경우, Custom Control에 Update Interval 적용시킴 수정함.
        /// </summary>
        public void Renewal_UpdateThread_Interval()
        {
            UiLayoutData.Update_Interval = GetUpdateThread_Interval();
        }
        #endregion

        #region CustomContent Common Interface override-Event


        /// <summary>
        /// Carries this control's own start and stop notices and the worker requests relayed by
        /// Evt_MainComm_Request; every raise is null-checked.
        /// </summary>
        public event EventHandler Evt_MainComm_AdditionalRequest;
        

        /// <summary>
        /// 하위 Core Contents & worker 에서 Main 으로 보낼 Request를 처리하기 위해서 requestor는 Evt_MainCommunication를 통해서 요청됨
        /// <br>Request Main은 Evt_MainComm_AdditionalRequest를 통해 IControl 또는 Dispatcher 에서 직접적으로 처리될 예정 고정</br>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Evt_MainComm_Request(object sender, EventArgs e)
        {
            // Relays hot-plug, boot-scan and recovery requests from a worker unchanged, keeping
            // the worker as sender; any other argument type is ignored.
            if (e is RequestHotPlugThreadEnable)
            {
                var result = e as RequestHotPlugThreadEnable;

                Console.WriteLine("===================================================================================");
                Console.WriteLine("");
                Console.WriteLine("(Download Content <- Worker) Evt_MainCommunication Request Argument :: [" + result.GetType().Name + "]");
                Console.WriteLine(" ");
                Console.WriteLine("===================================================================================");


                Evt_MainComm_AdditionalRequest?.Invoke(sender, result);

                return;
            }
            if (e is RequestHidDeviceBootScan_Control)
            {
                var result = e as RequestHidDeviceBootScan_Control;

                Console.WriteLine("===================================================================================");
                Console.WriteLine("");
                Console.WriteLine("(Download Content <- Worker) Evt_MainCommunication Request Argument :: [" + result.GetType().Name + "]");
                Console.WriteLine(" ");
                Console.WriteLine("===================================================================================");

                Evt_MainComm_AdditionalRequest?.Invoke(sender, result);

                return;
            }

            if (e is RequestHidDeviceRecovery_Control)
            {
                var result = e as RequestHidDeviceRecovery_Control;

                Console.WriteLine("===================================================================================");
                Console.WriteLine("");
                Console.WriteLine("(Download Content <- Worker) Evt_MainCommunication Request Argument :: [" + result.GetType().Name + "]");
                Console.WriteLine(" ");
                Console.WriteLine("===================================================================================");

                Evt_MainComm_AdditionalRequest?.Invoke(sender, result);

                return;
            }
        }

        #endregion // CustomContent Common Interface override-Event

    }
}
