/*
 * Works out how far a flash write misses an aligned window, so the caller can deal with partial
 * header and tail words before writing. AlignCheck only computes addresses and sizes from the
 * write's destination and length and touches no device. FlashWriteInfo_AlignResult carries the
 * outcome, and FlashInfoComm_Result pairs a write description with a status.
 */
using System;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// Flash Write 시 Align 체크 후 예외케이스 발생 시 처리에 대한 모듈.
    /// </summary>
    public static class GetWriteAlign
    {
        /// <summary>
        /// HeaderSize is the gap between Dest_Addr and the lowered start; the tail is the distance
        /// from the end of header plus data up to the boundary given by get_Alignment_Increase.
        /// Example with alignVal 4, Dest_Addr 0x1002 lowered to 0x1000, and 5 bytes: header 2, span
        /// 7 raised to 8, tail 1, TailStartAddr 0x1004, TailEndAddr 0x1008, TailDataLength 4.
        /// </summary>
        public static FlashWriteInfo_AlignResult AlignCheck(BinWrite_info source_info, int alignVal = 4)
        {
            FlashWriteInfo_AlignResult tmp_res = new FlashWriteInfo_AlignResult();

            uint aligned_hdr_start_addr = UtilityMethod.get_Alignment_Decrease(source_info.Dest_Addr, (uint)alignVal);
            int aligned_hdr_length = (int)(source_info.Dest_Addr - aligned_hdr_start_addr);

            uint aligned_end_addr = (uint)(UtilityMethod.get_Alignment_Increase((uint)(source_info.wrData.Length + aligned_hdr_length), (uint)alignVal) - (source_info.wrData.Length + aligned_hdr_length));

            tmp_res.AlignSuccess = true;
            // Any header or tail gap marks the write as unaligned; an aligned write keeps the
            // constructor's zero fields.
            if (Math.Max(aligned_hdr_length, aligned_end_addr) > 0)
            {
                tmp_res.AlignSuccess = false;

                tmp_res.HeaderSize = aligned_hdr_length;
                tmp_res.HeaderStartAddr = aligned_hdr_start_addr;

                tmp_res.TailSize = (int)aligned_end_addr;
                tmp_res.TailStartAddr = UtilityMethod.get_Alignment_Decrease((uint)(aligned_hdr_start_addr + (source_info.wrData.Length + aligned_hdr_length)), (uint)alignVal);
                tmp_res.TailEndAddr = UtilityMethod.get_Alignment_Increase((uint)(aligned_hdr_start_addr + (source_info.wrData.Length + aligned_hdr_length)), (uint)alignVal);
                tmp_res.TailDataLength = (int)(tmp_res.TailEndAddr - tmp_res.TailStartAddr);
            }
            return tmp_res;
        }
    }



    /// <summary>
    /// Defaults to FAIL with an empty BinWrite_info, so an unfilled result reads as a failure.
    /// </summary>
    public class FlashInfoComm_Result
    {
        public Touch_Comm_result isSuccess { get; set; } = Touch_Comm_result.FAIL;
        public BinWrite_info resultValue { get; set; } = new BinWrite_info();
    }

    public class FlashWriteInfo_AlignResult
    {
        /// <summary>
        /// 원하는 데이터의 Write시 Address and Length 가 예외상황이면, 레지스터에 데이터를 채워넣어야 한다.
        /// 해당 데이터가 없다면, 추가 읽기가 필요하고, 이를 먼저 수행 후 진행 할 수 있도록. 
        /// </summary>
        public bool AlignSuccess { get; set; }
        public int HeaderSize { get; set; }
        public UInt32 HeaderStartAddr { get; set; }
        public int TailSize { get; set; }
        public UInt32 TailStartAddr { get; set; }
        public UInt32 TailEndAddr { get; set; }
        public int TailDataLength { get; set; }

        public FlashWriteInfo_AlignResult()
        {
            AlignSuccess = true;
            HeaderSize = 0;
            HeaderStartAddr = 0;
            TailSize = 0;
            TailStartAddr = 0;
            TailEndAddr = 0;
            TailDataLength = 0;
        }
    }
}
