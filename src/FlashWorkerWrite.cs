/*
 * Writes one or more binary images into a target chip's flash through the base downloader's Write
 * and Read calls, reporting progress along the way and raising one completion event at the end. Do
 * first checks that each image fits its MemSectionInfo area. It then optionally runs a prepare
 * step, writes each image with a routine chosen from FlashProp.TargetDevCtrlProp.DeviceType, and
 * optionally runs a finish step. BELVEVEX_024 images go to DownloadFlashApplicationWrite_OBRERIX
 * in 64-byte blocks, and every other type goes to DownloadFlashApplicationWrite_BELVEVEX126, which
 * erases and programs 128-byte pages. Both routines read the current image through the shared
 * protectDataArray field and advance the shared PbBuild counter, and a failure in any checked
 * stage ends Do with a FAIL result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using static Main_App.All_EmemRegister;

namespace Main_App
{
    /// <summary>
    /// PrepareWorkRun, FinishWorkRun and isStop come from BaseDownloader. Do clears isStop at its
    /// start, and in this class it is tested only inside the two write routines, so a stop request
    /// cannot cut short the bounds check, the prepare step or the finish step.
    /// </summary>
    public class FlashWorkerWrite : BaseDownloader
    {
        // 2024.05.17  1) TCP 025, 024 통합 
        protected List<BinWrite_info> write_info = new List<BinWrite_info>();
        /// <summary>
        /// Holds the device type that picks the write and finish routines, plus PrepareOpt and
        /// FinishOpt for the prepare and finish steps. The constructor replaces the instance
        /// created here with the caller's object.
        /// </summary>
        protected FlashAccess_CommonProp FlashProp = new FlashAccess_CommonProp();
        /// <summary>
        /// Prefix for console and progress-bar messages. The constructor sets it from GetType(), so
        /// a subclass reports its own runtime type name.
        /// </summary>
        private string MyClassName = "N/A";

      

        /// <summary>
        /// The image currently being written. Each write routine points it at currData.wrData
        /// before its loop, and every index in the block and page loops is tested against its
        /// Length before it is read.
        /// </summary>
        protected byte[] protectDataArray;
        /// <summary>
        /// Progress counter shared by Do and both write routines. getCurrVal is called with 70
        /// after the prepare stage, 64 after each block and 128 after each page, and
        /// getCompleteVal() gives the bar maximum.
        /// </summary>
        private ProgressCountBuild PbBuild = new ProgressCountBuild(0.0);

        // 2020.07.13 SBB_3.17.4  Debuging print on off 
        private const bool DEBUG_MSG_STREAM_RAWDATA = false;

        /// <summary>
        /// Keeps the caller's list object itself rather than a copy, so entries added to it before
        /// Do runs are also written, although the progress maximum below is sized from the list as
        /// it stands here.
        /// </summary>
        public FlashWorkerWrite(List<BinWrite_info> in_info, FlashAccess_CommonProp commProp)
        {
            // 2024.05.17  1) TCP 025, 024 통합 
            write_info = in_info;
            FlashProp = commProp;
            this.MyClassName = this.GetType().Name;

            // Replaces the counter from the field initializer, and setMaxValueFromBin sizes its
            // maximum from the images together with 140.
            PbBuild = new ProgressCountBuild(0);
            PbBuild.setMaxValueFromBin(write_info, 140);
        }

        /// <summary>
        /// Do raises this once on each of its return paths, with FAIL or SUCCESS in a WorkerResult.
        /// Bounds and write failures attach the failing image's wrData, while prepare, watchdog and
        /// finish failures and the success case attach null.
        /// </summary>
        public override event EventHandler OnWorkerComplete;

        /// <summary>
        /// The stages run in a fixed order. Every image is bounds-checked before anything is sent
        /// to the chip, so an oversized image late in the list stops the run before the first
        /// write. The finish stage runs only after all images have been written without a failure.
        /// </summary>
        public override void Do()
        {
            // Clears a stop request left from an earlier run. Without this, a worker run again
            // after a stop would end at its first block or page with "Stopped by user."
            this.isStop = false;
            var targetMems = new List<MemSectionInfo>();
            var binaryEndAddresses = new List<uint>();
            MemoryWriteDetailResult resultDet = new MemoryWriteDetailResult();
            MemSectionInfo targetMem;
            uint binaryEndAddress;
            string parsResult = "";

            /* start */
            Console.WriteLine("=============================================================");
            Console.WriteLine(" ");
            Console.WriteLine("\t[" + this.MyClassName + "]" + " Do -> Address Parsing");

            SetProgressIndeterminate("Downloading File Parsing...");

            // The first image that does not fit its area ends Do with FAIL and that image's data,
            // and no device traffic has happened yet at that point.
            foreach (var wr_item in write_info)
            {
                targetMem = new MemSectionInfo(wr_item.Dest_Addr, wr_item.wrData.Length);

                if (targetMem == null)
                {
                    SetProgressValue(double.NaN, double.NaN, "Couldn't find any flash memories.", percentEnable: true);
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, wr_item.wrData));
                    }
                    return;
                }

                // The end address is the area start plus the image length, one past the last byte
                // written. Example: StartAddress 0x1000 and 0x800 bytes give 0x1800, which passes
                // only when EndAddress is at least 0x1800. The write loop below recomputes the
                // same sum, and it becomes the exclusive loop bound of the write routine.
                binaryEndAddress = (uint)wr_item.wrData.Length + targetMem.StartAddress;
                if (binaryEndAddress > targetMem.EndAddress)
                {
                    SetProgressValue(double.NaN, double.NaN, "The file size overflowed.", percentEnable: true);
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, wr_item.wrData));
                    }
                    return;
                }

                targetMems.Add(targetMem);
                binaryEndAddresses.Add(binaryEndAddress);
            } // end foreac


            /* write prepare work */
            SetProgressIndeterminate("Preparing...");

            // Prepare work switches the chip into bootloader mode. For BELVEVEX_024 the result of that
            // step is not checked.
            if (this.PrepareWorkRun)
            {
                Console.WriteLine("\t[" + this.MyClassName + "]" + " Do -> Start / RunMode Switch to Bootloader");

                if (FlashProp.TargetDevCtrlProp.DeviceType == TargetDevType.BELVEVEX_024)
                {
                    FlashAccess_Prepare_Work_For024(this.FlashProp.PrepareOpt);
                }
                else
                {
                    // For every type other than BELVEVEX_024 the common prepare step is checked.
                    // Its parsResult text is appended to the failure message on the progress bar,
                    // and the bar is set to the fixed PREPARE_FAIL values.
                    if (FlashAccess_Common_Work(this.FlashProp.PrepareOpt, this.FlashProp.TargetDevCtrlProp, false, ref parsResult) == false)
                    {

                        System.Console.WriteLine("\t\t-----------------------------------------------");
                        System.Console.WriteLine("");
                        System.Console.WriteLine("\t\t[" + this.MyClassName + "]" + " F A I L -> from Prepare work");
                        System.Console.WriteLine("");
                        System.Console.WriteLine("\t\t-----------------------------------------------");

                        SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, this.MyClassName + "Fail:" + parsResult, percentEnable: false);
                        /* finish */
                        if (OnWorkerComplete != null)
                        {
                            OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                        }
                        return;
                    }

                    // 2021.09.23 Watch dog cotrol
                    List<byte> list = DataParser.ParsingUint32ToByte(0x1ACCE551, NumberOfBytes.WORD);
                    // Three word writes run here in the order their failure messages name them:
                    // WDT-UNLOCK writes the value built above to 0x400D5C00, WDT-Control writes
                    // zero to 0x400D5008, and WDT-LOCK writes zero to 0x400D5C00 again. Any failed
                    // write ends Do with FAIL and null data before any flash write, and none of
                    // the three runs on the BELVEVEX_024 path.
                    if (Write(0x400D5C00, list).IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        MemWriteResult.Make(0x400D5C00, 0x1ACCE551, NumberOfBytes.WORD);

                        SetProgressValue(double.NaN, double.NaN, this.MyClassName + " :: WDT-UNLOCK fail", percentEnable: true);
                        if (OnWorkerComplete != null)
                        {
                            OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                        }
                        return;
                    }

                    list = DataParser.ParsingUint32ToByte(0x00000000, NumberOfBytes.WORD);
                    if (Write(0x400D5008, list).IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        MemWriteResult.Make(0x400D5008, 0, NumberOfBytes.WORD);
                        SetProgressValue(double.NaN, double.NaN, this.MyClassName + " :: WDT-Control fail", percentEnable: true);
                        if (OnWorkerComplete != null)
                        {
                            OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                        }
                        return;
                    }

                    list = DataParser.ParsingUint32ToByte(0x00000000, NumberOfBytes.WORD);
                    if (Write(0x400D5C00, list).IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        MemWriteResult.Make(0x400D5C00, 0, NumberOfBytes.WORD);
                        SetProgressValue(double.NaN, double.NaN, this.MyClassName + " :: WDT-LOCK fail", percentEnable: true);

                        /* finish */
                        if (OnWorkerComplete != null)
                        {
                            OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                        }
                        return;
                    }
                }
            }



            // The bar leaves its indeterminate state here and is advanced by 70. This happens
            // whether or not the prepare stage ran.
            SetProgressValue(PbBuild.getCurrVal(70), PbBuild.getCompleteVal(), "Write Work...", true);

            Console.WriteLine("\t[" + this.MyClassName + "]" + " Do -> Run Switch OK / Flash Write Start");
            // Images are written one after another. A failed image stops the run, so the images
            // before it stay written, the images after it are not attempted, and the finish stage
            // is skipped.
            for (int i = 0; i < write_info.Count; i++)
            {
                targetMem = new MemSectionInfo(write_info[i].Dest_Addr, write_info[i].wrData.Length);

                if (targetMem == null)
                {
                    SetProgressValue(double.NaN, double.NaN, "Couldn't find any flash memories.", percentEnable: true);
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, write_info[i].wrData));
                    }
                    return;
                }

                // This is the same end address as in the bounds check, and both write routines use
                // it as their exclusive loop bound.
                binaryEndAddress = (uint)write_info[i].wrData.Length + targetMem.StartAddress;

                DownloadBin_Parsing bpars = new DownloadBin_Parsing();
                bpars.ParsedSection_Look(write_info[i], DEBUG_MSG_ON: false);

                resultDet = new MemoryWriteDetailResult();

                switch (FlashProp.TargetDevCtrlProp.DeviceType)
                {
                    // Any device type other than BELVEVEX_024 uses the BELVEVEX_126 page sequence.
                    case TargetDevType.BELVEVEX_126:
                    default:
                        {
                            resultDet = this.DownloadFlashApplicationWrite_BELVEVEX126(
                                                                targetMem,
                                                                binaryEndAddress,
                                                                  write_info[i]);
                        }
                        break;

                    case TargetDevType.BELVEVEX_024:
                        {
                            //  2021.09.22 
                            resultDet = this.DownloadFlashApplicationWrite_OBRERIX(
                                                                targetMem,
                                                                binaryEndAddress,
                                                                write_info[i]);

                        }
                        break;
                }

                // The routine's Desc, such as "Stopped by user." or a message with the failing
                // offset inside the image, becomes the progress-bar text.
                if (resultDet.Result == false)
                {
                    SetProgressValue(double.NaN, double.NaN, resultDet.Desc, percentEnable: true);
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, write_info[i].wrData));
                    }
                    return;
                }
            }



            /* write finish work */
            if (FinishWorkRun)
            {
                Console.WriteLine("\t[" + this.MyClassName + "]" + " Do -> Flash Write OK / RunMode Switch to Application");

                Boolean WrkResult = false;
                // The finish routine is chosen by device type in the same way as the write
                // routine. Unlike the prepare step, its result is checked for BELVEVEX_024 as
                // well.
                switch (FlashProp.TargetDevCtrlProp.DeviceType)
                {
                    case TargetDevType.BELVEVEX_024:
                        {
                            WrkResult = FlashAccess_Finish_Work_For024(this.FlashProp.FinishOpt, true, ref parsResult);
                        }
                        break;

                    case TargetDevType.BELVEVEX_126:
                    default:
                        {
                            // Called with FinishOpt and true, where the prepare step passes
                            // PrepareOpt and false. parsResult carries any failure text into the
                            // progress message below.
                            WrkResult = FlashAccess_Common_Work(this.FlashProp.FinishOpt, this.FlashProp.TargetDevCtrlProp, true, ref parsResult);
                        }
                        break;
                }

                // 2024.05.17 Finish 후 odat 처리
                if (!WrkResult)
                {
                    Console.WriteLine("\t\t-----------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t[" + this.MyClassName + "]" + " F A I L -> from Finish work");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t-----------------------------------------------");

                    // Uses the same PREPARE_FAIL bar values as a prepare failure, so the two
                    // differ only in their text.
                    SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, this.MyClassName + "Fail:" + parsResult, percentEnable: false);
                    /* finish */
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    }
                    return;
                }
            }


            Console.WriteLine("\t[" + this.MyClassName + "]" + " Do -> Flash Download Worker Complete");
            Console.WriteLine(" ");
            Console.WriteLine("=============================================================");

            // Fills the bar to its maximum however far the per-block and per-page counts got.
            SetProgressValue(PbBuild.getCompleteVal(), PbBuild.getCompleteVal(), "Flash Write Ending...", true);

            /* finish */
            if (OnWorkerComplete != null)
            {
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
            }
        }




        /// <summary>
        /// BELVEVEX-024
        /// </summary>
        /// <param name="targetMem"></param>
        /// <param name="binaryEndAddress"></param>
        /// <param name="currData"></param>
        /// <returns></returns>
        private MemoryWriteDetailResult DownloadFlashApplicationWrite_OBRERIX(MemSectionInfo targetMem, uint binaryEndAddress, BinWrite_info currData)
        {
            // Writes one image in 64-byte blocks from the area start. The block loop is wrapped by
            // halfword writes to 62464 and 62468. For each block the order is: send the 64 bytes
            // to the block address, write 128 to 62464 (marked ctrl), write a zero halfword to the
            // block address, poll 62476, then write 0 back to 62464. Every exit, normal, stopped
            // or failed, first writes 1 to 62464 and 0 to 62468.
            MemoryWriteDetailResult resultDetRet = new MemoryWriteDetailResult();

            this.protectDataArray = currData.wrData;

            // Before the first block, 0 goes to 62464 and 8 goes to 62468. The 1 / 0 pair written
            // on each exit path below overwrites both values.
            base.Write(
                62464,
                DataParser.ParsingUnitToByte(0, NumberOfBytes.HWORD)
           );
            base.Write(
                62468,
                DataParser.ParsingUnitToByte(0x8, NumberOfBytes.HWORD)
           );

            // blockAddress steps by 64 while it is below binaryEndAddress, so the block count is
            // the image length rounded up to 64. Example: a 100-byte image gives blocks at offsets
            // 0 and 64, and the second block carries image bytes 64 to 99 followed by 28 zero
            // bytes.
            for (uint blockAddress = targetMem.StartAddress; blockAddress < binaryEndAddress; blockAddress = blockAddress + 64u)
            {
                // A stop is noticed only here, before a block, and inside the status poll, never
                // during the data write of a block.
                if (this.isStop)
                {
                    // 2021.09.22 
                    base.Write(
                       62464,
                       DataParser.ParsingUnitToByte(1, NumberOfBytes.HWORD)
                   );
                    base.Write(
                       62468,
                       DataParser.ParsingUnitToByte(0, NumberOfBytes.HWORD)
                    );
                    return new MemoryWriteDetailResult { Result = false, Desc = "Stopped by user." };
                }

                List<byte> ls = new List<byte>();


                for (int i = 0; i < 64; i += 2)
                {
                    // The offset is relative to the area start, so blockAddress equal to StartAddress reads
                    // image byte 0. Bytes are copied in pairs, and the second byte of the final
                    // pair of an odd-length image is zero-filled.
                    long ArrayIdx = (long)blockAddress - targetMem.StartAddress + i;
                    if (ArrayIdx < this.protectDataArray.Length)
                    {
                        ls.Add(this.protectDataArray[ArrayIdx]);
                        ls.Add(ArrayIdx + 1 < this.protectDataArray.Length ? this.protectDataArray[ArrayIdx + 1] : (byte)0x00);
                    }
                    else
                    {
                        ls.Add(0x00);
                        ls.Add(0x00);
                    }
                }



                WorkerResult writeres;
                // A failure reports the block's offset inside the image, not its flash address.
                // For example, a failure on the third block is reported as 0x0080.
                writeres = this.Write(blockAddress, ls);
                if (writeres.IsSuccess == Touch_Comm_result.FAIL)
                {
                    base.Write(
                       62464,
                       DataParser.ParsingUnitToByte(1, NumberOfBytes.HWORD)
                    );
                    base.Write(
                       62468,
                       DataParser.ParsingUnitToByte(0, NumberOfBytes.HWORD)
                    );

                    return new MemoryWriteDetailResult { Result = false, Desc = string.Format("Download data Fail at 0x{0:X04}", blockAddress - targetMem.StartAddress) };
                }


                // ctrl
                base.Write(
                    62464,
                    DataParser.ParsingUnitToByte(128, NumberOfBytes.HWORD)
                );


                // The zero halfword to the block's own address comes after the 128 write to 62464
                // and before the status poll starts.
                base.Write(
                   (long)blockAddress,
                   DataParser.ParsingUnitToByte(0, NumberOfBytes.HWORD)
               );

                // This polls the status register at 62476 with no retry limit, and it leaves only
                // when bit 2 is set or a read fails. A chip that never sets the bit keeps this
                // loop running until a stop is requested.
                do
                {
                    if (this.isStop)
                    {
                        base.Write(
                           62464,
                           DataParser.ParsingUnitToByte(1, NumberOfBytes.HWORD)
                        );
                        base.Write(
                           62468,
                           DataParser.ParsingUnitToByte(0, NumberOfBytes.HWORD)
                        );
                        return new MemoryWriteDetailResult { Result = false, Desc = "Stopped by user." };
                    }
                    // Reads two bytes from 62476 on each pass, with no delay between reads. The
                    // loop test masks the resulting halfword with 4, so a value of 6 ends the poll
                    // and a value of 3 keeps it polling.
                    writeres = this.Read(62476, 2L);
                    if (writeres.IsSuccess == Touch_Comm_result.FAIL)
                    {
                        base.Write(
                           62464,
                           DataParser.ParsingUnitToByte(1, NumberOfBytes.HWORD)
                        );
                        base.Write(
                           62468,
                           DataParser.ParsingUnitToByte(0, NumberOfBytes.HWORD)
                        );

                        return new MemoryWriteDetailResult { Result = false, Desc = string.Format("Download data Fail at 0x{0:X04}", blockAddress - targetMem.StartAddress) };
                    }
                }
                while ((DataParser.ParsingByteToUnitSingle(writeres.resultData, NumberOfBytes.HWORD) & 4) == 0);

                // ctrl
                base.Write(
                    62464,
                     DataParser.ParsingUnitToByte(0, NumberOfBytes.HWORD)
                );

                // Progress advances by 64 after each finished block, including a last block that
                // is only partly filled with image bytes.
                SetProgressValue(PbBuild.getCurrVal(64), PbBuild.getCompleteVal(), "Write Work...", true);
            }


             
            // ctrl
            base.Write(
                62464,
                DataParser.ParsingUnitToByte(1, NumberOfBytes.HWORD)
            );

            // 2021.09.22
            base.Write(
               62468,
               DataParser.ParsingUnitToByte(0, NumberOfBytes.HWORD)
            );

            // Reached only after every block has passed its status poll and the closing 1 / 0 pair
            // has been sent.
            return new MemoryWriteDetailResult { Result = true };
        }



        /// <summary>
        /// BELVEVEX-126
        /// </summary>
        /// <param name="targetMem"></param>
        /// <param name="binaryEndAddress"></param>
        /// <param name="currData"></param>
        /// <returns></returns>
        private MemoryWriteDetailResult DownloadFlashApplicationWrite_BELVEVEX126(MemSectionInfo targetMem, uint binaryEndAddress, BinWrite_info currData)
        {
            // Writes one image page by page, 128 bytes at a time, through the EMEM register
            // blocks. First TRWAIT and TWWAIT are set to 0xFF and PROT to 0 on both EMEM0 and
            // EMEM1. Each page is then erased and programmed, and afterwards PROT returns to 1,
            // TRWAIT to 0x7F and TWWAIT to 0xFF. Register-write failures return at once through
            // MemWriteResult.Make and skip these closing writes. Stop, poll and page-data failures
            // are stored in resultsBam and leave the loop with break, so the closing writes still
            // run.
            var results = new MemoryWriteDetailResult();

            var resultsBam = new MemoryWriteDetailResult();
            resultsBam.Result = true;
            resultsBam.Desc = "SuccessRes_init";

            results.Result = true;
            results.Desc = "SuccessRes_init";


            // The page loop reads the image only through this field, so it must point at the
            // current image before the loop starts.
            this.protectDataArray = currData.wrData;

            //   BAM
            // The setting timing of TRWAIT and TWWAIT must be the same as the boot code.
            long regAddress = GetRegAddress(MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.TRWAIT);
            // A failure here returns the register address and value through MemWriteResult.Make
            // before PROT has been touched.
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                results = MemWriteResult.Make(regAddress, 0xFF, NumberOfBytes.WORD);
                return results;
            }
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.TRWAIT);
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                results = MemWriteResult.Make(regAddress, 0xFF, NumberOfBytes.WORD);
                return results;
            }


            regAddress = GetRegAddress(MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.TWWAIT);
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                results = MemWriteResult.Make(regAddress, 0xFF, NumberOfBytes.WORD);
                return results;
            }
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.TWWAIT);
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                results = MemWriteResult.Make(regAddress, 0xFF, NumberOfBytes.WORD);
                return results;
            }

            // =>   2021.09.22 Protect  
            // 首先保护解除
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.PROT);
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                results = MemWriteResult.Make(regAddress, 0, NumberOfBytes.WORD);
                return results;
            }
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.PROT);
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                results = MemWriteResult.Make(regAddress, 0, NumberOfBytes.WORD);
                return results;
            }

            // 2021.09.22 Write Prepare.
            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("[FlashWrite Prepare] OK ");
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");


            // i is the absolute flash address of the current page; it starts at the area start and
            // grows by 128. wstate holds the last WSTATE value read.
            long i = targetMem.StartAddress;
            int wstate = 0;
            // The loop runs while i is below binaryEndAddress, so the page count is the length
            // rounded up to 128. Example: 300 bytes from StartAddress S write pages at S, S+128
            // and S+256, and the last page holds 44 image bytes and 84 zero bytes.
            while (i < binaryEndAddress)
            {
                // stop check
                if (this.isStop)
                {
                    resultsBam = new MemoryWriteDetailResult();
                    resultsBam.Result = false;
                    resultsBam.Desc = "Stopped by user.";
                    break;
                }

                //EE data output
                List<byte> ls = new List<byte>();


                //both side
                long dstAddr = (i & 1048575U) <= 65535U ? PAGE_BUFFER_EMEM0_R0 : PAGE_BUFFER_EMEM1_R0;


                // The loop builds one 128-byte page from 32 four-byte words. Past the end of the
                // image the words are zero-filled, as are the bytes of the last word past the end
                // when the length is not a multiple of 4.
                for (int j = 0; j < 128; j += 4)
                {
                    // ArrayIdx is the image offset of the first byte of the current word. Example:
                    // on the second page (i = StartAddress + 128), j = 8 reads image bytes 136 to
                    // 139.
                    long ArrayIdx = i - targetMem.StartAddress + j;
                    if (ArrayIdx < this.protectDataArray.Length)
                    {
                        ls.Add(this.protectDataArray[ArrayIdx]);
                        ls.Add(ArrayIdx + 1 < this.protectDataArray.Length ? this.protectDataArray[ArrayIdx + 1] : (byte)0x00);
                        ls.Add(ArrayIdx + 2 < this.protectDataArray.Length ? this.protectDataArray[ArrayIdx + 2] : (byte)0x00);
                        ls.Add(ArrayIdx + 3 < this.protectDataArray.Length ? this.protectDataArray[ArrayIdx + 3] : (byte)0x00);
                    }
                    else
                    {
                        ls.Add(0x00);
                        ls.Add(0x00);
                        ls.Add(0x00);
                        ls.Add(0x00);
                    }
                }



                // The MODE register is the one GetRegAddress returns for this page's own address
                // i. Every write in the erase and program steps below returns at once on failure,
                // which skips restoring PROT and the wait settings.
                regAddress = GetRegAddress((uint)i, All_EmemRegister.RegisterOffset.MODE);
                //===============================================  MODE  START
                // Page erase mode transition
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(1, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 0x00000001, NumberOfBytes.WORD);
                    return results;
                }

                // Page erase command
                if (this.Write(i, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(i, 0, NumberOfBytes.WORD);
                    return results;
                }

                // One MsDelay(1) separates the zero-word command to the page from the MODE reset
                // to 0. The program sequence uses the same pause.
                MsDelay(1);

                // Page erase
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 0, NumberOfBytes.WORD);
                    return results;
                }

                // Page erase start
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(0x00000003, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 0x00000003, NumberOfBytes.WORD);
                    return results;
                }


                // Page erase enable
                if (this.Write(i, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(i, 0, NumberOfBytes.WORD);
                    return results;
                }

                // Status confirmation after page erasure
                bool pollSucceeded = true;

                // regAddress now holds WSTATE, and the WSTATE reset after this poll writes to this
                // same address.
                regAddress = GetRegAddress((uint)(i), All_EmemRegister.RegisterOffset.WSTATE);
                wstate = 0;
                int pollCount = 0;
                do
                {
                    // The delay comes before each read, so even a WSTATE that is already 1 costs
                    // one pause.
                    MsDelay(1);

                    WorkerResult ret = this.Read(regAddress, 4);
                    if (ret.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        pollSucceeded = false;
                        resultsBam = new MemoryWriteDetailResult();
                        resultsBam.Result = false;
                        resultsBam.Desc = "Prepare WTATE Read Fail";
                        break;
                    }
                    // Only a value of exactly 1 ends the poll. Any other value, including one with
                    // more bits set, keeps it polling.
                    wstate = DataParser.ParsingByteToUnitSingle(ret.resultData, NumberOfBytes.WORD);
                    // The count is tested after each read and before wstate is compared, so the
                    // 1002nd read ends as a timeout even if it returned 1. At most 1001 reads can
                    // end the poll with success.
                    if (pollCount++ > 1000)
                    {
                        pollSucceeded = false;
                        resultsBam = new MemoryWriteDetailResult();
                        resultsBam.Result = false;
                        resultsBam.Desc = "Time Over Error after erase while Writing";
                        break;
                    }

                }
                while (wstate != 1);
                // Pages already finished stay written. The break leads to the PROT and wait-value
                // writes after the loop, and resultsBam carries the reason.
                if (!pollSucceeded)
                {
                    break;
                }


                // Page erase completion.
                MsDelay(1);

                // Page erase state reset
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 0, NumberOfBytes.WORD);
                    return results;
                }





                //===============================================  MODE  START
                // Program mode transition
                regAddress = GetRegAddress((uint)i, All_EmemRegister.RegisterOffset.MODE);
                // Programming follows the same pattern as erasing, with MODE 4 and start value 5
                // in place of 1 and 3. The page data goes to the page buffer only after MODE 5 has
                // been written.
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(4, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 4, NumberOfBytes.WORD);
                    return results;
                }

                // Program command now.
                if (this.Write(i, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(i, 0, NumberOfBytes.WORD);
                    return results;
                }

                MsDelay(1);

                if (this.Write(regAddress, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 0, NumberOfBytes.WORD);
                    return results;
                }

                // Program start
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(0x00000005, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 0x00000005, NumberOfBytes.WORD);
                    return results;
                }



                //===============================================  MODE  PROGRAM

                if (this.Write(dstAddr, ls).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    // The page data went to dstAddr, which is chosen by the low 20 bits of i
                    // (1048575 is 0xFFFFF): values up to 0xFFFF use PAGE_BUFFER_EMEM0_R0 and
                    // higher values use PAGE_BUFFER_EMEM1_R0. For example, 0x10FF80 masks to
                    // 0xFF80 and uses EMEM0. A failure breaks out and reports the page's offset in
                    // the image, such as 0x00000100 for the third page.
                    resultsBam = new MemoryWriteDetailResult();
                    resultsBam.Result = false;
                    resultsBam.Desc = string.Format("Download failed at 0x{0:X08}", i - targetMem.StartAddress);
                    break;                              // 2021.09.22 
                }


                // program finish 
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 0, NumberOfBytes.WORD);
                    return results;
                }


                MsDelay(1);


                // MODE is looked up again for this page, and writing 2 to it and then a zero word
                // to the page address comes before the second WSTATE poll.
                regAddress = GetRegAddress((uint)i, All_EmemRegister.RegisterOffset.MODE);
                // Program end
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(2, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 2, NumberOfBytes.WORD);
                    return results;
                }

                // Program end command
                if (this.Write(i, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(i, 0, NumberOfBytes.WORD);
                    return results;
                }

                pollSucceeded = true;
                // Uses the same bounded poll as after the erase, allowing at most 1001 successful
                // reads, with its own texts for a timeout and a failed read.
                regAddress = GetRegAddress((uint)i, All_EmemRegister.RegisterOffset.WSTATE);
                wstate = 0;
                pollCount = 0;
                do
                {
                    MsDelay(1);
                    WorkerResult ret = Read(regAddress, 4);
                    if (ret.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        pollSucceeded = false;
                        resultsBam = new MemoryWriteDetailResult();
                        resultsBam.Result = false;
                        resultsBam.Desc = "Finish WTATE Read Fail";
                        break;
                    }
                    wstate = DataParser.ParsingByteToUnitSingle(ret.resultData, NumberOfBytes.WORD);
                    if (pollCount++ > 1000)
                    {
                        pollSucceeded = false;
                        resultsBam = new MemoryWriteDetailResult();
                        resultsBam.Result = false;
                        resultsBam.Desc = "Time Over Error after program while Writing";
                        break;
                    }
                }
                while (wstate != 1);
                if (!pollSucceeded)
                {
                    break;
                }


                // Program end Actual Program Complete This state is the normal mode.
                // Program end 
                MsDelay(1);

                regAddress = GetRegAddress((uint)i, All_EmemRegister.RegisterOffset.MODE);
                // Program close.
                if (this.Write(regAddress, DataParser.ParsingUnitToByte(0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    results = MemWriteResult.Make(regAddress, 0, NumberOfBytes.WORD);
                    return results;
                }


                // = >Next Write Page  Write 128 per write
                i += 128;
                // Progress advances by 128 only after the closing MODE write of a page succeeds,
                // so a page that breaks out or returns adds nothing.
                SetProgressValue(PbBuild.getCurrVal(128), PbBuild.getCompleteVal(), "Write Work...", true);
            }

            // 2021.09.22 Write Program Finish.
            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("[FlashWrite Program] OK ");
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");

            //   BAM
            var resultsBamFinish = new MemoryWriteDetailResult();
            resultsBamFinish.Result = true;
            resultsBamFinish.Desc = "SuccessRes_init";

            // Write is finished. Protect is restored. 
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.PROT);
            // These closing writes also run after a stop, a timeout or a failed page write, so
            // PROT is back at 1 on both EMEM blocks in those cases. A failure here returns at
            // once.
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0x00000001, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                resultsBamFinish = MemWriteResult.Make(regAddress, 0x00000001, NumberOfBytes.WORD);
                return resultsBamFinish;
            }
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.PROT);
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0x00000001, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                resultsBamFinish = MemWriteResult.Make(regAddress, 0x00000001, NumberOfBytes.WORD);
                return resultsBamFinish;
            }

            // =>  2021.09.22  BAM   end - start 
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.TRWAIT);
            // TRWAIT ends at 0x7F here rather than the 0xFF written before the page loop, while
            // TWWAIT is written with 0xFF again.
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0x0000007F, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                resultsBamFinish = MemWriteResult.Make(regAddress, 0x0000007F, NumberOfBytes.WORD);
                return resultsBamFinish;
            }
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.TRWAIT);
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0x0000007F, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                resultsBamFinish = MemWriteResult.Make(regAddress, 0x0000007F, NumberOfBytes.WORD);
                return resultsBamFinish;
            }

            regAddress = GetRegAddress(MAIN_BUFFER_EMEM0_R0, All_EmemRegister.RegisterOffset.TWWAIT);
            if (this.Write(regAddress, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                resultsBamFinish = MemWriteResult.Make(regAddress, 0xFF, NumberOfBytes.WORD);
                return resultsBamFinish;
            }
            regAddress = GetRegAddress(MAIN_BUFFER_EMEM1_R0, All_EmemRegister.RegisterOffset.TWWAIT);
            // The result of the last TWWAIT write is kept and tested only after the finish log
            // lines, so those lines print even when this write failed.
            WorkerResult lastWriteResult = this.Write(regAddress, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD));

            // 2021.09.22 Write Finish.
            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("[FlashWrite Finish] OK ");
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");

            // Reports are chosen in this order: a failed last write, then a page-loop failure in
            // resultsBam, then resultsBamFinish. A stopped run whose last write also fails
            // therefore reports "Final Communication Fail (Invalid)" rather than "Stopped by
            // user."
            if (lastWriteResult.IsSuccess != Touch_Comm_result.SUCCESS)
            {
                results = new MemoryWriteDetailResult();
                results.Result = false;
                results.Desc = "Final Communication Fail (Invalid)";
                return results;
            }

            if (!resultsBam.Result)
            {
                return resultsBam;
            }

            if (!resultsBamFinish.Result)
            {
                return resultsBamFinish;
            }
            results = new MemoryWriteDetailResult();
            results.Result = true;
            return results;
        }
    }

}
