using System;
using System.Collections.Generic;

namespace Main_App
{
    /// <summary>
    /// Daemon Variable Center: the connected devices as DevItemInfo items and the one selected
    /// among them. Each device keeps its index and monitor mapping in its profile file
    /// (DaemonDevInfoFileManagement), and the items' beep, identify and extended-control events
    /// are passed on through the events of this class.
    /// </summary>
    public class DaemonVariableControl
    {
        private List<DevItemInfo> DevList = new List<DevItemInfo>();
        private DaemonDevInfoFileManagement DevInfoFileManager;

        public event EventHandler Evt_BeepActiveFromDevItem;
        public event EventHandler Evt_IdentifyActive;
        public event EventHandler Evt_ExtendedCommandCtrlFromDevItem;

        /// <summary>
        /// Profile files that no longer read back as valid are deleted here.
        /// </summary>
        public DaemonVariableControl(UserAccount acc)
        {
            DevInfoFileManager = new DaemonDevInfoFileManagement(acc);
            DevInfoFileManager.DevPropFileValidCheck();
        }

        /// <summary>
        /// Rebuilds the list with nothing selected. A device with a profile gets its stored index
        /// and mapping back; a new one gets the lowest index no profile holds, and a profile.
        /// </summary>
        public void SetDevList(List<Management_HID.USBDeviceInfo> items)
        {
            List<DevItemInfo> newList = new List<DevItemInfo>();
            List<int> usedIdx = DevInfoFileManager.getProfileExistIndexList();

            foreach (Management_HID.USBDeviceInfo usbInfo in items)
            {
                DevItemInfo item;
                DevInfoProfile profile = DevInfoFileManager.getDevPropFileExist(usbInfo);
                if (profile.IsSuccess)
                {
                    item = new DevItemInfo(usbInfo, profile.DevIndex);
                    item.DevOprSetupItems.MouseGenMonitor_Idx = profile.GenerateMonitor_Idx;
                    item.DevOprSetupItems.DestScreenInfo = profile.GenerateDestScreenInfo;
                }
                else
                {
                    int idx = 1;
                    while (usedIdx.Contains(idx)) idx++;
                    usedIdx.Add(idx);
                    item = new DevItemInfo(usbInfo, idx);
                    DevInfoFileManager.NewGenFile(item);
                }

                item.Evt_BeepActiveFromDevItem += (s, e) => Evt_BeepActiveFromDevItem?.Invoke(s, e);
                item.Evt_IdentifyActive += (s, e) => Evt_IdentifyActive?.Invoke(s, e);
                item.Evt_ExtendedCommandCtrlFromDevItem += (s, e) => Evt_ExtendedCommandCtrlFromDevItem?.Invoke(s, e);
                newList.Add(item);
            }
            DevList = newList;
        }

        public List<DevItemInfo> GetDevList()
        {
            return DevList;
        }

        public void DeviceSelection(Management_HID.USBDeviceInfo usbInfo)
        {
            foreach (DevItemInfo item in DevList)
            {
                item.IsSelect = item.DevPath == usbInfo.DevPath();
            }
        }

        public void DeviceSelection(int devId)
        {
            foreach (DevItemInfo item in DevList)
            {
                item.IsSelect = item.DevId == devId;
            }
        }

        public void DeviceDeselection()
        {
            foreach (DevItemInfo item in DevList)
            {
                item.IsSelect = false;
            }
        }

        public DevItemInfo getSelectedDev()
        {
            return DevList.Find(item => item.IsSelect);
        }

        /// <summary>
        /// The selected device's index; indexes start at 1, so 0 means nothing is selected.
        /// </summary>
        public int getSelectedDevIdx()
        {
            DevItemInfo selected = getSelectedDev();
            return (selected != null) ? selected.DevId : 0;
        }

        public DevItemInfo getDevSearch(string devPath)
        {
            return DevList.Find(item => item.DevPath == devPath);
        }

        /// <summary>
        /// Stores the device's new mapping in its item and in its profile file.
        /// </summary>
        public void DevOprSetupItemsUpdate(DevOprSetup setupItems, string devPath)
        {
            DevItemInfo item = getDevSearch(devPath);
            if (item != null)
            {
                item.DevOprSetupItems_Set(setupItems);
                DevInfoFileManager.FileUpdate(item.SaveFileName, setupItems);
            }
        }
    }
}
