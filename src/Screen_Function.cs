/*
 * Lists the screen actions and declares what a screen processor handles: each multitouch report at
 * a given resolution, saving to file or clipboard, background images, clearing the canvas and nib
 * size.
 */
using System;
using System.Windows;

using Microsoft.Win32;

using System.Windows.Threading;


using System.Drawing;
using System.Windows.Controls;




using MSWindows = System.Windows;

namespace Main_App
{
    public enum ScreenActionType
    {
        Nothing,
        DrawWithDot,
        DrawWithLine,
        TextRecognizer,
        ImageControl,
        PuzzleGame
    }

    internal interface IScreenProcessing
    {
        void Action(System.Windows.Point resolution, MultiTouchReportData arg);
        void ButtonScreenSave_Click(bool isClipboard);
        void ButtonBackground_ImageSet_Click(bool isEnable);
        void ButtonCanvasClear_Click();

        void ComboBoxSizeOfNib_SelectionChanged(float p);
    }
}
