/*
 * Builds the byte arrays for HID output reports to the device. A control command packet carries a
 * sequence number, a read/write direction, a 32-bit address and a 16-bit length. A data packet is
 * an empty 64-byte buffer tagged with a report ID. Control_Command stamps the current sequence
 * number into each command and then advances it, so every call uses up one number. Multi-byte
 * fields are written least significant byte first.
 */
using System;

namespace Main_App
{
    class Builder_HID_BELVEVEX126
    {
        /// <summary>
        /// Stays within 0x01..0xFE, because the advance in Control_Command wraps from 0xFE back to
        /// 0x01.
        /// </summary>
        private Byte usb_packet_seqNum = 0x01;
        private const int HID_PACKET_SIZE = 64;
        private const int ACCESS_ADDR_SIZE = 4;

        private const int CTRL_CMD_SIZE = 8;
        private const int CTRL_CMD_SIZE_BYTE_ALIGNMENT = 4;

        #region USHORT_VALUE_CONVERT

        Byte USHORT_BYTE_MSB(UInt16 _Value)
        {
            return (Byte)((_Value >> 8) & 0x00FF);
        }

        Byte USHORT_BYTE_LSB(UInt16 _Value)
        {
            return (Byte)((_Value) & 0x00FF);
        }

        UInt16 USHORT_BYTE_SWAP(UInt16 _Value)
        {
            // Swaps the two bytes, e.g. 0x1234 becomes 0x3412.
            return (UInt16)((USHORT_BYTE_LSB(_Value) << 8 | (USHORT_BYTE_MSB(_Value))));
        }

        UInt16 BYTE_JOIN_USHORT(Byte _msb, Byte _lsb)
        {
            return (UInt16)(((USHORT_BYTE_LSB(_msb)) << 8) | (USHORT_BYTE_LSB(_lsb)));
        }

        /// <summary>
        /// Rounds up to the next multiple of 4, e.g. 9 gives remain 1 and returns 12; multiples of
        /// 4 come back unchanged.
        /// </summary>
        public int Length_Alignment_Inc(int real_Length)
        {
            int cnt = real_Length / 4;
            int remain = real_Length - (cnt * 4);
            int realSize = real_Length;

            if(remain != 0)
            {
                //ex) 34 - ((8 * 4) + 2) => 4 - 2 => 2
                // (31)1Fh  --> (32)20h   (4x8)
                realSize = realSize + (4 - remain);
            }

            return realSize;
        }

        /// <summary>
        /// Rounds down to a multiple of 4, e.g. 34 gives 32.
        /// </summary>
        public int Length_Alignment_Dec(int real_Length)
        {
            int cnt = real_Length / 4;
            int remain = real_Length - (cnt * 4);
            int realSize = real_Length;

            if (remain != 0)
            {
                //ex)
                // 34 - (8 * 4) => 34 - 32 => 2
                realSize = realSize - remain;
            }

            return realSize;
        }

        #endregion // USHORT_VALUE_CONVERT

        /// <summary>
        /// Emits the least significant byte first, e.g. 0x4001_4024 becomes {0x24, 0x40, 0x01,
        /// 0x40}.
        /// </summary>
        private void Word_to_ByteArry(UInt32 RealAddr, out byte[] cvt_Addr)
        {
            cvt_Addr = new Byte[ACCESS_ADDR_SIZE];
            UInt32 _tmp = RealAddr;

            for (Int32 i = 0; i < 4; i++)
            {
                cvt_Addr[i] = (byte)(_tmp & 0x00FF);
                _tmp >>= 8;
            }
        }

        /*
         * Control command (8 byte)
         *   | SeqNum(1) | Dir(1) | Access Address(4, LSB first) | Data Length(2, LSB first) |
         */
        private Byte[] ctrl_cmd_set(Byte Dir, UInt32 Address, UInt16 Length)
        {
            Byte[] cvt_cmd_data = new Byte[CTRL_CMD_SIZE]; // Control Command[8]
            Byte[] _tmp_Addr;

            cvt_cmd_data[0] = usb_packet_seqNum;
            cvt_cmd_data[1] = Dir;

            // ---- [Access Address] ---- //
            //### Parameter Address
            Word_to_ByteArry(Address, out _tmp_Addr);
            Buffer.BlockCopy(_tmp_Addr, 0, cvt_cmd_data, 2, 4);

            //### data Length
            cvt_cmd_data[6] = USHORT_BYTE_LSB(Length);
            cvt_cmd_data[7] = USHORT_BYTE_MSB(Length);

            return cvt_cmd_data;
        }

        public Byte[] Control_Command(Byte ReportID, Byte Dir, UInt32 Address, Int32 Cmd_Length)
        {
            Byte[] writeByte;
            // The cast keeps only the low 16 bits of Cmd_Length.
            Byte[] CTRL_CMD = ctrl_cmd_set(Dir, Address, (UInt16)Cmd_Length);
            // The report ID plus the 8-byte command is 9 bytes, which is aligned up to 12, so the
            // last three bytes stay zero.
            writeByte = new Byte[Length_Alignment_Inc((CTRL_CMD_SIZE + 1))];

            Array.Clear(writeByte, 0, writeByte.Length);

            //### Set ReportID
            writeByte[0] = ReportID;

            //### Copy header and ctrl_cmd_Set
            Buffer.BlockCopy(CTRL_CMD, 0, writeByte, 1, CTRL_CMD.Length);

            // The advance happens after the command is built, so the returned packet carries the
            // number as it was before this call.
            if (usb_packet_seqNum >= BELVEVEX126_INF.HID_PACKET_SEQ_NUM_MAX)
                usb_packet_seqNum = BELVEVEX126_INF.HID_PACKET_SEQ_NUM_MIN;
            else
                usb_packet_seqNum++;

            return writeByte;
        }

        public Byte[] DataBuff_Payload(byte ReportID)
        {
            Byte[] writeBuffer;

            // Always 64 bytes with only the report ID set; the caller fills in the payload after
            // the first byte.
            writeBuffer = new Byte[HID_PACKET_SIZE];
            Array.Clear(writeBuffer, 0, writeBuffer.Length);

            //### Set ReportID
            writeBuffer[0] = ReportID;

            return writeBuffer;
        }

        /// <summary>
        /// Returns the number that the next Control_Command call will stamp.
        /// </summary>
        public byte get_CurrSeqNum()
        {
            return usb_packet_seqNum;
        }
    }
}
