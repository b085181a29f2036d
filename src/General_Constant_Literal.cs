using System;

namespace Main_App
{
    /// <summary>
    /// Unknown is 0, so a default value means no comparison has been made.
    /// </summary>
    public enum VersionMatchCmd
    {
        Unknown = 0,
        Match_OK,
        Match_NG,
    }

    public enum VersionReadResult
    {
        Success = 0,

        ERR_Unknown,

        ERR_SizeOver,

        ERR_Header,

        ERR_Version,

        ERR_Tail
    }
    
    /// <summary>
    /// Absolute addresses in the controller's memory map.
    /// </summary>
    public static class SAPPHIRE_ADDR
    {
        public const uint REMAP_ADDR = 0x400D_B00C;
        public const uint RESET_ADDR = 0x400D_B030;
        public const uint GEN_REG16 = 0x400D_B040; // reserved16 기능과 충돌 방지
        public const uint GEN_REG17 = 0x400D_B044;
        public const uint GPIO_OUT = 0x400D_4000;
        public const uint GPIO_DIR = 0x400D_4008;

        /// <summary>
        /// SCB_AIRCR is the standard Cortex-M Application Interrupt and Reset Control Register.
        /// </summary>
        public const uint SCB_AIRCR = 0xE000_ED0C;

        public const uint GEN_REG20 = 0x400D_B050;
    }

    /// <summary>
    /// The values are raw register codes; 0x01 is not assigned.
    /// </summary>
    public enum RemapStatus
    {
        /// <summary>
        /// 우리가 일반적으로 컴파일하는 주소 구간이 플래시이며 FLASH 리맵이라고 하여도 그것이 IRAM 리맵과 동일한 효과가 아니라는 의미
        /// </summary>
        REMAP_FLASH = 0,
        /// <summary>
        /// IRAM 리맵은 0x2000_0000 구간을 피해가는 방식
        /// </summary>
        REMAP_IRAM = 0x02,
        /// <summary>
        /// 리맵된 값이 적절한 값이 아니라면 프로그램이 소실된 것과 마찬가지 상태이므로 기본 상태로 초기화 후 FLASH 리맵과 동일
        /// </summary>
        REMAP_NOTHING = 0x03,
    }    

    public enum TouchState
    {
        Unknown,
        Press,
        Moving,
        Release,
        ExternalFeatureState, //외부기능 장치 동작시 마우스 제스쳐 처리와 충돌 방지
    }


    /// <summary>
    /// Pairs a numeric code with a display name.
    /// </summary>
    public struct MouseSendBuf
    {
        public int Code;
        public string Name;
    }

    /// <summary>
    /// Bit positions within a tip-info value, not masks.
    /// </summary>
    public enum MouseTipInfoBit
    {
        TipState = 0,
        GenTipState = 1,
        GenModeEnable = 2,
        RightClick = 3,
        IsMonitorInfo = 4
    }

    public struct STATUS_TEXT_VIEW_STREAM
    {
        public string TitleView;
        public string CommonSplash;
    }

    public enum ProcessingType
    {
        DrawMode
    }

    /// <summary>
    /// Each step is 90 degrees clockwise, so angle in degrees equals the value times 90.
    /// </summary>
    [Serializable]
    public enum ScreenAngle
    {
        IS_0 = 0x00,
        IS_90 = 0x01,
        IS_180 = 0x02,
        IS_270 = 0x03,
    }

    public enum TypeOfDrawMode
    {
        Dot,
        Line,
        Nothing,
    }

    public enum TypeOfImageMode
    {
        Image
    }

    public enum TurnOfExpression
    {
        ADDRESS,
        NUMBERS,
    }

    [Serializable]
    public enum TargetDevType
    {
        UNKNOWN_DEV = 0,
        BELVEVEX_126,
        BELVEVEX_024,
    }

    /// <summary>
    /// Each value equals the byte width, so it can be cast and used directly as a size.
    /// </summary>
    public enum NumberOfBytes
    {
        BYTE = 0x01,
        HWORD = 0x02,
        WORD = 0x04,
    }

    /// <summary>
    /// Byte sizes as integers, for the length arguments of register reads (the same values as
    /// NumberOfBytes without a cast).
    /// </summary>
    public static class ByteSizeOfDataType
    {
        public const int HWORD = 2;
        public const int WORD = 4;
    }

    public enum Sign
    {
        Signed = 0x00,
        Unsigned = 0x01,
    }

    /// <summary>
    /// ASCII takes 0x03 implicitly.
    /// </summary>
    public enum NumberBase
    {
        Hexadecimal = 0x00,
        Decimal = 0x01,
        Binary = 0x02,
        ASCII,
    }

    public enum SCAN_MODE
    {
        /// <summary>
        /// Touch mode
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Touch IC's boot code mode
        /// <br> - Target communication : First flash code</br>
        /// </summary>
        BootScan = 1,
        /// <summary>
        /// Touch IC's IAP code mode
        /// <br> - Target communication : Second flash code (IAP)</br>
        /// </summary>
        RecoveryScan = 2
    }

    /// <summary>
    /// Register 단위로 View 강제 타입 지정
    /// Sapphire16 의 경우, P64 와 같이 특이 Register Variable 은 기본 ReadOnly (WInteractive not defined)
    /// </summary>
    [Serializable]
    public enum RW_Option
    {
        /// <summary>
        /// MAX_OPT is a count of options, not a real access mode.
        /// </summary>
        RO,
        WO,
        RW,
        MAX_OPT,
    }

    [Serializable]
    public enum SpecNumType
    {
        UNKNOWN = 0,
        DOT,
        NUMBER,
    }

    [Serializable]
    public struct SpecialNumInfo
    {
        public SpecNumType Type;
        public string Format;
    }

    public struct SpecialNumStr
    {
        public string MSB;
        public string LSB;
    }

    public enum RangeValid
    {
        NORMAL = 0,
        OUT_OF_RANGE = 1,
    }

    /// <summary>
    /// Min.Max 값의 역전이 일어난 경우를 정합성이 맞지 않음으로 정하고 R or W등을 결정하지 않고 형식을 맞춰 주도록 한다.<br/>
    /// ex) 0x11, 0x01(10bit) -> 0x0x (0, 512), (0x01, 0x10) -> ~ -> (0x10, 0x01)
    /// </summary>
    public enum MinMaxValid
    {
        NORMAL = 0x00,
        REVERSE,
    }

    /// <summary>
    /// SUCCESS is 0, so a default-initialised state reads as ready.
    /// </summary>
    [System.Serializable]
    public enum USB_INTERFACE_READY_STATE
    {
        SUCCESS = 0,
        /// <summary>
        /// blocking required. say NO during Resume-state check
        /// <br> A : condition A = currState != SUCCESS, do nothing, return SUCCESS</br>
        /// <br> B : condition B = currState != INIT_DOING, do nothing, return INIT_DOING</br>
        /// <br> C : condition C = OTHERS, currState = INIT_DOING</br>
        /// </summary>
        INITIALIZE_BUSY = 1,
        /// <summary>
        /// (blocking required in onlineCheck from Start) say NO during Resume-state check
        /// </summary>
        INITIALIZE_RETRY = 2,
        /// <summary>
        /// other initialized case
        /// </summary>
        INITIALIZE_FAIL = 3,
    }

    /// <summary>
    /// All of these are compile-time false, so any code guarded by them is never compiled into the
    /// build.
    /// </summary>
    public static class NodeViewFeature
    {
        public const bool GROUP_DATA_PARSING_TIME_LOOKUP = false;
        public const bool GROUP_DATA_INVALID_PACKET_REASON_LOOK = false;
        public const bool GROUP_DATA_INVALID_PACKET_COUNT_LOOK = false;
        public const bool GROUP_DATA_CHECK_SUM_ERROR_RATE_LOOK = false;
        public const bool TEST_LOGIC_IS_CANVAS_DRAW_TEST = false;
        public const bool TEST_LOGIC_IS_AUTO_CELL_FONT_RESIZE = false;
        public const bool GROUP_DATA_STREAM_WAIT_READ = false;
    }

    public enum NotiReason
    {
        DISABLE = 0,
        COMMON,
        WRITE_CMD,
    }

    /// <summary>
    /// Never assigned here, so it stays false.
    /// </summary>
    public static class OrderingDefault
    {
        public static readonly bool ORDERING_NAME_TAG_VISIBLE;
    }

    public enum RUNNING_STATE
    {
        AT_UNKOWN = 0,
        AT_READY,
        AT_RUNNING,
        AT_SUCCESS,
    }

    public struct RectPointArray
    {
        public System.Windows.Point LeftTop;
        public System.Windows.Point RightTop;
        public System.Windows.Point LeftBottom;
        public System.Windows.Point RightBottom;
    }

    public struct TOUCH_POINT_Type
    {
        public int x;
        public int y;
    }

    [Serializable]
    public enum TimeStampType
    {
        UNKNOWN = 0,
        ON_START_UP,
        BEFORE_COMPONENT_INIT,
        COMPONENT_INIT_COMPLETE,
        DEV_MGMT_INIT_COMPLETE,
        HOOKING_INIT_COMPLETE,
        TRAY_ICON_INIT_COMPLETE,
    }

    /// <summary>
    /// Zoom limits are in percent: 100 to 500, moved in steps of 10, which gives 40 steps across
    /// the range.
    /// </summary>
    public static class ZoomScaleDef
    {
        public const double ZOOM_SCALE_MINIMUM = 100.0;
        public const double ZOOM_SCALE_MAXIMUM = 500.0;
        public const double DEFAULT_ZOOM_CONTROL_STEP = 10.0;
    }
}
