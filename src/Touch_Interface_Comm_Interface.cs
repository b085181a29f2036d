/*
 * Declares a touch device communicator covering device selection, reads and writes by address,
 * coordinate fetch and interface refresh. It also exposes a request worker with its thread, a
 * normal and a high-priority RequestList, an AutoResetEvent and a DispatcherTimer. ReqType lists
 * the kinds of request, with fixed byte values.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace Main_App
{
    public interface ITouch_Communicator
    {
        InterfaceInformation InterfaceInfos { get; set; }

        ushort CurrVID { get; }

        ushort CurrPID { get; }

        Management_HID.USBDeviceInfo CurrentSel_Dev { get; set; }

        bool DebugPrint_RawData { get; set; }

        Touch_Comm_result SetDevive(object setDev);
        byte[] TestReadFunction(uint rdAddr, int rdSize);
        Touch_Comm_result TestWriteFunction(uint wrAddr, byte[] wrData, int wrSize);
        /// <summary>
        /// Takes a buffer from the caller and returns only a status code, so the caller checks the
        /// result before using rd_data.
        /// </summary>
        Touch_Comm_result TcRead(uint Address, Int32 ReadLength, byte[] rd_data, object Option = null);

        Touch_Comm_result TcWrite(uint Address, byte[] WriteData, Int32 WriteLeng, object Option = null);

        Touch_Comm_result get_Coordinate(params object[] currCoordinate);

        event EventHandler HidCommRequest_CompleteEvt;

        Touch_Comm_result InterfaceRefresh();

        void Communicator_Close();
        // 예전 큐/쓰레드 시스템

        Thread commWorkerThread { get; set; }
        RequestList commReqList { get; set; }
        RequestList commReqHighList { get; set; }
        AutoResetEvent ARE { get; set; }
        DispatcherTimer ReqHighPriorityTimer { get; set; }

        bool CommWorker_isRunning { get; set; }

        void CommWorker_Init();

        void CommWorker_DoRequest();

        int CommWorker_AddRequest(RequestCommunicationEventArgs r);
    }

    [Serializable]
    public enum ReqType
    {
        // Common
        READ = 0x00,
        GROUPDATA_READ = 0x01,
        /// <summary>
        /// Not given a value, so it follows GROUPDATA_READ as 0x02, which fills the gap before
        /// REQ_CANCEL = 0x03.
        /// </summary>
        READ_FUNC_MAX,
        REQ_CANCEL = 0x03,
        WRITE_CANCEL = 0x04,
        WRITE = 0x05,
        DEVICE_ADDRESS = 0x06,
        READHOST = 0x07,
        WRITEHOST = 0x08,
        /// <summary>
        /// A read that the I2C worker serves like READ.
        /// </summary>
        RECON_READ = 0x09,
    }
}
