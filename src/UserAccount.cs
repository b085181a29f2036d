/*
 * Lists account levels from ADMIN = 0 to NONE. BEGIN_CUSTOMER and END_CUSTOMER sit on either side
 * of CUSTOMER.
 */
using System;
using System.Drawing.Imaging;

namespace Main_App
{
    [Serializable]
    public enum UserAccount
    {
        ADMIN = 0,
        BEGIN_CUSTOMER,
        CUSTOMER,
        END_CUSTOMER,
        GUEST,
        USER_DRIVER,
        DEVELOPER,
        ENGINEER,
        FUSEMASTER,
        FUSEMASTER_TOUCH_DOWN,
        TOUCH_OPERATOR,
        NONE,
    }
}
