/*
 * Declares two event-handler delegates that take a sender and EventArgs.
 */
using System;

namespace Main_App
{
    public delegate void _lineGraph_Closing_Handler(object sender, EventArgs e);

    public delegate void _menuItem_MainTop_BtnPress_Handler(object sender, EventArgs e);
}
