/*
 * Reads the whole flash section of the connected device in chunks of up to 32 bytes and hands the
 * bytes back through OnWorkerComplete. Do looks up the flash bounds on a private copy of the
 * device properties, optionally runs a device-specific prepare step, loops Read over the range
 * while reporting progress, then optionally runs a finish step. Each exit path raises
 * OnWorkerComplete. It reports SUCCESS with all bytes, FAIL with the bytes gathered so far on stop
 * or read error, or FAIL with null when prepare or finish fails.
 */
using System;
using System.Collections.Generic;

namespace Main_App
{

    public class SilentMemoryWorker_ReadFlash : SilentFlashWriteBaseWorker
    {
        protected FlashAccess_CommonProp FlashProp = new FlashAccess_CommonProp();

        /// <summary>
        /// Largest chunk asked of Read per call; the last chunk is shortened so it ends exactly at
        /// the section end.
        /// </summary>
        private const int BUF_LENGTH = 32;  // 32bytes
        private string MyClassName = "N/A";
        private RemapStatus isRemap = RemapStatus.REMAP_NOTHING;

        private ConnectedDevInterfaceProp  DevProp = new ConnectedDevInterfaceProp();
        private ProgressCountBuild PbBuild = new ProgressCountBuild(0);

        private const bool DEBUG_MSG_STREAM_RAWDATA = false;

        public SilentMemoryWorker_ReadFlash(FlashAccess_CommonProp commProp)
        {
            MyClassName = this.GetType().Name;
            FlashProp = commProp;
            PbBuild = new ProgressCountBuild(0);
            // Deep copy, so the flash bounds looked up in Do come from a snapshot taken here,
            // while the prepare and finish steps still read commProp.TargetDevCtrlProp directly.
            DevProp = UtilityMethod.DeepClone<ConnectedDevInterfaceProp>(commProp.TargetDevCtrlProp);
        }


        public override void Do()
        {

            // Cleared at each run so an earlier stop request does not abort this one; it is polled
            // before every chunk, so a stop takes effect between chunks, not during a Read.
            isStop = false;
            List<byte> readBuffer = new List<byte>();
            MemSectionInfo readBoundary = DevProp.Get_MemInfo(MemoryType.FLASH);
            // Progress total is the byte span plus 140; getCurrVal is later given 70 before
            // reading and BUF_LENGTH per chunk, and the last report passes the complete value
            // itself. A missing section gives a total of 0 and is rejected just below.
            PbBuild = new ProgressCountBuild(readBoundary == null ? 0 : (readBoundary.EndAddress - readBoundary.StartAddress) + 140);


            var tmp_errMsg = "";
            
            Console.WriteLine("=============================================================");
            Console.WriteLine(" ");
            Console.WriteLine("\t[" + MyClassName + "] Do -> Address Parsing");

            SetProgressValue(PbBuild.getCurrVal(0), PbBuild.getCompleteVal(), "Read Prepare...", true);

            // No flash section means nothing to read, so FAIL is reported with an empty array
            // before any prepare work runs.
            if (readBoundary == null)
            {
                SetProgressValue(0, double.NaN, "Couldn't find any "+ MemoryType.RAM.ToString()+" memories.", true);
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, readBuffer.ToArray()));
                return;
            }

            // Device type 024 uses its own prepare routine; every other type goes through the
            // common routine, whose false result aborts with a null payload and the returned error
            // text in the progress message.
            if (PrepareWorkRun)
            {
                Console.WriteLine("\t[" + MyClassName + "] Do -> Prepare Operation");
                if (FlashProp.TargetDevCtrlProp.DeviceType == TargetDevType.BELVEVEX_024)
                {
                    FlashAccess_Prepare_Work_For024(FlashProp.PrepareOpt);
                }
                else if (FlashAccess_Common_Work(FlashProp.PrepareOpt, FlashProp.TargetDevCtrlProp, false, ref tmp_errMsg) == false)
                {
                    Console.WriteLine("\t\t-----------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t[" + MyClassName + "] F A I L -> from Prepare work");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t-----------------------------------------------");

                    SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, MyClassName + "Fail:" + tmp_errMsg, false);

                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    return;
                }
            }
            SetProgressValue(PbBuild.getCurrVal(70), PbBuild.getCompleteVal(), "Read Work...", true);

            Console.WriteLine("\t[" + MyClassName + "] Do -> Prepare OK / Working");

            /* Read Work */
            for (long offsetAddr = readBoundary.StartAddress; offsetAddr < readBoundary.EndAddress;)
            {
                if (isStop)
                {
                    SetProgressValue(double.NaN, double.NaN, "Stopped by user.", true);
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, readBuffer.ToArray()));
                    return;
                }

                // Ask for BUF_LENGTH bytes unless that would pass EndAddress; e.g. Start 0x1000
                // and End 0x1050 read 32 at 0x1000, 32 at 0x1020, then 16 at 0x1040, after which
                // offsetAddr becomes 0x1060 and the loop ends.
                var readStatus = Read(offsetAddr, (offsetAddr + BUF_LENGTH < readBoundary.EndAddress) ? BUF_LENGTH : (readBoundary.EndAddress) - offsetAddr);
                if (readStatus.IsSuccess == Touch_Comm_result.SUCCESS)
                {
                    foreach (var data in readStatus.resultData)
                    {
                        readBuffer.Add(data);
                    }

                    // Advances by the full chunk size even after a short read, which can only be
                    // the last one because the shortened length ends exactly at EndAddress.
                    offsetAddr += BUF_LENGTH;

                    SetProgressValue(PbBuild.getCurrVal(BUF_LENGTH), PbBuild.getCompleteVal(), "Read Work...", true);

                }
                else
                {
                    // The address shown is the offset from the section start, not the absolute
                    // device address, printed as eight hex digits.
                    SetProgressValue(double.NaN, double.NaN, string.Format("Reading failed at 0x{0:X08}", offsetAddr - readBoundary.StartAddress), true);

                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, readBuffer.ToArray()));
                    return;
                }
            }

            /* Finish work */
            if (FinishWorkRun)
            {
                Console.WriteLine("\t[" + MyClassName + "] Do -> Working OK / Finish Work");

                bool ret = false;
                // Type 126 and all unlisted types share the common finish routine; only 024 has
                // its own.
                switch (FlashProp.TargetDevCtrlProp.DeviceType)
                {
                    case TargetDevType.BELVEVEX_024:
                        ret = FlashAccess_Finish_Work_For024(FlashProp.FinishOpt, true, ref tmp_errMsg);
                        break;
                    case TargetDevType.BELVEVEX_126:
                        ret = FlashAccess_Common_Work(FlashProp.FinishOpt, FlashProp.TargetDevCtrlProp, true, ref tmp_errMsg);
                        break;
                    default:
                        ret = FlashAccess_Common_Work(FlashProp.FinishOpt, FlashProp.TargetDevCtrlProp, true, ref tmp_errMsg);
                        break;
                }

                if (ret == false)
                {
                    Console.WriteLine("\t\t-----------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t[" + MyClassName + "] F A I L -> from Finish work");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t-----------------------------------------------");

                    SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, MyClassName + "Fail:" + tmp_errMsg, false);

                    // A failed finish step drops the data already read and returns null instead of
                    // the buffer.
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    return;
                }
            }


            Console.WriteLine("\t[" + MyClassName + "] Do -> Working Complete");
            Console.WriteLine(" ");
            Console.WriteLine("=============================================================");

            SetProgressValue(this.PbBuild.getCompleteVal(), this.PbBuild.getCompleteVal(), "Read Work Ending...", true);

            OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS, readBuffer.ToArray()));
        }

        public override event EventHandler OnWorkerComplete;
    }
}
