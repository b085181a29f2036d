/*
 * Drives a touch device over I2C through a USB HID bridge chip. Each register read or write
 * becomes HID feature, output and input reports, built by uFT260_ReqBuilder and exchanged with the
 * selected Management_HID device. Construction selects the device and reads the chip mode to fill
 * InterfaceInfos (slave address, address width, bus speed). It then retries bus detection and
 * starts a worker thread. Callers queue requests with CommWorker_AddRequest, and the worker drains
 * the high-priority queue before the normal one, runs TcRead or TcWrite, and reports each outcome
 * through HidCommRequest_CompleteEvt. A bus error, timeout or HID failure runs a recovery
 * sequence, during which the shared uFT260_i2c_Recovery_Running flag makes TcRead and TcWrite
 * return RECOVER_WAIT.
 */
using Main_App;
using Main_App.CSharp.Utility.FileStreamIO2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using static Main_App.Management_ConnectionItem;


namespace Main_App
{
    /// <summary>
    /// Implements ITouch_Communicator over the bridge. Every transfer entry point checks
    /// InterfaceInfos.Status, and only uFT260_System_Check can set it to INIT_SUCCESS.
    /// </summary>
    public class Communicator_HID_to_I2C : ITouch_Communicator
    {
        /// <summary>
        /// Report sizes of the selected device. SetDevive stores the feature length as reported but
        /// takes 4 off the input and output lengths, and those reduced values cap the payload of
        /// each read and write chunk.
        /// </summary>
        public class Communicator_Length
        {
            public int GetMaxFeatureReportLength { get; set; }
            public int GetMaxInputReportLength { get; set; }
            public int GetMaxOutputReportLength { get; set; }
        }

        /// <summary>
        /// Replaced with a new object by every uFT260_System_Check, so read it fresh instead of
        /// holding a reference. HostProp supplies the slave address, address byte count and speed
        /// to every transfer.
        /// </summary>
        public InterfaceInformation InterfaceInfos { get; set; } = new InterfaceInformation();

        /// <summary>
        /// When true, the worker prints each read result and each write payload through
        /// Debug_Print.
        /// </summary>
        public bool DebugPrint_RawData { get; set; }

        /// <summary>
        /// SetDevive and recovery move this to INITIALIZE_BUSY, then INITIALIZE_RETRY after each
        /// failed detect, and SUCCESS on the first good one. Only SetDevive sets INITIALIZE_FAIL
        /// after its retries run out; recovery leaves INITIALIZE_RETRY in that case.
        /// </summary>
        public USB_INTERFACE_READY_STATE    InitializeReadyState { get; set; }


        /// <summary>
        /// Wraps result codes with the class and method name on the SUCCESS paths; the early exits
        /// of TcRead and TcWrite return bare enum values instead.
        /// </summary>
        private Touch_Result tcRet = new Touch_Result();




        /// <summary>
        /// Set only in SetDevive; uFT260_Stream_Read, uFT260_Write and uFT260_Read all read it, so
        /// no transfer can run before a device has been selected.
        /// </summary>
        private Communicator_Length curr_CommLength;

        private const bool          DEBUG_REQUEST_RAW_DATA = false;

        /// <summary>
        /// Builds every request byte array sent to the bridge. SetDevive gives it the device's
        /// feature report length before any request is built.
        /// </summary>
        private uFT260_ReqBuilder   uReqBuilder = new uFT260_ReqBuilder();


        // Timeout in milliseconds to use when reading and writing data.
        private const uint          ft260_CommTimeout_ms = 100;
        private const uint          I2C_SPEED_kH = 1000;


        // Module Cofiguration
        private const int           I2C_DETECT_RETRY_COUNT = 5;
        /// <summary>
        /// Copied into HostProp.SlaveAddress by uFT260_System_Check for both I2C-capable chip
        /// modes.
        /// </summary>
        private const byte          I2C_SLAVE_ADDR = 0x3C;
        private const byte          I2C_ADDR_BYTE_SIZE = 4;
        private const uint          DEFAULT_REG_ADDR_RAW_DATA = 0x20006000;
        /// <summary>
        /// Register read by get_DeviceID.
        /// </summary>
        private const uint          DEFAULT_REG_ADDR_DEV_ID = 0x40014024;
        // ------------------------------------ //

        private Management_ErrorMessage Custom_MSG_box = new Management_ErrorMessage(false);

        /// <summary>
        /// Order matters: SetDevive fills the report lengths and InterfaceInfos before the worker
        /// starts. The worker is started whatever SetDevive returns, so requests can be queued even
        /// after a failed detection, and each transfer then decides from InterfaceInfos.Status.
        /// </summary>
        public Communicator_HID_to_I2C(Management_HID.USBDeviceInfo CurrentSel_Dev)
        {
            // Starts from a failed baseline; only uFT260_System_Check, run inside SetDevive, can
            // replace it with a working I2C configuration.
            InterfaceInfos = new InterfaceInformation();
            InterfaceInfos.Mode = INTERFACE_MODE.USB_HID_TO_I2C;
            InterfaceInfos.Status = INTERFACE_INIT_STATE.INIT_FAIL;
            InterfaceInfos.HostProp = new HostProperties();

            InitializeReadyState = USB_INTERFACE_READY_STATE.INITIALIZE_FAIL;
            SetDevive(CurrentSel_Dev);

            CommWorker_Init();

            DebugPrint_RawData = false;
        }

        // FT260 System, I2C Status Deubgging
        // Inbox Status Log
        public class uFT260_Status_Log
        {
            /// <summary>
            /// Parallel arrays, all LogBuff_Size entries long, so one index addresses the same
            /// entry in every array.
            /// </summary>
            public bool[] ANAK;
            public bool[] Arbitration;
            public bool[] BusBusy;
            public bool[] Busy;
            public bool[] DNAK;
            public bool[] Error;
            public byte[] I2CBusStatus;
            public ushort[] I2CSpeed;
            public ushort[] I2CSpeedraw;
            public bool[] IDLE;
            public byte[] RESERVED;

            public uint LogBuff_Size;
            /// <summary>
            /// Allocates each array with BuffSize entries. The loops store false or 0, which new
            /// already gives, so every slot starts cleared.
            /// </summary>
            public uFT260_Status_Log(uint BuffSize)
            {
                LogBuff_Size = BuffSize;

                ANAK = new bool[BuffSize];
                for(int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    ANAK[_cnt] = false;
                }

                Arbitration = new bool[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    Arbitration[_cnt] = false;
                }

                BusBusy = new bool[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    BusBusy[_cnt] = false;
                }

                Busy = new bool[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    Busy[_cnt] = false;
                }

                DNAK = new bool[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    DNAK[_cnt] = false;
                }

                Error = new bool[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    Error[_cnt] = false;
                }

                I2CBusStatus = new byte[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    I2CBusStatus[_cnt] = 0;
                }

                I2CSpeed = new ushort[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    I2CSpeed[_cnt] = 0;
                }

                I2CSpeedraw = new ushort[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    I2CSpeedraw[_cnt] = 0;
                }

                IDLE = new bool[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    IDLE[_cnt] = false;
                }

                RESERVED = new byte[BuffSize];
                for (int _cnt = 0; _cnt < BuffSize; _cnt++)
                {
                    RESERVED[_cnt] = 0;
                }

            }

        }

        /// <summary>
        /// Counts request chunks in the most recent uFT260_Read call; reset to zero at its start.
        /// </summary>
        int ReadCnt = 0;

        /// <summary>
        /// Shared between the worker thread and any direct caller. Set for the whole of
        /// uFT260_I2C_Recovery: TcRead and TcWrite check it on entry, and uFT260_I2C_Detect checks
        /// it to avoid starting a nested recovery.
        /// </summary>
        bool        uFT260_i2c_Recovery_Running = false;

        private const bool FT260_State_Debugging_Enable = true;
        private const uint FT260_STATE_LOG_BUFF_SIZE = 100;
        /// <summary>
        /// Replaced with a fresh 100-entry log at the start of every uFT260_WaitBusReady call.
        /// </summary>
        uFT260_Status_Log   i2c_StatusLog = new uFT260_Status_Log(FT260_STATE_LOG_BUFF_SIZE);

        // -------------- External Access Func USB To I2C FT260 USE API

        public Management_HID.USBDeviceInfo CurrentSel_Dev { get; set; }
        /// <summary>
        /// VID and PID are copied from the device only when SetDevive selects a different device.
        /// </summary>
        public ushort CurrVID { get; set; }
        public ushort CurrPID { get; set; }

        /// <summary>
        /// Does no device work and always reports SUCCESS.
        /// </summary>
        public Touch_Comm_result InterfaceRefresh()
        {
            return tcRet.Get_Result(Touch_Comm_result.SUCCESS, GetType().FullName + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        /// <summary>
        /// setDev must be a Management_HID.USBDeviceInfo; other types make the cast throw.
        /// Reselecting the device already held returns SUCCESS without touching the bridge. For a
        /// new device it returns UNKNOWN when the chip mode offers no I2C and FAIL when all
        /// detection rounds fail. Otherwise it returns SUCCESS.
        /// </summary>
        public Touch_Comm_result SetDevive(object setDev)
        {
            bool detectionResult = false;

            Console.WriteLine("\n===================================================");
            Console.WriteLine("FT260 Device Selection !! ");

            Management_HID.USBDeviceInfo Incmming_Device = (Management_HID.USBDeviceInfo)setDev;
            
            if (CurrentSel_Dev != null && CurrentSel_Dev.Equals(Incmming_Device))
            {
                Console.WriteLine("\n OLD Device and NEW Device Equals \n ");
                Console.WriteLine("\n===================================================");
                return tcRet.Get_Result(Touch_Comm_result.SUCCESS, GetType().FullName + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            Console.WriteLine("\n NEW Device Selection");

            Console.WriteLine("\t\t **** I2C Initialize Start");

            CurrentSel_Dev = (Management_HID.USBDeviceInfo)setDev;
            CurrVID = CurrentSel_Dev.GetIdVendor();
            CurrPID = CurrentSel_Dev.GetIdProduct();


            // Input and output payloads are 4 bytes short of the report size. For example, a
            // 64-byte input report gives reads of at most 60 bytes per chunk.
            curr_CommLength = new Communicator_Length()
            {
                GetMaxFeatureReportLength = CurrentSel_Dev.GetDevice().Feature_reportByteLength,
                GetMaxInputReportLength = CurrentSel_Dev.GetDevice().IN_reportByteLength - 4,
                GetMaxOutputReportLength = CurrentSel_Dev.GetDevice().OUT_reportByteLength - 4,
            };

            uReqBuilder.GetMaxFeatureReportLength = curr_CommLength.GetMaxFeatureReportLength;

            // The mode check must come before detection, because detection uses the slave address
            // that uFT260_System_Check writes into InterfaceInfos.HostProp.
            uFT260_GPIO_Status_Read();      //Read FT260 Pin State Default.
            uFT260_System_Check();          //FT260 System Mode (SMBUS | I2C | UART) 

            if (InterfaceInfos.Status == INTERFACE_INIT_STATE.INIT_SUCCESS)
            {
                InitializeReadyState = USB_INTERFACE_READY_STATE.INITIALIZE_BUSY;
                Console.WriteLine("\n USB to I2C Interface Check Start");
                // Each round enables I2C if the chip reports it off, or runs full recovery if it
                // is already on, then detects. There are up to I2C_DETECT_RETRY_COUNT (5) rounds,
                // and the first success ends the loop.
                for (int rtyCN = 0; rtyCN < I2C_DETECT_RETRY_COUNT; rtyCN++)
                {
                    uFT260_I2C_Reinit();        //I2C System Re-Initialize
                    if (uFT260_I2C_Detect(InterfaceInfos.HostProp.SlaveAddress) == true)
                    {
                        detectionResult = true;

                        InitializeReadyState = USB_INTERFACE_READY_STATE.SUCCESS;

                        Console.WriteLine("\t [ S U C C E S S ] USB to I2C Interface Check Success");
                        break;
                    }
                    else
                    {
                        Console.WriteLine("\t [ F A I L  STATE] USB to I2C Interface Check Retry");
                        InitializeReadyState = USB_INTERFACE_READY_STATE.INITIALIZE_RETRY;
                    }
                }
                if (!detectionResult)
                {
                    InitializeReadyState = USB_INTERFACE_READY_STATE.INITIALIZE_FAIL;
                    return tcRet.Get_Result(Touch_Comm_result.FAIL, GetType().FullName + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }                    
            }
            else
            {
                // The chip mode has no I2C support, so detection is not attempted and the ready
                // state stays as it was.
                return tcRet.Get_Result(Touch_Comm_result.UNKNOWN, GetType().FullName + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return tcRet.Get_Result(Touch_Comm_result.SUCCESS, GetType().FullName + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public Touch_Comm_result TestWriteFunction(uint wrAddr, byte[] wrData, int wrSize)
        {
            return TcWrite(wrAddr, wrData, wrSize);
        }

        /// <summary>
        /// Times one TcRead and prints the buffer. The result code is dropped, and a failed read
        /// copies nothing, so the caller then gets an all-zero array of rdSize bytes.
        /// </summary>
        public byte[] TestReadFunction(uint rdAddr, int rdSize)
        {
            ExecutionTime_Look stopWatch = new ExecutionTime_Look("");
            stopWatch.ExecutionTimeWatch_Start("TcRead", "[USB-I2C]");
            byte[] _rdByte = new byte[rdSize];
            TcRead(rdAddr, rdSize, _rdByte);
            stopWatch.ExecutionTimeWatch_Stop();
            Debug_Print.Byte_Array("TestButton Read Data", _rdByte, 32);

            return _rdByte;
        }

        /// <summary>
        /// Reads ReadLength bytes at Address into rd_data from index 0, so rd_data must hold at
        /// least ReadLength bytes. The bus read starts at the aligned address and the leading bytes
        /// are dropped. For example, if 0x20006006 aligns to 0x20006004, DataOffset is 2, a
        /// ReadLength of 10 reads 12 bytes, and the copy starts at index 2.
        /// </summary>
        public Touch_Comm_result TcRead(uint Address, int ReadLength, byte[] rd_data, object Option = null)
        {
            byte[] tmp_Read;
            
            // While recovery runs, requests return RECOVER_WAIT without touching the bus; retrying
            // is left to the caller.
            if (uFT260_i2c_Recovery_Running == true)
            {
                Console.WriteLine("NodeRawData Update Fail -> current I2C Recovery Running");
                return Touch_Comm_result.RECOVER_WAIT;
            }

            if (InterfaceInfos.Status == INTERFACE_INIT_STATE.INIT_SUCCESS)
            {
                // Alignment Address for 4 Byte (Decrease)
                uint Read_StartAddr = UtilityMethod.get_Alignment_Decrease(Address, 4);

                // Offset Tracking to Align
                int DataOffset = (int)(Address - Read_StartAddr);

                if (uFT260_Stream_Read(Read_StartAddr, ReadLength + DataOffset, out tmp_Read) == true)
                {
                    // Only a full successful read reaches this copy; on every failure path rd_data
                    // keeps its previous contents.
                    Buffer.BlockCopy(tmp_Read, DataOffset, rd_data, 0, ReadLength);
                }
                else
                {
                    return Touch_Comm_result.FAIL;
                }

            }
            else
            {
                return Touch_Comm_result.FAIL;
            }
            return Touch_Comm_result.SUCCESS;
        }

        /// <summary>
        /// Sends the address bytes, least significant first, then the payload, as one write with
        /// START and STOP. For example, in 4-byte address mode, Address 0x20006000 with data AA BB
        /// goes out as 00 60 00 20 AA BB. WriteData.Length must not exceed WriteLength, because the
        /// copy uses WriteData.Length into a buffer sized from WriteLength.
        /// </summary>
        public Touch_Comm_result TcWrite(uint Address, byte[] WriteData, int WriteLength, object Option = null)
        {
            byte[] MixByte = new byte[InterfaceInfos.HostProp.AddrByteLength + WriteLength];
            if (uFT260_i2c_Recovery_Running == true)
            {
                Console.WriteLine("NodeRawData Update Fail -> current I2C Recovery Running");
                return Touch_Comm_result.RECOVER_WAIT;
            }

            if (InterfaceInfos.Status == INTERFACE_INIT_STATE.INIT_SUCCESS)
            {
                byte[] c_Addr;
                Address_to_ByteArry(Address, out c_Addr);   //Address Byte Max = 4

                Buffer.BlockCopy(c_Addr, 0, MixByte, 0, c_Addr.Length);
                Buffer.BlockCopy(WriteData, 0, MixByte, c_Addr.Length, WriteData.Length);

                if (uFT260_Write(InterfaceInfos.HostProp.SlaveAddress, MixByte, true, true) == false)
                {
                    return Touch_Comm_result.FAIL;
                }
            }
            else
            {
                return Touch_Comm_result.FAIL;
            }
            return tcRet.Get_Result(Touch_Comm_result.SUCCESS, GetType().FullName + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Coordinates are not available over this interface; the call always returns NOT_SUPPORT.
        /// </summary>
        public Touch_Comm_result get_Coordinate(params Object[] currCoordinate)
        {

            return Touch_Comm_result.NOT_SUPPORT;
        }

        /// <summary>
        /// Stops the worker. The event is signalled so a worker blocked in WaitOne sees the flag,
        /// and Join waits at most 800 ms; a worker still inside a transfer then leaves its loop
        /// after it. Both queues are discarded without reporting their requests.
        /// </summary>
        public void Communicator_Close()
        {
            CommWorker_isRunning = false;
            ARE.Set();
            bool workerStopped = commWorkerThread.Join(800);
            commWorkerThread = null;
            commReqList = new RequestList();
            commReqHighList = new RequestList();
            CommWorker_isRunning = workerStopped;
        }

        //Communicator Add
        public System.Threading.Thread commWorkerThread { get; set; }
        /// <summary>
        /// Normal and high-priority request queues. CommWorker_AddRequest and the worker add and
        /// remove entries while holding commReqLock.
        /// </summary>
        public RequestList commReqList { get; set; }
        public RequestList commReqHighList { get; set; }
        private readonly object commReqLock = new object();
        /// <summary>
        /// Auto-reset: each Set releases one WaitOne. A Set with no waiter stays signalled until
        /// the next WaitOne, so a request added between the worker's empty check and its wait is
        /// still seen.
        /// </summary>
        public AutoResetEvent ARE { get; set; }
        /// <summary>
        /// Raised on the worker thread, so handlers run there and not on the UI thread.
        /// </summary>
        public event EventHandler HidCommRequest_CompleteEvt;

        /// <summary>
        /// Restarted by every HIGHEST request; its tick handler only stops it again.
        /// </summary>
        public DispatcherTimer ReqHighPriorityTimer { get; set; }
        public bool CommWorker_isRunning { get; set; }

        /// <summary>
        /// Creates both queues and the event before starting the worker, because the worker reads
        /// them as soon as it runs. The worker runs at Highest priority as a background thread, so
        /// it does not keep the process alive. The DispatcherTimer is bound to the dispatcher of
        /// the thread that calls this method.
        /// </summary>
        public void CommWorker_Init()
        {
            commWorkerThread = null;
            commReqList = new RequestList();
            commReqHighList = new RequestList();
            ARE = new AutoResetEvent(false);

            ReqHighPriorityTimer = null;

            CommWorker_isRunning = true;
            commWorkerThread = new System.Threading.Thread(new ThreadStart(CommWorker_DoRequest));
            commWorkerThread.Priority = ThreadPriority.Highest;
            commWorkerThread.IsBackground = true;
            commWorkerThread.Start();

            while (!commWorkerThread.IsAlive);

            // 5,000,000 ticks of 100 ns each give a 0.5 s interval.
            ReqHighPriorityTimer = new DispatcherTimer();
            ReqHighPriorityTimer.Interval = new System.TimeSpan(5000000);
            ReqHighPriorityTimer.Tick += ReqHighPriorityTimer_Tick;

        }

        /// <summary>
        /// Queues r under commReqLock and wakes the worker. First, any list whose CopyComplete is
        /// set drops its first CopyNum entries. HIGHEST requests go to the high list; REQ_CANCEL
        /// goes to the front of whichever list it joins, and HIGH goes to the front of the normal
        /// list, so among several HIGH items the newest runs first. The return value is the normal
        /// list's count, read after the lock is released, even for a HIGHEST request.
        /// </summary>
        public int CommWorker_AddRequest(RequestCommunicationEventArgs r)
        {
            lock (commReqLock)
            {
            if (commReqList.CopyComplete == true)
            {
                commReqList.list.RemoveRange(0, commReqList.CopyNum);
            }

            if (commReqHighList.CopyComplete == true)
            {
                commReqHighList.list.RemoveRange(0, commReqHighList.CopyNum);
            }

            if (r.priorty == Communication_Priorty.HIGHEST)
            {
                // Stopping then starting makes the interval count from this request.
                ReqHighPriorityTimer.Stop();
                ReqHighPriorityTimer.Start();

                if (r.item.rw == ReqType.REQ_CANCEL)
                {
                    commReqHighList.list.Insert(0, r.item);
                }
                else
                {
                    commReqHighList.list.Add(r.item);
                }

                commReqHighList.CopyComplete = false;
            }
            else
            {
                if (r.item.rw == ReqType.REQ_CANCEL)
                    commReqList.list.Insert(0, r.item);
                else if (r.priorty == Communication_Priorty.HIGH)
                    commReqList.list.Insert(0, r.item);
                else
                    commReqList.list.Add(r.item);
                commReqList.CopyComplete = false;
            }
            }

            // One signal per request; the worker drains everything queued before it waits again,
            // so extra signals cost at most one empty pass.
            ARE.Set();

            return commReqList.list.Count;
        }

        private void ReqHighPriorityTimer_Tick(object sender, EventArgs e)
        {
            ReqHighPriorityTimer.Stop();
        }

        private static void Debug_Log_Comm_hid_to_I2C(string Log_str)
        {
            Console.WriteLine("[ITF_I2C] :: "+ Log_str);
        }

        /// <summary>
        /// Worker loop. Each pass takes one item: the head of the high list if it has any, else the
        /// head of the normal list. The item is handled while holding a lock on CurrentSel_Dev, so
        /// other code locking that object cannot interleave HID traffic. Events are raised for
        /// reads, REQ_CANCEL, and WRITE items with data; a WRITE without data or any other type is
        /// dropped silently. An exception is printed and the loop goes on to the next item.
        /// </summary>
        public void CommWorker_DoRequest()
        {
            while (CommWorker_isRunning)
            {
                // The counts are read without the lock; the item itself is taken inside it.
                if (commReqList.list.Count > 0 || commReqHighList.list.Count > 0)
                {
                    RequestCommunicationItem item;
                    bool bHighPriority = false;

                    try
                    {
                        // The lock covers only this if/else, so the item is off its queue before
                        // any I/O, and new requests can be queued while it runs.
                        lock (commReqLock)
                        if (commReqHighList.list.Count > 0)
                        {
                            item = commReqHighList.list[0];
                            commReqHighList.list.Remove(item);
                            bHighPriority = true;
                        }
                        else
                        {
                            item = commReqList.list[0];
                            commReqList.list.Remove(item);
                        }


                        // A null entry has already been removed, so continue simply moves on to
                        // the next item.
                        if (item == null)
                        {
                            Console.WriteLine("Main Communication Request Queue item is NULL");
                            continue;
                        }

                        lock (CurrentSel_Dev)
                        {

                            if (item.rw == ReqType.READ || item.rw == ReqType.RECON_READ)
                            {

                                Touch_Comm_result res;
                                // A zero or negative byteLength reports FAIL with null data and
                                // never touches the bus.
                                if (item.byteLength > 0)
                                {
                                    byte[] rData = new byte[item.byteLength];
                                    res = TcRead(item.address, item.byteLength, rData);

                                    if (DebugPrint_RawData == true)
                                    {
                                        Debug_Print.UsbComm_Result("HID_TO_I2C-Read", item.address, rData, 32);
                                    }


                                    // The event carries res even on failure; rData is then all
                                    // zeros, because TcRead copies nothing when the read fails.
                                    if (HidCommRequest_CompleteEvt != null)
                                    {
                                        HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(res, rData.ToList(), item));
                                    }
                                }
                                else
                                {
                                    res = Touch_Comm_result.FAIL;
                                    if (HidCommRequest_CompleteEvt != null)
                                    {
                                        HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(res, null, item));
                                    }
                                }
                                continue;
                            }
                            else if (item.rw == ReqType.REQ_CANCEL)
                            {
                                // Removes every queued item with the same address and byteLength,
                                // whatever its type, but only from the list this cancel came from.
                                // A high cancel never clears normal entries, and the reverse also
                                // holds. The scan walks a copy, so removing from the real list
                                // does not break the enumeration. The cancel reports SUCCESS even
                                // when nothing matched.
                                List<RequestCommunicationItem> RemoveItems = new List<RequestCommunicationItem>();
                                lock (commReqLock)
                                if (bHighPriority == true)
                                {
                                    RemoveItems = new List<RequestCommunicationItem>();
                                    RemoveItems.Clear();

                                    List<RequestCommunicationItem> listTemp = new List<RequestCommunicationItem>(commReqHighList.list);

                                    int DebugPrint_RemoveCount_before = commReqHighList.list.Count;

                                    foreach (RequestCommunicationItem i in listTemp)
                                    {
                                        if (i.address == item.address &&
                                            i.byteLength == item.byteLength)
                                        {
                                            RemoveItems.Add(i);
                                            commReqHighList.list.Remove(i);
                                        }
                                    }

                                    if (RemoveItems.Count > 0)
                                    {
                                        Console.WriteLine("[HID to I2C] Priorty Highest Remove ::  [" + DebugPrint_RemoveCount_before.ToString() + "] -> [" + commReqHighList.list.Count.ToString() + "]");
                                    }
                                }
                                else
                                {
                                    RemoveItems = new List<RequestCommunicationItem>();
                                    RemoveItems.Clear();

                                    List<RequestCommunicationItem> listTemp = new List<RequestCommunicationItem>(commReqList.list);

                                    int DebugPrint_RemoveCount_before = commReqList.list.Count;

                                    foreach (RequestCommunicationItem i in listTemp)
                                    {
                                        // Only this normal-list scan skips null entries before
                                        // comparing.
                                        if (i != null &&
                                            i.address == item.address &&
                                            i.byteLength == item.byteLength)
                                        {
                                            RemoveItems.Add(i);
                                            commReqList.list.Remove(i);
                                        }
                                    }

                                    if (RemoveItems.Count > 0)
                                    {
                                        Console.WriteLine("[HID to I2C] Priorty Normal Remove Count -> ["
                                            + DebugPrint_RemoveCount_before.ToString() + "] -> ["
                                            + commReqList.list.Count.ToString() + "]");
                                    }

                                }
                                if (HidCommRequest_CompleteEvt != null)
                                {
                                    HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(Touch_Comm_result.SUCCESS, null, item));
                                }

                            }

                            // WRITE
                            else if (item.rw == ReqType.WRITE && item.writeData != null)
                            {
                                if (DebugPrint_RawData == true)
                                {
                                    Debug_Print.UsbComm_Result("HID_TO_I2C-Write", item.address, item.writeData.ToArray(), 32);
                                }


                                // writeData is sent as an array, and its count is passed as the
                                // write length. The event below fires with the same arguments
                                // whether the write failed or succeeded.
                                Touch_Comm_result res = TcWrite(item.address, item.writeData.ToArray(), item.writeData.Count);
                                if (res != Touch_Comm_result.SUCCESS)
                                {
                                    if (HidCommRequest_CompleteEvt != null)
                                    {
                                        HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(res, null, item));
                                    }
                                    continue;
                                }

                                if (HidCommRequest_CompleteEvt != null)
                                {
                                    HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(res, null, item));
                                }
                            }
                            // -------------------------------------------------------------
                        }
                    }

                    catch (Exception ex)
                    {
                        // The item that threw is already off its queue and is not retried.
                        Console.WriteLine(ex.Message);
                        continue;
                    }
                }
                else
                {
                    // Blocks until CommWorker_AddRequest or Communicator_Close signals ARE.
                    ARE.WaitOne();
                }
            }
        }


        /// <summary>
        /// Reads 20 bytes from DEFAULT_REG_ADDR_DEV_ID and prints them, only when the mode check
        /// succeeded. The read result is ignored, so a failed chunk shows as zeros in the printout.
        /// </summary>
        public void get_DeviceID()
        {
            if (InterfaceInfos.Status == INTERFACE_INIT_STATE.INIT_SUCCESS)
            {
                byte[] c_Addr;
                Address_to_ByteArry(DEFAULT_REG_ADDR_DEV_ID, out c_Addr);
                byte[] rd_data;
                uFT260_Stream_Read(DEFAULT_REG_ADDR_DEV_ID, 20, out rd_data);

                Debug_Print.Byte_Array("uFT260 Read Test :: ", rd_data, 16);
            }


        }

        /// <summary>
        /// Reads ReadLength bytes from StartAddress in chunks no larger than the input payload,
        /// advancing the address by each chunk's size. For example, a 60-byte limit with ReadLength
        /// 130 gives two 60-byte chunks and a 10-byte remainder read at StartAddress + 120.
        /// ReadLength must be positive, since zero makes the divisor zero. The first failed chunk
        /// ends the read with false; rd_data keeps earlier chunks and zeros after them.
        /// </summary>
        private bool uFT260_Stream_Read(uint StartAddress, int ReadLength, out byte[] rd_data)
        {
            int i = 0;
            int Stream_RingSize = 0;
            int Size_per_Transaction;
            int Tx_Stream_cnt;
            int Tx_Remainder;

            Stream_RingSize = curr_CommLength.GetMaxInputReportLength;

            Size_per_Transaction = (Stream_RingSize < ReadLength) ? Stream_RingSize : ReadLength;

            Tx_Stream_cnt = ReadLength / Size_per_Transaction;
            Tx_Remainder = ReadLength - (Tx_Stream_cnt * Size_per_Transaction);

            rd_data = new byte[ReadLength];
            Array.Clear(rd_data, 0, rd_data.Length);

            uint _currAddr = StartAddress;

            int rdOffset = 0;

            bool _isSuccess = true;

            for (i = 0; i < Tx_Stream_cnt; i++)
            {
                byte[] c_Addr;
                Address_to_ByteArry(_currAddr, out c_Addr);   //Address Byte Max = 4

                // START without STOP leaves the register address pending, so the read that follows
                // continues the same transaction with a repeated start and ends it with STOP.
                if (uFT260_Write(InterfaceInfos.HostProp.SlaveAddress, c_Addr, true, false) == true)
                {
                    if (uFT260_Read(InterfaceInfos.HostProp.SlaveAddress, out byte[] _read_data, Size_per_Transaction, true, true) == true)
                    {
                        Buffer.BlockCopy(_read_data, 0, rd_data, (int)rdOffset, Size_per_Transaction);
                        _currAddr += (uint)Size_per_Transaction;
                        rdOffset += Size_per_Transaction;
                    }
                    else
                    {
                        _isSuccess = false;
                        break;
                    }
                }
                else
                {
                    _isSuccess = false;
                    break;
                }
            }

            if (_isSuccess == true)
            {
                if (Tx_Remainder > 0)
                {
                    byte[] c_Addr;
                    Address_to_ByteArry(_currAddr, out c_Addr);   //Address Byte Max = 4
                    if (uFT260_Write(InterfaceInfos.HostProp.SlaveAddress, c_Addr, true, false) == true)
                    {
                        if (uFT260_Read(InterfaceInfos.HostProp.SlaveAddress, out byte[] _read_data, Tx_Remainder, true, true) == true)
                        {
                            Buffer.BlockCopy(_read_data, 0, rd_data, (int)rdOffset, Tx_Remainder);
                            _isSuccess = true;
                        }
                        else
                        {
                            _isSuccess = false;
                        }
                    }
                    else
                    {
                        _isSuccess = false;
                    }
                }
            }
            else
            {
                _isSuccess = false;
            }

            return _isSuccess;
        }

        /// <summary>
        /// Unlike uFT260_I2C_Detect, this always resets the I2C engine and runs recovery once
        /// before polling. It then polls until error, arbitration and busy all clear, resetting on
        /// error bits, and recovers again if they never clear. It returns true only for a status
        /// that also shows no address NAK within the retry count.
        /// </summary>
        public bool uFT260_I2C_Refresh()                // If "Detect" FAIL
        {
            uFT260_I2C_Status state = new uFT260_I2C_Status();
            bool bNoError = false;

            uFT260_WaitBusReady();

            // Clear Error Bit if any of error bits is set
            state = uFT260_GetI2CStatus();
            uFT260_I2C_Reset();
            Thread.Sleep(1);
            uFT260_I2C_Recovery();
            for (int i = 0; i < FT260_CMD_RETRY_COUNT; i++)
            {
                state = uFT260_GetI2CStatus();
                if (state.Error == false && state.Arbitration == false && state.Busy == false)
                {
                    bNoError = true;
                    break;
                }
                else if (state.Error || state.Arbitration)
                {
                    uFT260_I2C_Reset();
                }
                Thread.Sleep(1);
            }

            if (bNoError == false)
            {
                uFT260_I2C_Recovery();
            }

            for (int i = 0; i < FT260_CMD_RETRY_COUNT; i++)
            {
                state = uFT260_GetI2CStatus();
                if ((state.ANAK == false) && (state.Error == false) && (state.Arbitration == false) && (state.Busy == false))
                {
                    return true;
                }
                Thread.Sleep(1);
            }

            return false;
        }

        /// <summary>
        /// Detection runs in two phases. First it clears error and arbitration bits (reset on each
        /// hit, recovery if they never clear, unless recovery is what called it), then it requires
        /// a status with no address NAK, error, arbitration loss or busy within the retry count.
        /// </summary>
        public bool uFT260_I2C_Detect(int i2c_addr)
        {
            uFT260_I2C_Status state = new uFT260_I2C_Status();
            bool bNoError = false;

            uFT260_WaitBusReady();

            // Clear Error Bit if any of error bits is set
            for (int i = 0; i < FT260_CMD_RETRY_COUNT; i++)
            {
                state = uFT260_GetI2CStatus();
                if (state.Error == false && state.Arbitration == false && state.Busy == false)
                {
                    bNoError = true;
                    break;
                }
                else if (state.Error || state.Arbitration)
                {
                    uFT260_I2C_Reset();
                }

                Thread.Sleep(1);
            }

            if (bNoError == false && uFT260_i2c_Recovery_Running == false)
            {
                uFT260_I2C_Recovery();
            }

            for (int i = 0; i < FT260_CMD_RETRY_COUNT; i++)
            {
                state = uFT260_GetI2CStatus();
                if ((state.ANAK == false) && (state.Error == false) && (state.Arbitration == false) && (state.Busy == false))
                {
                    return true;
                }
                Thread.Sleep(1);
            }

            return false;
        }


        /// <summary>
        /// Sends the I2C reset feature report. A failure is only logged, so callers go on polling
        /// status either way.
        /// </summary>
        public void uFT260_I2C_Reset()
        {
            byte[] i2cRest_Request = uReqBuilder.BuildI2CReset();
            if (CurrentSel_Dev.Hid_setFeature(0, i2cRest_Request, i2cRest_Request.Length) == -1)
            {
                Console.WriteLine("============= uFT260_I2C_Reset  =========== [ F A I L ] ");
            }
            else
            {
                uFT260_FlistRead();
            }
        }

        /// <summary>
        /// Sends the speed request built from speed_khz; a failed feature write is only logged.
        /// </summary>
        public void uFT260_I2C_SetSpeed(uint speed_khz = 400)
        {
            byte[] i2cSpeed_Request = uReqBuilder.BuildI2CSpeedRequest(speed_khz);
            if (CurrentSel_Dev.Hid_setFeature(0, i2cSpeed_Request, i2cSpeed_Request.Length) == -1)
            {
                Console.WriteLine("============= uFT260_I2C_SetSpeed  =========== [ F A I L ] ");
            }
        }

        /// <summary>
        /// Writes v to i2c_addr in chunks of at most GetMaxOutputReportLength bytes. Each chunk
        /// carries the condition from uFT260_I2C_GenerateCondition and is followed by a wait until
        /// the bridge leaves Busy. A HID failure, or a status still showing Error or Busy, runs
        /// recovery and returns false without sending the rest. An empty v sends nothing and
        /// returns true.
        /// </summary>
        public bool uFT260_Write(int i2c_addr, byte[] v, bool Start = true, bool Stop = true)
        {
            int transmit_len = v.Length;
            int transmitted = 0;

            // The bus-ready wait happens only when a transaction opens; a continuation write with
            // Start false goes straight out.
            if (Start)
            {
                uFT260_WaitBusReady();
            }

            while (transmitted != transmit_len)
            {
                int transaction_len = Math.Min((transmit_len - transmitted), curr_CommLength.GetMaxOutputReportLength);
                uFT260_ReqBuilder.I2CConditions sCon = uFT260_I2C_GenerateCondition(Start, Stop, transmit_len, transmitted, transaction_len);
                byte[] w_request = uReqBuilder.BuildWriteRequest(i2c_addr, sCon, v, transmitted, transaction_len);

                // Hid_write returning 0 counts as success here, while the feature-report calls in
                // this class treat -1 as failure.
                if (CurrentSel_Dev.Hid_write(w_request, w_request.Length) == 0)
                {
                    uFT260_I2C_Status done = uFT260_WaitTransactionComplead();
                    if (done.Error == true || done.Busy == true)
                    {
                        uFT260_I2C_Recovery();
                        return false;
                    }
                }
                else
                {
                    Console.WriteLine("============= uFT260_Write -> Hid_write  =========== [ F A I L ] ");
                    uFT260_I2C_Recovery();
                    return false;
                }

                transmitted += transaction_len;
            }
            return true;
        }

        /// <summary>
        /// For each chunk, requests the bytes, waits until not Busy, then reads one input report of
        /// size + 2 bytes into a 64-byte buffer. It skips the first two report bytes and copies
        /// size bytes into data, so size + 2 must fit in 64. uFT260_Stream_Read never asks for more
        /// than GetMaxInputReportLength, so from there the loop runs once. Every failure path runs
        /// recovery and returns false.
        /// </summary>
        public bool uFT260_Read(int i2c_addr, out byte[] data, int size, bool RepStart = true, bool Stop = true)
        {
            data = new byte[size];
            int transmitted = 0;

            byte[] _i2c_buffer = new byte[64];
            ReadCnt = 0;

            while (transmitted != size)
            {
                ReadCnt++;
                int transaction_len = Math.Min((size - transmitted), curr_CommLength.GetMaxInputReportLength);
                uFT260_ReqBuilder.I2CConditions sCond = uFT260_I2C_GenerateCondition(RepStart, Stop, size, transmitted, transaction_len);
                byte[] r_request = uReqBuilder.BuildReadRequest(i2c_addr, sCond, transaction_len);

                if (CurrentSel_Dev.Hid_write(r_request, r_request.Length) == 0)
                {
                    // A chunk whose status shows an error after the bus goes idle, or that never
                    // went idle, ends the read and triggers full recovery.
                    uFT260_I2C_Status done = uFT260_WaitTransactionComplead();
                    if (done.Error == true || done.Busy == true)
                    {
                        uFT260_I2C_Recovery();
                        return false;
                    }

                    if (CurrentSel_Dev.Hid_read(_i2c_buffer, size + 2) == 0)
                    {
                        Buffer.BlockCopy(_i2c_buffer, 2, data, 0, size);
                        transmitted += transaction_len;
                    }
                    else
                    {
                        Console.WriteLine("============= uFT260_Read -> Hid_read  =========== [ F A I L ] ");
                        uFT260_I2C_Recovery();
                        return false;
                    }
                }
                else
                {
                    Console.WriteLine("============= uFT260_Read -> Hid_write  =========== [ F A I L ] ");
                    uFT260_I2C_Recovery();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Picks the bus condition for one chunk from its position. The first chunk of a starting
        /// transaction gets START, or START_AND_STOP if it is also the whole transfer and Stop is
        /// set. The chunk that reaches data_size gets STOP when Stop is set; the rest get None.
        /// Example: 100 bytes in 60-byte chunks with Start and Stop gives START for bytes 0-59 and
        /// STOP for 60-99. With Start false, a single chunk gets STOP alone.
        /// </summary>
        private static uFT260_ReqBuilder.I2CConditions uFT260_I2C_GenerateCondition(bool Start, bool Stop, int data_size, int transmitted, int transaction_size)
        {

            uFT260_ReqBuilder.I2CConditions sCon = uFT260_ReqBuilder.I2CConditions.None;

            if (transmitted == 0 && Start == true)
            {
                sCon = uFT260_ReqBuilder.I2CConditions.START;
                if (data_size == transaction_size && Stop == true)
                    sCon = uFT260_ReqBuilder.I2CConditions.START_AND_STOP;
            }
            else if ((transmitted + transaction_size) == data_size && Stop == true)
            {
                sCon = uFT260_ReqBuilder.I2CConditions.STOP;
            }

            return sCon;
        }

        /// <summary>
        /// state is the get-state feature report; byte 5 equal to 1 counts as I2C on, and any other
        /// value as off.
        /// </summary>
        private static bool uFT260_IsI2CEnabled(byte[] state)
        {
            return state[5] == 1;
        }

        /// <summary>
        /// Reads the chip state and sends the enable request only when it reports I2C off. A failed
        /// state read skips the enable entirely.
        /// </summary>
        private void uFT260_I2C_Enable()
        {
            byte[] uReqGetState = uReqBuilder.BuildGetStateRequest();

            if (CurrentSel_Dev.Hid_getFeature(0, uReqGetState, uReqGetState.Length) == -1)
            {
                Console.WriteLine("============= uFT260_I2C_Enable -> Hid_getFeature  =========== [ F A I L ] ");
                return;
            }
            else
            {
                if (uFT260_IsI2CEnabled(uReqGetState) != true)
                {
                    byte[] uReqStr_Write = uReqBuilder.BuildEnableI2C(true);

                    if (CurrentSel_Dev.Hid_setFeature(0, uReqStr_Write, uReqStr_Write.Length) == -1)
                    {
                        Console.WriteLine("============= uFT260_I2C_Enable -> Hid_setFeature  =========== [ F A I L ] ");
                    }
                }
            }
        }

        /// <summary>
        /// Same check as uFT260_I2C_Enable, except that when I2C is already on it runs full
        /// recovery. So each SetDevive round on an enabled chip includes a recovery, which itself
        /// tries detection up to five times.
        /// </summary>
        private void uFT260_I2C_Reinit()
        {
            byte[] uReqGetState = uReqBuilder.BuildGetStateRequest();

            if (CurrentSel_Dev.Hid_getFeature(0, uReqGetState, uReqGetState.Length) == -1)
            {
                Console.WriteLine("============= uFT260_I2C_Reinit -> Hid_getFeature  =========== [ F A I L ] ");
                return;
            }
            else
            {
                if (uFT260_IsI2CEnabled(uReqGetState) != true)
                {
                    byte[] uReqStr_Write = uReqBuilder.BuildEnableI2C(true);

                    if (CurrentSel_Dev.Hid_setFeature(0, uReqStr_Write, uReqStr_Write.Length) == -1)
                    {
                        Console.WriteLine("============= uFT260_I2C_Reinit -> Hid_setFeature  =========== [ F A I L ] ");
                        return;
                    }
                }
                else
                {
                    uFT260_I2C_Recovery();
                }
            }
        }

        private void uFT260_FlistRead()
        {
        }

        /// <summary>
        /// Fills the status request buffer through a get-feature call and parses it into
        /// uFT260_I2C_Status with Deserialiser. After a failed get-feature, the request buffer is
        /// parsed as it stands.
        /// </summary>
        private uFT260_I2C_Status uFT260_GetI2CStatus()
        {
            byte[] uReqStr_getStatus = uReqBuilder.BuildI2CStatusRequest();

            if (CurrentSel_Dev.Hid_getFeature(0, uReqStr_getStatus, uReqStr_getStatus.Length) == -1)
            {
                Console.WriteLine("============= uFT260_GetI2CStatus -> Hid_getFeature  =========== [ F A I L ] ");
            }

            // -- Byte Serialize to uFT260_I2C_Status Structure -- //
            return Deserialiser.ReportToStructure<uFT260_I2C_Status>(uReqStr_getStatus);
        }

        /// <summary>
        /// Polls status up to FT260_CMD_RETRY_COUNT times, 1 ms apart. An error or arbitration bit
        /// triggers a reset, and IDLE with BusBusy clear returns true. A status that is merely busy
        /// just waits, and the method returns false once the retries run out.
        /// </summary>
        private bool uFT260_WaitBusReady()
        {
            uFT260_I2C_Status state = new uFT260_I2C_Status();


            // ------ FT260 Status Update History!! ---------- //
            i2c_StatusLog = new uFT260_Status_Log(FT260_STATE_LOG_BUFF_SIZE);
            // ------ FT260 Status Update History!! ---------- //

            for (int i = 0; i < FT260_CMD_RETRY_COUNT; i++)
            {
                state = uFT260_GetI2CStatus();
                if ((state.Error == true) || (state.Arbitration == true))
                {
                    uFT260_I2C_Reset();
                }
                else if (state.IDLE == true && state.BusBusy == false)
                {
                    return true;
                }

                Thread.Sleep(1);
            }

            return false;
        }

        /// <summary>
        /// Returns the first status with Busy clear. If Busy never clears it runs recovery and
        /// returns the last, still-busy status, so uFT260_Write and uFT260_Read, seeing Busy, run
        /// recovery a second time before failing.
        /// </summary>
        private uFT260_I2C_Status uFT260_WaitTransactionComplead()
        {
            uFT260_I2C_Status state = new uFT260_I2C_Status();
            for (int i = 0; i < FT260_CMD_RETRY_COUNT; i++)
            {
                state = uFT260_GetI2CStatus();
                if (state.Busy == false)
                {
                    return state;
                }
                Thread.Sleep(1);
            }
            uFT260_I2C_Recovery();
            return state;
        }

        /// <summary>
        /// Disables I2C, waits 50 ms, releases the lines through GPIO reports and resets GPIO
        /// state. It then re-reads the chip mode, replacing InterfaceInfos, and if I2C is supported
        /// enables it, sets the speed, and tries detection up to five times, resetting after each
        /// miss. The flag set at the start refuses new TcRead and TcWrite calls and stops
        /// uFT260_I2C_Detect from nesting another recovery; it is cleared at the end whatever the
        /// outcome.
        /// </summary>
        private void uFT260_I2C_Recovery()
        {
            uFT260_i2c_Recovery_Running = true;

            Console.WriteLine("=====>>(uFT260) (ft260_recovery) Start");
            uFT260_I2C_Disable();
            Thread.Sleep(50);
            // SCL is raised before SDA, the order of an I2C stop condition (SDA rising while SCL
            // is high), which leaves the bus released.
            uFT260_I2C_StopCondition_Set();

            uFT260_GPIO_Status_Read();
            uFT260_GPIO_Status_Reinit();

            // I2CReinit  Step
            uFT260_System_Check();          //FT260 System Mode (SMBUS | I2C | UART) 

            // If the new mode check fails, recovery ends here with Status at INIT_FAIL, and later
            // TcRead and TcWrite calls return FAIL.
            if (InterfaceInfos.Status == INTERFACE_INIT_STATE.INIT_SUCCESS)
            {
                InitializeReadyState = USB_INTERFACE_READY_STATE.INITIALIZE_BUSY;
                Console.WriteLine("\n (uFT260)(ft260_recovery) USB to I2C Interface Check Start");
                uFT260_I2C_Enable();
                uFT260_I2C_SetSpeed(InterfaceInfos.HostProp.SpeedFreq_Hz);

                for (int rtyCN = 0; rtyCN < I2C_DETECT_RETRY_COUNT; rtyCN++)
                {
                    if (uFT260_I2C_Detect(InterfaceInfos.HostProp.SlaveAddress) == true)
                    {
                        InitializeReadyState = USB_INTERFACE_READY_STATE.SUCCESS;

                        Console.WriteLine("\t (uFT260)(ft260_recovery) [ S U C C E S S ] USB to I2C Interface Check Success");
                        break;
                    }
                    else
                    {
                        Console.WriteLine("\t (uFT260)(ft260_recovery) [ F A I L  STATE] USB to I2C Interface Check Retry");
                        InitializeReadyState = USB_INTERFACE_READY_STATE.INITIALIZE_RETRY;
                        // ---------------------- -- //
                        uFT260_I2C_Reset();
                    }
                }
            }

            uFT260_i2c_Recovery_Running = false;
        }

        // --- UFT260 Common Control -- //
        private void uFT260_System_Check()
        {
            // Reads the control feature report, with the builder's report ID in byte 0, and takes
            // the low two bits of byte 1 as the chip mode. Mode 0 maps to both I2C and UART, 1 to
            // I2C only, 2 to UART only and 3 to SPEC_TWO_HID.
            byte[] uReqGetCtrl = new byte[curr_CommLength.GetMaxFeatureReportLength];
            uReqGetCtrl[0] = uReqBuilder.Get_Control_ReportID();

            if (CurrentSel_Dev.Hid_getFeature(0, uReqGetCtrl, uReqGetCtrl.Length) == -1)
            {
                Console.WriteLine("============= uFT260_System_Check -> Hid_getFeature  =========== [ F A I L ] ");
            }
            byte SET_MODE = uReqGetCtrl[1];
            // --> 0010. 0011       | HEX
            SET_MODE &= 0x03;    // --> 0000. 0011 HEX | 0x03

            HOST_SUPPORT_TYPE HOST_TYPE = HOST_SUPPORT_TYPE.UNKNOWN;

            switch (SET_MODE)
            {
                case 0:
                    HOST_TYPE = HOST_SUPPORT_TYPE.BOTH_I2C_UART;
                    break;
                case 1:
                    HOST_TYPE = HOST_SUPPORT_TYPE.ONLY_I2C;
                    break;
                case 2:
                    HOST_TYPE = HOST_SUPPORT_TYPE.ONLT_UART;
                    break;
                case 3:
                    HOST_TYPE = HOST_SUPPORT_TYPE.SPEC_TWO_HID;
                    break;
                default:
                    break;
            }

            Console.WriteLine("(uFT260) FT260 Chip Mode is : " + Enum.GetName(typeof(HOST_SUPPORT_TYPE), HOST_TYPE).ToUpper());

            //-------------------- -Correction for Upgrade Skip I2C Issue------------------------//
            InterfaceInfos = new InterfaceInformation();
            // Rebuilt from a failed baseline on every check, so a mode without I2C never keeps the
            // previous run's settings.
            InterfaceInfos.Mode = INTERFACE_MODE.USB_HID_TO_I2C;
            InterfaceInfos.Status = INTERFACE_INIT_STATE.INIT_FAIL;
            InterfaceInfos.HostProp = new HostProperties();

            // Both I2C modes share the slave address. Mode 0 uses 2-byte register addresses at 400
            // kHz and mode 1 uses 4-byte addresses at 1 MHz. UART-only and SPEC_TWO_HID leave
            // Status at INIT_FAIL.
            if ((HOST_TYPE == HOST_SUPPORT_TYPE.BOTH_I2C_UART) || (HOST_TYPE == HOST_SUPPORT_TYPE.ONLY_I2C))
            {

                InterfaceInfos.HostProp.SlaveAddress = I2C_SLAVE_ADDR; //0x3C;
                if (HOST_TYPE == HOST_SUPPORT_TYPE.BOTH_I2C_UART)           //  Mode 1 I2C 400KHz
                {
                    InterfaceInfos.HostProp.HostUnit = HOST_UNIT.BIT_SIZE_16;
                    InterfaceInfos.HostProp.AddrByteLength = 2;
                    InterfaceInfos.HostProp.SpeedFreq_Hz = 400 * 1000;
                    InterfaceInfos.Status = INTERFACE_INIT_STATE.INIT_SUCCESS;
                    Console.WriteLine(InterfaceInfos.HostProp.ToString());
                }
                else if (HOST_TYPE == HOST_SUPPORT_TYPE.ONLY_I2C)           //  Mode 2 I2C 1.0MHz
                {
                    InterfaceInfos.HostProp.HostUnit = HOST_UNIT.BIT_SIZE_32;
                    InterfaceInfos.HostProp.AddrByteLength = 4;
                    InterfaceInfos.HostProp.SpeedFreq_Hz = 1000 * 1000;
                    InterfaceInfos.Status = INTERFACE_INIT_STATE.INIT_SUCCESS;
                    Console.WriteLine(InterfaceInfos.HostProp.ToString());
                }
            }
        }

        // IO ReInit Setting

        private void uFT260_GPIO_Status_Reinit()
        {
            // Sends the builder's GPIO initial-state request, then pauses 1 ms. A failure is
            // logged and skips the pause.
            byte[] uReqStr_Write = uReqBuilder.BuildI2C_IO_InitStateSet();

            if (CurrentSel_Dev.Hid_setFeature(0, uReqStr_Write, uReqStr_Write.Length) == -1)
            {
                Console.WriteLine("============= uFT260_GPIO_Status_Reinit -> Hid_setFeature  =========== [ F A I L ] ");
                return;
            }

            Thread.Sleep(1);

        }

        /// <summary>
        /// Reads the GPIO report and prints its first five bytes in hex; a failed read prints
        /// nothing.
        /// </summary>
        private void uFT260_GPIO_Status_Read()
        {
            byte[] uReqStr_Write = uReqBuilder.BuildI2C_IO_get();

            if (CurrentSel_Dev.Hid_getFeature(0, uReqStr_Write, uReqStr_Write.Length) == -1)
            {
                Console.WriteLine("============= uFT260_GPIO_Status_Read -> Hid_getFeature  =========== [ F A I L ] ");
                return;
            }

            Thread.Sleep(1);

            Console.WriteLine($"(uFT260)Read-GPIO : {uReqStr_Write[0]:X}, {uReqStr_Write[1]:X}, {uReqStr_Write[2]:X}, {uReqStr_Write[3]:X}, {uReqStr_Write[4]:X}");

        }

        private void uFT260_I2C_StopCondition_Set()
        {
            // The SCL-high report goes first, with a 1 ms pause after each report. If the SCL
            // report fails, the SDA report is not sent.
            byte[] uReqStr_Write_SCL_High = uReqBuilder.BuildI2C_IO_StopCondition_SCL();
            byte[] uReqStr_Write_SDA_High = uReqBuilder.BuildI2C_IO_StopCondition_SDA();

            if (CurrentSel_Dev.Hid_setFeature(0, uReqStr_Write_SCL_High, uReqStr_Write_SCL_High.Length) == -1)
            {
                Console.WriteLine("============= uFT260_I2C_StopCondition_Set(SCL High) -> Hid_setFeature  =========== [ F A I L ] ");
                return;
            }

            Thread.Sleep(1);

            if (CurrentSel_Dev.Hid_setFeature(0, uReqStr_Write_SDA_High, uReqStr_Write_SDA_High.Length) == -1)
            {
                Console.WriteLine("============= uFT260_I2C_StopCondition_Set(SDA High) -> Hid_setFeature  =========== [ F A I L ] ");
                return;
            }

            Thread.Sleep(1);
        }

        private void uFT260_I2C_Disable()
        {
            // The enable request with false turns I2C off; recovery follows it with a 50 ms pause.
            byte[] i2cReset_Request = uReqBuilder.BuildEnableI2C(false);

            if (CurrentSel_Dev.Hid_setFeature(0, i2cReset_Request, i2cReset_Request.Length) == -1)
            {
                Console.WriteLine("============= uFT260_I2C_Disable -> Hid_setFeature  =========== [ F A I L ] ");
            }
        }

        /// <summary>
        /// Same polling as the first phase of uFT260_I2C_Detect, but it returns the status. If
        /// error, arbitration or busy never clear, it runs recovery and returns the last status.
        /// </summary>
        private uFT260_I2C_Status uFT260_I2C_Wait_for_Detect()
        {
            uFT260_I2C_Status state = new uFT260_I2C_Status();
            for (int i = 0; i < FT260_CMD_RETRY_COUNT; i++)
            {
                state = uFT260_GetI2CStatus();

                if (state.Error == false && state.Arbitration == false && state.Busy == false)
                {
                    return state;
                }
                else if (state.Error == true || state.Arbitration == true)
                {
                    uFT260_I2C_Reset();
                }

                Thread.Sleep(1);
            }

            uFT260_I2C_Recovery();

            return state;
        }

        /// <summary>
        /// Writes AddrByteLength bytes of RealAddr, least significant first, and drops any higher
        /// bytes. Example: 0x20006000 gives 00 60 00 20 with 4 address bytes and 00 60 with 2.
        /// </summary>
        private void Address_to_ByteArry(uint RealAddr, out byte[] cvt_Addr)
        {
            cvt_Addr = new byte[InterfaceInfos.HostProp.AddrByteLength];
            uint SL = RealAddr;

            for (int _cnt = 0; _cnt < InterfaceInfos.HostProp.AddrByteLength; _cnt++)
            {
                cvt_Addr[_cnt] = (byte)(SL & 0xFF);
                SL = SL >> 8;
            }
        }
    }
}
