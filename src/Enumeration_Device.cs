using System.Runtime.InteropServices;

namespace Main_App
{
    /// <summary>
    /// Request codes run from 0x01 to 0x06, response headers sit in 0x31 to 0x3A, and test commands
    /// sit in 0xF1 to 0xFB.
    /// </summary>
    public enum SendCommand
    {
        UNKNOWN_CMD = 0x00,
        PROP_UPDATE_REQ = 0x01, // GUI에서 변경되는 값들
        VALID_DEV_LIST_UPDATE_REQ = 0x02,//(TC/TD 외 모든 항목)
        DEV_ITEM_UPDATE_REQ = 0x03,//(현재 경로 [I-val][pri][drive][key_code][clip_message] 를 경로를 참고해서 수행된다. 5종류만 해당함
        TOTAL_PROP_RENEWAL_REQ = 0x04,//(TC/TD동일하게 경로 기준으로 수행)
        TARGET_HOST_NAME_RENEWAL_REQ = 0x05,
        VERSION_INFO_REQ = 0x06,//GUI 버전정보 요청 처리
        RESP_HEAD_PROP_UPDATE = 0x31,
        RESP_HEAD_VALID_DEV_UPDATE = 0x32,
        RESP_HEAD_DEV_ITEM_UPDATE = 0x33,
        RESP_HEAD_TOTAL_PROP_RENEWAL_UPDATE = 0x34,
        RESP_HEAD_IDENTIFY_REQ = 0x35,//1회성으로 작동하는 명령
        RESP_HEAD_BEEP_REQ = 0x36,
        RESP_HEAD_TOUCH_STATE_ACTION_REQ = 0x37, // preserved
        RESP_HEAD_VERSION_INFO = 0x38,// GUI Version 정보를 명시하였다.
        RESP_HEAD_ETC_MESSAGE = 0x39, // preserved
        RESP_HEAD_MOUSE_GEN_MONITOR_INFO_REQ = 0x3A, // output 전송 관련 기능이 좀 더 추가되어짐.

        TEST_CMD_BEEP_OUT_REQ = 0xF1,// Target Host Device 에게 beep을 출력 요구 명령(리턴메시지 없음)
        TEST_CMD_BEEP_SETUP_REQ = 0xF2, // beep 특성 변경 명령((1~100[vol], 20~20000[hz], 0~1[indicator-flag]
        TEST_CMD_PROP_UPDATE_REQ = 0xF3,
        TEST_CMD_MOUSE_MOVING_REQ = 0xF4,// 동작 때마다, 마우스의 이동 및 스크롤 속성 제어명령
        TEST_CMD_MOUSE_BUTTON_EVENT_REQ = 0xF5, // 동작 때마다, 마우스의 버튼 제어 명령
        TEST_CMD_TASK_SCHEDULER_RUN_REQ = 0xF6, //WinAPI의 타스크 스케쥴러 기능을 강제 실행 시켜본다(인터페이스 쓰레드 등)
        TEST_CMD_EXECUTE_REQ = 0xF7,

        TEST_CMD_RESERVED_A_REQ = 0xFA, // <reserved> cli qt에 별도 폴더로 파일 업데이트 명령 떼어내기
        TEST_CMD_RESERVED_B_REQ = 0xFB, // <reserved> cli qt 실행용 강제 thread close 명령

    }

    /// <summary>
    /// The layout must match the peer's native struct: a 4-byte int followed by a fixed
    /// 512-character inline string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct ServerMessageStruct
    {
        public int Cmd_ID;
        /// <summary>
        /// With CharSet.Auto the width of each character depends on the platform, so the byte size
        /// of this field is not fixed.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string Cmd_Payload;
    }
}
