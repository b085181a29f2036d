/*
 * Fills the whole target memory with zeros, writing 32-byte chunks from StartAddress up to
 * EndAddress. Do resolves the memory with GetTargetMemory, calls DownloadAll_PrepareWork, then
 * writes. Every result it raises carries null data, so listeners learn only success or failure.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Security.Permissions;
using System.ComponentModel.Design;

namespace Main_App
{
    /// <summary>
    /// RAM 전체 지움
    /// </summary>
    public class WorkerRamAllErase : BaseDownloader
    {
        const int BUF_LENGTH = 32;

        RemapStatus isRemap = RemapStatus.REMAP_NOTHING;
        protected DeviceMemory memory = new DeviceMemory(MemoryType.RAM);
        public override event EventHandler OnWorkerComplete;

        /// <summary>
        /// 램 전체 지움
        /// </summary>
        /// <param name="memory">다운로드 메모리 지정</param>
        public WorkerRamAllErase(DeviceMemory memory)
        {
            this.memory = memory;


            // Every branch sets REMAP_NOTHING, so the memory type does not change how
            // DownloadAll_PrepareWork is called.
            switch (memory.type)
            {
                case MemoryType.RAM:
                    isRemap = RemapStatus.REMAP_NOTHING;
                    break;
                case MemoryType.FLASH:
                    isRemap = RemapStatus.REMAP_NOTHING;
                    break;
                default:
                    isRemap = RemapStatus.REMAP_NOTHING;
                    break;
            }
        }

        public override void Do()
        {
            // Reset here so that only a stop requested during this run, checked before each chunk,
            // ends it.
            isStop = false;

            TargetMemory target = GetTargetMemory(memory);
            if (target == null)
            {
                SetProgressValue(0, double.NaN, "Couldn't find any " + memory.type.ToString() + " memories.");
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                return;
            }

            SetProgressValue(0, target.memory.Length, "Erasing " + memory.type.ToString() + "...");
            DownloadAll_PrepareWork(target.device, isRemap);

            for (long iter = target.memory.StartAddress; iter < target.memory.EndAddress;)
            {
                if (isStop == true)
                {
                    SetProgressValue(double.NaN, double.NaN, "Stopped by user.");
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    return;
                }

                List<byte> inputData = new List<byte>();
                // Trims the final chunk. For a 70-byte range starting at 0, the writes are 32 and
                // 32 zero bytes, then 6 zero bytes at 64.
                long writeLen = (iter + BUF_LENGTH < target.memory.EndAddress) ? BUF_LENGTH : (target.memory.EndAddress - iter);

                for (int iterIdx = 0; iterIdx < writeLen; iterIdx++)
                {
                    inputData.Add((byte)0x00);
                }

                if (Write(iter, inputData).IsSuccess == 0)
                {
                    // Adding the full 32 after a trimmed chunk still passes EndAddress, so the
                    // loop ends.
                    iter += BUF_LENGTH;
                }
                else
                {
                    // Reports the failing offset relative to StartAddress. Chunks written before
                    // it stay zeroed.
                    SetProgressValue(double.NaN, double.NaN, string.Format("Erase failed at 0x{0:X08}", iter - target.memory.StartAddress));
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    return;
                }
            }

            // Reached only after every chunk from StartAddress to EndAddress was written.
            SetProgressValue(0, double.NaN, memory.type.ToString() + " Erase Done!");

            OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
        }
    }
}
