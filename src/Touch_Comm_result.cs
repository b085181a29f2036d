/*
 * Lists the outcomes a touch communication call returns, SUCCESS being 0.
 */
namespace Main_App
{
    public enum Touch_Comm_result
    {
        SUCCESS = 0,

        FAIL,

        NOT_SUPPORT,

        TIMEOUT,

        EXT_COMMUNICATION_I2C,

        EXT_COMMUNICATION_UART,

        UNKNOWN,

        RECOVER_WAIT,
    }
}
