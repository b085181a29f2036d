using System;

namespace Main_App
{
    /// <summary>
    /// Section of the device list file a device belongs to (see SectionDefLoad).
    /// </summary>
    [Serializable]
    public enum DeviceSectionType
    {
        Unknown = 0,
        TouchStudio,
        SiW,
    }

    public enum DevListAddResult
    {
        Success = 0,
        Fail,
        AlreadyExist,
    }

    /// <summary>
    /// One entry of the list of connectable devices (DeviceList.ini): vendor ID, product ID,
    /// section and title. Serializable, because DeepClone copies it.
    /// </summary>
    [Serializable]
    public class DeviceConnectInfo
    {
        public ushort VID { get; set; }
        public ushort PID { get; set; }
        public DeviceSectionType InfoDeviceSectionType { get; set; }
        public string TITLE_NAME { get; set; }

        /// <summary>
        /// The interface follows from the IDs, see Management_HID.GetInterfaceMode.
        /// </summary>
        public INTERFACE_MODE DevConnInterface => Management_HID.GetInterfaceMode(VID, PID);

        public DeviceConnectInfo(ushort vid, ushort pid, DeviceSectionType type, string title)
        {
            VID = vid;
            PID = pid;
            InfoDeviceSectionType = type;
            TITLE_NAME = title;
        }

        /// <summary>
        /// Same device: IDs and section match; the title is not compared.
        /// </summary>
        public bool ItemEquals(DeviceConnectInfo item)
        {
            return item != null && VID == item.VID && PID == item.PID && InfoDeviceSectionType == item.InfoDeviceSectionType;
        }
    }
}
