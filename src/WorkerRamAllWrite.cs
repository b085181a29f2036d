/*
 * Writes a byte array into target memory from StartAddress in 32-byte chunks after checking that
 * it fits. Do resolves the memory with GetTargetMemory, rejects data that would pass EndAddress,
 * calls DownloadAll_PrepareWork, and writes up to StartAddress + data.Length. Every result it
 * raises carries the original data array.
 */
using System;
using System.Windows;
using System.Security.Permissions;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Main_App
{
    /// <summary>
    /// 램 전체 쓰기
    /// </summary>
    public class WorkerRamAllWrite : BaseDownloader
    {
        const int BUF_LENGTH = 32;
        /// <summary>
        /// Bytes to write; byte i goes to StartAddress + i.
        /// </summary>
        byte[] data;

        RemapStatus isRemap = RemapStatus.REMAP_NOTHING;
        protected DeviceMemory memory = new DeviceMemory(MemoryType.RAM);
        public override event EventHandler OnWorkerComplete;

        /// <summary>
        /// 램 전체 쓰기
        /// </summary>
        /// <param name="memory">다운로드 메모리 지정</param>
        public WorkerRamAllWrite(DeviceMemory memory, byte[] Data)
        {
            this.memory = memory;
            this.data = Data;

            // Every branch sets REMAP_NOTHING, so DownloadAll_PrepareWork gets the same value for
            // any memory type.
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
            isStop = false;

            TargetMemory target = GetTargetMemory(memory);
            if (target == null)
            {
                SetProgressValue(0, double.NaN, "Couldn't find any " + memory.type.ToString() + " memories.");
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, data));
                return;
            }

            // Only data.Length bytes are written, and memory after that is left as it was.
            // Example: 70 bytes at StartAddress 0x1000 give endAddr 0x1046.
            long endAddr = data.Length + target.memory.StartAddress;

            // An endAddr equal to EndAddress passes, so the data may fill the memory exactly.
            if (endAddr > (long)target.memory.EndAddress)
            {
                SetProgressValue(0, double.NaN, "The file size overflowed.");
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, data));
                return;
            }

            SetProgressValue(0, endAddr, "Downloading the file to " + memory.type.ToString() + " memories...");
            DownloadAll_PrepareWork(target.device, isRemap);

            for (long iter = target.memory.StartAddress; iter < endAddr;)
            {
                if (isStop == true)
                {
                    SetProgressValue(double.NaN, double.NaN, "Stopped by user.");
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, data));
                    return;
                }

                List<byte> inputData = new List<byte>();
                // The last chunk is trimmed, so the 70-byte example writes 32, 32 and 6 bytes.
                long writeLen = (iter + BUF_LENGTH < endAddr) ? BUF_LENGTH : (endAddr - iter);

                for (int iterIdx = 0; iterIdx < writeLen; iterIdx++)
                {
                    // Offset of this byte within data. It stays below data.Length because iter +
                    // iterIdx stays below endAddr, so the int cast holds it.
                    int offset = (int)(iter - target.memory.StartAddress + iterIdx);

                    if (offset < data.Length)
                    {
                        inputData.Add(data[offset]);
                    }
                    else
                    {
                        inputData.Add(0x00);
                    }
                }

                if (Write(iter, inputData).IsSuccess == 0)
                {
                    // After the trimmed chunk, the full 32-byte step carries iter past endAddr and
                    // ends the loop.
                    iter += BUF_LENGTH;
                }
                else
                {
                    // The error offset is relative to StartAddress; chunks before it are already
                    // written.
                    SetProgressValue(double.NaN, double.NaN, string.Format("Download failed at 0x{0:X08}", iter - target.memory.StartAddress));
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, data));
                    return;
                }
            }

            SetProgressValue(0, double.NaN, memory.type.ToString() + " Download Done!");

            OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS, data));
        }
    }
}
