/*
 * Holds screen-view settings and the types that carry them. ScreenView_OptionSubProp starts with
 * defaults. optionProp_Create loads it from a UiContentItemV6, and LayoutData_Update writes it
 * back; both copy the same nine settings in opposite directions. ChangedIndexerEventArgs carries a
 * TouchCoordinateParser in an event.
 */
using System;
using System.Windows;

namespace Main_App
{
    public class ChangedIndexerEventArgs : EventArgs
    {
        public TouchCoordinateParser indexer;

        public ChangedIndexerEventArgs(TouchCoordinateParser i)
        {
            indexer = i;
        }
    }
     
    /// <summary>
    /// Nothing is 0, so a default-initialized value of this type is Nothing.
    /// </summary>
    public enum DisplayActionType { Nothing=0, Drawing, Erasing, DotDraw }

    public class ScreenView_OptionSubProp
    {
        public DisplayActionType DrawingMode { get; set; }
        public bool Coordinates { get; set; }
        public bool GuideLines { get; set; }
        public bool Keys { get; set; }
        public int SizeOfPenTip { get; set; }
        public string Skin { get; set; }
        public int ResolutionX { get; set; }
        public int ResolutionY { get; set; }
        public bool AutoClear { get; set; }

        /// <summary>
        /// Defaults: no drawing mode; coordinates, guidelines and keys shown; pen size 3; no skin;
        /// 1024 by 1024 resolution; auto-clear off.
        /// </summary>
        public ScreenView_OptionSubProp()
        {
            DrawingMode = DisplayActionType.Nothing;
            Coordinates = true;
            GuideLines = true;
            Keys = true;
            SizeOfPenTip = 3;
            Skin = "";
            ResolutionX = 1024; ResolutionY = 1024;
            AutoClear = false;
        }
        public void optionProp_Create(UiContentItemV6 uiLayout)
        {
            DrawingMode      = uiLayout.DisplayOptionsDrawingMode;
            Coordinates      = uiLayout.DisplayOptionsShowingCoordinates;
            GuideLines       = uiLayout.DisplayOptionsShowingGuidelines;
            Keys             = uiLayout.DisplayOptionsShowingKeys;
            SizeOfPenTip     = uiLayout.DisplayOptionsSizeOfNib;
            Skin             = uiLayout.DisplayOptionsCustomSkins;
            ResolutionX      = uiLayout.DisplayOptionsResolutionX;
            ResolutionY      = uiLayout.DisplayOptionsResolutionY;
            AutoClear        = uiLayout.DisplayOptionsAutoClear;
        }

        /// <summary>
        /// ref makes the writes reach the caller's variable even if UiContentItemV6 is a value
        /// type. Keep this field list in step with optionProp_Create so a round trip keeps every
        /// setting.
        /// </summary>
        public void LayoutData_Update(ref UiContentItemV6 uiLayout)
        {
            uiLayout.DisplayOptionsDrawingMode = DrawingMode;
            uiLayout.DisplayOptionsShowingCoordinates = Coordinates;
            uiLayout.DisplayOptionsShowingGuidelines = GuideLines;
            uiLayout.DisplayOptionsShowingKeys = Keys;
            uiLayout.DisplayOptionsSizeOfNib = SizeOfPenTip;
            uiLayout.DisplayOptionsCustomSkins = Skin;
            uiLayout.DisplayOptionsResolutionX = ResolutionX;
            uiLayout.DisplayOptionsResolutionY = ResolutionY;
            uiLayout.DisplayOptionsAutoClear = AutoClear;
        }


        
    }
}
