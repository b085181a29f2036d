using System;

namespace Main_App
{
    /// <summary>
    /// Commands the daemon variable center hands to each device item (DevItemInfo.DaemonExtendedControl).
    /// </summary>
    public enum DaemonControlCmd
    {
        NONE,
        HID_HOOK_RENEWAL,
    }

    /// <summary>
    /// Event args that carry a daemon control command and an untyped payload.
    /// </summary>
    public class DaemonExtendedControlRequest : EventArgs
    {
        // 이벤트 생성자
        public DaemonExtendedControlRequest(DaemonControlCmd cmd, object req_item)
        {
            CommandType = cmd; RequestItem = req_item;
        }
        // 이벤트 상수 : 커맨드 타입, DAEMON VARIABLE SYNC 등
        public DaemonControlCmd CommandType { get; private set; }
        // 이벤트 데이터
        public object RequestItem          { get; private set; }
    }
    /// <summary>
    /// Carries a monitor-mapping request for one device path. The setup is deep-cloned here, so
    /// later changes by the sender do not reach the handler.
    /// </summary>
    public class DaemonExtendedControl_MonitorInfoSyncRequest : EventArgs
    {
        // 이벤트 생성자
        public DaemonExtendedControl_MonitorInfoSyncRequest(string dev_path,DevOprSetup req_item)
        {
            DevPath = dev_path; RequestItem = UtilityMethod.DeepClone<DevOprSetup>(req_item);
        }
        // 이벤트 상수 : 커맨드 타입, DAEMON VARIABLE SYNC 등
        public string DevPath   { get; private set; }
        // 이벤트 데이터
        public DevOprSetup RequestItem { get; private set; }
    }
}
