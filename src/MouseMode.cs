/*
 * Lists the mouse reporting modes, from delta to multitouch HID.
 */
namespace Main_App
{
    public enum MouseMode
    {
        DELTA_UI = 0,
        DELTA_GET,
        ABSOLUTE,
        ABSOLUTE_SCALING,
        MULTITOUCH_HID,
    }


}
