/*
 * Converts a raw byte response into a list of register values by splitting it into 1-, 2- or
 * 4-byte units chosen by an align size. get_UnitByteNumber maps the align size to a NumberOfBytes
 * value, and both conversion methods branch on that value, one returning signed ints and the other
 * uints. Trailing bytes that do not fill a whole unit are dropped, and multi-byte units are read
 * in BitConverter's byte order, which is the machine's endianness.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// [Register Class] : Get Ack 응답 파싱시 사용
    /// </summary>
    public static class RegRequestGroupParsing
    {
        public static NumberOfBytes get_UnitByteNumber(int AlignSize)
        {
            NumberOfBytes Align_Byte;
            // Only 1, 2 and 4 are mapped; any other size yields default(NumberOfBytes), which the
            // conversion methods read as 2- or 4-byte units only if it equals HWORD or WORD, and
            // otherwise as single bytes.
            switch (AlignSize)
            {
                case 1:
                    Align_Byte = NumberOfBytes.BYTE;
                    break;
                case 2:
                    Align_Byte = NumberOfBytes.HWORD;
                    break;
                case 4:
                    Align_Byte = NumberOfBytes.WORD;
                    break;
                default:
                    Align_Byte = default(NumberOfBytes);
                    break;
            }
            return Align_Byte;
        }


        /// <summary>
        /// [9.27] 바이트 배열을 Int32 형태 property 값으로 변환
        /// (1) Register 정보에 있는 속성(align) 바이트 수에 따라 파싱
        /// (2) HWORD(2Byte), Word(4Byte) 단위
        /// </summary>
        /// <returns></returns>
        public static List<int> Result_ByteToPropValue(List<byte> sourceBytes, int AlignSize)
        {
            List<int> tmpPropValueList = new List<Int32>();
            NumberOfBytes Align_Byte = get_UnitByteNumber(AlignSize);

            if (Align_Byte == NumberOfBytes.HWORD)
            {
                for (int temp_idx = 0; temp_idx < sourceBytes.ToArray().Length; temp_idx += 2)
                {
                    // Stops on an incomplete half-word; for example, 5 bytes give values from
                    // offsets 0 and 2, and the byte at offset 4 is ignored.
                    if (temp_idx + 1 >= sourceBytes.ToArray().Length)
                    {
                        break;
                    }
                    // ToInt16 sign-extends, so the mask restores the unsigned 16-bit value: bytes
                    // FF FF read as -1 and become 65535.
                    tmpPropValueList.Add(BitConverter.ToInt16(sourceBytes.ToArray(), temp_idx) & 0xFFFF);
                }
               
            }
            else if (Align_Byte == NumberOfBytes.WORD)
            {
                for (int temp_idx = 0; temp_idx < sourceBytes.ToArray().Length; temp_idx += 4)
                {
                    // Needs all four bytes; for example, 6 bytes give one value from offset 0, and
                    // offsets 4 and 5 are dropped.
                    if (temp_idx + 3 >= sourceBytes.ToArray().Length)
                    {
                        break;
                    }
                    // There is no mask here, so words at or above 0x80000000 come out negative;
                    // Result_ByteToPropValue_UINT32 keeps them positive.
                    tmpPropValueList.Add(BitConverter.ToInt32(sourceBytes.ToArray(), temp_idx));
                }

            }
            else
            {
                // For Byte Unit Case
                for (int temp_idx = 0; temp_idx < sourceBytes.ToArray().Length; temp_idx++)
                {
                    // Each byte becomes its own value in the range 0 to 255.
                    tmpPropValueList.Add(sourceBytes.ToArray()[temp_idx]);
                }
            }

            return tmpPropValueList;
        }

        public static List<uint> Result_ByteToPropValue_UINT32(List<byte> sourceBytes, int AlignSize)
        {
            List<uint> tmpPropValueList = new List<uint>();
            NumberOfBytes Align_Byte = get_UnitByteNumber(AlignSize);

            if (Align_Byte == NumberOfBytes.HWORD)
            {
                for (int temp_idx = 0; temp_idx < sourceBytes.ToArray().Length; temp_idx += 2)
                {
                    if (temp_idx + 1 >= sourceBytes.ToArray().Length)
                    {
                        break;
                    }
                    tmpPropValueList.Add(BitConverter.ToUInt16(sourceBytes.ToArray(), temp_idx) & 0xFFFFu);
                }

            }
            else if (Align_Byte == NumberOfBytes.WORD)
            {
                for (int temp_idx = 0; temp_idx < sourceBytes.ToArray().Length; temp_idx += 4)
                {
                    if (temp_idx + 3 >= sourceBytes.ToArray().Length)
                    {
                        break;
                    }
                    tmpPropValueList.Add(BitConverter.ToUInt32(sourceBytes.ToArray(), temp_idx));
                }

            }
            else
            {
                // For Byte Unit Case
                for (int temp_idx = 0; temp_idx < sourceBytes.ToArray().Length; temp_idx++)
                {
                    tmpPropValueList.Add(sourceBytes.ToArray()[temp_idx]);
                }
            }

            return tmpPropValueList;
        }
    }
}
