using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using HidSharp;

namespace Main_App
{
    /// <summary>
    /// The program's HID layer over HidSharp: the list of connectable devices (DeviceList.ini),
    /// the scan of attached HID devices that are on that list, a hot-plug thread that compares
    /// scans and reports the changes, and USBDeviceInfo, the handle the communicators talk through.
    /// </summary>
    public class Management_HID
    {
        /// <summary>
        /// Raised from the hot-plug thread with the whole scan and what came and went since the
        /// previous one.
        /// </summary>
        public delegate void DeviceListChangedHandler(List<USBDeviceInfo> devices, List<USBDeviceInfo> attached, List<USBDeviceInfo> detached);

        /// <summary>
        /// Normal and recovery scan: raised when the scan differs from the previous one.
        /// </summary>
        public event DeviceListChangedHandler HidDeviceListChanged;

        /// <summary>
        /// Boot scan: raised after every scan, so the boot-scan handler always gets a fresh list.
        /// </summary>
        public event DeviceListChangedHandler HidBootScanChanged;

        // The FT260 host board ("I2C-HostBoard" in the default device list).
        private const ushort HOST_BOARD_VID = 0x7777;
        private const ushort HOST_BOARD_PID = 0xB030;

        private readonly object syncItems = new object();
        private List<DeviceConnectInfo> devConnItems = new List<DeviceConnectInfo>();
        private Dictionary<string, USBDeviceInfo> knownDevices = new Dictionary<string, USBDeviceInfo>();
        private List<USBDeviceInfo> prevDevices = new List<USBDeviceInfo>();

        private HotPlugThreadInfos hotPlugInfos = new HotPlugThreadInfos();
        private Thread hotPlugThread;
        private volatile bool hotPlugRunning;
        private readonly AutoResetEvent hotPlugWake = new AutoResetEvent(false);

        /// <summary>
        /// The host board is reached through its FT260 as HID to I2C; every other device is a
        /// direct HID device.
        /// </summary>
        public static INTERFACE_MODE GetInterfaceMode(ushort vid, ushort pid)
        {
            return (vid == HOST_BOARD_VID && pid == HOST_BOARD_PID) ? INTERFACE_MODE.USB_HID_TO_I2C : INTERFACE_MODE.USB_HID;
        }

        #region Connectable device list

        /// <summary>
        /// Adds the items that are not on the list yet (ItemEquals).
        /// </summary>
        public void DevConnItems_Addition(List<DeviceConnectInfo> items)
        {
            lock (syncItems)
            {
                foreach (var item in items)
                {
                    if (!devConnItems.Exists(x => x.ItemEquals(item)))
                        devConnItems.Add(item);
                }
            }
        }

        /// <summary>
        /// An empty list gets the default devices.
        /// </summary>
        public void DevConnItems_DefaultCheck()
        {
            lock (syncItems)
            {
                if (devConnItems.Count == 0)
                    devConnItems.AddRange(DevListControl.getDefaultInitInfo());
            }
        }

        public List<DeviceConnectInfo> DevConnItems_Get()
        {
            lock (syncItems)
            {
                return new List<DeviceConnectInfo>(devConnItems);
            }
        }

        /// <summary>
        /// Every item, hidden ones included, for the device list dialog.
        /// </summary>
        public List<DeviceConnectInfo> DevConnItems_Get_ALL()
        {
            return DevConnItems_Get();
        }

        /// <summary>
        /// The list item of these IDs in this section, or null.
        /// </summary>
        public DeviceConnectInfo DevConnItems_Check(ushort vid, ushort pid, DeviceSectionType type)
        {
            lock (syncItems)
            {
                return devConnItems.FirstOrDefault(x => x.VID == vid && x.PID == pid && x.InfoDeviceSectionType == type);
            }
        }

        /// <summary>
        /// Replaces the whole list.
        /// </summary>
        public void DevConnItems_Renewal(List<DeviceConnectInfo> items)
        {
            lock (syncItems)
            {
                devConnItems = new List<DeviceConnectInfo>(items);
            }
        }

        #endregion

        #region Scan and hot-plug

        /// <summary>
        /// The attached HID devices whose IDs are on the list. A device keeps its USBDeviceInfo
        /// (and its open stream) for as long as its path stays attached.
        /// </summary>
        public List<USBDeviceInfo> GetScandevices()
        {
            List<DeviceConnectInfo> items = DevConnItems_Get();
            List<USBDeviceInfo> found = new List<USBDeviceInfo>();
            Dictionary<string, USBDeviceInfo> seen = new Dictionary<string, USBDeviceInfo>();

            foreach (HidDevice device in DeviceList.Local.GetHidDevices())
            {
                if (!items.Exists(x => x.VID == device.VendorID && x.PID == device.ProductID))
                    continue;

                USBDeviceInfo info;
                if (!knownDevices.TryGetValue(device.DevicePath, out info))
                    info = new USBDeviceInfo(device);

                seen[device.DevicePath] = info;
                found.Add(info);
            }

            knownDevices = seen;
            return found;
        }

        /// <summary>
        /// Starts or stops the hot-plug thread. withThrInit forgets the previous scan, so the next
        /// scan reports every device as attached. Enabling it ends a boot scan: the scan is normal
        /// again and reports what changed since the scan before the boot scan.
        /// </summary>
        public void HotPlugThread_Control(RequestHotPlugThreadEnable req)
        {
            if (req.withThrInit)
                prevDevices = new List<USBDeviceInfo>();

            if (req.ThrEnable)
            {
                if (hotPlugInfos.ScanMode == SCAN_MODE.BootScan)
                    hotPlugInfos.ScanMode = SCAN_MODE.Normal;
                HotPlugThread_Start();
            }
            else
                HotPlugThread_Stop();
        }

        public void DeviceScanModeChange(RequestHidDeviceRecovery_Control req)
        {
            hotPlugInfos.ScanMode = req.recoveryScanMode;
            hotPlugInfos.DetailView = req.RecoveryScanDetailView;
            hotPlugWake.Set();
        }

        public void DeviceScanModeChange(RequestHidDeviceBootScan_Control req)
        {
            hotPlugInfos.ScanMode = req.BootScanMode;
            hotPlugInfos.DetailView = req.BootScanDetailView;
            // The boot-scan handler waits for the scans' lists, so a boot scan runs even while the
            // worker has paused hot-plug.
            if (req.BootScanMode == SCAN_MODE.BootScan)
                HotPlugThread_Start();
            hotPlugWake.Set();
        }

        /// <summary>
        /// Returns the scan settings, stopping the thread first when asked.
        /// </summary>
        public HotPlugThreadInfos Backup_HotPlugInfos_WithThreadStop(bool threadStop)
        {
            HotPlugThreadInfos backup = new HotPlugThreadInfos()
            {
                ScanMode = hotPlugInfos.ScanMode,
                ScanInterval = hotPlugInfos.ScanInterval,
                DetailView = hotPlugInfos.DetailView,
            };

            if (threadStop)
                HotPlugThread_Stop();

            return backup;
        }

        /// <summary>
        /// Puts the settings back and runs the thread again.
        /// </summary>
        public void Restore_HotPlugInfos(HotPlugThreadInfos infos)
        {
            hotPlugInfos = infos;
            HotPlugThread_Start();
        }

        private void HotPlugThread_Start()
        {
            if (hotPlugThread != null)
                return;

            hotPlugRunning = true;
            hotPlugThread = new Thread(HotPlugThread_Run);
            hotPlugThread.IsBackground = true;
            hotPlugThread.Start();
        }

        private void HotPlugThread_Stop()
        {
            if (hotPlugThread == null)
                return;

            hotPlugRunning = false;
            hotPlugWake.Set();
            if (hotPlugThread != Thread.CurrentThread)
                hotPlugThread.Join();
            hotPlugThread = null;
        }

        private void HotPlugThread_Run()
        {
            while (hotPlugRunning)
            {
                List<USBDeviceInfo> scan = GetScandevices();
                NewGenDevList diff = new NewGenDevList(prevDevices, scan);

                if (hotPlugInfos.ScanMode == SCAN_MODE.BootScan)
                {
                    HidBootScanChanged?.Invoke(scan, diff.AttachedDevices, diff.DetachedDevices);
                }
                else if (diff.IsSuccess && !diff.ListEqual)
                {
                    prevDevices = scan;
                    HidDeviceListChanged?.Invoke(scan, diff.AttachedDevices, diff.DetachedDevices);
                }

                hotPlugWake.WaitOne(hotPlugInfos.ScanInterval);
            }
        }

        #endregion

        /// <summary>
        /// What GetDevice tells of a device: report lengths, interface and product name.
        /// </summary>
        public class USBDeviceDescriptor
        {
            public int Feature_reportByteLength { get; set; }
            public int IN_reportByteLength { get; set; }
            public int OUT_reportByteLength { get; set; }
            public INTERFACE_MODE usb_interface { get; set; }
            public string product { get; set; }
        }

        /// <summary>
        /// One attached HID device. The Hid_* calls open the device on first use and return 0 on
        /// success and -1 on failure; after a failure the stream is closed and opened again on the
        /// next call.
        /// </summary>
        public class USBDeviceInfo
        {
            private const int HID_SET_FEATURE_RETRY_COUNT = 3;

            private readonly HidDevice device;
            private HidStream stream;

            public USBDeviceInfo(HidDevice device)
            {
                this.device = device;
            }

            public string DevPath()
            {
                return device.DevicePath;
            }

            public ushort GetIdVendor()
            {
                return (ushort)device.VendorID;
            }

            public ushort GetIdProduct()
            {
                return (ushort)device.ProductID;
            }

            public string GetManufacturer()
            {
                try { return device.GetManufacturer(); }
                catch { return ""; }
            }

            public string GetProduct()
            {
                try { return device.GetProductName(); }
                catch { return ""; }
            }

            public USBDeviceDescriptor GetDevice()
            {
                return new USBDeviceDescriptor()
                {
                    Feature_reportByteLength = device.GetMaxFeatureReportLength(),
                    IN_reportByteLength = device.GetMaxInputReportLength(),
                    OUT_reportByteLength = device.GetMaxOutputReportLength(),
                    usb_interface = GetInterfaceMode(GetIdVendor(), GetIdProduct()),
                    product = GetProduct(),
                };
            }

            public bool Equals(USBDeviceInfo other)
            {
                return other != null && DevPath() == other.DevPath();
            }

            /// <summary>
            /// Sends a feature report, tried again up to HID_SET_FEATURE_RETRY_COUNT times unless
            /// withRetry is false.
            /// </summary>
            public int Hid_setFeature(int offset, byte[] data, int length, bool withRetry = true)
            {
                int tries = withRetry ? HID_SET_FEATURE_RETRY_COUNT : 1;
                for (int i = 0; i < tries; i++)
                {
                    if (Transfer(s => s.SetFeature(data, offset, length)))
                        return 0;
                }
                return -1;
            }

            /// <summary>
            /// data[offset] holds the report ID; the report comes back in the same buffer.
            /// </summary>
            public int Hid_getFeature(int offset, byte[] data, int length)
            {
                return Transfer(s => s.GetFeature(data, offset, length)) ? 0 : -1;
            }

            public int Hid_write(byte[] data, int length)
            {
                return Transfer(s => s.Write(data, 0, length)) ? 0 : -1;
            }

            /// <summary>
            /// Reads one input report into data.
            /// </summary>
            public int Hid_read(byte[] data, int length)
            {
                int count = 0;
                return (Transfer(s => count = s.Read(data, 0, length)) && count > 0) ? 0 : -1;
            }

            private bool Transfer(Action<HidStream> action)
            {
                try
                {
                    if (stream == null && !device.TryOpen(out stream))
                        return false;

                    action(stream);
                    return true;
                }
                catch (Exception ex) when (ex is System.IO.IOException || ex is TimeoutException || ex is ObjectDisposedException)
                {
                    stream?.Dispose();
                    stream = null;
                    return false;
                }
            }
        }
    }
}
