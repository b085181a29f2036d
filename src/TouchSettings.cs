using System;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// TouchDirection and the classes below are saved with DataContractSerializer; renaming or
    /// removing a property changes the stored file format.
    /// </summary>
    [Serializable]
    public class TouchDirection
    {
        public ScreenAngle ScreenAngleInfo { get; set; }
        public bool Reverse_X { get; set; }
        public bool Reverse_Y { get; set; }
        public bool Change_XY { get; set; }

        // range modify 
        public int X_Min_Offset { get; set; }
        public int X_Max_Offset { get; set; }
        public int Y_Min_Offset { get; set; }
        public int Y_Max_Offset { get; set; }

        public TouchDirection()
        {
            ScreenAngleInfo = ScreenAngle.IS_0;
            Reverse_X = false;
            Reverse_Y = false;
            Change_XY = false;
            X_Min_Offset = 0;
            X_Max_Offset = 0;
            Y_Min_Offset = 0;
            Y_Max_Offset = 0;
        }
    }

    [Serializable]
    public class TouchSettings
    {
        public DaemonReportType ReportType { get; set; }
        public bool Left_Click_ClickOn_Touch { get; set; }
        public bool Left_Click_DragOff { get; set; }
        public bool Right_Click_ClickOn_Touch { get; set; }
        public bool Right_Click_ClickOn_Release { get; set; }
        public bool Right_Click_DisableRightClick { get; set; }
        public int Right_Click_Area { get; set; }
        public int Right_Click_Time { get; set; }


        public TouchSettings()
        {
            ReportType = DaemonReportType.None;
            Left_Click_ClickOn_Touch = false;
            Left_Click_DragOff = false;
            Right_Click_ClickOn_Touch = false;
            Right_Click_ClickOn_Release = false;
            Right_Click_DisableRightClick = false;
            Right_Click_Area = 0;
            Right_Click_Time = 0;
        }
    }

    [Serializable]
    public class CalibrationSettings
    {
        public int PalmRejectionSize { get; set; }
        public int FingerThreshold { get; set; }
        public int MaxID_Number { get; set; }

        public CalibrationSettings()
        {
            PalmRejectionSize = 0;
            FingerThreshold = 0;
            MaxID_Number = 0;
        }
    }

    #region -{{ Screen Setting }}-
    [Serializable]
    public class ScreenInfoSource
    {
        public int Screen_Left { get; set; }
        public int Screen_Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    [Serializable]
    public class DestScreenItem
    {
        public int MouseGenType { get; set; }
        public int StartLocation_X { get; set; }
        public int StartLocation_Y { get; set; }
        public int ResWidth { get; set; }
        public int ResHeight { get; set; }
        public double dStartLocation_X { get; set; }
        public double dStartLocation_Y { get; set; }
        public double dResWidth { get; set; }
        public double dResHeight{ get; set; }
        public ScreenInfoSource SourceInfo { get; set; } = new ScreenInfoSource();
    }



    /// <summary>
    /// Builds the bounding rectangle of all monitors. It starts from the primary screen and grows
    /// as each screen is added through CanvasUpdate.
    /// </summary>
    [Serializable]
    public class ScreenBackCavasVariables
    {
        // Define Back-Shif Position
        public int Min_X { get; private set; }
        public int Min_Y { get; private set; }
        public int Max_X { get; private set; }
        public int Max_Y { get; private set; }

        // Resolution Information from Screen Array
        public int ResWidth { get; private set; }
        public int ResHeight { get; private set; }

        // Zero-Shift Value by Monitor-Array Rectangle Size
        public int ZeroShift_X { get; private set; }
        public int ZeroShift_Y { get; private set; }

        //Coordinate variables calculate result
        public double X_Resolution { get; set; }
        public double Y_Resolution { get; set; }

        public ScreenBackCavasVariables(ModifiedScreenInfo primaryScreen)
        {
            // With a null screen every value stays 0 until CanvasUpdate is called.
            if (primaryScreen != null)
            {
                Min_X = primaryScreen.Bounds.X;
                Min_Y = primaryScreen.Bounds.Y;
                Max_X = primaryScreen.Bounds.Right;
                Max_Y = primaryScreen.Bounds.Bottom;

                RectCalculateValue(Min_X, Min_Y, Max_X, Max_Y);
            }
        }

        /// <summary>
        /// Only widens the rectangle and never shrinks it, so a monitor that is removed still
        /// counts until a new instance is made.
        /// </summary>
        public void CanvasUpdate(ModifiedScreenInfo updated_screen)
        {
            if (updated_screen != null)
            {
                if (Min_X >= updated_screen.Bounds.X)
                    Min_X = updated_screen.Bounds.X;
                if (Min_Y >= updated_screen.Bounds.Y)
                    Min_Y = updated_screen.Bounds.Y;

                if (Max_X <= updated_screen.Bounds.Right)
                    Max_X = updated_screen.Bounds.Right;
                if (Max_Y <= updated_screen.Bounds.Bottom)
                    Max_Y = updated_screen.Bounds.Bottom;

                RectCalculateValue(Min_X, Min_Y, Max_X, Max_Y);
            }
        }

        /// <summary>
        /// ZeroShift moves the top-left corner to the origin. Example: minX = -1920 and maxX = 1920
        /// give ResWidth 3840 and ZeroShift_X 1920.
        /// </summary>
        public void RectCalculateValue(int minX, int minY, int maxX, int maxY)
        {
            ResWidth = maxX - minX;
            ResHeight = maxY - minY;


            ZeroShift_X = 0;
            ZeroShift_Y = 0;

            // This test is the same as minX != 0; for zero the shift stays 0, which equals -minX
            // anyway.
            if (minX < 0 || minX > 0)
                ZeroShift_X = (-1) * minX;

            if (minY < 0 || minY > 0)
                ZeroShift_Y = (-1) * minY;
        }
    }
    #endregion
}
