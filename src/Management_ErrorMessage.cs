/*
 * Sends a titled message either to a modal WPF message box or, when MSG_Box_Enable is false, to a
 * framed console log, so the same call sites can run with or without dialogs.
 */
namespace Main_App
{
    public class Management_ErrorMessage
    {
        public bool MSG_Box_Enable
        {
            get;
            set;
        }

        public Management_ErrorMessage(bool BoxActive_Enable)
        {
            this.MSG_Box_Enable = BoxActive_Enable;
        }

        public void MassageBox_Enable(bool Enable)
        {
            this.MSG_Box_Enable = Enable;
        }

        public void Show(System.Windows.Window owner ,string Title , string Description)
        {
            // The flag is read on each call, so changing it through MassageBox_Enable affects the
            // next message; a null owner shows an unowned box.
            if (MSG_Box_Enable)
            {
                // 메시지박스 출력
                if (owner != null)
                {
                    System.Windows.MessageBox.Show(owner, Description, Title);
                }
                else
                {
                    System.Windows.MessageBox.Show(Description, Title);
                }
            }
            else
            {
                // 메모만 남김..
                System.Console.WriteLine
                (
                    "\n========================"
                    + "\n[[[[[ " + Title + "]]]]]"
                    + "\n\t\t" + Description
                    + "\n========================"
                );
            }
        }
    }
}
