/*
 * Reads the whole target memory in 32-byte chunks and hands the collected bytes to listeners
 * through OnWorkerComplete without saving them. Do resolves the memory with GetTargetMemory, calls
 * DownloadAll_PrepareWork, then reads from StartAddress to EndAddress. A stop or a read error ends
 * the run early with a FAIL result holding the bytes read so far.
 */
using System;
using System.Windows;
using System.Security.Permissions;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Main_App
{
    /// <summary>
    /// 램 전체 다운로드
    /// </summary>
    public class WorkerRamAllRead : BaseDownloader
    {
        const int BUF_LENGTH = 32;

        RemapStatus isRemap = RemapStatus.REMAP_NOTHING;
        protected DeviceMemory memory = new DeviceMemory(MemoryType.RAM);
        public override event EventHandler OnWorkerComplete;

        /// <summary>
        /// 램 전체 다운로드
        /// </summary>
        /// <param name="memory">다운로드 메모리 지정</param>
        public WorkerRamAllRead(DeviceMemory memory)
        {
            this.memory = memory;


            // Every branch sets REMAP_NOTHING, so DownloadAll_PrepareWork receives the same value
            // for any memory type.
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
            // Reset so only a stop requested during this run, checked before each chunk, ends it.
            isStop = false;

            List<byte> SaveData = new List<byte>();

            TargetMemory target = GetTargetMemory(memory);
            if (target == null)
            {
                SetProgressValue(0, double.NaN, "Couldn't find any " + memory.type.ToString() + " memories.");
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, SaveData.ToArray()));
                return;
            }

            SetProgressValue(0, target.memory.Length, "Reading " + memory.type.ToString() + " memories...");
            DownloadAll_PrepareWork(target.device, isRemap);

            for (long iter = target.memory.StartAddress; iter < target.memory.EndAddress;)
            {
                if (isStop == true)
                {
                    SetProgressValue(double.NaN, double.NaN, "Stopped by user.");
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, SaveData.ToArray()));
                    return;
                }


                // The last read is trimmed to what remains. A 100-byte range is read as 32, 32, 32
                // and 4 bytes.
                WorkerResult res = Read(iter, (iter + BUF_LENGTH < target.memory.EndAddress) ? BUF_LENGTH : target.memory.EndAddress - iter);
                if (res.IsSuccess == 0)
                {
                    foreach (var byteItem in res.resultData)
                    {
                        SaveData.Add(byteItem);
                    }

                    // The full 32-byte step after the trimmed chunk carries iter past EndAddress
                    // and ends the loop.
                    iter += BUF_LENGTH;
                }
                else
                {
                    // The offset is relative to StartAddress, and the result keeps the bytes
                    // gathered before the failure.
                    SetProgressValue(double.NaN, double.NaN, string.Format("Reading failed at 0x{0:X08}", iter - target.memory.StartAddress));
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, SaveData.ToArray()));
                    return;
                }
            }

            

            SetProgressValue(0, double.NaN, memory.type.ToString() + " Read Done!");

     
            // On success the result holds the bytes from every chunk, in the order they were read.
            OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS, SaveData.ToArray()));
        }
    }
}
