/*
 * Drives one USB HID device, either through a queued background worker or through direct calls.
 * Callers queue RequestCommunicationItem entries with CommWorker_AddRequest. A single worker
 * thread takes them, checking the high-exclusion list first, and runs reads, writes or cancels
 * while holding a lock on CurrentSel_Dev. It reports outcomes through HidCommRequest_CompleteEvt.
 * TcRead and TcWrite split transfers into 60-byte pieces, and each piece is a control-command HID
 * write followed by a feature-report set or get built by Builder. The constructor sets the device
 * and starts the worker, and Communicator_Close stops the worker and empties both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using static Main_App.Management_HID;

namespace Main_App
{
    class Communicator_HID_BELVEVEX126 : ITouch_Communicator
    {
        #region Common
        /// <summary>
        /// When true, the worker prints each queued read's data after the transfer and each write's
        /// data before it; the constructor starts it false.
        /// </summary>
        public bool DebugPrint_RawData { get; set; }
        private const bool COMMUNICATION_DELAY_ENABLE = false;
        #endregion

        #region HID Info
        /// <summary>
        /// Every success path returns through tcRet.Get_Result with the result code and a
        /// "Type-&gt;Method" tag, while failure paths return FAIL directly without it.
        /// </summary>
        Touch_Result tcRet = new Touch_Result();      // event return value

        /// <summary>
        /// Supplies the control-command and payload buffers, the current sequence number and the
        /// length alignment helpers used by the low-level read and write methods.
        /// </summary>
        private Builder_HID_BELVEVEX126 Builder = new Builder_HID_BELVEVEX126();       // HID packet builder

        #region ITouch_Communicator Interface Define

        public ushort CurrVID { get; set; }
        public ushort CurrPID { get; set; }
        public InterfaceInformation InterfaceInfos { get; set; } = new InterfaceInformation();
        public USBDeviceInfo CurrentSel_Dev { get; set; }

        /// <summary>
        /// SetDevive runs before CommWorker_Init so that CurrentSel_Dev is set before the worker
        /// can take a request and lock on it.
        /// </summary>
        public Communicator_HID_BELVEVEX126(USBDeviceInfo CurrentSel_Dev)
        {
            SetDevive(CurrentSel_Dev);

            CommWorker_Init();
            DebugPrint_RawData = false;
        }

  
        /// <summary>
        /// Touches no device and always reports SUCCESS.
        /// </summary>
        public Touch_Comm_result InterfaceRefresh()
        {
            return tcRet.Get_Result(Touch_Comm_result.SUCCESS, GetType().FullName + "->" + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The argument is cast to USBDeviceInfo, so any other type throws InvalidCastException,
        /// and null fails at GetIdVendor. It replaces InterfaceInfos with a fresh object marked USB
        /// HID and INIT_SUCCESS without talking to the device.
        /// </summary>
        public Touch_Comm_result SetDevive(object setDev)
        {
            CurrentSel_Dev = (USBDeviceInfo)setDev;
            CurrVID = CurrentSel_Dev.GetIdVendor();
            CurrPID = CurrentSel_Dev.GetIdProduct();

            //HID Set Interface Information
            InterfaceInfos = new InterfaceInformation();
            InterfaceInfos.Mode = INTERFACE_MODE.USB_HID;
            InterfaceInfos.Status = INTERFACE_INIT_STATE.INIT_SUCCESS;
            InterfaceInfos.HostProp = new HostProperties();
            return tcRet.Get_Result(Touch_Comm_result.SUCCESS, GetType().FullName + "->" + MethodBase.GetCurrentMethod().Name);
        }
        // for test
        public Touch_Comm_result TestWriteFunction(uint wrAddr, byte[] wrData, int wrSize)
        {
            // Goes straight to TcWrite on the caller's thread, outside the worker queue and
            // without the worker's lock on CurrentSel_Dev.
            return TcWrite(wrAddr, wrData, wrSize);
        }

        /// <summary>
        /// Times one direct TcRead and prints the bytes. The result code is ignored, so after a
        /// failed read it returns rdSize zero bytes, because TcRead copies only on success.
        /// </summary>
        public byte[] TestReadFunction(uint rdAddr, int rdSize)
        {
            byte[] rd_data = new byte[rdSize];
            ExecutionTime_Look SpeedLook = new ExecutionTime_Look();
            SpeedLook.ExecutionTimeWatch_Start("TcRead", "[USB-HID]");
            TcRead(rdAddr, rdSize, rd_data);
            SpeedLook.ExecutionTimeWatch_Stop();
            Debug_Print.Byte_Array("TestButton Read Data", rd_data);
            return rd_data;
        }

        /// <summary>
        /// Reads from the address that get_Alignment_Decrease gives, then drops the leading bytes.
        /// For example, if the helper returned 0x1000 for 0x1002, _FrontDummy would be 2, so 2 +
        /// ReadLength bytes are read and the copy starts at index 2.
        /// </summary>
        public Touch_Comm_result TcRead(uint Address, int ReadLength, byte[] rd_data, object Option = null)
        {
            uint _Address_Align = UtilityMethod.get_Alignment_Decrease(Address);
            int _FrontDummy = (int)(Address - _Address_Align);

            // The buffer holds the skipped leading bytes plus the requested ones, and that total
            // is what belvevex_hid_repeat_readData splits into 60-byte pieces.
            byte[] _ReadBuff = new byte[ReadLength + _FrontDummy];
            if (!belvevex_hid_repeat_readData(_Address_Align, ReadLength + _FrontDummy, _ReadBuff))
            {
                return Touch_Comm_result.FAIL;
            }

            // With a null rd_data the transfer still runs and only the copy is skipped. On failure
            // the method has already returned and rd_data is left untouched.
            if (rd_data != null)
                Buffer.BlockCopy(_ReadBuff, _FrontDummy, rd_data, 0, ReadLength);

            return tcRet.Get_Result(Touch_Comm_result.SUCCESS, GetType().FullName + "->" + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The address is passed on as given, with no alignment step as in TcRead.
        /// </summary>
        public Touch_Comm_result TcWrite(uint Address, byte[] WriteData, int WriteLength, object Option = null)
        {
            if (!belvevex_hid_repeat_writeData(Address, WriteData, WriteLength))
            {
                return Touch_Comm_result.FAIL;
            }
            return tcRet.Get_Result(Touch_Comm_result.SUCCESS, GetType().FullName + "->" + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Coordinates are not served by this communicator; the arguments are ignored and
        /// NOT_SUPPORT is returned.
        /// </summary>
        public Touch_Comm_result get_Coordinate(params object[] currCoordinate)
        {

            return Touch_Comm_result.NOT_SUPPORT;
        }

        public void Communicator_Close()
        {
            // The flag is cleared before ARE is set so the woken worker sees false when it
            // rechecks the loop condition and exits. In the other order, it could find empty lists
            // and go back to waiting.
            CommWorker_isRunning = false;
            ARE.Set();
            // Waits at most 800 ms; if the worker is still inside a transfer, the reference is
            // dropped anyway and the flag stays cleared, so the worker leaves its loop after it.
            bool workerStopped = commWorkerThread.Join(800);
            commWorkerThread = null;

            //큐 정리.
            commReqList = new RequestList();
            commReqHighList = new RequestList();

            CommWorker_isRunning = workerStopped;
        }

        // communicator event defaults 
        public event EventHandler HidCommRequest_CompleteEvt;
        #endregion
        #endregion



        #region HID Communication For Background Worker
        public Thread commWorkerThread { get; set; }
        public RequestList commReqList { get; set; }
        public RequestList commReqHighList { get; set; }
        /// <summary>
        /// Guards both request lists, which caller threads change in CommWorker_AddRequest while
        /// the worker removes items.
        /// </summary>
        private readonly object commReqLock = new object();

        /// <summary>
        /// Wakes the worker when a request is added or Close runs. Because it is auto-reset, a Set
        /// that arrives before WaitOne is kept and releases the next wait.
        /// </summary>
        public System.Threading.AutoResetEvent ARE { get; set; }
        /// <summary>
        /// Restarted by every HIGH_EXCLUSION request and stopped by its own first tick.
        /// </summary>
        public DispatcherTimer ReqHighPriorityTimer { get; set; }
        /// <summary>
        /// CommWorker_DoRequest 복귀 플래그. false가 되면 _DoRequest()가 빠져나옴.
        /// </summary>
        public bool CommWorker_isRunning { get; set; }
        public void CommWorker_Init()
        {
            commWorkerThread = null;
            commReqList = new RequestList();
            commReqHighList = new RequestList();
            ARE = new System.Threading.AutoResetEvent(false);
            ReqHighPriorityTimer = null;

            // The flag must be true before Start, or the worker's loop would end at once.
            CommWorker_isRunning = true;
            commWorkerThread = new System.Threading.Thread(CommWorker_DoRequest);
            commWorkerThread.Priority = System.Threading.ThreadPriority.Highest;
            // As a background thread the worker does not keep the process alive on exit.
            commWorkerThread.IsBackground = true;
            commWorkerThread.Start();
            // wait for thread real start
            while (!commWorkerThread.IsAlive) ;

            // create Timer
            ReqHighPriorityTimer = new DispatcherTimer();
            // 5,000,000 ticks of 100 ns is 0.5 s. A DispatcherTimer ticks on the dispatcher of the
            // thread that created it.
            ReqHighPriorityTimer.Interval = new TimeSpan(5000000);
            ReqHighPriorityTimer.Tick += ReqHighPriorityTimer_Tick;
        }
        /// <summary>
        /// Stopping on the first tick makes the timer run once per restart, so a burst of
        /// HIGH_EXCLUSION requests keeps pushing the tick to 0.5 s after the latest one.
        /// </summary>
        private void ReqHighPriorityTimer_Tick(object sender, EventArgs e)
        {
            //처리 시간이 지나면 타이머 정지 처리
            ReqHighPriorityTimer.Stop();
        }

        /// <summary>
        /// 하이레벨(커맨드)으로 구성된 RequestItem을 Queue에 추가하고 Thread 깨우기.        
        /// </summary>
        public int CommWorker_AddRequest(RequestCommunicationEventArgs r)
        {
            // All list changes here happen under commReqLock so the worker never takes an item
            // while a list is being changed.
            lock (commReqLock)
            {
            // 처리된 요청 제거
            if (commReqList.CopyComplete)
            {
                // A list marked CopyComplete loses its first CopyNum entries before the new item
                // goes in, and each add clears the mark again.
                commReqList.list.RemoveRange(0, commReqList.CopyNum);
            }
            if (commReqHighList.CopyComplete)
            {
                commReqHighList.list.RemoveRange(0, commReqHighList.CopyNum);
            }
            // HIGH_EXCLUSION items go to the separate high list, which the worker empties before
            // it takes anything from the normal list.
            if (r.priorty == Communication_Priorty.HIGH_EXCLUSION)
            {
                ReqHighPriorityTimer.Stop();
                ReqHighPriorityTimer.Start();

                if (r.item.rw == ReqType.REQ_CANCEL)
                {
                    // A cancel goes to the front so it runs before the queued requests it targets.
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
                // In the normal list both cancels and HIGH items go to the front, so HIGH items
                // run newest first. For example, with [A] queued, adding HIGH B and then HIGH C
                // gives [C, B, A].
                if (r.item.rw == ReqType.REQ_CANCEL)
                {
                    commReqList.list.Insert(0, r.item);
                }
                else if (r.priorty == Communication_Priorty.HIGH)
                {
                    commReqList.list.Insert(0, r.item);
                }
                else
                {
                    commReqList.list.Add(r.item);
                }
                commReqList.CopyComplete = false;
            }
            }

            // Set after the lock is released, so the woken worker can take the lock at once.
            ARE.Set();
            // The count is of the normal list even when the item went to the high list, and it is
            // read after the lock is released.
            return commReqList.list.Count;
        }

        public void CommWorker_DoRequest()
        {
            while (CommWorker_isRunning)
            {
                // I2C 통신 요청 리스트에 요청이 없을 때는 대기
                if (commReqList.list.Count > 0 || commReqHighList.list.Count > 0)
                {
                    // Records which list the item came from so that a cancel purges only that same
                    // list.
                    bool isHighPriorty = false;
                    //HID 접근 선점
                    try
                    {
                        // Any exception from here through the completion handlers is swallowed by
                        // the empty catch below, and the loop moves on to the next item.
                        RequestCommunicationItem req_item;
                        // The lock covers only the if/else that takes the front item, from the
                        // high list when it has any and otherwise from the normal list.
                        lock (commReqLock)
                        if (commReqHighList.list.Count > 0)
                        {
                            req_item = commReqHighList.list[0];
                            commReqHighList.list.Remove(req_item);
                            isHighPriorty = true;
                        }
                        else
                        {
                            req_item = commReqList.list[0];
                            commReqList.list.Remove(req_item);
                        }
                        // A null entry is logged and skipped, and no event is raised for it.
                        if (req_item == null)
                        {
                            System.Console.WriteLine("Main Communication Request Queue item is NULL");
                            continue;
                        }
                        // Holding the device object for the whole transfer keeps other code that
                        // locks the same object from using the device at the same time. A continue
                        // inside leaves the block and releases it.
                        lock (CurrentSel_Dev)
                        {
                            // This relies on ReqType order: every value below WRITE is a read. At
                            // or above WRITE only REQ_CANCEL and WRITE with non-null writeData are
                            // handled, and any other item raises no event.
                            if (req_item.rw < ReqType.WRITE)
                            {
                                Touch_Comm_result rc;
                                if (req_item.byteLength > 0)
                                {
                                    byte[] rd_data = new byte[req_item.byteLength];

                                    // If the read fails, rd_data stays all zeros and the event
                                    // carries FAIL with that zero-filled list.
                                    rc = TcRead(req_item.address, req_item.byteLength, rd_data);
                                    if (DebugPrint_RawData)
                                        Debug_Print.UsbComm_Result("HID-Read", req_item.address, rd_data);

                                    if (HidCommRequest_CompleteEvt != null)
                                    {
                                        HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(rc, rd_data.ToList(), req_item));
                                    }
                                    continue;
                                }
                                // A read with byteLength zero or below sends nothing and reports
                                // FAIL with null data.
                                rc = Touch_Comm_result.FAIL;
                                HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(rc, null, req_item));
                                continue;
                            }

                            // A cancel removes every queued item with the same address and
                            // byteLength, whatever its rw, and searches only the list the cancel
                            // came from.
                            if (req_item.rw == ReqType.REQ_CANCEL)     // 요청 취소인 경우
                            {
                                List<RequestCommunicationItem> cancelItemList = new List<RequestCommunicationItem>();
                                lock (commReqLock)
                                if (isHighPriorty == true)
                                {
                                    cancelItemList = new List<RequestCommunicationItem>();
                                    cancelItemList.Clear();
                                    // Iterating over a copy lets matching items be removed from
                                    // the live list without breaking the foreach.
                                    List<RequestCommunicationItem> orgList = new List<RequestCommunicationItem>(commReqHighList.list);
                                    int orgListCount = commReqHighList.list.Count;

                                    foreach (RequestCommunicationItem rci in orgList)
                                    {
                                        if (rci != null)
                                        {
                                            // For example, a cancel for 0x2000 with length 4
                                            // removes both a queued read and a queued write at
                                            // 0x2000 with length 4, but not one at 0x2000 with
                                            // length 8.
                                            if (rci.address == req_item.address && rci.byteLength == req_item.byteLength)
                                            {
                                                cancelItemList.Add(rci);
                                                commReqHighList.list.Remove(rci);
                                            }
                                        }
                                    }
                                    if (cancelItemList.Count > 0)
                                    {
                                        System.Console.WriteLine("[HID] Priorty Highest Remove ::  [" + orgListCount + "] -> [" + commReqHighList.list.Count + "]");
                                    }
                                }
                                else
                                {
                                    cancelItemList = new List<RequestCommunicationItem>();
                                    cancelItemList.Clear();
                                    List<RequestCommunicationItem> orgList = new List<RequestCommunicationItem>(commReqList.list);
                                    int orgListCount = commReqList.list.Count;

                                    foreach (RequestCommunicationItem rci in orgList)
                                    {
                                        if (rci != null)
                                        {
                                            if (rci.address == req_item.address && rci.byteLength == req_item.byteLength)
                                            {
                                                cancelItemList.Add(rci);
                                                commReqList.list.Remove(rci);
                                            }
                                        }
                                        else
                                        {
                                            System.Console.WriteLine("");
                                        }
                                    }
                                    if (cancelItemList.Count > 0)
                                    {
                                        System.Console.WriteLine("[HID] Priorty Normal Remove Count -> [" + orgListCount + "] ->" + " [" + commReqList.list.Count + "]");
                                    }
                                }
                                if (HidCommRequest_CompleteEvt != null)
                                {
                                    // SUCCESS is reported even when no queued item matched.
                                    HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(Touch_Comm_result.SUCCESS, null, req_item));
                                }

                            }
                            else if (req_item.rw == ReqType.WRITE && req_item.writeData != null)
                            {
                                if (DebugPrint_RawData)
                                    Debug_Print.UsbComm_Result("HID-Write", req_item.address, req_item.writeData.ToArray());
                                // byteLength, not writeData.Count, sets how many bytes are sent,
                                // and belvevex_hid_repeat_writeData returns false if it exceeds
                                // the data.
                                Touch_Comm_result rc = TcWrite(req_item.address, req_item.writeData.ToArray(), req_item.byteLength);
                                if (rc != Touch_Comm_result.SUCCESS)
                                {
                                    HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(rc, null, req_item));
                                    continue;
                                }


                                if (HidCommRequest_CompleteEvt != null)
                                {
                                    HidCommRequest_CompleteEvt(this, new ResultCommCompleteEventArgs(rc, null, req_item));
                                }

                            }


                        }
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // Blocks until CommWorker_AddRequest or Communicator_Close sets ARE, then the
                    // loop rechecks the flag and the lists.
                    ARE.WaitOne();
                }
            }

        }
        #endregion

        #region Communication Layer value


        /// <summary>
        /// input add base cmnd and packet send to feature
        /// </summary>
        private bool belvevex_hid_writeData(uint destAddr, byte[] wrData, int length)
        {
            if (CurrentSel_Dev == null)
            {
                System.Console.WriteLine("[BELVEVEX-HID] WriteData , Device is Null");
                return false;
            }
            // Only pieces of at most 60 bytes are sent.
            if (length <= 60)
            {
                // The header carrying destAddr and length goes out first as an ordinary HID write,
                // and the data follows as a feature report.
                byte[] _header_buff = Builder.Control_Command(0x63, 0x77, destAddr, length);
                if (CurrentSel_Dev.Hid_write(_header_buff, _header_buff.Length) == -1)
                {
                    System.Console.WriteLine("[BELVEVEX-HID] WriteData Control Command Fail");
                    return false;
                }

                byte[] _payload_buff = Builder.DataBuff_Payload(0x64);
                // Header byte 1 is copied into payload byte 1 so both packets share that value,
                // and the data starts at payload byte 2.
                _payload_buff[1] = _header_buff[1];
                Buffer.BlockCopy(wrData, 0, _payload_buff, 2, length);
                bool withRetry;
                // Writes to 0xE000ED0C are sent with withRetry false, which the log line calls a
                // reset command.
                if (destAddr == 0xE000ED0C)
                {
                    System.Console.WriteLine("------------------------------------------------");
                    System.Console.WriteLine("");
                    System.Console.WriteLine("[BELVEVEX-HID] Reset Command is Do not Retry");
                    System.Console.WriteLine("");
                    System.Console.WriteLine("------------------------------------------------");
                    withRetry = false;
                }
                else
                {
                    withRetry = true;
                }

                // The feature report uses report ID 0. A return of -1 from either HID call counts
                // as failure.
                if (CurrentSel_Dev.Hid_setFeature(0, _payload_buff, _payload_buff.Length, withRetry) == -1)
                {
                    System.Console.WriteLine("[BELVEVEX-HID] HID SetFeature Fail");
                    return false;
                }
            }
            else
            {
                // Longer writes are refused here; belvevex_hid_repeat_writeData splits them into
                // 60-byte pieces first.
                return false;
            }
            return true;


        }
        private bool belvevex_hid_readData(uint srcAddr, int rdlength, byte[] ReadBuff)
        {
            // rdLen is the smaller of the aligned request length and the aligned buffer length, so
            // the final copy never runs past ReadBuff.
            int requestLen = Builder.Length_Alignment_Inc(rdlength);
            int rdRemainLen = Builder.Length_Alignment_Dec(ReadBuff.Length);
            int rdLen = (rdRemainLen < requestLen) ? rdRemainLen : requestLen;
            byte seqNum = (byte)Builder.get_CurrSeqNum();
            // The size check runs before the device null check and rejects aligned requests over
            // 60 bytes.
            if (requestLen > 60)
            {
                System.Console.WriteLine("[BELVEVEX-HID] READ ERROR , The requested size is larger than the HID packet size !! ");
                return false;
            }

            if (CurrentSel_Dev == null)
            {
                System.Console.WriteLine("[BELVEVEX-HID] READ ERROR , Device is Null");
                return false;
            }
            // Same two-step exchange as a write: a control command with srcAddr and requestLen,
            // then a feature report fetched into a payload buffer that shares header byte 1.
            byte[] _header_buff = Builder.Control_Command(0x63, 0x72, srcAddr, requestLen);
            if (CurrentSel_Dev.Hid_write(_header_buff, _header_buff.Length) == -1)
            {
                System.Console.WriteLine("[BELVEVEX-HID] READ ERROR , ReadData Control Command Fail");
                return false;
            }

            byte[] _payload_buff = Builder.DataBuff_Payload(0x64);
            _payload_buff[1] = _header_buff[1];
            if (CurrentSel_Dev.Hid_getFeature(0, _payload_buff, _payload_buff.Length) == -1)
            {
                System.Console.WriteLine("[BELVEVEX-HID] READ ERROR , HID GetFeature Fail");
                return false;
            }

            // The returned data starts at payload byte 2.
            Buffer.BlockCopy(_payload_buff, 2, ReadBuff, 0, rdLen);
            return true;


        }

        private bool belvevex_hid_repeat_readData(uint srcAddr, int rdlength, byte[] ReadBuff)
        {

            // 0x3C is 60. For rdlength 130, repeatNum is 2, so three passes read 60, 60 and 10
            // bytes at srcAddr, srcAddr+60 and srcAddr+120.
            int repeatNum = rdlength / 0x3C;
            int remainLen = rdlength;
            int requestLen = 0;
            uint restAddr = srcAddr;
            int offset = 0;
            // The scratch buffer is a full 60 bytes, so the aligned length clamp in
            // belvevex_hid_readData has room.
            byte[] dummy = new byte[60];

            if (CurrentSel_Dev == null)
            {
                System.Console.WriteLine("[BELVEVEX-HID] ReadData , Device is Null");
                return false;
            }
            // A zero rdlength passes this check and the loop breaks at once, returning true with
            // nothing read.
            if (rdlength > ReadBuff.Length)
            {
                System.Console.WriteLine("[BELVEVEX-HID] READ ERROR , The requested size is larger than the Array !! ");
                return false;
            }

            offset = 0;
            for (int i = 0; i < repeatNum + 1; i++)
            {
                // The scratch buffer is cleared before each piece so that no bytes from the
                // previous piece remain in it.
                Array.Clear(dummy, 0, dummy.Length);

                if (remainLen <= 0)
                {
                    break;
                }
                // The last partial piece does not reduce remainLen; the fixed pass count
                // repeatNum+1 is what ends the loop after it. For 120 bytes, the third pass finds
                // remainLen 0 and breaks.
                if (remainLen >= 0x3C)
                {
                    remainLen = remainLen - 0x3C;
                    requestLen = 0x3C;
                }
                else
                {
                    requestLen = remainLen;
                }

                if (!belvevex_hid_readData(restAddr, requestLen, dummy))
                {
                    return false;
                }
                // Only requestLen bytes move from the scratch buffer, placed at the running offset
                // in ReadBuff.
                Buffer.BlockCopy(dummy, 0, ReadBuff, offset, requestLen);
                restAddr = restAddr + (uint)requestLen;
                offset = offset + requestLen;
            }
            return true;

        }

        /// <summary>
        /// Splits a write into 60-byte pieces in the same way as belvevex_hid_repeat_readData. The
        /// address and offset advance by each piece's length, and the first failing piece stops the
        /// loop with false.
        /// </summary>
        private bool belvevex_hid_repeat_writeData(uint srcAddr, byte[] WriteBuff, int wrlength)
        {
            int repeatNum = 0;
            repeatNum = wrlength / 0x3C;
            int remainLen = wrlength;
            int requestLen = 0;
            uint restAddr = srcAddr;
            int offset = 0;
            if (CurrentSel_Dev == null)
            {
                System.Console.WriteLine("[BELVEVEX-HID] ReadData , Device is Null");
                return false;
            }
            if (wrlength > WriteBuff.Length)
            {
                System.Console.WriteLine("[BELVEVEX-HID] READ ERROR , The requested size is larger than the Array !! ");
                return false;
            }

            offset = 0;
            for (int i = 0; i < repeatNum + 1; i++)
            {
                if (remainLen <= 0)
                {
                    break;
                }
                if (remainLen >= 0x3C)
                {
                    remainLen = remainLen - 0x3C;
                    requestLen = 0x3C;
                }
                else
                {
                    requestLen = remainLen;
                }

                // A separate buffer sized to the piece holds that slice of WriteBuff, since
                // belvevex_hid_writeData copies from index 0.
                byte[] dummy = new byte[requestLen];
                Array.Clear(dummy, 0, dummy.Length);
                Buffer.BlockCopy(WriteBuff, offset, dummy, 0, requestLen);
                if (!belvevex_hid_writeData(restAddr, dummy, requestLen))
                {
                    return false;
                }
                restAddr = restAddr + (uint)requestLen;
                offset = offset + requestLen;
            }
            return true;

        }
        private static void Debug_Log_Comm_hid_BELVEVEX(string Log_str)
        {
            // Prefixes the message with the communicator tag before printing to the console.
            System.Console.WriteLine("[ITF_BELVEVEX126] :: " + Log_str);

        }
        #endregion
    }//end of calss
}//end of namespace
