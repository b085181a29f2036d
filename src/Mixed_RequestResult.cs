/*
 * Defines the event argument objects passed between worker threads and the window. The result
 * types report on a worker job, a run-mode change, a hot-plug thread action and a download step.
 * The request types turn the hot-plug thread on or off, report download busy state, and steer boot
 * scans and device recovery. RecovertReqItemMake builds recovery requests from three presets.
 * Result types fix their values in the constructor, while most request properties have public
 * setters and can be changed after creation.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// 워커 스레드 결과.
    /// </summary>
    public class WorkerResult : EventArgs
    {
        public Touch_Comm_result IsSuccess { get; private set; }
        public byte[] resultData { get; private set; }

        /// <summary>
        /// The array is kept by reference, not copied, so later changes by the sender show through;
        /// without data, resultData stays null.
        /// </summary>
        public WorkerResult(Touch_Comm_result isSuccess, byte[] data = null)
        {
            this.IsSuccess = isSuccess;
            if (data != null)
            {
                this.resultData = data;
            }
        }
    }
    /// <summary>
    /// HotPlug 스레드 수행 요청.
    /// </summary>
    public class RequestHotPlugThreadEnable : EventArgs
    {
        public Boolean ThrEnable { get; private set; }
        /// <summary>
        /// Unlike ThrEnable it has a public setter, so a handler can change it after the request is
        /// made; it is false unless withOpt is given.
        /// </summary>
        public Boolean withThrInit { get; set; }

        public RequestHotPlugThreadEnable(bool enable, bool withOpt = false)
        {
            this.ThrEnable = enable;
            this.withThrInit = withOpt;
        }
    }
    /// <summary>
    /// Download 수행 요청.
    /// </summary>
    public class RequestDownloadWorkerStatus : EventArgs
    {
        /// <summary>
        /// Set once from the constructor argument and read-only afterwards.
        /// </summary>
        public Boolean DownloadWorkingBusy { get; private set; }

        public RequestDownloadWorkerStatus(bool enable)
        {
            this.DownloadWorkingBusy = enable;
        }
    }
    /// <summary>
    /// 디바이스 스캐닝 하이위 조건 선택.
    /// </summary>
    public class RequestHidDeviceBootScan_Control : EventArgs
    {
        public INTERFACE_MODE InterfaceSelect { get; set; }
        public FLASH_RUN_MODE NextRunMode { get; set; }
        public SCAN_MODE BootScanMode { get; set; }
        public Boolean BootScanDetailView { get; set; }
        public Boolean NewAttachFix { get; set; }

        /// <summary>
        /// Scans default to Normal mode, so a caller that leaves the other fields unset sends an
        /// unknown interface and run mode with detail view and attach fix off.
        /// </summary>
        public RequestHidDeviceBootScan_Control()
        {
            this.BootScanMode = SCAN_MODE.Normal;
            this.InterfaceSelect = INTERFACE_MODE.USB_UNKNOWN;
            this.NextRunMode = FLASH_RUN_MODE.UNKNOWN_MODE;
            this.BootScanDetailView = false;
            this.NewAttachFix = false;
        }
    }

    /// <summary>
    /// 디바이스 복구 하이위 조건 선택.
    /// </summary>
    public class RequestHidDeviceRecovery_Control :EventArgs
    {
        public Management_HID.USBDeviceInfo RecoveryInfo { get; set; }
        public bool With_DevListClear { get; set; }
        public bool AfterAction { get; set; }
        public SCAN_MODE recoveryScanMode { get; set; }
        public int RetryInterval_ms { get; set; }
        public int MaxRetryCount { get; set; }
        public bool IsSuccess { get; set; }
        public bool RecoveryScanDetailView { get; set; }

        /// <summary>
        /// RecoveryInfo may be null, as Build_for_NormalMode passes. Every other field starts at
        /// false or zero, with Normal scan mode and no retries.
        /// </summary>
        public RequestHidDeviceRecovery_Control(Management_HID.USBDeviceInfo recoverDevInfo)
        {
            this.RecoveryInfo = recoverDevInfo;
            this.With_DevListClear = false;
            this.AfterAction = false;
            this.recoveryScanMode = SCAN_MODE.Normal;
            this.RetryInterval_ms = 0;
            this.MaxRetryCount = 0;
            this.IsSuccess = false;
            this.RecoveryScanDetailView = false;
        }
    }

    /// <summary>
    /// 디바이스 RecoveryReqeust 객체 조정.
    /// </summary>
    public static class RecovertReqItemMake
    {
        /// <summary>
        /// The initializer sets the same values the constructor already sets, so this equals a
        /// plain request with no device.
        /// </summary>
        public static RequestHidDeviceRecovery_Control Build_for_NormalMode()
        {
            var reqHardwareRecovery = new RequestHidDeviceRecovery_Control(recoverDevInfo: null)
            {
                With_DevListClear = false,
                AfterAction = false,
                recoveryScanMode = SCAN_MODE.Normal,
                RetryInterval_ms = 0,
                MaxRetryCount = 0,
                IsSuccess = false,
                RecoveryScanDetailView = false
            };

            return reqHardwareRecovery;
        }
        /// <summary>
        /// Uses RecoveryScan with RetryInterval_ms 100 and MaxRetryCount 5, and sets AfterAction
        /// while leaving With_DevListClear off.
        /// </summary>
        public static RequestHidDeviceRecovery_Control Build_for_Download(Management_HID.USBDeviceInfo DestDev)
        {
            var reqHardwareRecovery = new RequestHidDeviceRecovery_Control(recoverDevInfo: DestDev)
            {
                With_DevListClear = false,
                AfterAction = true,
                recoveryScanMode = SCAN_MODE.RecoveryScan,
                RetryInterval_ms = 100,
                MaxRetryCount = 5,
                IsSuccess = false,
                RecoveryScanDetailView = false
            };

            return reqHardwareRecovery;
        }
        /// <summary>
        /// Same preset as Build_for_Download, except that AfterAction and With_DevListClear come
        /// from the caller; passing true and false gives the same request as Build_for_Download.
        /// </summary>
        public static RequestHidDeviceRecovery_Control Build_for_Parameter(Management_HID.USBDeviceInfo DestDev, bool afterAct, bool withClear)
        {
            var reqHardwareRecovery = new RequestHidDeviceRecovery_Control(recoverDevInfo: DestDev)
            {
                With_DevListClear = withClear,
                AfterAction = afterAct,
                recoveryScanMode = SCAN_MODE.RecoveryScan,
                RetryInterval_ms = 100,
                MaxRetryCount = 5,
                IsSuccess = false,
                RecoveryScanDetailView = false
            };

            return reqHardwareRecovery;
        }

    }


    /// <summary>
    /// Flash 모드 변경 결과.
    /// </summary>
    public class FlashRunModeChangeResult : EventArgs
    {
        public bool isSuccess { get; private set; }
        public FLASH_RUN_MODE NextRunMode { get; private set; }

        /// <summary>
        /// Carries the target mode alongside the outcome, whether or not the change succeeded.
        /// </summary>
        public FlashRunModeChangeResult(bool result, FLASH_RUN_MODE changeMode)
        {
            this.isSuccess = result;
            this.NextRunMode = changeMode;
        }
    }
    /// <summary>
    /// HotPlug 스레드 동작 결과.
    /// </summary>
    public class HotPlugThreadCtrlResult : EventArgs
    {
        public bool isSuccess { get; private set; }

        public HotPlugThreadCtrlResult(bool result)
        {
            this.isSuccess = result;
        }
    }
    /// <summary>
    /// DownloadStep 성공 판단을 위한 Enum.
    /// </summary>
    public class DownloadWorkerStepResult : EventArgs
    {
        public DownloadWorkerStep WorkerStep { get; private set; }
        public bool isSuccess { get; private set; }

        /// <summary>
        /// Records which download step the outcome belongs to, so one event type can report every
        /// step.
        /// </summary>
        public DownloadWorkerStepResult(DownloadWorkerStep workStep, bool result)
        {
            this.WorkerStep = workStep;
            this.isSuccess = result;
        }
    }

    /// <summary>
    /// A silent worker asks the main window to talk to this device.
    /// </summary>
    public class RequestDeviceSilentSelectionEventArgs : EventArgs
    {
        public RequestDeviceSilentSelectionEventArgs(Management_HID.USBDeviceInfo selectedDevice)
        {
        }
    }
}
