/*
 * Checks target memory against a reference byte array by reading back data.Length bytes from
 * StartAddress in 32-byte chunks and comparing each byte. Do resolves the memory with
 * GetTargetMemory, rejects data longer than the memory, and calls DownloadAll_PrepareWork before
 * comparing. It calls DownloadAll_FinishWork only after every byte matched. The first mismatch or
 * read error stops the run with a FAIL result.
 */
using System;
using System.Windows;
using System.Security.Permissions;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Main_App
{
    /// <summary>
    /// 램 전체 검증
    /// </summary>
    public class WorkerRamAllVerify : BaseDownloader
    {
        const int BUF_LENGTH = 32;
        /// <summary>
        /// Reference bytes; byte i is compared with the memory at StartAddress + i.
        /// </summary>
        byte[] data;

        RemapStatus isRemap = RemapStatus.REMAP_NOTHING;
        protected DeviceMemory memory = new DeviceMemory(MemoryType.RAM);
        public override event EventHandler OnWorkerComplete;

        /// <summary>
        /// 램 전체 검증
        /// </summary>
        /// <param name="memory">다운로드 메모리 지정</param>
        public WorkerRamAllVerify(DeviceMemory memory, byte[] Data)
        {
            this.memory = memory;
            this.data = Data;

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
            List<byte> failByte = new List<byte>();

            TargetMemory target = GetTargetMemory(memory);
            if (target == null)
            {
                SetProgressValue(0, double.NaN, "Couldn't find any " + memory.type.ToString() + " memories.");
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, data));
                return;
            }

            // Only the span covered by the data is verified. For example, 100 bytes at
            // StartAddress 0x2000 give endAddr 0x2064, read as 32, 32, 32 and 4 bytes.
            long endAddr = data.Length + target.memory.StartAddress;

            // An endAddr equal to EndAddress is allowed, so the data can fill the memory exactly.
            if (endAddr > (long)target.memory.EndAddress)
            {
                SetProgressValue(0, double.NaN, "The file size overflowed.");
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, data));
                return;
            }

            long readAreaCntr = target.memory.StartAddress;
            
            // The console shows the verified range: the start address and the computed endAddr
            // rather than the memory's EndAddress.
            Console.WriteLine("TargetMem Start Address => " + string.Format("0x{0:X08}", target.memory.StartAddress));
            Console.WriteLine("TargetMem End Address => " + string.Format("0x{0:X08}", endAddr));



            SetProgressValue(0, data.Length, "Verifying " + memory.type.ToString() + "...");
            DownloadAll_PrepareWork(target.device, isRemap);


            while(readAreaCntr < endAddr)
            {
                if (isStop == true)
                {
                    SetProgressValue(double.NaN, double.NaN, "Stopped by user.");
                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, data));
                    return;
                }

                WorkerResult res = Read(readAreaCntr, (readAreaCntr + BUF_LENGTH < endAddr) ? BUF_LENGTH : (endAddr - readAreaCntr)); 
                if (res.IsSuccess == 0)
                {
                    for (int iterIdx = 0; iterIdx < res.resultData.Length; iterIdx++)
                    {
                        // readAreaCntr minus StartAddress is the chunk's offset into data, and
                        // iterIdx adds the position inside the chunk.
                        if (res.resultData[iterIdx] != data[readAreaCntr - target.memory.StartAddress + iterIdx])
                        {
                            // F is the expected byte from data and R the byte read back; the
                            // address is an offset from StartAddress.
                            SetProgressValue(double.NaN, double.NaN, string.Format("Verify failed F:{0:X02}/R:{1:X02} at 0x{2:X08}", data[readAreaCntr - target.memory.StartAddress + iterIdx], res.resultData[iterIdx], readAreaCntr - target.memory.StartAddress + iterIdx));

                            // failByte is never filled, so every result after the size checks
                            // carries an empty array, while the earlier failures return data.
                            OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, failByte.ToArray()));
                            return;
                        }
                    }

                    // After the trimmed last chunk, adding 32 moves readAreaCntr past endAddr and
                    // ends the loop.
                    readAreaCntr += BUF_LENGTH;
                }
                else
                {
                    SetProgressValue(double.NaN, double.NaN, string.Format("Read failed at 0x{0:X08} while verifying", readAreaCntr - target.memory.StartAddress));

                    OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL, failByte.ToArray()));
                    return;
                }
            }

            DownloadAll_FinishWork(target.device);
            SetProgressValue(0, double.NaN, memory.type.ToString() + " Verify done : Success!");

            OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS, failByte.ToArray()));
        }
    }
}
