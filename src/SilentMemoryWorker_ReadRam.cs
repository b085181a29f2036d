/*
 * Reads an arbitrary RAM range, given as start address and length at construction, in chunks of up
 * to 32 bytes and hands the bytes back through OnWorkerComplete. Unlike the flash reader it runs
 * no prepare or finish step, so Do goes straight from progress setup to the Read loop. It reports
 * SUCCESS with all bytes, or FAIL with the bytes gathered so far when stopped or when a Read
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Main_App
{
    public class SilentMemoryWorker_ReadRam : SilentFlashWriteBaseWorker
    {
        protected FlashAccess_CommonProp FlashProp = new FlashAccess_CommonProp();
        protected uint ReadStartAddress;
        protected int ReadLength;
        protected MemSectionInfo MemorySectionInfos;

        private const int BUF_LENGTH = 32;  // 32bytes
        private string MyClassName = "N/A";
        private RemapStatus isRemap = RemapStatus.REMAP_NOTHING;
        private ProgressCountBuild PbBuild = new ProgressCountBuild(0);

        private const bool DEBUG_MSG_STREAM_RAWDATA = false;

        public SilentMemoryWorker_ReadRam(uint address, int length)
        {
            MyClassName = this.GetType().Name;

            PbBuild = new ProgressCountBuild(0);

            this.ReadStartAddress = address;
            this.ReadLength = length;
            // Do takes its read range only from this section; ReadStartAddress and ReadLength just
            // keep the raw arguments.
            this.MemorySectionInfos = new MemSectionInfo(address, length);
        }


        public override void Do()
        {
            isStop = false;
            List<byte> readBuffer = new List<byte>();

            if (MemorySectionInfos == null)
            {
                SetProgressValue(0, double.NaN, "Couldn't find any " + MemoryType.RAM.ToString() + " memories.", true);
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, readBuffer.ToArray()));
                return;
            }

            // Total is the requested length plus 140; getCurrVal is given 70 at once since there
            // is no prepare phase, and the final report jumps straight to the complete value.
            this.PbBuild = new ProgressCountBuild(MemorySectionInfos.Length+140);

            Console.WriteLine("=============================================================");
            Console.WriteLine(" ");
            Console.WriteLine("\t[" + MyClassName + "] Do -> Read(RAM) Start");

            SetProgressValue(PbBuild.getCurrVal(70), PbBuild.getCompleteVal(), "Read Work...", true);

            /* Read Work */
            for (long offsetAddr = MemorySectionInfos.StartAddress; offsetAddr < MemorySectionInfos.EndAddress;)
            {
                // Polled once per chunk; a stop returns the bytes already read together with FAIL.
                if (isStop)
                {
                    SetProgressValue(double.NaN, double.NaN, "Stopped by user.", true);
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, readBuffer.ToArray()));
                    return;
                }

                // Same chunking as the flash reader: full 32-byte requests until the last one,
                // which is cut short so no request reaches past EndAddress.
                var readStatus = Read(offsetAddr, (offsetAddr + BUF_LENGTH < MemorySectionInfos.EndAddress) ? BUF_LENGTH : (MemorySectionInfos.EndAddress) - offsetAddr);
                if (readStatus.IsSuccess == Touch_Comm_result.SUCCESS)
                {
                    foreach (var data in readStatus.resultData)
                    {
                        readBuffer.Add(data);
                    }

                    offsetAddr += BUF_LENGTH;

                    SetProgressValue(PbBuild.getCurrVal(BUF_LENGTH), PbBuild.getCompleteVal(), "Read Work...", true);

                }
                else
                {
                    // The failure address is relative to the section start, not the absolute RAM
                    // address.
                    SetProgressValue(double.NaN, double.NaN, string.Format("Reading failed at 0x{0:X08}", offsetAddr - MemorySectionInfos.StartAddress), true);

                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, readBuffer.ToArray()));
                    return;
                }
            }

            Console.WriteLine("\t[" + MyClassName + "] Do -> Working Complete");
            Console.WriteLine(" ");
            Console.WriteLine("=============================================================");

            SetProgressValue(this.PbBuild.getCompleteVal(), this.PbBuild.getCompleteVal(), "Read(RAM) Work Ending...", true);

            OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS, readBuffer.ToArray()));
        }

        public override event EventHandler OnWorkerComplete;
    }
}
