namespace Main_App
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection; // 어셈블리
    using System.Threading;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using Microsoft.Win32;
    using System.Windows.Interop;
    using System.Windows.Forms;

    /// <summary>
    /// WindowMain.xaml에 대한 상호 작용 논리
    ///  Device Connection을 통해, 관련된 DATA를 송출하고, 분석하는 프로그램이다.
    ///  관련된 기능은 각 Tab에서 확인이 가능하다.
    /// </summary>

    #region    == Main Class ==

    public partial class WindowMain : Window, ICustomWindowChromeTitleBar, INotifyPropertyChanged


    {
        #region ====== [Event Handling] <-> [Contents Control] ========

        /// <summary>
        /// Side requests of the views and their workers: recovery scan, boot scan and run-mode
        /// switch, hot-plug pause and resume, and the download busy state.
        /// </summary>
        private void Additional_EventHandler_Process(object sender, EventArgs e)
        {
            if (e is RequestHidDeviceRecovery_Control)
            {
                Additional_EvtHandler_HidDeviceRecovery_Control(sender, e as RequestHidDeviceRecovery_Control);
            }
            else if (e is RequestHidDeviceBootScan_Control)
            {
                Additional_EvtHandler_HidDeviceBootScan_Control(sender, e as RequestHidDeviceBootScan_Control);
            }
            else if (e is RequestHotPlugThreadEnable)
            {
                Additional_EvtHandler_HotPlugThreadControl(sender, e as RequestHotPlugThreadEnable);
            }
            else if (e is RequestDownloadWorkerStatus)
            {
                // A running download pauses the hot-plug scan and locks the device list.
                bool busy = (e as RequestDownloadWorkerStatus).DownloadWorkingBusy;
                DownloadWorking_Indicator(busy);
                TaskBarProgressControl(busy);
                ProtectionFeatureControl(busy);
                Additional_EvtHandler_HotPlugThreadControl(sender, new RequestHotPlugThreadEnable(!busy));
            }
        }

        ///<summary>
        ///[2109R]
        /// 1. 생성자에서 Caution Message 출력 조건 해당 부분 해제.
        /// -> 해당 페이지에서는 Manual Mode 동작 방지.
        /// 2. mCustomControl References -> mCustomControl_Contents ...  
        /// 3. CloseCustomContentControl() : 함수에서 관련 이벤트 제거
        /// 4. CloseCustomContentControl() : ContentItem_WorkStop 함수 호출은 IDownloadWorker Casting으로 변경
        ///</summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void Additional_EvtHandler_HidDeviceRecovery_Control(object sender, RequestHidDeviceRecovery_Control arg)
        {
            if (sender is IDownloadWorker)
            {
                // Any running scan thread is stopped and joined first, so RecoveryScanThread is
                // null and Do_RecoveryScanThread can start a fresh one with the new arguments.
                RecoveryScanThread_Control(false);

                // The mode change is applied before the thread starts, so the scan thread always
                // starts with the recovery mode already set; the thread sets normal mode again
                // after its loop ends.
                hid_communicator.DeviceScanModeChange(arg);
                if (arg.recoveryScanMode == SCAN_MODE.RecoveryScan)
                {
                    Console.WriteLine("===================================================================================");
                    Console.WriteLine("");
                    Console.WriteLine(" Device Recovery Scan Loop Start !!");
                    Console.WriteLine("(MainWindow <- CustomContents) Additional Request From Contents Argument :: [" + arg.GetType().Name + "]");
                    Console.WriteLine(" ");
                    Console.WriteLine("===================================================================================");
                    RecoveryScanThread_Control(true, arg);
                } 
            }
        }

        /// <summary>
        /// Returns true when the device named in RecoveryInfo is in the current list and selects
        /// it. When RecoveryInfo is null it always returns false, so the scan thread runs until its
        /// retry count is used up.
        /// </summary>
        private bool RecoveryDeviceScan()
        {
            // The scan works on a copy of hid_dev_list, so replacing that list from another thread
            // does not change the loop while it runs.
            List<Management_HID.USBDeviceInfo> inner_use_list = new List<Management_HID.USBDeviceInfo>(hid_dev_list);

            bool recoveryScan_retVal = false;
            Management_HID.USBDeviceInfo forceManual_found_info = null;
            var recoveryRef = this.RecoveryInfo;

            if (recoveryRef != null)
            {
                foreach (var item in inner_use_list)
                {
                    Console.WriteLine("\t\t " + recoveryRef.DevPath() + " //-> Reference Device(Dest-Dev)");
                    Console.WriteLine("\t\t " + item.DevPath() + " //-> Current Scan Device");

                    // A device counts as recovered only when its device path equals the stored
                    // RecoveryInfo path exactly; the same VID/PID under a new path does not match.
                    if (item.DevPath().Equals(recoveryRef.DevPath()))
                    {
                        Console.WriteLine("\t\t\t\t Find OK");
                        recoveryScan_retVal = true;
                        forceManual_found_info = item;
                        break;
                    }
                }
            }

            // The selection is updated only on a match; on failure the list and selection stay as
            // they are and the caller retries.
            if (recoveryScan_retVal && forceManual_found_info != null)
            {
                DevListUpdate_withSelection(hid_dev_list, forceManual_found_info);
            }
            return recoveryScan_retVal;
        }


        /// <summary>
        /// [ 2109R ]
        /// - 2021-09-07 해당 스레드 Control을.. 외부함수로 변경.. 좀더 Simple 하게 이용하고.. Call By Referemce Ref가 아닌.. Call By Referemce Var을 사용...
        ///   프로그램 전체 Shutdown시, 해당 Command가 계속 요청되는 버그로 인하여.. 수정함.
        /// </summary>
        private void Do_RecoveryScanThread()
        {
            // Only one recovery thread may exist. A second start request while one is alive is
            // ignored, so its new RecoveryInfo and counts have already overwritten the running
            // thread's settings.
            if (RecoveryScanThread == null)
            {
                Console.WriteLine("-----------------");
                Console.WriteLine("RecoveryScan Thread Enable !!");
                Console.WriteLine("-----------------");

                if (_ucDaemonDevControl !=  null && _ucDaemonDevControl is UC_DeviceSettingIPanel)
                {
                    (_ucDaemonDevControl as UC_DeviceSettingIPanel).DevSettingSilent_WorkerClear();
                }

                // The cancel flag must be cleared before Start; otherwise the new thread could see
                // the old true value and leave the loop at once.
                Set_RecoveryScanThreadEnable(true);

                RecoveryScanThread = new Thread(new ThreadStart(RecoveryScanThread_Run));

                RecoveryScanThread.Start();
            }
            else
            {
                Console.WriteLine("-----------------");
                Console.WriteLine("RecoveryScan Thread Enable Fail (not NULL)");
                Console.WriteLine("-----------------");
            }
        }

        /// <summary>
        /// [ 2109R ]
        /// - 2021-09-07 해당 스레드 Control을.. 외부함수로 변경.. 좀더 Simple 하게 이용하고.. Call By Referemce Ref가 아닌.. Call By Referemce Var을 사용...
        ///   프로그램 전체 Shutdown시, 해당 Command가 계속 요청되는 버그로 인하여.. 수정함.
        /// </summary>
        private void Stop_RecoveryScanThread()
        {
            // 자료 초기화...
            this.RecoveryInfo = null;
            // These fields are reset before the join, so a thread that is still running sees
            // RecoveryScanMaxCount 0. Its next pass then takes the count-over exit if the cancel
            // flag has not stopped it yet.
            this.AfterProcessEnable = false;
            this.RecoveryScanMaxCount = 0;
            this.recoveryScanThreadInterval_ms = 0;

            if (RecoveryScanThread != null)
            {
                Set_RecoveryScanThreadEnable(false);
                // Join blocks the calling thread until the scan loop ends. That can take up to one
                // RetryInterval_ms sleep plus one scan.
                RecoveryScanThread.Join();
                // Clearing the reference after the join lets Do_RecoveryScanThread start a new
                // thread later.
                RecoveryScanThread = null;
            }
        }

        private void Set_RecoveryScanThreadEnable(bool enable)
        {
            if (enable)
            {
                recoveryScanThreadCancel = false;
            }
            else
            { 
                recoveryScanThreadCancel = true;
            }
        }

        /// <summary>
        /// [ 2109R ]
        /// - 2021-09-07 해당 스레드 Control을.. 외부함수로 변경.. 좀더 Simple 하게 이용하고.. Call By Referemce Ref가 아닌.. Call By Referemce Var을 사용...
        ///   프로그램 전체 Shutdown시, 해당 Command가 계속 요청되는 버그로 인하여.. 수정함.
        /// </summary>
        public void RecoveryScanThread_Control(bool Enable, RequestHidDeviceRecovery_Control cmd_arg = null)
        {
            if (Enable)
            {
                // Starting needs a command; with a null argument nothing is started, and the
                // fields keep their old values.
                if (cmd_arg != null)
                {
                    this.RecoveryInfo = cmd_arg.RecoveryInfo;
                    AfterProcessEnable = cmd_arg.AfterAction;
                    RecoveryScanMaxCount = cmd_arg.MaxRetryCount;
                    recoveryScanThreadInterval_ms = cmd_arg.RetryInterval_ms;

                    // A MaxRetryCount of 0 means the default of 5 passes. Any other value, even a
                    // negative one, is used as given; a negative value ends the loop on its first
                    // pass.
                    if (RecoveryScanMaxCount == 0)
                    {
                        RecoveryScanMaxCount = 5;       // Recovery을 동작 시킬떄. Default Retry Count 
                    }

                    Console.WriteLine("-----------------");
                    Console.WriteLine("[ D O ] >> RecoveryScan Thread Start");
                    Console.WriteLine("-----------------");
                    Do_RecoveryScanThread();
                }
                else
                {
                    Console.WriteLine("-----------------");
                    Console.WriteLine("RecoveryScan Thread Control Enable Fail (Command is NULL)");
                    Console.WriteLine("-----------------");
                }
            }
            else
            {
                Stop_RecoveryScanThread();
            }
        }

        /// <summary>
        /// [ 2109R ] 멤버변수 Reference Naming Rule 변경.................
        /// </summary>
        public void RecoveryScanThread_Run()
        {
            // scan_loopCount counts passes, starting at 1. With RecoveryScanMaxCount 5 the scan
            // runs on passes 1 to 5, and pass 6 exits as count-over.
            int scan_loopCount = 0;

            Console.WriteLine("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            Console.WriteLine("Do Recovery Scan Thread Run !!");
            Console.WriteLine("VVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV");
            // Busy_RecoveryDevScan stays true for the whole loop and is cleared only after it, on
            // every exit path.
            mLoadedState.Busy_RecoveryDevScan = true;

            while (!recoveryScanThreadCancel)
            {
                try
                {
                    scan_loopCount++;
                    // RecoveryScanMaxCount is read on every pass, so Stop_RecoveryScanThread
                    // setting it to 0 also ends the loop.
                    if (scan_loopCount <= RecoveryScanMaxCount)
                    {
                        Console.WriteLine("RecoveryScan Repeat Read Count >> [" + scan_loopCount.ToString() + "]");

                        if (RecoveryDeviceScan())
                        {
                            break;
                        }
                        else
                        {
                            // With an interval of 0 there is no sleep, and the passes run back to
                            // back.
                            if (recoveryScanThreadInterval_ms > 0)
                            {
                                Thread.Sleep(recoveryScanThreadInterval_ms);
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("RecoveryScan Repeat Read Count Over !!");
                        break;
                    }
                }
                catch (ThreadInterruptedException ex)
                {
                    Console.WriteLine(ex);
                    break;
                }
                catch (ThreadAbortException ex)
                {
                    Console.WriteLine(ex);
                    break;
                }
            }

            // Normal scan mode is set again once, after the loop ends, so every pass runs under
            // the recovery mode set by the event handler.
            hid_communicator.DeviceScanModeChange(RecovertReqItemMake.Build_for_NormalMode());

            Console.WriteLine("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            Console.WriteLine("Exit Recovery Scan Thread ");
            Console.WriteLine("VVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV");
            // The flag is set to cancelled on a natural exit too, so a later Do_RecoveryScanThread
            // call must clear it again. RecoveryScanThread itself is not set to null here.
            Set_RecoveryScanThreadEnable(false); // Thread stop
            mLoadedState.Busy_RecoveryDevScan = false;
            // Thread Ended -> 다른 기능 실행 요구....
            if (AfterProcessEnable)
            {
                // The completion event is raised with true on any exit, found or not, so it
                // signals that the scan ended, not that it succeeded. It runs on the scan thread.
                mEvent_AdditionalFeature?.Invoke(this, new mEvtArg_RecoveryScanComplete(true));
            }
        }
        /// <summary>
        /// Secure Boot Scan :: Parameter based Custom Boot Scan...
        /// 
        ///     [SEC Boot2] Project Data Log Record..
        ///     [CLASS_DESC_MSG] MainWindow.xaml.cs
        ///     [FUNC_DESC_MSG] User Control의 Reference는 Windows Reference를 이용해야 한다.....
        ///     [ADD_DESC_MSG_DATE] 2019.10.25
        ///     본 Class 관련 CS File을 Project로 Compile 하여 EXE를 만들어도, Call 되는 경우가 드음.. 왜일까.....
        /// 
        /// </summary>
        /// <param name="sender">보낸 Class Object</param>
        /// <param name="arg">보낸 Request에 대한 Argument </param>
        /// 
        /// [2109R]
        /// - 멤버변수 Naming Rule이 Do_HidBootScan 으로 변경됨.....
        /// - 2109R에서는 기존의 User Control의 이용이 RecoveryScan이 아닌.. Daemon Event를 받을 때는... COnfigSetting으로 받는 것이 아니라 DaemonES로 받아야 하기 때문에
        ///   이부분을 해결해주어야 한다...
        /// - mCustomControl Naming Rule 변경...
        private void Additional_EvtHandler_HidDeviceBootScan_Control(object sender, RequestHidDeviceBootScan_Control arg)
        {

            Console.WriteLine("ContentItem -> MainWindow :: Additional_EvtHandler_HidDeviceScan_Control : BootScan is [" + arg.BootScanMode.ToString() + "]");

            if (sender is IDownloadWorker)
            {
                IDownloadWorker targetIF = sender as IDownloadWorker;

                ITouch_Communicator bootLoaderDev_innerComm = null;

                Management_HID.USBDeviceInfo forceNewItem_found_info = null;

                bool bootScanResult = false;

                ExecutionTime_Look TimeLook = new ExecutionTime_Look("");
                TimeLook.ExecutionTimeWatch_Start("Bootscan Request", "[Main Event Handler]");
                // boot scan 이전 자료들 Clear
                if (arg.BootScanMode == SCAN_MODE.BootScan)
                {
                    // Only a BootScan request resets the boot list. Other modes keep the last list
                    // that Additional_HidBootScanChanged delivered.
                    m_BootScanDev_list = new List<Management_HID.USBDeviceInfo>();
                    m_BootScanDev_list.Clear();
                }

                // The scan mode is switched before polling, so m_BootScanDev_list gets filled by
                // the boot-scan callback while this handler sleeps and reads it.
                this.hid_communicator.DeviceScanModeChange(arg);

                // sleep은 실 동작 확인 후 결정....
                Thread.Sleep(100);
                // Boot Scan Notice 수신 시 예외적 처리 : 2021-01-11
                if (arg.BootScanMode == SCAN_MODE.BootScan)
                {
                    // 환경에 맞는 값을 적절하게 변경해 봐야함...
                    int loop_maxcount = 5;
                    // 5 outer by 5 inner passes give at most 25 passes. Each pass sleeps 100 ms
                    // before it starts and 200 ms after it ends, plus 100 ms for every device
                    // probed, so a failed scan takes at least 7.5 s of sleep.
                    int inner_loop = 5;

                    // 실제 이 Loop가 돌더라도 이전과 다를 확률은 거의 없으니, 동일하게 적용...
                    for (int iter = 0; iter < loop_maxcount; iter++)
                    {
                        for (int loop_iter = 0; loop_iter < inner_loop; loop_iter++)
                        {
                            Thread.Sleep(100);

                            if (m_BootScanDev_list == null)
                            {
                                m_BootScanDev_list = new List<Management_HID.USBDeviceInfo>();
                                m_BootScanDev_list.Clear();
                            }

                            // The snapshot is taken because Additional_HidBootScanChanged can
                            // replace m_BootScanDev_list while the loop runs.
                            List<Management_HID.USBDeviceInfo> inner_use_list = new List<Management_HID.USBDeviceInfo>(m_BootScanDev_list);

                            forceNewItem_found_info = null;

                            // Boot List 중... Loader가 a a4를 지정했는지... (Info Close..... ) Check..
                            foreach (var item in inner_use_list)
                            {
                                bootLoaderDev_innerComm = null;

                                // Only devices registered as TouchStudio items with a USB HID
                                // interface get a communicator; all others are skipped.
                                DeviceConnectInfo getCurrentDevConnItem = hid_communicator.DevConnItems_Check(item.GetIdVendor(), item.GetIdProduct(), DeviceSectionType.TouchStudio);

                                if (getCurrentDevConnItem != null)
                                {
                                    if (getCurrentDevConnItem.DevConnInterface == INTERFACE_MODE.USB_HID)
                                    {
                                        bootLoaderDev_innerComm = new Communicator_HID_BELVEVEX126(item);
                                        // For Debugging..
                                        bootLoaderDev_innerComm.DebugPrint_RawData = true;
                                    }
                                }
                                
                                if (bootLoaderDev_innerComm != null)
                                {
                                    bootLoaderDev_innerComm.InterfaceInfos.Mode = item.GetDevice().usb_interface;

                                    Thread.Sleep(100);
                                    if (bootLoaderDev_innerComm.InterfaceInfos.Status == INTERFACE_INIT_STATE.INIT_SUCCESS)
                                    {
                                        byte[] readStateData = new byte[4];
                                        FlashRunningStateInfo CurrentState = new FlashRunningStateInfo();
                                        // The first 4 bytes at STATE_INFO_ADDRESS give the current
                                        // run mode. A failed read leaves the device out of this
                                        // pass without an error.
                                        if (bootLoaderDev_innerComm.TcRead(DeviceInformation.STATE_INFO_ADDRESS, 4, readStateData) == Touch_Comm_result.SUCCESS)
                                        {
                                            Console.WriteLine("============= (" + loop_iter.ToString() + ")[BOOT DEVICE SCAN READ] >> Dest Mode : [" + Enum.GetName(typeof(FLASH_RUN_MODE), arg.NextRunMode) + "]");
                                            CurrentState = DeviceInformation.Parsing_DeviceInfo(readStateData);
                                            Debug_Print.Byte_Array("DEVICE STATE READ DATA :: ", readStateData, 16);
                                            Console.WriteLine("============= Current Device is : [" + Enum.GetName(typeof(INTERFACE_MODE), bootLoaderDev_innerComm.InterfaceInfos.Mode) + "]");

                                            // The scan succeeds only when the device reports the
                                            // requested mode; switching alone is not enough.
                                            if (arg.NextRunMode == CurrentState.Run_Mode)
                                            {
                                                Console.WriteLine("--------------------------------------");
                                                Console.WriteLine("Device Force Changed !! \r\n" +
                                                    "\t Product String is [" + string.Format("V{0:X04}", item.GetIdVendor()) + "::" + string.Format("P{0:X04}", item.GetIdProduct()) + "]");
                                                Console.WriteLine("--------------------------------------");

                                                forceNewItem_found_info = item;

                                                // no more search..
                                                break;
                                            }
                                            // 위 Case에서 못가져 왔다면, 마지막 Retry에서 Run Mode 전환 실행..
                                            else
                                            {
                                                // The switch command is sent only on the last inner
                                                // pass (loop_iter 4), which gives the device four
                                                // passes to come up by itself. After a switch the
                                                // device resets, so it has to be seen again in a
                                                // later outer pass.
                                                if (loop_iter >= inner_loop - 1)
                                                {
                                                    // Current Device가 Bootloader Mode인 경우에만, IC 자체 Run 명령 실행..
                                                    MainRunModeSwitch(arg.NextRunMode, bootLoaderDev_innerComm);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (hid_dev_list == null)
                            {
                                hid_dev_list = new List<Management_HID.USBDeviceInfo>();
                                hid_dev_list.Clear();
                            }

                            // The current list is compared with the boot-scan snapshot, and
                            // hid_dev_list is rebuilt only when they differ.
                            NewGenDevList BootScan_GenList = new NewGenDevList(new List<Management_HID.USBDeviceInfo>(hid_dev_list), new List<Management_HID.USBDeviceInfo>(inner_use_list));

                            if (BootScan_GenList.IsSuccess && !BootScan_GenList.ListEqual)
                            {
                                // New List Gen :: NewGenReturn::
                                hid_dev_list = new List<Management_HID.USBDeviceInfo>(DevListUtility.UpdateList(hid_dev_list, BootScan_GenList.DetachedDevices, BootScan_GenList.AttachedDevices));
                            }

                            if (forceNewItem_found_info != null)
                            {
                                Console.WriteLine("=============================================================");
                                Console.WriteLine(" ");
                                Console.WriteLine("[ F I N D  -  O K ]  -> Force_NewItem(Dest-RunMode)");
                                Console.WriteLine(" ");
                                bootScanResult = true;

                                // NewAttachFix only ever sets NewDeviceAttachActionRun to true
                                // here; it is never cleared in this handler.
                                if ( arg.NewAttachFix)
                                {
                                    this.NewDeviceAttachActionRun = true;
                                }
                                Console.WriteLine("\tBOOT LOADER CONN NEW DEV :: [" + NewDeviceAttachActionRun.ToString() + "]");
                                // 차후 실제 _device_List 변경 후 진행할 Process이면, 해당 Thread를 Sleep 시켜야 함...
                                DevListUpdate_withSelection(hid_dev_list, forceNewItem_found_info);
                                // Leaves the inner loop; the bootScanResult check below then
                                // leaves the outer loop too.
                                break;
                            }
                            else
                            {
                                if (BootScan_GenList.ListEqual == false)
                                {
                                    Console.WriteLine("=============================================================");
                                    Console.WriteLine(" ");
                                    Console.WriteLine("[ F I N D  -  N G ] -> Only Hid Device List Update");
                                    Console.WriteLine(" ");

                                    if (arg.NewAttachFix)
                                    {
                                        this.NewDeviceAttachActionRun = true;
                                    }
                                    Console.WriteLine("\tBOOT LOADER CONN NEW DEV :: [" + NewDeviceAttachActionRun.ToString() + "]");
                                    // With nothing found, the list changes are still published
                                    // with no forced selection.
                                    DevListUpdate_withSelection(hid_dev_list, forceNewItem_found_info);
                                }
                            }

                            // Each Loop sleep time..
                            Thread.Sleep(200);
                        }

                        if (bootScanResult)
                        {
                            // Item Change를 실행하였으므로, 상단부의 Loop는 실행할 필요가 없음...
                            break;
                        }
                    }
                }
                else
                {
                    // Modes other than BootScan only change the scan mode and always report
                    // success.
                    bootScanResult = true;
                }
                TimeLook.ExecutionTimeWatch_Stop_with_Restart("Result :: " + bootScanResult.ToString(), "[Main Event Handler]");

                TimeLook.ExecutionTimeWatch_Stop();
                // The worker waits on this event; it must be signalled on every path, or the
                // worker blocks.
                targetIF.Set_AutoResetEvent(bootScanResult);

            }
        }

        private void Additional_HidBootScanChanged(List<Management_HID.USBDeviceInfo> All_List, List<Management_HID.USBDeviceInfo> newDevList, List<Management_HID.USBDeviceInfo> oldDevList)
        {
            // Called by the communicator while it is in boot-scan mode; the handler above polls
            // this field.
            m_BootScanDev_list = All_List;
        }

        /// <summary>
        /// [ 2109R ]
        /// 실제 IC 동작 시 Read 동작으로, IC에 정의된 명령 Register값을 운영하는 부분이 있으나..
        /// 추후 USB Command size에 따라, For loop로 처리하는 과정을 추가해야 하는 부분이 있어 수정이 요구되는 함수임......
        /// 
        /// [ 2109R ] > 2021. 02. 16.
        /// - 2109R의 Release Candidate 출시를 직전에 두고.. 제품 동작 Validation Check 단계에서. MakeFastApp / Reset 명령이 동작하지 않는 현상을 발견했으나.. (COnfiguration 변경)
        ///   2104R에 현재 적용된 Make Fast App 후 Reset 명령이..동작하지 않음... 
        ///   터치 동작 중 Reconfig 동작 Command 요청 시... pressure size select에 대한 처리가 포함되지 않아서... 제품의 운영 Flow를 설계 해보았을 때.. 
        ///   원인이 되는 부분을 발견하였고, Make Fast_App 후 Reset 명령은 문제가 없음.......
        ///   
        /// [ 2109R ] > 2021. 02. 16.
        /// - 위 Reason으로 인하여, 기존의 2104 구현 Sample Code는 COnfiguration 연동 부분을 제거하였으며 해당 부분 차후 COnfiguration 변서을.. Flow에 맞게 추가하여야 함.......
        /// </summary>
        /// <param name="DestState"></param>
        /// <param name="innerUsbComm"></param>
        /// <returns></returns>
        private MemoryWriteDetailResult MainRunModeSwitch(FLASH_RUN_MODE DestState, ITouch_Communicator innerUsbComm)
        {
            // Runs the register steps in a fixed order: GEN_REG16, GPIO direction, GEN_REG17, GPIO
            // output, then reset. The first failed read or write returns its error result, and the
            // steps after it are skipped.
            MemoryWriteDetailResult retVal = new MemoryWriteDetailResult();

            #region == Local variable declaration ==
            const uint GEN_REG16_ADDR = 0x400DB040;
            const uint GEN_REG17_ADDR = 0x400DB044;
            const uint GPIO_OUT_ADDR = 0x400D4000;
            const uint GPIO_DIR_ADDR = 0x400D4008;
            const uint SYS_RESET_CTRL_ADDR = 0xE000ED0C;
            // Written to SYS_RESET_CTRL_ADDR to ask the controller to reset, so it restarts in the
            // mode that the pins now select.
            const uint SYS_RESET_REQ_CMD = 0x05FA0004;

            uint orgData = 0;
            uint CtrlData = 0;
            byte[] ByteData = new byte[ 4 ];
            #endregion

            // NONE has no target pin state, so nothing is written.
            if (DestState == FLASH_RUN_MODE.NONE)
            {
                retVal = new MemoryWriteDetailResult();
                retVal.Result = false;
                retVal.Desc = "Current Run mode is Unknown";
                return retVal;
            }

            Console.WriteLine("----------------------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine(">>> (MAIN-POS) RUN MODE SWITCH <<< :: DestMode : " + Enum.GetName(typeof(FLASH_RUN_MODE), DestState));

            #region == Step 0. 기존 Boot Scan 과정과 동일 (m_PWM DISABLE) ==
            Console.WriteLine("===================== PWM DISABLE =====================");

            // Step 0-1.  Read Register..
            ByteData = new byte[4];
            Touch_Comm_result ret = innerUsbComm.TcRead( GEN_REG16_ADDR , 4, ByteData);
            orgData = DataParser.ParsingByteToUint32(ByteData, NumberOfBytes.WORD);
            Console.WriteLine("\t(Read) GEN_REG16 : {0:X8}", orgData);
            // Bit 20 of GEN_REG16 is cleared before the write. Example: 0x00100010 becomes
            // 0x00000010.
            orgData &= ~(1u << 20);

            if (ret != Touch_Comm_result.SUCCESS)
            {
                return MemWriteResult.ReadMake( GEN_REG16_ADDR);
            }

            // Step 0-2.  Write Register..
            Console.WriteLine("\t(Write) GEN_REG16 : {0:X8}", orgData);

            if (innerUsbComm.TcWrite( GEN_REG16_ADDR,
                                        DataParser.ParsingUint32ToByte(orgData, NumberOfBytes.WORD).ToArray(),
                                        4
                                        ) != Touch_Comm_result.SUCCESS)
            {
                // Error Return....
                return MemWriteResult.Make( GEN_REG16_ADDR, (int)orgData, NumberOfBytes.WORD ) ;
            }
            #endregion
            System.Console.WriteLine("===================== GPIO4 Enable =====================");
            // The second write sets bit 4 on top of the value that has bit 20 cleared. orgData is
            // not read again, so the value written first is the base.
            CtrlData = DataParser.RegDataSet_with_ValidCheck(orgData, (1u<<4));

            Console.WriteLine("\t(Write) GEN_REG16 : {0:X8}", CtrlData);
            if (innerUsbComm.TcWrite( GEN_REG16_ADDR, // Address
                                        DataParser.ParsingUint32ToByte(CtrlData, NumberOfBytes.WORD).ToArray(), // Data
                                        4 // BurstLength
                                       ) != Touch_Comm_result.SUCCESS)
            {
                // Error Return....
                return MemWriteResult.Make( GEN_REG16_ADDR, (int)CtrlData, NumberOfBytes.WORD);
            }

            All_EmemRegister.MsDelay(1);    // 2009R에서 변경되지 않은 부분임(본사)
            // Step 2. GPIO 4 => Output Mode Setting..
            // Step 2-1 .. Read Reg.
            System.Console.WriteLine("===================== GPIO Output Register Data Read =====================");
            ByteData = new byte[4];
            ret = innerUsbComm.TcRead( GPIO_DIR_ADDR, 4, ByteData);
            orgData = DataParser.ParsingByteToUint32(ByteData, NumberOfBytes.WORD);
            Console.WriteLine("\t(Read) GPIO_DIR : {0:X8}", orgData);

            if (ret != Touch_Comm_result.SUCCESS)
            {
                // Error Return....
                return MemWriteResult.ReadMake( GPIO_DIR_ADDR );
            }

            // Step 2-2. Write Register..
            System.Console.WriteLine("===================== GPIO Output Enable =====================");
       
            CtrlData = DataParser.RegDataSet_with_ValidCheck(orgData, (1u << 4));

            Console.WriteLine("\t(Write) GPIO_DIR : {0:X8}", CtrlData);

            if (innerUsbComm.TcWrite( GPIO_DIR_ADDR, // Address
                                       DataParser.ParsingUint32ToByte(CtrlData, NumberOfBytes.WORD).ToArray(), // Data
                                       4 // BurstLength
                                       ) != Touch_Comm_result.SUCCESS)
            {
                // Error Return....
                return MemWriteResult.Make( GPIO_DIR_ADDR, (int)CtrlData, NumberOfBytes.WORD);
            }

            All_EmemRegister.MsDelay(1);
            // Step 3. Pull Down Enable..
            // Step 3-1. Read Reg..
            System.Console.WriteLine("===================== Pull-Up/Down Enable Register Read =====================");
            ByteData = new byte[4];
            ret = innerUsbComm.TcRead( GEN_REG17_ADDR, 4, ByteData);
            orgData = DataParser.ParsingByteToUint32(ByteData, NumberOfBytes.WORD);
            Console.WriteLine("\t(Read) GEN_REG17 : {0:X8}", orgData);

            if (ret != Touch_Comm_result.SUCCESS)
            {
                // Error Return....
                return MemWriteResult.ReadMake( GEN_REG17_ADDR );
            }

            // Step 3-2. Write Reg..
            // 1) Bootloader Mode
            // 2) Applicaton Mode
            System.Console.WriteLine("===================== Pull-Up/Down Enable/Disable =====================");

            // Bootloader mode sets bits 2 and 18 (0x00040004); application mode sets only bit 2
            // (0x00000004).
            UInt32 swState = (1u << 2) | (1u << 18);

            if (DestState == FLASH_RUN_MODE.APPLICATION)
            {
                swState = (1u << 2);
            }
            CtrlData = DataParser.RegDataSet_with_ValidCheck(orgData, swState);

            Console.WriteLine("\t(Write) GEN_REG17 : {0:X8}", CtrlData);

            if (innerUsbComm.TcWrite( GEN_REG17_ADDR, // Address
                                       DataParser.ParsingUint32ToByte(CtrlData, NumberOfBytes.WORD).ToArray(), // Data
                                       4 // BurstLength
                                       ) != Touch_Comm_result.SUCCESS)
            {
                // Error Return....
                return MemWriteResult.Make( GEN_REG17_ADDR, (int)CtrlData, NumberOfBytes.WORD ) ;
            }

            All_EmemRegister.MsDelay(1);// 2009R에서 변경되지 않은 부분임(본사)
            // Step 4. Difine Output Pin or Change Pin State
            System.Console.WriteLine("===================== GPIO Output Data Read =====================");
            ByteData = new byte[4];
            ret = innerUsbComm.TcRead( GPIO_OUT_ADDR, 4 , ByteData);
            orgData = DataParser.ParsingByteToUint32( ByteData, NumberOfBytes.WORD);
            Console.WriteLine("\t(Read) GPIO_OUT : {0:X8}", orgData);

            if (ret != Touch_Comm_result.SUCCESS)
            {
                // Error Return....
                return MemWriteResult.ReadMake( GPIO_OUT_ADDR );
            }

            // 1) Bootloader Mode
            // 2) Applicaton Mode
            System.Console.WriteLine("===================== GPIO Output Data Control =====================");
            // Bit 4 of GPIO_OUT drives the boot pin. It is cleared (low) for the bootloader and
            // set (high) for the application. Example: 0x00000000 becomes 0x00000010 for the
            // application.
            UInt32 mask = ~(1u << 4);

            // 1. Clear bit 4 (GPIO 4)
            orgData &= mask;

            if (DestState == FLASH_RUN_MODE.APPLICATION)
            {
                // Boot['L'] -> APP['H']
                orgData |= (1u << 4);
            }

            Console.WriteLine("\t(Write) GPIO_OUT : {0:X8}", orgData);

            if (innerUsbComm.TcWrite( GPIO_OUT_ADDR, // Address
                                       DataParser.ParsingUint32ToByte(orgData, NumberOfBytes.WORD).ToArray(), // Data
                                       4 // BurstLength
                                       ) != Touch_Comm_result.SUCCESS)
            {
                // Error Return....
                return MemWriteResult.Make( GPIO_OUT_ADDR, (int)orgData, NumberOfBytes.WORD ) ;
            }

            // The 10 ms delay lets the pin level settle before the reset samples it.
            All_EmemRegister.MsDelay(10);// 2009R에서 변경되지 않은 부분임(본사)
            // Step 5. (CMD-CHK) System Reset Command.....
            if (innerUsbComm.InterfaceInfos.Mode == INTERFACE_MODE.USB_HID)
            {
                System.Console.WriteLine("===================== USB Reset Command =====================");
                List<byte> ResetCmd = DataParser.ParsingUint32ToByte(SYS_RESET_REQ_CMD, NumberOfBytes.WORD); // 0x05FA0004
                // The result of the reset write is not checked, because the device may drop off
                // the bus while the write completes.
                innerUsbComm.TcWrite( SYS_RESET_CTRL_ADDR, ResetCmd.ToArray(), 4);

                retVal = MemWriteResult.Make( SYS_RESET_CTRL_ADDR, (int)SYS_RESET_REQ_CMD, NumberOfBytes.WORD ) ;
                Console.WriteLine("");
                Console.WriteLine("----------------------------------------------------------");
            }

            // Once all the pin steps pass, this always returns success, whatever the reset write
            // did and whatever interface was used.
            retVal = new MemoryWriteDetailResult();
            retVal.Result = true;
            return retVal;
        }
         
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        /// 
        /// [2109R] 기존에는 직접적으로 Hid_Communicator를 접근했으나..
        /// AssyInfo => MainWindow로 IGD가 옮겨 왔으므로, 1차 Casting 후 Hid_comm에 접근해야 함..
        private void Additional_EvtHandler_HotPlugThreadControl(object sender, RequestHotPlugThreadEnable arg)
        {
            Console.WriteLine("ContentItem -> MainWindow :: Hot Plug Check Thread Enable Control is  : [" + arg.ThrEnable.ToString() + "]");
            // The thread control is applied before the sender is signalled, so the worker resumes
            // only after the change.
            this.hid_communicator.HotPlugThread_Control(arg);

            // Casting to Get Member Fucntion....
            if (sender != null)
            {
                // Senders that are not IDownloadWorker get no signal.
                if (sender is IDownloadWorker)
                {
                    (sender as IDownloadWorker).Set_AutoResetEvent(true);
                }
            }
            else
            {
                System.Windows.MessageBox.Show("HotPlugThread >> Sender is NULL");
            }

        }

        /// <summary>
        /// [2109R]
        /// 1. EventHandling 내부 Usb_Manage_List Naming Rule Change..
        /// 2. Dict -> mCustomControl_Contents 으로 Naming Rule 변경..
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="attached"></param>
        /// <param name="detached"></param>
        private void Hid_DeviceListChanged(List<Management_HID.USBDeviceInfo> devices, List<Management_HID.USBDeviceInfo> attached, List<Management_HID.USBDeviceInfo> detached)
        {
            Console.WriteLine("\t\t\t\t\t\t\t\t\t***********************************************************************" );
            Console.WriteLine("\t\t\t\t\t\t\t\t\t" );
            Console.WriteLine("\t\t\t\t\t\t\t\t\t============= USB Device List : Changed ===============" );
            foreach (var item in attached)
            {
                Console.WriteLine("\t\t\t\t\t\t\t\t\t[(+)USB Attached] Device : {0}, {1:X4}, {2:X4}, {3}, {4}",
                                                                            item.DevPath(),
                                                                            item.GetIdVendor(),
                                                                            item.GetIdProduct(),
                                                                            item.GetManufacturer(),
                                                                            item.GetProduct());
            }
            foreach (var item in detached)
            {
                Console.WriteLine("\t\t\t\t\t\t\t\t\t[(-)USB Detached] Device : {0}, {1:X4}, {2:X4}, {3}, {4}",
                                                                            item.DevPath(),
                                                                            item.GetIdVendor(),
                                                                            item.GetIdProduct(),
                                                                            item.GetManufacturer(),
                                                                            item.GetProduct());
                // Equals against the stored selection decides whether the selected device was the
                // one removed.
                if (item.Equals(this.prev_Selected_USBDevice))
                {
                    Console.WriteLine("\t\t\t\t\t\t\t\t\t--------------------------------" );
                    Console.WriteLine("\t\t\t\t\t\t\t\t\t>>\t Prev Device Detached" );
                    Console.WriteLine("\t\t\t\t\t\t\t\t\t--------------------------------");
                    // The dictionary is copied because ContentItem_WorkStop may change
                    // mCustomControl_Contents while the loop runs.
                    foreach (var UserCtrl in new Dictionary<UiContentItemV6, ICustomContent_Control>(mCustomControl_Contents))
                    {
                        UserCtrl.Value.ContentItem_WorkStop();
                    }
                    this.MainHandler_DeviceDeselection(item);
                }
            }
            Console.WriteLine("" );
            Console.WriteLine("\t\t\t\t\t\t\t\t\t***********************************************************************");

            //*** USB List Delivery ***//
            this.hid_dev_list = devices;
            // The selection argument is null, so the selection is worked out from the new list
            // alone.
            DevListUpdate_withSelection(hid_dev_list, null);

            SendEventToDaemonManager(SendCommand.DEV_ITEM_UPDATE_REQ);
        }

        #endregion
    }
}
#endregion
