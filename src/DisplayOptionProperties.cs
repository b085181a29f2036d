/*
 * Holds view display settings; the constructor starts with drawing mode Nothing, guidelines shown
 * and coordinates hidden.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    public class DisplayOptionProperties
    {
        public DisplayOptionProperties() { DrawingMode = DisplayActionType.Nothing; this.IsShowingGuidelines = true; this.IsShowingCoordiates = false; }
        public DisplayActionType DrawingMode { get; set; }
        public bool IsShowingCoordiates { get; set; }
        public bool IsShowingGuidelines { get; set; }


    }
}
