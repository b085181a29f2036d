/*
 * Decides whether the content-copy control is shown for an account type.
 */
using System.Windows;

namespace Main_App
{
    public static class CommonElementCtrl
    {
        public static Visibility getVisible_ContentCopy(UserAccount userAccount)
        {
            Visibility visible = Visibility.Collapsed;
            // Only ADMIN and BEGIN_CUSTOMER get Visible. CUSTOMER, GUEST and any other value,
            // including ones not listed, fall through to Collapsed.
            switch (userAccount)
            {
                case UserAccount.ADMIN:
                case UserAccount.BEGIN_CUSTOMER:
                    visible = Visibility.Visible;
                    break;
                case UserAccount.CUSTOMER:
                    visible = Visibility.Collapsed;
                    break;
                case UserAccount.GUEST:
                default:
                    visible = Visibility.Collapsed;
                    break;
            }
            return visible;

        }
    }
}
