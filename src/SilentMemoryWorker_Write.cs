/*
 * Writes an updated parameter image into a device's flash memory. Do selects the device and builds
 * the image: RamRead reads the whole parameter area from device RAM, GetRenewalByteArray packs six
 * MouseGen fields from the setup, and RamRead_OverWrite_StoreInfo overlays them and sets byte 0 to
 * 1. Do then switches the device to BOOTLOADER, passes the image to the BELVEVEX_126 writer and
 * switches back to APPLICATION. The writer opens the flash registers, then erases, loads and
 * programs the image in 128-byte blocks, polling a state register after each erase and program,
 * and finally closes the registers. isStop is checked in the RAM read loop and the block loop, and
 * each return path of Do raises OnWorkerComplete once.
 */
using System;
using System.Collections.Generic;

namespace Main_App
{
    public class SilentMemoryWorker_Write : SilentFlashWriteBaseWorker
    {
        /// <summary>
        /// The block loop in the writer reads only from this array, and the writer sets it to the
        /// current entry's wrData before it writes anything.
        /// </summary>
        protected byte[] protectDataArray = null;
        private const bool DEBUG_MSG_STREAM_RAWDATA = false;
        protected ParameterVariables InnerParamVariables;
        protected DevOprSetup NewSetupProps;
        /// <summary>
        /// Chunk size for each Read in RamRead, and also the row width used for the debug byte
        /// dumps.
        /// </summary>
        private const int RAM_READ_BUF_LENGTH = 32;

        /// <summary>
        /// Replaced on every RamRead call with the span that call reads.
        /// </summary>
        protected MemSectionInfo MemorySectionInfos;

        private string MyClassName = "N/A";
        /// <summary>
        /// On every exit from Do this event is raised once, if it has subscribers; only the
        /// parameter-read failure passes null instead of a WorkerResult.
        /// </summary>
        public override event EventHandler OnWorkerComplete;

        /// <summary>
        /// setMaxValueFromBin sets its total in Do, and each 128-byte block in the writer advances
        /// it by 128.
        /// </summary>
        private ProgressCountBuild PbBuild = new ProgressCountBuild(0.0);

        public SilentMemoryWorker_Write(string devPath, DevOprSetup monitorInfo)
        {
            MyClassName = GetType().Name;
            PbBuild = new ProgressCountBuild(0.0);

            // Holds the parameter layout (Apply/Store addresses, byte sizes, values).
            // GetRenewalByteArray writes new values into it, and RamRead_OverWrite_StoreInfo reads
            // addresses from it.
            InnerParamVariables = DaemonParamGen.BuildVariable();
            
            // Only this copy, not monitorInfo, is read later when the six MouseGen fields are
            // packed.
            NewSetupProps = UtilityMethod.DeepClone<DevOprSetup>(monitorInfo);

            // SourcePath is the path SetSilentDeviceSelect uses in Do to pick the device.
            SourcePath = devPath;
        }

        public override void Do()
        {
            // isStop is cleared at the start so that a stop set during an earlier run cannot end
            // this one in the RAM read or the block loop.
            isStop = false;
            Console.WriteLine("=============================================================");
            Console.WriteLine(" ");
            SilentCommunicator_Renewal();
            dev_hotplug_thread_ctrl(false, false);
            Console.WriteLine("\t[" + MyClassName + "] Do -> Silent Device selection");
            if (!SetSilentDeviceSelect(SourcePath))
            {
                Console.WriteLine("\t[" + MyClassName + "] Do -> Device init setting fail");
                SetProgressValue(double.NaN, double.NaN, "Device init setting fail", true);
                if (OnWorkerComplete != null) OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                return;
            }

            // Only one entry, the APP_PARAMETER image, is ever added, so the write loop below runs
            // once.
            var bin_info_infos = new List<BinWrite_info>();
            bin_info_infos.Clear();

            BinWrite_info Parameters_BinInfo = new BinWrite_info();
            Parameters_BinInfo.type = BinaryTableType.APP_PARAMETER;
            // The image is read starting at the Apply address but written starting at the Store
            // address.
            Parameters_BinInfo.Dest_Addr = InnerParamVariables.getStartAddress().Store;
            Parameters_BinInfo.wrData = new byte[InnerParamVariables.VariablesTotalByteSize];
            // Returns null if the layout check, the RAM read, the field packing or the bounds
            // check fails; in that case nothing has been written to flash yet.
            Parameters_BinInfo.wrData = RamRead_OverWrite_StoreInfo(NewSetupProps);

            if(Parameters_BinInfo.wrData is null)
            {
                Console.WriteLine("\t[" + MyClassName + "] Do -> Couldn't read daemon parameter at ram memories.");
                SetProgressValue(double.NaN, double.NaN, "Couldn't read daemon parameter at ram memories.", true);
                // Unlike the other failure paths, this one passes null as the event argument, so
                // listeners must allow for it.
                if (OnWorkerComplete != null) OnWorkerComplete(this, null);
                return;
            }

            // The copy taken here is not what gets written: the BELVEVEX_126 writer sets
            // protectDataArray back to the same wrData array.
            protectDataArray = new byte[Parameters_BinInfo.wrData.Length];
            Buffer.BlockCopy(Parameters_BinInfo.wrData, 0, protectDataArray, 0, Parameters_BinInfo.wrData.Length);


            bin_info_infos.Add(Parameters_BinInfo);

            Console.WriteLine("\t[" + MyClassName + "] Do -> RunMode Switch to Bootloader");
            // pre_mode and change_mode are only used in the log line below.
            var pre_mode = Get_SilentRunMode();
            // Flash is only written after the device is in BOOTLOADER mode. If this switch fails,
            // the worker stops before any erase.
            if (!SilentFlashAccess_Common_Work(FLASH_RUN_MODE.BOOTLOADER, CPU_RESET_MODE.ACTIVE, RemapStatus.REMAP_FLASH))
            {
                if (isStop)
                {
                    SetProgressValue(double.NaN, double.NaN, "Enter Bootloader Fail (Stopped by user)", true);
                }
                else
                {
                    SetProgressValue(double.NaN, double.NaN, "Enter Bootloader Fail", true);
                }
                if (OnWorkerComplete != null) OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                return;
            }
            var change_mode = Get_SilentRunMode();
            Console.WriteLine("\t[" + MyClassName + "] Do -> BOOTLOADER Change Result >> (Prev : " +
                Enum.GetName(typeof(FLASH_RUN_MODE), pre_mode) + " / New : "
                + Enum.GetName(typeof(FLASH_RUN_MODE), change_mode) + ")");

            Console.WriteLine("\t[" + MyClassName + "] Do -> Silent Flash Write Start");

            // The total has to be set before the loop so that the per-block progress in the writer
            // has something to count toward.
            PbBuild.setMaxValueFromBin(bin_info_infos, 140.0);

            for (var i = 0; i < bin_info_infos.Count; i++)
            {
                MemSectionInfo section_info = new MemSectionInfo(bin_info_infos.ToArray()[i].Dest_Addr, bin_info_infos.ToArray()[i].wrData.Length);
                if (section_info == null)
                {
                    SetProgressValue(double.NaN, double.NaN, "Couldn't find any flash memories.", true);
                    if (OnWorkerComplete != null) OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, bin_info_infos.ToArray()[i].wrData));
                    return;
                }
                // End address is the start plus the data length. Example: Dest_Addr 0x1000 with
                // 200 bytes gives 0x10C8, so the writer handles blocks at 0x1000 and 0x1080 and
                // pads the second one.
                var binary_end_addr = (uint)bin_info_infos.ToArray()[i].wrData.Length + section_info.StartAddress;
                DownloadBin_Parsing parsed_bin = new DownloadBin_Parsing();
                parsed_bin.ParsedSection_Look(bin_info_infos.ToArray()[i], false);
                MemoryWriteDetailResult download_result = new MemoryWriteDetailResult();
                // BELVEVEX_126 is the only target type handled; any other type fails here without
                // erasing anything.
                if (GetCurrentTargetType() == TargetDevType.BELVEVEX_126)
                {
                    download_result = DownloadFlashApplicationWrite_BELVEVEX126(section_info, binary_end_addr, bin_info_infos.ToArray()[i]);
                }
                else
                {
                    SetProgressValue(double.NaN, double.NaN, "Couldn't find target device.", true);
                    if (OnWorkerComplete != null) OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, bin_info_infos.ToArray()[i].wrData));
                    return;
                }
                
                if (!download_result.Result)
                {
                    SetProgressValue(double.NaN, double.NaN, download_result.Desc, true);
                    if (OnWorkerComplete != null) OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, bin_info_infos.ToArray()[i].wrData));
                    return;
                }
            }
            // Switches back to APPLICATION mode with CPU reset INACTIVE. This runs only after
            // every entry was written successfully.
            if (!SilentFlashAccess_Common_Work(FLASH_RUN_MODE.APPLICATION, CPU_RESET_MODE.INACTIVE, RemapStatus.REMAP_FLASH))
            {
                if (isStop)
                {
                    SetProgressValue(double.NaN, double.NaN, "Recovery Application  Fail (Stopped by user)", true);
                }
                else
                {
                    SetProgressValue(double.NaN, double.NaN, "Recovery Application Fail", true);
                }
                if (OnWorkerComplete != null) OnWorkerComplete.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                return;
            }

            Console.WriteLine("\t[" + MyClassName + "] Do -> Silent Flash Download Worker Complete");
            Console.WriteLine(" ");
            Console.WriteLine("=============================================================");
            SetProgressValue(PbBuild.getCompleteVal(), PbBuild.getCompleteVal(), "Flash Write Ending...", true);
            if (OnWorkerComplete != null) OnWorkerComplete.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
        }

        /// <summary>
        /// Writes currData's bytes from targetMem.StartAddress up to binaryEndAddress. The steps
        /// are: set TRWAIT/TWWAIT and clear PROT on the bases 0x00000000 and 0x00010000; then for
        /// each 128-byte block, erase it, poll WSTATE, load the block, program it and poll WSTATE
        /// again; then restore PROT, TRWAIT and TWWAIT. If a single register write fails, the
        /// method returns at once with MemWriteResult.Make naming that address and value. A stop or
        /// a poll or block-transfer failure instead breaks out of the loop and still runs the
        /// closing writes.
        /// </summary>
        private MemoryWriteDetailResult DownloadFlashApplicationWrite_BELVEVEX126(MemSectionInfo targetMem, uint binaryEndAddress, BinWrite_info currData)
        {
            MemoryWriteDetailResult result = new MemoryWriteDetailResult();
            // Must come before the loop, because the block builder reads protectDataArray and not
            // currData.
            protectDataArray = currData.wrData;
            /* 1. ALWAYS WRITE_COM0 */
            var write_addr = All_EmemRegister.GetRegAddress(0x00000000, All_EmemRegister.RegisterOffset.TRWAIT);
            // The same wait settings go to both register bases, each through its own checked
            // write.
            if (Write(write_addr, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, (uint)0xFF, NumberOfBytes.WORD);
                return result;
            }
            write_addr = All_EmemRegister.GetRegAddress(0x00010000, All_EmemRegister.RegisterOffset.TRWAIT);
            if (Write(write_addr, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, (uint)0xFF, NumberOfBytes.WORD);
                return result;
            }
            write_addr = All_EmemRegister.GetRegAddress(0x00000000, All_EmemRegister.RegisterOffset.TWWAIT);
            if (Write(write_addr, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, (uint)0xFF, NumberOfBytes.WORD);
                return result;
            }
            write_addr = All_EmemRegister.GetRegAddress(0x00010000, All_EmemRegister.RegisterOffset.TWWAIT);
            if (Write(write_addr, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, (uint)0xFF, NumberOfBytes.WORD);
                return result;
            }
            /* 2.1. WRITE_COM0/1 0 ->3 init */
            write_addr = All_EmemRegister.GetRegAddress(0x00000000, All_EmemRegister.RegisterOffset.PROT);
            // PROT is cleared on both bases before any erase; the closing steps after the loop set
            // it back to 1.
            if (Write(write_addr, DataParser.ParsingUnitToByte(0x0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, 0x0, NumberOfBytes.WORD);
                return result;
            }
            write_addr = All_EmemRegister.GetRegAddress(0x00010000, All_EmemRegister.RegisterOffset.PROT);
            if (Write(write_addr, DataParser.ParsingUnitToByte(0x0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, 0x0, NumberOfBytes.WORD);
                return result;
            }
            // End WRITE_COM0/1

            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("[FlashWrite Prepare] OK ");
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");

            // Advances in 128-byte steps. The last block may reach past binaryEndAddress, and the
            // bytes past the data are sent as zeros.
            long write_start_addr = targetMem.StartAddress;
            var timeCheckMs = 0;
            var stateFlag = false;

            while (write_start_addr < binaryEndAddress)
            {
                uint HAB_ID;
                if (isStop)
                {
                    result = new MemoryWriteDetailResult();
                    result.Result = false;
                    result.Desc = "Stopped by user.";
                    // A stop breaks out of the loop, so the closing register writes still run
                    // before the stop result is returned.
                    break;
                }
                List<byte> data_array = new List<byte>();

                // Picks the transfer address from the low 20 bits of the block address. Example:
                // 0x00001000 gives 0x1000, which is at most 0xFFFF, so 0x30000; 0x00012340 gives
                // 0x12340, so 0x80000.
                if ((write_start_addr& 0xFFFFF) <= 0xFFFF)
                {
                    HAB_ID = 0x30000;
                }
                else
                {
                    HAB_ID = 0x80000;
                }

                /*OFFSET 0x300 - Data 4byte insert unit*/
                int cycleCount = 128;

                // 32 groups of 4 bytes make one 128-byte block. Example: with 200 data bytes, the
                // block at offset 128 copies offsets 128 to 199 (18 groups) and pads the other 14
                // groups with zeros.
                for(uint hos = 0; hos < cycleCount; hos += 4)
                {
                    var offset = write_start_addr - targetMem.StartAddress + hos;
                    if(offset < protectDataArray.Length)
                    {
                        data_array.Add(protectDataArray[offset]);
                        data_array.Add(protectDataArray[offset + 1]);
                        data_array.Add(protectDataArray[offset + 2]);
                        data_array.Add(protectDataArray[offset + 3]);
                    }
                    else
                    {
                        data_array.Add(0);
                        data_array.Add(0);
                        data_array.Add(0);
                        data_array.Add(0);
                    }
                }

                /* MODE WRITE 1 : ERASE SECTOR */
                write_addr = All_EmemRegister.GetRegAddress((uint)(write_start_addr), All_EmemRegister.RegisterOffset.MODE);
                // Erase sequence: MODE=1, a zero written at the block address, 1 ms delay, MODE=0,
                // MODE=3, then another zero at the block address, and then the WSTATE poll.
                if (Write(write_addr, DataParser.ParsingUnitToByte(1, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x1, NumberOfBytes.WORD);
                    // Failures of single register writes inside the loop return from here
                    // directly, which skips the PROT/TRWAIT/TWWAIT closing writes that a break
                    // would still reach.
                    return result;
                }
                /* SECTOR ERASE - DATA = 0 */
                if (Write(write_start_addr, DataParser.ParsingUnitToByte(0x00, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_start_addr, 0x00, NumberOfBytes.WORD);
                    return result;
                }
                All_EmemRegister.MsDelay(1);
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x0, NumberOfBytes.WORD);
                    return result;
                }
                /* EXEC ERAS */
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x03, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x03, NumberOfBytes.WORD);
                    return result;
                }
                if (Write(write_start_addr, DataParser.ParsingUnitToByte(0x00, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_start_addr, 0x00, NumberOfBytes.WORD);
                    return result;
                }
                /* CHECK STATE */
                stateFlag = true;
                // Both polls read 4 bytes from this block's WSTATE register and wait for the value
                // 1.
                write_addr = All_EmemRegister.GetRegAddress((uint)(write_start_addr), All_EmemRegister.RegisterOffset.WSTATE);
                WorkerResult result_r;
                int read_val;
                timeCheckMs = 0;
                // The read comes 1 ms after each delay. The timeout is checked after each read but
                // before the loop condition, so the 1002nd read ends the wait even if that read
                // returned 1.
                do
                {
                    All_EmemRegister.MsDelay(1);
                    result_r = Read(write_addr, 0x04);
                    if (result_r.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        stateFlag = false;
                        result = new MemoryWriteDetailResult();
                        result.Result = false;
                        result.Desc = "Prepare WTATE Read Fail";
                        break;
                    }
                    read_val = DataParser.ParsingByteToUnitSingle(result_r.resultData, NumberOfBytes.WORD);
                    if (timeCheckMs++ > 1000)
                    {
                        stateFlag = false;
                        result = new MemoryWriteDetailResult();
                        result.Result = false;
                        result.Desc = "Time Over Error after erase while Writing";
                        break;
                    }
                } while (read_val != 0x1);
                // A failed poll stops the whole write. The closing register writes still run, and
                // the failure held in result is returned after them.
                if (stateFlag == false) break;
                All_EmemRegister.MsDelay(1);
                // After the erase, WSTATE is written back to 0 before data loading starts.
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x0, NumberOfBytes.WORD);
                    return result;
                }
                /* MODE WRITE 4 : DATA WRITE*/
                write_addr = All_EmemRegister.GetRegAddress((uint)(write_start_addr), All_EmemRegister.RegisterOffset.MODE);
                // Load sequence: MODE=4, a zero at the block address, 1 ms delay, MODE=0, MODE=5,
                // and then the 128-byte transfer.
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x04, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x04, NumberOfBytes.WORD);
                    return result;
                }
                if (Write(write_start_addr, DataParser.ParsingUnitToByte(0x00, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_start_addr, 0x00, NumberOfBytes.WORD);
                    return result;
                }
                All_EmemRegister.MsDelay(1);
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x0, NumberOfBytes.WORD);
                    return result;
                }
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x05, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x05, NumberOfBytes.WORD);
                    return result;
                }
                // data write - 128 cycle
                if (Write(HAB_ID, data_array).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = new MemoryWriteDetailResult();
                    result.Result = false;
                    // The reported address is relative to the section start. Example: a failure on
                    // the second block reads "Download failed at 0x00000080".
                    result.Desc = string.Format("Download failed at 0x{0:X08}", write_start_addr - targetMem.StartAddress);
                    // A failed block write ends the loop. The closing register writes still run,
                    // and this failure is returned after them.
                    break;
                }
                // write_addr still holds this block's MODE address here, so this write sets MODE
                // back to 0 after the transfer.
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x0, NumberOfBytes.WORD);
                    return result;
                }
                All_EmemRegister.MsDelay(1);
                /* programme write mode */
                write_addr = All_EmemRegister.GetRegAddress((uint)(write_start_addr), All_EmemRegister.RegisterOffset.MODE);
                // Program sequence: MODE=2 and a zero at the block address, then the same WSTATE
                // poll as after the erase, and finally MODE=0.
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x2, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x02, NumberOfBytes.WORD);
                    return result;
                }
                if (Write(write_start_addr, DataParser.ParsingUnitToByte(0x00, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_start_addr, 0x00, NumberOfBytes.WORD);
                    return result;
                }
                stateFlag = true;
                write_addr = All_EmemRegister.GetRegAddress((uint)(write_start_addr), All_EmemRegister.RegisterOffset.WSTATE);
                timeCheckMs = 0;
                // The poll limits and the read order are the same as in the erase poll; only the
                // failure texts differ.
                do
                {
                    All_EmemRegister.MsDelay(1);
                    WorkerResult result1 = Read(write_addr, 0x04);
                    if (result1.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        stateFlag = false;
                        result = new MemoryWriteDetailResult();
                        result.Result = false;
                        result.Desc = "Finish WTATE Read Fail";
                        break;
                    }
                    read_val = DataParser.ParsingByteToUnitSingle(result1.resultData, NumberOfBytes.WORD);
                    if (timeCheckMs++ > 1000)
                    {
                        stateFlag = false;
                        result = new MemoryWriteDetailResult();
                        result.Result = false;
                        result.Desc = "Time Over Error after program while Writing";
                        break;
                    }
                } while (read_val != 0x1);
                if (stateFlag == false) break;
                All_EmemRegister.MsDelay(1);

                write_addr = All_EmemRegister.GetRegAddress((uint)(write_start_addr), All_EmemRegister.RegisterOffset.MODE);
                if (Write(write_addr, DataParser.ParsingUnitToByte(0x0, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    result = MemWriteResult.Make(write_addr, 0x0, NumberOfBytes.WORD);
                    return result;
                }

                // Advances by 128 even when the block was padded, so the loop ends on the first
                // address at or past binaryEndAddress.
                write_start_addr = write_start_addr + 128;

                // Progress advances by 128 per block whether or not the block was padded.
                SetProgressValue(PbBuild.getCurrVal(128.0), PbBuild.getCompleteVal(), "Write Work...", true);
            }
            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("[FlashWrite Program] OK ");
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");
            /* 5.0 WRITE_COM0/1 0 ->1 fin */
            write_addr = All_EmemRegister.GetRegAddress(0x00000000, All_EmemRegister.RegisterOffset.PROT);
            // Closing steps: PROT=1 on both bases, TRWAIT=0x7f on both bases, then TWWAIT=0xFF on
            // base 0x00000000.
            if (Write(write_addr, DataParser.ParsingUnitToByte(0x01, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, 0x01, NumberOfBytes.WORD);
                return result;
            }
            write_addr = All_EmemRegister.GetRegAddress(0x00010000, All_EmemRegister.RegisterOffset.PROT);
            if (Write(write_addr, DataParser.ParsingUnitToByte(0x01, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, 0x01, NumberOfBytes.WORD);
                return result;
            }
            /* 5.1 WRITE_COM0/1 0xff */
            write_addr = All_EmemRegister.GetRegAddress(0x00000000, All_EmemRegister.RegisterOffset.TRWAIT);
            if (Write(write_addr, DataParser.ParsingUnitToByte(0x7f, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, 0x7f, NumberOfBytes.WORD);
                return result;
            }
            write_addr = All_EmemRegister.GetRegAddress(0x00010000, All_EmemRegister.RegisterOffset.TRWAIT);
            if (Write(write_addr, DataParser.ParsingUnitToByte(0x7f, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, 0x7f, NumberOfBytes.WORD);
                return result;
            }
            write_addr = All_EmemRegister.GetRegAddress(0x00000000, All_EmemRegister.RegisterOffset.TWWAIT);
            if (Write(write_addr, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = MemWriteResult.Make(write_addr, (uint)0xFF, NumberOfBytes.WORD);
                return result;
            }

            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("[FlashWrite Finish] OK ");
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");

            // Silent Download Failed case : Reply failed at not defined condition
            write_addr = All_EmemRegister.GetRegAddress(0x00010000, All_EmemRegister.RegisterOffset.TWWAIT);
            // This last TWWAIT write on base 0x00010000 has its own failure text instead of a
            // MemWriteResult.Make result.
            if (Write(write_addr, DataParser.ParsingUnitToByte(0xFF, NumberOfBytes.WORD)).IsSuccess != Touch_Comm_result.SUCCESS)
            {
                result = new MemoryWriteDetailResult();
                result.Result = false;
                result.Desc = "Final Communication Fail (Invalid)";
                return result;
            }

            // A loop left by a break (failure or stop) returns the failure held in result.
            if (write_start_addr < binaryEndAddress)
            {
                return result;
            }

            // Success is reported only when the loop reached binaryEndAddress. With empty data the
            // loop never runs, but the registers are still opened and closed, and the result is
            // success.
            result = new MemoryWriteDetailResult();
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Builds the image to write. It reads the whole parameter area from RAM at the Apply start
        /// address, copies the packed MouseGen bytes in at MouseGen_Screen_Idx's offset, and sets
        /// byte 0 to 1. It returns null if any step fails.
        /// </summary>
        private byte[] RamRead_OverWrite_StoreInfo(DevOprSetup srcItem)
        {
            byte[] resultData = null;
            uint refAddr = InnerParamVariables.getStartAddress().Apply;
            int size = InnerParamVariables.VariablesTotalByteSize;
            
            string dstOpr = Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Screen_Idx);
            ParamStream firstElement = InnerParamVariables.GetParamStream(dstOpr);
            // The first field must lie above the area start, so the overlay index is at least 1
            // and never covers byte 0, which is set below.
            if (firstElement.Addr.Apply <= refAddr) 
                return null;
            // Example: an area starting at 0x2000 with MouseGen_Screen_Idx at 0x2010 gives index
            // 16.
            int overWriteIdx = (int)(firstElement.Addr.Apply - refAddr);
            
            Console.WriteLine(string.Format("\t[{0}] Do -> Rewrite Array index : {1}",MyClassName, overWriteIdx));
            Console.WriteLine(string.Format("\t[{0}] Do -> Ram Read (Address : {1}) / Size : {2}",MyClassName,string.Format("0x{0:X8}",refAddr),size));
            // A failed read or a user stop gives a FAIL result here, and that turns into null for
            // Do.
            var result = RamRead(refAddr, size);
            if (result.IsSuccess != Touch_Comm_result.SUCCESS) return null;

            Debug_Print.Byte_Array("Daemon Param Silent RAM Read", result.resultData, RAM_READ_BUF_LENGTH);
            var renewByte = GetRenewalByteArray(srcItem);
            if (renewByte is null)
            {
                return null;
            }

            resultData = new byte[result.resultData.Length];
            // Rejects the image if the packed fields would run past the end of what was read.
            // Example: 64 bytes read, index 16 and 11 packed bytes fit, because 27 is at most 64.
            if (result.resultData.Length < overWriteIdx + renewByte.Length)
            {
                return null;
            }

            Buffer.BlockCopy(result.resultData, 0, resultData, 0, result.resultData.Length);
            Buffer.BlockCopy(renewByte, 0, resultData, overWriteIdx, renewByte.Length);
            // Byte 0 is set after the overlay, so it is 1 no matter what RAM held there.
            resultData[0] = 1;  // For Daemon App status 
            Debug_Print.Byte_Array("Daemon Param Silent Store value overwrite", resultData, RAM_READ_BUF_LENGTH);
            return resultData;
        }

        /// <summary>
        /// Stores the six MouseGen values from srcItem into InnerParamVariables. It then packs
        /// their Stored-area bytes back to back, in the order getList yields those keys, and
        /// returns the packed array. It returns null on any exception.
        /// </summary>
        private byte[] GetRenewalByteArray(DevOprSetup srcItem)
        {
            byte[] result = null;

            string opr = "";
            object val = 0;
            try
            {
                opr = Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Screen_Idx);
                val = srcItem.MouseGenMonitor_Idx;
                // SetParamStream changes the shared InnerParamVariables, so the new values stay in
                // it after this method returns.
                InnerParamVariables.SetParamStream(opr, val);

                opr = Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Type);
                val = srcItem.DestScreenInfo.MouseGenType;
                InnerParamVariables.SetParamStream(opr, val);

                opr = Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_StartLocation_X);
                val = srcItem.DestScreenInfo.StartLocation_X;
                InnerParamVariables.SetParamStream(opr, val);

                opr = Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_StartLocation_Y);
                val = srcItem.DestScreenInfo.StartLocation_Y;
                InnerParamVariables.SetParamStream(opr, val);

                opr = Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Width);
                val = srcItem.DestScreenInfo.ResWidth;
                InnerParamVariables.SetParamStream(opr, val);

                opr = Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Height);
                val = srcItem.DestScreenInfo.ResHeight;
                InnerParamVariables.SetParamStream(opr, val);

                int dataSize = 0;
                Dictionary<string, ParamStream> targetMonitorInfos = new Dictionary<string, ParamStream>();
                // Only these six keys are collected, and dataSize is the sum of their ByteSize
                // values. Example: if Screen_Idx and Type are 1 byte each and X, Y, Width and
                // Height are 2 bytes each, the total is 11.
                foreach (var item in InnerParamVariables.getList())
                {
                    if (Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Screen_Idx).Equals(item.Key))
                    {
                        targetMonitorInfos.Add(item.Key, item.Value);
                        dataSize += item.Value.ByteSize;
                    }
                    else if (Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Type).Equals(item.Key))
                    {
                        targetMonitorInfos.Add(item.Key, item.Value);
                        dataSize += item.Value.ByteSize;
                    }
                    else if (Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_StartLocation_X).Equals(item.Key))
                    {
                        targetMonitorInfos.Add(item.Key, item.Value);
                        dataSize += item.Value.ByteSize;
                    }
                    else if (Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_StartLocation_Y).Equals(item.Key))
                    {
                        targetMonitorInfos.Add(item.Key, item.Value);
                        dataSize += item.Value.ByteSize;
                    }
                    else if (Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Width).Equals(item.Key))
                    {
                        targetMonitorInfos.Add(item.Key, item.Value);
                        dataSize += item.Value.ByteSize;
                    }
                    else if (Enum.GetName(typeof(DaemonParamOpr), DaemonParamOpr.MouseGen_Height).Equals(item.Key))
                    {
                        targetMonitorInfos.Add(item.Key, item.Value);
                        dataSize += item.Value.ByteSize;
                    }
                }
                // The caller copies this whole array in starting at MouseGen_Screen_Idx's offset,
                // so the bytes land on the right fields only if the six fields sit next to each
                // other in the layout in this same order.
                result = new byte[dataSize];
                int arr_index = 0;
                foreach (var item in targetMonitorInfos)
                {
                    var obj = InnerParamVariables.GetParamStream(item.Key);
                    // Each field contributes exactly its ByteSize bytes of the Stored-area write
                    // value.
                    Buffer.BlockCopy(ParameterParser.getObjectValueToWriteValue(obj, PARAM_AREA_SEL.Stored), 0, result, arr_index, item.Value.ByteSize);
                    arr_index += item.Value.ByteSize;
                }
            }
            catch
            {
                // Any exception while setting or packing gives null, which Do reports as a failed
                // parameter read.
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Reads len bytes from startAddr in chunks of up to RAM_READ_BUF_LENGTH bytes. On a stop
        /// or a failed read it returns FAIL with the bytes read so far, so callers must check
        /// IsSuccess before using the data.
        /// </summary>
        private WorkerResult RamRead(uint startAddr, int len)
        {
            MemorySectionInfos = new MemSectionInfo(startAddr, len);
            List<byte> data = new List<byte>();

            // Dump!
            long addr = MemorySectionInfos.StartAddress;
            while (addr < MemorySectionInfos.EndAddress)
            {
                if (isStop)               
                {
                    return new WorkerResult(Touch_Comm_result.FAIL, data.ToArray());
                }

                // The last chunk is shortened to what remains. Example: for a section whose
                // EndAddress is 70 bytes past the start, the reads are 32, 32 and 6 bytes.
                WorkerResult result = Read(addr, (addr + RAM_READ_BUF_LENGTH < MemorySectionInfos.EndAddress ? RAM_READ_BUF_LENGTH : MemorySectionInfos.EndAddress - addr));
                if (result.IsSuccess == Touch_Comm_result.SUCCESS)
                {
                    foreach (byte b in result.resultData)
                    {
                        data.Add(b);
                    }
                    // Advances by a full 32 even after a short final chunk; that moves addr past
                    // EndAddress and ends the loop.
                    addr += RAM_READ_BUF_LENGTH;
                }
                else
                {
                    return new WorkerResult(Touch_Comm_result.FAIL, data.ToArray());
                }
            }
            return new WorkerResult(Touch_Comm_result.SUCCESS, data.ToArray());
        }
    }
}
