/*
 * Erases the target's flash memory as a worker. Do looks up the FLASH section, runs the optional
 * prepare step, picks a device-specific erase sequence by DeviceType, runs the optional finish
 * step, and reports the outcome through OnWorkerComplete. Both erase methods reach the device only
 * through the inherited Write and Read calls. Each returns a MemoryWriteDetailResult whose Result
 * flag decides whether Do goes on. PbBuild is rebuilt at the start of each Do and is updated by Do
 * and by the BELVEVEX_126 sequence.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using static Main_App.Touch_Comm_result;

namespace Main_App
{
    public class WorkerErase : BaseDownloader
    {
        /// <summary>
        /// The constructor overwrites this default with the caller's properties. The device type,
        /// FLASH section and prepare and finish options are all read from it.
        /// </summary>
        protected FlashAccess_CommonProp FlashProp = new FlashAccess_CommonProp();

        #region Private member

        string MyClassName = "N/A";

        ProgressCountBuild PbBuild = new ProgressCountBuild(0);

        #endregion

        #region Public member

        public override event EventHandler OnWorkerComplete;

        #endregion

        public WorkerErase(FlashAccess_CommonProp commProp)
        {
            MyClassName = GetType().Name;
            FlashProp = commProp;
        }

        /// <summary>
        /// If OnWorkerComplete has a subscriber, each return path raises it once with FAIL or
        /// SUCCESS and null data. The stages run as prepare, erase, finish, and a failure at any
        /// stage returns before the next one.
        /// </summary>
        public override void Do()
        {
            // Reset so a stop request left from an earlier run does not end this one. In this file
            // only the BELVEVEX_024 erase method reads it.
            isStop = false;  //Progress, Abort Use

            // Get target memory info
            MemSectionInfo targetMem = FlashProp.TargetDevCtrlProp.Get_MemInfo(MemoryType.FLASH);
            // For progress value
            PbBuild = new ProgressCountBuild(targetMem == null ? 140d : (targetMem.EndAddress - targetMem.StartAddress) + 140d);

            Console.WriteLine(@"=============================================================");
            Console.WriteLine(@" ");
            Console.WriteLine(@"	[" + MyClassName + "] Do -> Erasing the flash memories...");

            string tmpFailMsg = "";
            // With no FLASH section the worker reports FAIL, with a NaN maximum in the progress
            // call, before any prepare step touches the device.
            if (targetMem == null)
            {
                SetProgressValue(0, double.NaN, "Couldn't find any flash memories!", true);
                if (OnWorkerComplete != null)
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                return;
            }
            // The progress total is the flash span plus 140, or just 140 with no section. For
            // example, a section from 0x0000 to 0x20000 gives 0x20000 + 140 = 131212. getCurrVal
            // gets 0 here and 70 once prepare passes.
            SetProgressValue(PbBuild.getCurrVal(0), PbBuild.getCompleteVal(), "Erase Prepare...", true);
            // For BELVEVEX_024 the result of the prepare call is ignored, so only the common path can
            // abort here.
            if (PrepareWorkRun)
            {
                Console.WriteLine(@"	[" + MyClassName + "] Do -> Prepare Operation");

                switch (FlashProp.TargetDevCtrlProp.DeviceType)
                {
                    case TargetDevType.BELVEVEX_126:
                    default:
                        // Any type other than BELVEVEX_024 uses the common prepare with the shared
                        // target properties. A false return stops the run, and tmpFailMsg carries
                        // the reason into the progress text.
                        if (!FlashAccess_Common_Work(FlashProp.PrepareOpt, FlashProp.TargetDevCtrlProp, false, ref tmpFailMsg))
                        {
                            Console.WriteLine(@"		-----------------------------------------------");
                            Console.WriteLine(@"");
                            Console.WriteLine(@"		[" + MyClassName + "] F A I L -> from Prepare work");
                            Console.WriteLine(@"");
                            Console.WriteLine(@"		-----------------------------------------------");
                            
                            // The text here is the class name followed directly by the fail
                            // message, without the "Fail:" separator used in the finish-stage
                            // text.
                            SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, (MyClassName + tmpFailMsg), false);
                            if (OnWorkerComplete != null)
                                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                            return;
                        }
                        break;
                    case TargetDevType.BELVEVEX_024:
                        FlashAccess_Prepare_Work_For024(FlashProp.PrepareOpt);
                        break;
                }
            }
            SetProgressValue(PbBuild.getCurrVal(70), PbBuild.getCompleteVal(), "Erase Work...", true);

            Console.WriteLine(@"	[" + MyClassName + "] Do -> Prepare OK / Working");

            // Programming
            MemoryWriteDetailResult DownloadResult = new MemoryWriteDetailResult();

            // Any device type not listed falls to the BELVEVEX_126 sequence through the shared default
            // label.
            switch (FlashProp.TargetDevCtrlProp.DeviceType)
            {
                case TargetDevType.BELVEVEX_126:
                default:
                    DownloadResult = DownloadFlashErase_BELVEVEX126(targetMem);
                    break;
                case TargetDevType.BELVEVEX_024:
                    // The BELVEVEX_024 sequence is the only erase method here that checks isStop.
                    DownloadResult = DownloadFlashErase_OBRERIX(targetMem);
                    break;
            }
            if (!DownloadResult.Result)
            {
                // An erase failure returns before the finish step runs. The Desc set by the erase
                // method stays in DownloadResult and is not part of this message.
                SetProgressValue(0, double.NaN, "Erase failed! : .", true);
                if (OnWorkerComplete != null)
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                return;
            }

            SetProgressValue(PbBuild.beforeFinishValSetting(), PbBuild.getCompleteVal(), "Erase finish work...", true);
            if (FinishWorkRun)
            {
                Console.WriteLine(@"	[" + MyClassName + "] Do -> Working OK / Finish Work");

                bool isFinishSuccess = false;

                // Unlike prepare, the BELVEVEX_024 finish result is checked, so both device paths
                // can fail here.
                switch (FlashProp.TargetDevCtrlProp.DeviceType)
                {
                    case TargetDevType.BELVEVEX_126:
                    default:
                        isFinishSuccess = FlashAccess_Common_Work(FlashProp.FinishOpt, FlashProp.TargetDevCtrlProp, true, ref tmpFailMsg);
                        break;
                    case TargetDevType.BELVEVEX_024:
                        isFinishSuccess = FlashAccess_Finish_Work_For024(FlashProp.FinishOpt, true, ref tmpFailMsg);
                        break;
                }
                if (!isFinishSuccess)
                {
                    Console.WriteLine(@"		-----------------------------------------------");
                    Console.WriteLine(@"");
                    Console.WriteLine(@"		[" + MyClassName + "] F A I L -> from Finish work");
                    Console.WriteLine(@"");
                    Console.WriteLine(@"		-----------------------------------------------");
                    SetProgressValue(
                            PROG_BAR.PREPARE_FAIL_VALUE,
                            PROG_BAR.PREPARE_FAIL_MAXIMUM, 
                            MyClassName + "Fail:" + tmpFailMsg, 
                            false);
                    if (OnWorkerComplete != null)
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    return;
                }
            }
            Console.WriteLine(@"	[" + MyClassName + "] Do -> Working Complete");
            Console.WriteLine(@" ");
            Console.WriteLine(@"=============================================================");
            SetProgressValue(PbBuild.getCompleteVal(), PbBuild.getCompleteVal(), "Erase Ending...", true);
            if (OnWorkerComplete != null)
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
        }

        /// <summary>
        /// Erases two areas at offsets 0 and 0x10000. It first sets the read and write wait
        /// registers of both areas to 0x00FF and clears both protection masks. It then runs the
        /// mode, dummy-write and poll sequence for each area. Finally it sets both masks to 0x0001
        /// and writes read wait 0x007F and write wait 0x00FF. A return from inside the poll loop
        /// skips these final writes.
        /// </summary>
        private MemoryWriteDetailResult DownloadFlashErase_BELVEVEX126(MemSectionInfo targetMem)
        {
            MemoryWriteDetailResult Result = new MemoryWriteDetailResult();

            // Set Flash Timing

            // Area0 Read Wait Time Register
            long targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.TRWAIT);
            // These wait-time writes and the two mask writes below all come before any MODE write.
            // The end of the method writes the same six registers again.
            Write(targetAddress, DataParser.ParsingUnitToByte(0x00FF, NumberOfBytes.WORD));

            // Area1 Read Wait Time Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.TRWAIT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x00FF, NumberOfBytes.WORD));

            // Area0 Write Wait Time Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.TWWAIT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x00FF, NumberOfBytes.WORD));

            // Area1 Write Wait Time Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.TWWAIT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x00FF, NumberOfBytes.WORD));

            // Area0 Protection Mask Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.PROT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x0000, NumberOfBytes.WORD));

            // Area1 Protection Mask Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.PROT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x0000, NumberOfBytes.WORD));


            // Erase for each block
            for (UInt32 iAreaNum = 0; iAreaNum < 2; ++iAreaNum)
            {
                UInt32 AreaOffset = 0;
                
                UInt32 loop = 0;
                int WSTAT = 0;

                // Area 0 uses offset 0 and area 1 uses 0x10000. The offset is used both to find
                // the area's registers through GetRegAddress and as the address of its dummy
                // writes.
                AreaOffset = iAreaNum * 0x10000;

                // 1. MODE Register (Configure to Erase mode)
                targetAddress = All_EmemRegister.GetRegAddress(AreaOffset, All_EmemRegister.RegisterOffset.MODE);
                // Two MODE writes, a dummy write at the area start and a MsDelay(1) pause form the
                // setup. The four MODE writes that follow start the erase. The device receives
                // these writes in exactly this order.
                Write(targetAddress, DataParser.ParsingUnitToByte(0x000B, NumberOfBytes.WORD));
                Write(targetAddress, DataParser.ParsingUnitToByte(0x0001, NumberOfBytes.WORD));

                // 2. Dummy Write 
                Write(AreaOffset, DataParser.ParsingUnitToByte(0x0000, NumberOfBytes.WORD));

                All_EmemRegister.MsDelay(1);

                // 3. MODE Register (Erasure Start)
                Write(targetAddress, DataParser.ParsingUnitToByte(0x0000, NumberOfBytes.WORD));
                Write(targetAddress, DataParser.ParsingUnitToByte(0x0008, NumberOfBytes.WORD));
                Write(targetAddress, DataParser.ParsingUnitToByte(0x0000, NumberOfBytes.WORD));
                Write(targetAddress, DataParser.ParsingUnitToByte(0x0006, NumberOfBytes.WORD));

                Write(AreaOffset, DataParser.ParsingUnitToByte(0x0000, NumberOfBytes.WORD));

                targetAddress = All_EmemRegister.GetRegAddress(AreaOffset, All_EmemRegister.RegisterOffset.WSTATE);
         
                // Waits with MsDelay(1) before each WSTATE read until WSTATE reads 1. The counter
                // is compared before it is incremented, so 1001 reads can pass. The 1002nd read
                // returns a time-over error even if it returned 1. A failed read returns at once.
                do
                {
                    All_EmemRegister.MsDelay(1);
                    WorkerResult wr = Read(targetAddress, 4);

                    if (wr.IsSuccess != SUCCESS)
                    {
                        return new MemoryWriteDetailResult {
                            Result = false,
                            Desc = "WSTATE Read Fail !!"
                        };
                    }

                    WSTAT = (int)DataParser.ParsingByteToUnitSingle(wr.resultData, NumberOfBytes.WORD);

                    if (loop++ > 1000)
                    {
                        return new MemoryWriteDetailResult {
                            Result = false,
                            Desc = "Time Over Error after program while Erasing",
                        };
                    }

                } while (WSTAT != 1);

                All_EmemRegister.MsDelay(1);

                targetAddress = All_EmemRegister.GetRegAddress(AreaOffset, All_EmemRegister.RegisterOffset.MODE);
                Write(targetAddress, DataParser.ParsingUnitToByte(0x0000, NumberOfBytes.WORD));

                // Each area passes 0x10000 to getCurrVal, so the two areas pass 0x20000 together.
                SetProgressValue(PbBuild.getCurrVal(0x10000), PbBuild.getCompleteVal(), "Erase Work...", true);
            }

            // Protection Mask Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.PROT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x0001, NumberOfBytes.WORD));

            // Protection Mask Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.PROT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x0001, NumberOfBytes.WORD));

            // Rest to original value

            // Read Wait Time Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.TRWAIT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x007F, NumberOfBytes.WORD));

            // Read Wait Time Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.TRWAIT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x007F, NumberOfBytes.WORD));

            // Write Wait Time Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.TWWAIT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x00FF, NumberOfBytes.WORD));

            // Write Wait Time Register
            targetAddress = All_EmemRegister.GetRegAddress(All_EmemRegister.MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.TWWAIT);
            Write(targetAddress, DataParser.ParsingUnitToByte(0x00FF, NumberOfBytes.WORD));

            Result.Result = true;
            return Result;

        }

        /// <summary>
        /// Drives registers 0xF420 and 0xF424. It writes an opening pair (0x0000, 0x0007), then two
        /// dummy writes at the section start with a poll of 0xF42C between them, then a closing
        /// pair (0x0001, 0x0000). Every return path, including stop and failure, writes the closing
        /// pair. The step loop has no surrounding address loop, so both dummy writes go to
        /// StartAddress.
        /// </summary>
        private MemoryWriteDetailResult DownloadFlashErase_OBRERIX(MemSectionInfo targetMem)
        {
            MemoryWriteDetailResult Result = new MemoryWriteDetailResult();
            // Initialize
            Write((long)0xF420, DataParser.ParsingUnitToByte((ushort)0x0000, NumberOfBytes.HWORD));
            Write((long)0xF424, DataParser.ParsingUnitToByte((ushort)0x0007, NumberOfBytes.HWORD));
            UInt32 curAddress = targetMem.StartAddress;
            // isStop is checked only here, after the opening writes. A stop request made later in
            // the sequence has no effect on this method.
            if (isStop)
            {
                Result.Result = false;
                Result.Desc = "Stopped by user.";
                Write((long)0xF420, DataParser.ParsingUnitToByte((ushort)0x0001, NumberOfBytes.HWORD));
                Write((long)0xF424, DataParser.ParsingUnitToByte((ushort)0x0000, NumberOfBytes.HWORD));
                return Result;
            }

            List<Byte> dummy = new List<byte>();
            // The dummy is two zero bytes, or fewer near the section end. For example, with
            // StartAddress 0x1000 and EndAddress 0x1001, 0x1002 is not below 0x1001, so the length
            // is 1. An empty section gives 0 bytes.
            UInt32 dummyLength = curAddress + 2 < targetMem.EndAddress ? 2 : targetMem.EndAddress - curAddress;
            for (int i = 0; i < dummyLength; i++)
            {
                dummy.Add(0);
            }

            // Step 0 writes the dummy and then 0x0080 to 0xF420. Step 1 writes it again, waits for
            // the status bit, updates progress and writes 0x0000 to 0xF420. A failed dummy write
            // in either step ends with the closing pair.
            for (int step = 0; step < 2; step++)
            {
                WorkerResult wr = Write(curAddress, dummy);

                if(wr.IsSuccess == SUCCESS)
                {
                    if (step == 1)
                    {
                        // No count limit applies to this poll. It ends only when bit 2 (mask 4) of
                        // the half-word is set or when a read fails.
                        while (true)
                        {
                            wr = Read((long)0xF42C, 2);
                            if(wr.IsSuccess != SUCCESS)
                            {
                                Result.Result = false;
                                Result.Desc = String.Format("Erase data Fail at 0x{0:X04}", curAddress - targetMem.StartAddress);
                                Write((long)0xF420, DataParser.ParsingUnitToByte((ushort)0x0001, NumberOfBytes.HWORD));
                                Write((long)0xF424, DataParser.ParsingUnitToByte((ushort)0x0000, NumberOfBytes.HWORD));
                                return Result;
                            }
                            if ((DataParser.ParsingByteToUnitSingle(wr.resultData, NumberOfBytes.HWORD) & 4) != 0)
                                break;
                        }

                        // curAddress still equals StartAddress here, so both the progress value
                        // and the percentage are 0. This value is an offset rather than a PbBuild
                        // count, and the maximum is NaN.
                        SetProgressValue(curAddress - targetMem.StartAddress, double.NaN, String.Format("Erasing... ({0:P0})", (curAddress - targetMem.StartAddress) / (double)targetMem.Length), true);
                        curAddress += 2;

                        Write((long)0xF420, DataParser.ParsingUnitToByte((ushort)0x0000, NumberOfBytes.HWORD));
                    }
                    else
                    {
                        Write((long)0xF420, DataParser.ParsingUnitToByte((ushort)0x0080, NumberOfBytes.HWORD));
                    }
                }
                else
                {
                    Result.Result = false;
                    Result.Desc = String.Format("Erase data Fail at 0x{0:X04}", curAddress - targetMem.StartAddress);
                    Write((long)0xF420, DataParser.ParsingUnitToByte((ushort)0x0001, NumberOfBytes.HWORD));
                    Write((long)0xF424, DataParser.ParsingUnitToByte((ushort)0x0000, NumberOfBytes.HWORD));
                    return Result;
                }
            }
            
            Write((long)0xF420, DataParser.ParsingUnitToByte((ushort)0x0001, NumberOfBytes.HWORD));
            Write((long)0xF424, DataParser.ParsingUnitToByte((ushort)0x0000, NumberOfBytes.HWORD));

            Result.Result = true;

            return Result;

        }

    }

}
