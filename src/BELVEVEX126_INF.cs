using System;

namespace Main_App
{
    public class BELVEVEX126_INF
    {
        public const Int32 HID_PACKET_MAX_SIZE = 64;        // HID Packet Length
        public const Int32 HID_HEADER_SIZE = 2; // | ID(1) | Sequence(1) |
        // index number
        public const Int32 IDX_HEADER_REPORT_ID = 0;
        public const Int32 IDX_HEADER_SEQ_NUM = 1;
        public const Int32 HID_REMAIN_MARGIN_SIZE = 2;
        /// <summary>
        /// Payload room per 64-byte packet: 64 - 2 header - 2 margin = 60 bytes.
        /// </summary>
        public const Int32 HID_DATA_PAYLOAD_MAX_SIZE = (HID_PACKET_MAX_SIZE - HID_HEADER_SIZE - HID_REMAIN_MARGIN_SIZE);
        /// <summary>
        /// Half the packet size, 64 / 2 = 32 bytes.
        /// </summary>
        public const Int32 HID_DATA_PAYLOAD_MAX_TMP_SIZE = (HID_PACKET_MAX_SIZE / 2);
        /// <summary>
        /// Sequence numbers run 0x01..0xFE and wrap back to 0x01, so 0x00 and 0xFF are never sent.
        /// </summary>
        public const Byte HID_PACKET_SEQ_NUM_MIN = 0x01;
        public const Byte HID_PACKET_SEQ_NUM_MAX = 0xFE;
        // control cmd format ( Read, Write )
        public const Byte CMD_FMT_DIR_READ = 0x72;    // char : 'r'
        public const Byte CMD_FMT_DIR_WRITE = 0x77;   // char : 'w'

        /* Register - Address */
        public const uint BELVEVEX_REG_ADDR_DEV_ID = 0x4001_4024;
        public const uint BELVEVEX_REG_ADDR_NODE_DATA = 0x2000_6000;

        /// <summary>
        /// Control packets carry the 8-byte command; data packets (0x64) carry the payload that
        /// follows.
        /// </summary>
        public const Byte REPORT_ID_CONTROL_CMD = 0x63;      // for control command ctrl_cmd_Set
        public const Byte REPORT_ID_DATA = 0x64;           // for write, read data packet

        public const Byte REPORT_ID_MULTI_TOUCH = 0x54;	    // for multi-touch data
        public const Byte REPORT_ID_SINGLE_TOUCH = 0x55;        // for single-touch data
        public const Byte REPORT_ID_MOUSE = 0x56;           // for mouse data
    }
}
