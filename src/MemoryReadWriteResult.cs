/*
 * Builds result objects for failed memory reads and writes and logs each failure as a framed block
 * on the console. Both builders return Result false with the text "Communication Fail". The write
 * builder also turns the data word into bytes through DataParserClass and prints them as hex. No
 * state is kept between calls.
 */
using System;
using System.Collections.Generic;

namespace Main_App
{
    public class MemoryWriteDetailResult
    {
        public bool Result { get; set; }
        public String Desc { get; set; }

        /// <summary>
        /// Starts as a failed result with "N/A" until a builder fills it.
        /// </summary>
        public MemoryWriteDetailResult()
        {
            this.Result = false;
            this.Desc = "N/A";
        }
    }

    public static class MemWriteResult
    {
        public static MemoryWriteDetailResult ReadMake(long Addr)
        {
            DataParserClass dataParser = new DataParserClass();

            MemoryWriteDetailResult info = new MemoryWriteDetailResult();
            info.Result = false;
            info.Desc = "Communication Fail";

            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("[FlashRead] F A I L -> Communication Fail");

            // The cast keeps only the low 32 bits of the long, so 0x100000010 prints as
            // 0x00000010.
            var addr_str_buf = String.Format("0x{0:X8}", (uint)Addr);
            Console.WriteLine("\t\t Address : " + addr_str_buf);
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");

            return info;
        }
        public static MemoryWriteDetailResult Make(long Addr, Int32 raw_src, NumberOfBytes bytes = NumberOfBytes.WORD)
        {
            DataParserClass dataParser = new DataParserClass();

            MemoryWriteDetailResult info = new MemoryWriteDetailResult();
            info.Result = false;
            info.Desc = "Communication Fail";

            List<Byte> CmdSrcBytes = dataParser.ParsingUnitToByte(raw_src, bytes);

            Console.WriteLine("-----------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("[FlashWrite] F A I L -> Communication Fail");
            var addr_str_buf = String.Format("0x{0:X8}", (uint)Addr);
            var write_str_buf = "\r\n \t\t\t\t>> ";
            int col_index = 0;
            // Starts a new prefixed line after every 64 bytes: 130 bytes print as rows of 64, 64
            // and 2, and exactly 64 bytes leave an empty trailing prefix.
            foreach (var ech_byte in CmdSrcBytes)
            {
                col_index++;
                write_str_buf += String.Format(" {0:X2}", (uint)ech_byte);
                if (col_index >= 64)
                {
                    col_index = 0;
                    write_str_buf += "\r\n \t\t\t\t>> ";
                }
            }

            Console.WriteLine("\t\t Address : " + addr_str_buf);
            Console.WriteLine("\t\t WriteData");
            Console.WriteLine(write_str_buf);
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------");

            return info;
        }

        /// <summary>
        /// Same as Make with an Int32; the data word keeps its bit pattern.
        /// </summary>
        public static MemoryWriteDetailResult Make(long Addr, UInt32 raw_src, NumberOfBytes bytes = NumberOfBytes.WORD)
        {
            // The cast is needed because passing the UInt32 unchanged would resolve to this
            // overload again and recurse; 0xFFFFFFFF becomes -1 with the same bits.
            return Make(Addr, (Int32)raw_src, bytes);
        }
    }
}
