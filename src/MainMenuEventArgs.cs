/*
 * Event data carrying which main-window menu entry was chosen.
 */
using System;


namespace Main_App
{
    public class MainMenuEventArgs : EventArgs
    {
        /// <summary>
        /// Set only through the constructor, so handlers can read it but not change it.
        /// </summary>
        public MainWindow_MenuId menu_id
        {
            get;
            private set;
        }

        public MainMenuEventArgs(MainWindow_MenuId r)
        {
            menu_id = r;
        }
    }
}
