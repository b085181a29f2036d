/*
 * Viewport restriction for a DynamicDataDisplay plot that pins the visible area to fixed ranges:
 * each axis with a DisplayRange set ignores the requested position and size and uses its Start and
 * End instead, while an axis left null passes through unchanged.
 */
using System;
using System.Windows;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;

namespace Main_App
{
    public class ViewportAxesRangeRestriction : IViewportRestriction
    {
        public DisplayRange XRange;
        public DisplayRange YRange;

        public Rect Apply(Rect oldVisible, Rect newVisible, Viewport2D viewport)
        {
            if (XRange != null)
            {
                newVisible.X = XRange.Start;
                // For example, XRange 0 to 60 gives X 0 and width 60 whatever zoom or pan was
                // requested.
                newVisible.Width = XRange.End - XRange.Start;
            }

            if (YRange != null)
            {
                newVisible.Y = YRange.Start;
                newVisible.Height = YRange.End - YRange.Start;
            }

            return newVisible;
        }

        public event EventHandler Changed;
    }
}
