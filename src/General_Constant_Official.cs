namespace Main_App
{
    public static class OfficialFixedInfos
    {
        /// <summary>
        /// The channel info block is four consecutive 4-byte fields read as one 16-byte block.
        /// </summary>
        public const uint ADDR_CHANNEL_INFO_BUFFER = 0x2000_0200;
        public const int CHANNEL_INFO_DRV_BYTE_SIZE = 4;
        public const int CHANNEL_INFO_SENS_BYTE_SIZE = 4;
        public const int CHANNEL_INFO_INFO_BYTE_SIZE = 4;
        public const int CHANNEL_INFO_FREQ_BYTE_SIZE = 4;

        public const int CHANNEL_INFO_READ_LENGTH
            = CHANNEL_INFO_DRV_BYTE_SIZE
            + CHANNEL_INFO_SENS_BYTE_SIZE
            + CHANNEL_INFO_INFO_BYTE_SIZE
            + CHANNEL_INFO_FREQ_BYTE_SIZE;


        public const int TABLE_INFO_ADDRESS = 0x0000_6600;
        public const int TABLE_INFO_SIZE = 0x08;
        public const byte TABLE_INFO_HEADER = 0x5A;
        public const byte TABLE_INFO_TAIL = 0xA5;

        /// <summary>
        /// The parameter sheet version sits directly after the 8-byte table info, at 0x6608.
        /// </summary>
        public const int PARAM_SHEET_VER_ADDRESS
                = TABLE_INFO_ADDRESS
                + TABLE_INFO_SIZE;
        public const int PARAM_SHEET_INFO_SIZE = 0x08;
        public const int PARAM_VER_BYTE_SIZE = 0x04;

        public const string PARAM_VER_NAME_INIT_STATE = "unknown";
        // Sapphire16 param sheet
        public const string PARAM_VER_NAME_DEFAULT = "initial";


        /// <summary>
        /// Header and tail bytes tell an admin content pack apart from a customer one.
        /// </summary>
        public const int CONTENT_PACK_SIZE = 29;
        public const byte CONTENT_PACK_HEADER_ADMIN = 0x5B;
        public const byte CONTENT_PACK_TAIL_ADMIN = 0xB5;

        public const byte CONTENT_PACK_HEADER_CUSTOMER = 0x5C;
        public const byte CONTENT_PACK_TAIL_CUSTOMER = 0xC5;

        public const Communication_Priorty DEFAULT_READ_PRIORTY = Communication_Priorty.NORMAL;

        public const uint DEFAULT_ADDRESS_GROUP_BUSY = 0x2000_0210;
        public const int DEFAULT_GROUP_BUSY_UNIT_BYTE_SIZE = sizeof(uint);
        public const byte DEFAULT_GROUP_BUSY_DATA = 0x00;
        /// <summary>
        /// Bit 15 of the busy word is the one tested.
        /// </summary>
        public const uint DEFAULT_GROUP_BUSY_MASK = 0x0000_8000;
        public const int DEFAULT_DATA_UNIT_BYTE_SIZE = 0x01;
        public const int DEFAULT_PACKET_LENGTH = 0x07;
        /// <summary>
        /// Group data starts right after the 4-byte busy word, at 0x2000_0214.
        /// </summary>
        public const uint DEFAULT_ADDRESS_GROUP_DATA = DEFAULT_ADDRESS_GROUP_BUSY + DEFAULT_GROUP_BUSY_UNIT_BYTE_SIZE;

        public const uint APPLICATION_VERSION_ADDR = 0x2000_0000;
        /// <summary>
        /// 57 bytes starting at the base of RAM.
        /// </summary>
        public const int APPLICATION_VERSION_BYTE_SIZE = 0x39; //57

        public const uint BOOTLOADER_VERSION_ADDR = 0x3E0; // = 992
        public const int BOOTLOADER_VERSION_BYTE_SIZE = 0x20; // = 32

        /// <summary>
        /// true면 'UNKNOWN' 모드 없이 모드 변경
        /// </summary>
        public const bool RUN_MODE_CHANGE_WITHOUT_UNKNOWN_MODE = false;

        /// <summary>
        /// true면 변경된 명령 사용 > 최초 상태와 상관없이 이제 현재 변경 결과에 맞춰서 cache를 이용함
        /// <br> after 231207, If check authority code send 『host 06 01 00 01 00』</br>
        /// <br> before 231207, If check authority code send 『host 06 01 00 01 00』</br>
        /// </summary>
        public const bool RUN_MODE_SWITCH_WITH_CACHE_CONTROL = false;

        /// <summary>
        /// true면 register 14p의 주소에 80xx를 송신하여 매 회 0xFD, 0x3E를 확인, 하나라도 ACK 반응이 없거나 상태 update가 지연되면 불러옴
        /// </summary>
        public const bool TX_SHORT_CHECK_POPUP_ENABLE = false;

        public const uint DEFAULT_ADDRESS_TX_SHORT_CHECK = 0x2000_036C;

        public const int DEFAULT_BYTE_SIZE_TX_SHORT_CHECK_DATA = 4;
    }

    public static class OFFICIAL_FEATURE
    {
        public const bool MOUSE_GEN_AUTO_RELEASE_WHEN_SYSTEM_DIALOG = true;
    }
}
