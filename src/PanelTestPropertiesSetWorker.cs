/*
 * Downloads a list of panel test parameter blocks into device RAM and reads each one back. Do
 * first checks that every block lies inside a known memory region, then optionally runs the
 * prepare work and three single-word register writes. It then confirms from the device state that
 * the device is in bootloader mode with panel test support. Each block is widened to 4-byte
 * alignment when needed by reading the neighbouring bytes, then written, read back and stored in
 * the verify lists, after which the optional finish work runs. Each return path raises
 * OnWorkerComplete once, with SUCCESS, FAIL or NOT_SUPPORT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Main_App
{
    public class PanelTestPropertiesSetWorker : BaseDownloader
    {
        /// <summary>
        /// Holds the data of the block most recently passed to PanelSettingParamWrite; every write
        /// overwrites it.
        /// </summary>
        protected byte[] protectDataArray;
        protected PanelSetOp PanelParamSetOp;
        protected List<BinWrite_info> write_info = new List<BinWrite_info>();
        protected FlashAccess_CommonProp FlashProp = new FlashAccess_CommonProp();
        private string MyClassName = "N/A";
        private const bool DEBUG_MSG_STREAM_RAWDATA = false;
        private ProgressCountBuild PbBuild = new ProgressCountBuild(0);
        public override event EventHandler OnWorkerComplete;
        public PanelSetOp getPanelSetMode()
        {
            return PanelParamSetOp;
        }
        /// <summary>
        /// Replaces the list by reference, so the next Do works on the caller's list and sees any
        /// later changes made to it.
        /// </summary>
        public void Update_PanelSetInfo(List<BinWrite_info> infos)
        {
            write_info = infos;
        }
        /// <summary>
        /// The block list and flash properties are kept by reference, and StateInfo gets a default
        /// so it is non-null before the first Do.
        /// </summary>
        public PanelTestPropertiesSetWorker(PanelSetOp testOp, List<BinWrite_info> in_info, FlashAccess_CommonProp commProp)
        {
            write_info = in_info;
            FlashProp = commProp;
            PanelParamSetOp = testOp;
            StateInfo = new FlashRunningStateInfo();
            // GetType gives the runtime type, so a derived worker logs and reports under its own
            // class name.
            MyClassName = this.GetType().Name;
            PbBuild = new ProgressCountBuild(0);
            // The progress scale is derived from the block list here, once, before any Do call.
            PbBuild.setMaxValueFromBin(write_info, 140);
        }
        #region read variables;
        public FlashRunningStateInfo StateInfo { get; set; }
        /// <summary>
        /// Each Do recreates these four lists once the mode checks pass and adds one entry per
        /// block. VerifyWriteData and VerifyReadResult pair the aligned block written with its raw
        /// read-back. innerWriteData and innerReadData pair the original block with the read-back
        /// trimmed to that same span. A failed run leaves them holding only the blocks reached so
        /// far.
        /// </summary>
        public List<BinWrite_info> VerifyReadResult { get; set; }
        public List<BinWrite_info> VerifyWriteData { get; set; }
        public List<BinWrite_info> innerWriteData { get; set; }
        public List<BinWrite_info> innerReadData { get; set; }
        #endregion

        /// <summary>
        /// Returns nothing. The outcome reaches the caller only through OnWorkerComplete and the
        /// SetProgressValue messages, so a handler has to be attached before the call.
        /// </summary>
        public override void Do()
        {
            isStop = false;    // Task 개별 종료 플래그
            List<TargetMemory> targetTable = new List<TargetMemory>(); // write Task Run 시 메모리에 상주하여 기억.
            List<uint> endAddress = new List<uint>(); // write Task Run 시 메모리에 상주하여 기억.
            MemoryWriteDetailResult detailResult = new MemoryWriteDetailResult();
            TargetMemory tmem;
            uint tEnd;
            // Filled through ref by FlashAccess_Common_Work and added to the progress text when
            // the prepare or finish work fails.
            string ProtectErr = "";
            Console.WriteLine("=============================================================");
            Console.WriteLine("[" + MyClassName + "]->[" + System.Enum.GetName(typeof(PanelSetOp), PanelParamSetOp) + "] :: DO");
            Console.WriteLine(" ");
            Console.WriteLine("\t[" + MyClassName + "] Do -> Address Parsing");
            SetProgressValue(PbBuild.getCurrVal(0), PbBuild.getCompleteVal(), "Downloading the PanelTest Parameter to the ram memories...");
            if (write_info.Count > 0) // 인자 개수 확인
            {
                // This first pass makes no device access; it only resolves each block's region. A
                // block outside every region, or one running past its region end, therefore fails
                // the run before the prepare work or any write happens, and the result carries
                // that block's data.
                foreach (var item in write_info)
                {
                    tmem = GetTargetMemoryApplication(item);
                    if (tmem == null) // 범위 초과 에러
                    {
                        SetProgressValue(0, double.NaN, "Couldn't find any ram memories.");
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, item.wrData));
                        return;
                    }
                    // The end is measured from the block's own Dest_Addr, so the whole block must
                    // fit before the region end.
                    tEnd = (uint)(item.wrData.Length) + item.Dest_Addr;
                    if (tEnd > tmem.memory.EndAddress)
                    {
                        SetProgressValue(0, double.NaN, "The file size overflowed.");
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, item.wrData));
                        return;
                    }
                    // 메모리를 넘김으로 메모리 테이블 테이터 기억
                    targetTable.Add(tmem);
                    endAddress.Add(tEnd);
                }

                // When PrepareWorkRun is false the prepare work and register writes are skipped,
                // and the device must already be in bootloader mode to pass the state check below.
                if (PrepareWorkRun)
                {
                    Console.WriteLine("\t[" + MyClassName + "] Do -> Start / RunMode Switch to Bootloader");

                    // A false return stops the run before any register or RAM write, with
                    // ProtectErr added to the progress text.
                    if (FlashAccess_Common_Work(FlashProp.PrepareOpt, FlashProp.TargetDevCtrlProp, false, ref ProtectErr) == false)
                    {
                        Console.WriteLine("\t\t-----------------------------------------------");
                        Console.WriteLine("");
                        Console.WriteLine("\t\t[" + MyClassName + "] F A I L -> from Prepare work");
                        Console.WriteLine("");
                        Console.WriteLine("\t\t-----------------------------------------------");
                        SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, MyClassName + "Fail:" + ProtectErr, false);
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL)); // Main에서 Fail Task 메모리 해제
                        return;
                    }

                    // Three single-word writes follow in a fixed order: two to one register with a
                    // write to another between them, which the messages name WDT-UNLOCK,
                    // WDT-Control and WDT-LOCK. The first failure records its address and value
                    // through MemWriteResult.Make and ends the run.
                    List<byte> wdtunlocks = DataParser.ParsingUint32ToByte(0x1ACCE551, NumberOfBytes.WORD);
                    if (Write(0x400D5C00, wdtunlocks).IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        MemWriteResult.Make(0x400D5C00, 0x1ACCE551, NumberOfBytes.WORD);
                        SetProgressValue(double.NaN, double.NaN, MyClassName + " :: WDT-UNLOCK fail");
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL)); // Main에서 Fail Task 메모리 해제.
                        return;
                    }
                    // The same buffer variable is reused for each single-word write.
                    wdtunlocks = DataParser.ParsingUint32ToByte(0x00000000, NumberOfBytes.WORD);
                    if (Write(0x400D5008, wdtunlocks).IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        MemWriteResult.Make(0x400D5008, 0x00000000, NumberOfBytes.WORD);
                        SetProgressValue(double.NaN, double.NaN, MyClassName + " :: WDT-Control fail");
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL)); // Main에서 Fail Task 메모리 해제.
                        return;
                    }
                    wdtunlocks = DataParser.ParsingUint32ToByte(0x00000000, NumberOfBytes.WORD);
                    if (Write(0x400D5C00, wdtunlocks).IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        MemWriteResult.Make(0x400D5C00, 0x00000000, NumberOfBytes.WORD);
                        SetProgressValue(double.NaN, double.NaN, MyClassName + " :: WDT-LOCK fail");
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL)); // Main에서 Fail Task 메모리 해제.
                        return;
                    }
                }

                SetProgressValue(PbBuild.getCurrVal(70), PbBuild.getCompleteVal(), "Panel Test Parameter Write Work...");

                // Reads 4 bytes at STATE_INFO_ADDRESS and parses them into StateInfo. This check
                // runs whether or not the prepare work ran.
                WorkerResult result = Read(DeviceInformation.STATE_INFO_ADDRESS, 4);
                if (result.IsSuccess == Touch_Comm_result.SUCCESS)
                {
                    StateInfo = DeviceInformation.Parsing_DeviceInfo(result.resultData);
                    // Any run mode other than bootloader ends the run with FAIL before any RAM
                    // write.
                    if (StateInfo.Run_Mode != FLASH_RUN_MODE.BOOTLOADER)
                    {
                        string eChr = ">>>>>>>>>>>>>>>>>" + MyClassName + " :: Current Running Mode is not Bootloader<<<<<<<<<<<<<<<<<<<";
                        Console.WriteLine("----------------------------------------------------------------------------------------------");
                        Console.WriteLine("");
                        Console.WriteLine(eChr);
                        Console.WriteLine("");
                        Console.WriteLine("----------------------------------------------------------------------------------------------");

                        SetProgressValue(double.NaN, double.NaN, eChr);
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));
                        return;
                    }

                    // Only this check reports NOT_SUPPORT rather than FAIL, which lets the caller
                    // tell a device without panel test support apart from an error.
                    if (StateInfo.BootloaderSupport.SUPPORT_PANEL_TEST == false)
                    {
                        string eChr = ">>>>>>>>>>>>>>>>>" + MyClassName + " :: Not Support Panel Test Mode<<<<<<<<<<<<<<<<<<<";
                        Console.WriteLine("----------------------------------------------------------------------------------------------");
                        Console.WriteLine("");
                        Console.WriteLine(eChr);
                        Console.WriteLine("");
                        Console.WriteLine("----------------------------------------------------------------------------------------------");

                        SetProgressValue(double.NaN, double.NaN, eChr);
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.NOT_SUPPORT));
                        return;
                    }
                }
                else
                {
                    string eChr = ">>>>>>>>>>>>>>>>>" + MyClassName + " :: State Info Read Fail<<<<<<<<<<<<<<<<<<<";
                    Console.WriteLine("----------------------------------------------------------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine(eChr);
                    Console.WriteLine("");
                    Console.WriteLine("----------------------------------------------------------------------------------------------");

                    SetProgressValue(double.NaN, double.NaN, eChr);
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));
                    return;
                }

                Console.WriteLine("\t[" + MyClassName + "] Do -> Run Switch OK / Ram Write Start");

                // The lists are recreated only after the device checks pass, so a run that fails
                // earlier leaves the previous run's lists in place.
                VerifyWriteData = new List<BinWrite_info>();
                VerifyWriteData.Clear();

                VerifyReadResult = new List<BinWrite_info>();
                VerifyReadResult.Clear();

                innerWriteData = new List<BinWrite_info>();
                innerWriteData.Clear();

                innerReadData = new List<BinWrite_info>();
                innerReadData.Clear();

                // This second pass does the device work block by block, in list order. A failure
                // stops at that block, and blocks already written stay in RAM.
                for (int i = 0; i < write_info.Count; i++)
                {
                    // The region is resolved again for this block, with the same failure handling
                    // as in the first pass.
                    tmem = GetTargetMemoryApplication(write_info.ToArray()[i]);
                    if (tmem == null) // 범위 초과 에러
                    {
                        SetProgressValue(0, double.NaN, "Couldn't find any ram memories.");
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, write_info.ToArray()[i].wrData));
                        return;
                    }
                    tEnd = (uint)(write_info.ToArray()[i].wrData.Length) + tmem.memory.StartAddress;

                    DownloadBin_Parsing parse = new DownloadBin_Parsing();
                    parse.ParsedSection_Look(write_info.ToArray()[i], false);
                    // The original, unaligned block is recorded before alignment and before the
                    // write, so it is present even when a later step for this block fails.
                    innerWriteData.Add(write_info.ToArray()[i]);
                    // Checks the block against a 4-byte boundary. result_Align is kept so the
                    // padding can be stripped from the read-back further down.
                    FlashWriteInfo_AlignResult result_Align = GetWriteAlign.AlignCheck(write_info.ToArray()[i], 4);
                    FlashInfoComm_Result Alignresult = new FlashInfoComm_Result();
                    // A misaligned block is rebuilt by reading the bytes around it from the
                    // device. An aligned block is used unchanged and counts as an immediate
                    // success.
                    if (result_Align.AlignSuccess == false)
                    {
                        Alignresult = Rebuild_BinWrite_info(write_info.ToArray()[i], result_Align);
                    }
                    else
                    {
                        Alignresult.isSuccess = Touch_Comm_result.SUCCESS;
                        Alignresult.resultValue = write_info.ToArray()[i];
                    }
                    if (Alignresult.isSuccess != Touch_Comm_result.SUCCESS)
                    {
                        // The message reports the block's original Dest_Addr, not the aligned
                        // start.
                        SetProgressValue(double.NaN, double.NaN, string.Format("Download failed at (StartAddr : 0x{0:X08})", write_info.ToArray()[i].Dest_Addr));
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, write_info.ToArray()[i].wrData));
                        return;
                    }
                    // Writes the aligned block. When the write fails, isStop decides whether the
                    // message reports a user stop or the failing address.
                    if (PanelSettingParamWrite(Alignresult.resultValue) == false)
                    {
                        if (isStop)
                            SetProgressValue(double.NaN, double.NaN, "Stopped by user.");
                        else
                            SetProgressValue(double.NaN, double.NaN, string.Format("Setting failed at (StartAddr : 0x{0:X08})", write_info.ToArray()[i].Dest_Addr));

                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, write_info.ToArray()[i].wrData));
                        return;
                    }
                    // The aligned block is recorded only after its write succeeded, so
                    // VerifyWriteData never holds a block that failed to write.
                    VerifyWriteData.Add(Alignresult.resultValue);
                    BinWrite_info verifyData = new BinWrite_info();

                    // Reads back from the same address and for the same length as the aligned
                    // block that was written.
                    if (PanelSettingParamRead(Alignresult.resultValue, ref verifyData) == false)
                    {
                        if (isStop)
                            SetProgressValue(double.NaN, double.NaN, "Stopped by user.");
                        else
                            SetProgressValue(double.NaN, double.NaN, string.Format("Setting Verify failed at (StartAddr : 0x{0:X08})", write_info.ToArray()[i].Dest_Addr));

                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, write_info.ToArray()[i].wrData));
                        return;
                    }
                    // The padding is stripped back off so innerReadData lines up with
                    // innerWriteData. For example, with a header of 1 and a tail of 2, a 12-byte
                    // read-back at 0x100 becomes 9 bytes at 0x101.
                    if (Math.Max(result_Align.HeaderSize, result_Align.TailSize) > 0)
                    {
                        BinWrite_info td = new BinWrite_info();
                        var newdata_size = 0;
                        td.type = verifyData.type;
                        // This adds the header to the aligned address that was written, giving the
                        // original address.
                        td.Dest_Addr = (uint)(verifyData.Dest_Addr + result_Align.HeaderSize);
                        newdata_size = verifyData.wrData.Length - (result_Align.HeaderSize + result_Align.TailSize);
                        td.wrData = new byte[newdata_size];
                        Buffer.BlockCopy(verifyData.wrData, result_Align.HeaderSize, td.wrData, 0, newdata_size);
                        innerReadData.Add(td);
                    }
                    else
                        innerReadData.Add(verifyData);
                    // The raw, untrimmed read-back is always kept here, so it pairs with the
                    // aligned block in VerifyWriteData.
                    VerifyReadResult.Add(verifyData);
                }
                // When FinishWorkRun is false the device is left in the state reached after the
                // writes.
                if (FinishWorkRun)
                {
                    Console.WriteLine("\t[" + MyClassName + "] Do -> Flash Write OK / RunMode Switch to Application");

                    // A failure here comes after every block was written and verified, yet the run
                    // still reports FAIL.
                    if (FlashAccess_Common_Work(FlashProp.FinishOpt, FlashProp.TargetDevCtrlProp, true, ref ProtectErr) == false)
                    {
                        Console.WriteLine("\t\t-----------------------------------------------");
                        Console.WriteLine("");
                        Console.WriteLine("\t\t[" + MyClassName + "] F A I L -> from Finish work");
                        Console.WriteLine("");
                        Console.WriteLine("\t\t-----------------------------------------------");
                        SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, MyClassName + "Fail:" + ProtectErr, false);
                        OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL)); // Main에서 Fail Task 메모리 해제.
                        return;
                    }
                }
                Console.WriteLine("\t[" + MyClassName + "] Do -> Panel Test Parameter Ram Download Worker Complete");
                Console.WriteLine(" ");
                Console.WriteLine("=============================================================");
                // Progress is set to its complete value just before the SUCCESS event.
                SetProgressValue(PbBuild.getCompleteVal(), PbBuild.getCompleteVal(), "Ram Write Ending...");
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS));
            }
            else
            {
                // An empty block list fails the run without any device access or prepare work.
                Console.WriteLine("-----------------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("[" + MyClassName + "]->[" + System.Enum.GetName(typeof(PanelSetOp), PanelParamSetOp) + "] :: F A I L ,, Write Infos is not exist");
                Console.WriteLine("");
                Console.WriteLine("-----------------------------------------------");
                SetProgressValue(0, double.NaN, "[" + MyClassName + "]->[" + System.Enum.GetName(typeof(PanelSetOp), PanelParamSetOp) + "] ::  Does not exist");
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));
                return;
            }
        }
        /// <summary>
        /// Succeeds only when Write reports SUCCESS for the whole block at its Dest_Addr.
        /// </summary>
        private bool PanelSettingParamWrite(BinWrite_info currData)
        {
            protectDataArray = currData.wrData;
            if (Write(currData.Dest_Addr, protectDataArray.ToList()).IsSuccess != Touch_Comm_result.SUCCESS)
                return false;
            return true;
        }
        /// <summary>
        /// Fills the caller's destInfo with a copy of the device bytes at srcInfo's address and
        /// length.
        /// </summary>
        private bool PanelSettingParamRead(BinWrite_info srcInfo, ref BinWrite_info destInfo)
        {
            uint Addr = srcInfo.Dest_Addr;
            // A zero-length block returns false before destInfo is touched, so Do reports it as a
            // verify failure.
            if (srcInfo.wrData.Length == 0)
            {
                return false;
            }
            destInfo.type = srcInfo.type;
            destInfo.Dest_Addr = Addr;
            destInfo.wrData = new byte[srcInfo.wrData.Length];
            // A failed or short read counts as a read-back failure; otherwise resultData is copied
            // for the requested length.
            WorkerResult readResult = Read(Addr, srcInfo.wrData.Length);
            if (readResult.IsSuccess != Touch_Comm_result.SUCCESS || readResult.resultData == null || readResult.resultData.Length < srcInfo.wrData.Length)
                return false;
            Buffer.BlockCopy(readResult.resultData, 0, destInfo.wrData, 0, srcInfo.wrData.Length);
            return true;
        }
        /// <summary>
        /// Builds a block that starts at HeaderStartAddr and holds the device's current bytes
        /// before and after the source data. For example, with HeaderSize 1 and TailSize 2, a
        /// 9-byte source becomes 12 bytes: 1 header byte read from the device, the 9 source bytes,
        /// then 2 tail bytes read from the device.
        /// </summary>
        private FlashInfoComm_Result Rebuild_BinWrite_info(BinWrite_info source_info, FlashWriteInfo_AlignResult AlignInfo)
        {
            BinWrite_info buildInfo = new BinWrite_info();
            FlashInfoComm_Result result = new FlashInfoComm_Result();
            Byte[] Header = null;
            Byte[] Tail = null;

            // The header bytes are read from the device so that writing the widened block puts
            // back the values already there.
            if (AlignInfo.HeaderSize > 0)
            {
                Header = new byte[AlignInfo.HeaderSize];
                WorkerResult headerResult = Read(AlignInfo.HeaderStartAddr, AlignInfo.HeaderSize);
                result.isSuccess = headerResult.IsSuccess;
                if (headerResult.IsSuccess != Touch_Comm_result.SUCCESS)
                    return result;
                // Math.Min guards the copy: when the read returns fewer bytes than HeaderSize, the
                // remaining header bytes stay zero.
                Buffer.BlockCopy(headerResult.resultData, 0, Header, 0, Math.Min(headerResult.resultData.Length, Header.Length));
            }

            // Reads TailDataLength bytes from TailStartAddr and keeps only the last TailSize of
            // them. For example, with TailDataLength 4 and TailSize 2, the bytes at offsets 2 and
            // 3 of the read become the tail.
            if (AlignInfo.TailSize > 0)
            {
                Tail = new byte[AlignInfo.TailSize];
                WorkerResult tailResult = Read(AlignInfo.TailStartAddr, AlignInfo.TailDataLength);
                // isSuccess is overwritten by the tail read, so the returned status reflects the
                // last read performed.
                result.isSuccess = tailResult.IsSuccess;
                if (tailResult.IsSuccess != Touch_Comm_result.SUCCESS)
                    return result;
                Buffer.BlockCopy(tailResult.resultData, AlignInfo.TailDataLength - AlignInfo.TailSize, Tail, 0, Tail.Length);
            }

            //build
            buildInfo.type = source_info.type;
            // The block starts at the aligned address before the original data, which is why Do
            // later adds HeaderSize to get back the original address.
            buildInfo.Dest_Addr = AlignInfo.HeaderStartAddr;
            // The total length is HeaderSize, plus the source length, plus TailSize, and the
            // source data sits at offset HeaderSize.
            buildInfo.wrData = new byte[AlignInfo.HeaderSize + AlignInfo.TailSize + source_info.wrData.Length];
            if (AlignInfo.HeaderSize > 0)
                Buffer.BlockCopy(Header, 0, buildInfo.wrData, 0, AlignInfo.HeaderSize);
            Buffer.BlockCopy(source_info.wrData, 0, buildInfo.wrData, AlignInfo.HeaderSize, source_info.wrData.Length);
            if (AlignInfo.TailSize > 0)
                Buffer.BlockCopy(Tail, 0, buildInfo.wrData, AlignInfo.HeaderSize + source_info.wrData.Length, AlignInfo.TailSize);
            // The rebuilt block is returned with the status set by the last device read.
            result.resultValue = buildInfo;
            return result;
        }
    }
}
