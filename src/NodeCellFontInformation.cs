/*
 * Event data whose MaxLength starts at FontSizeVerifyMethod.NODE_CELL_FONT_DEFAULT_LENGTH and can
 * be reassigned.
 */
using System;

namespace Main_App
{
    public class NodeCellFontInformation : EventArgs
    {
        public int MaxLength { get; set; }

        public NodeCellFontInformation()
        {
            this.MaxLength = FontSizeVerifyMethod.NODE_CELL_FONT_DEFAULT_LENGTH;
        }
    }
}
