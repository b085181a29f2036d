/*
 * Converts between a 32-bit value and bytes in little-endian order, least significant byte first.
 */
using System;

namespace Main_App
{
    public static class util_AddressMake
    {
        /// <summary>
        /// 0x12345678 becomes 0x78, 0x56, 0x34, 0x12.
        /// </summary>
        public static byte[] Word_to_ByteArry(UInt32 RealAddr)
        {
            byte[] RetByte = new byte[4];
            UInt32 Address = RealAddr;
            for (int Pos_ix = 0; Pos_ix < 4; Pos_ix++)
            {
                RetByte[Pos_ix] = (byte)(Address & 0xff);
                Address = (Address >> 8);
            }
            return RetByte;
        }
        /// <summary>
        /// Reads only the first four bytes, and a shorter array yields 0 rather than throwing.
        /// </summary>
        public static UInt32 ByteArray_to_Word(byte[] ByteStream)
        {
            int TgtLength = 4;
            byte[] TgtArray = new byte[TgtLength];
            UInt32 result = 0;
            if (ByteStream.Length >= TgtArray.Length)
            {
                Buffer.BlockCopy(ByteStream, 0, TgtArray, 0, TgtArray.Length);
                for (int Idx = TgtLength - 1; Idx >= 0; Idx--)
                {
                    result <<= 8;
                    result |= TgtArray[Idx];
                }
            }
            return result;
        }
        /// <summary>
        /// Uses the whole array: the two bytes 0x34, 0x12 give 0x1234, and an empty array gives 0.
        /// With more than four bytes the later bytes are shifted out, leaving the first four.
        /// </summary>
        public static UInt32 ByteArrayToWord(byte[] ByteStream)
        {
            int TgtLength = ByteStream.Length;
            byte[] TgtArray = new byte[TgtLength];
            UInt32 result = 0;
            if (ByteStream.Length >= TgtArray.Length)
            {
                Buffer.BlockCopy(ByteStream, 0, TgtArray, 0, TgtArray.Length);
                for (int Idx = TgtLength - 1; Idx >= 0; Idx--)
                {
                    result <<= 8;
                    result |= TgtArray[Idx];
                }
            }
            return result;
        }
    }
}
