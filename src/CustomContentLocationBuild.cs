using System;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// Works out the rectangle for placing a copied content control, falling back to 300 x 300 when
    /// no usable size is known.
    /// </summary>
    public static class CustomContentLocationBuild
    {
        #region Constant1
        private static readonly double DefaultWidth = 300.0f;
        private static readonly double DefaultHeight = 300.0f;
        #endregion

        #region Method
        /// <summary>
        /// Zero, a negative size or NaN counts as unset and is replaced by the default.
        /// </summary>
        private static double ZeroValueCheck(double defVal, double value) { return (value <= 0.0f || Double.IsNaN(value)) ? defVal : value; }

        public static Rect getCurrContentInfo(UserControl uc_content, Point start_pos)
        {
            Size Success = new Size();
            Success = default(Size);
            bool FailCheck = false;
            // The defaults are used when both the actual size and the declared size contain
            // NaN. Otherwise the actual size is preferred, and before layout, when it is still 0,
            // the declared size is used.
            if (Double.IsNaN(uc_content.ActualWidth) == true || Double.IsNaN(uc_content.ActualHeight) == true)
            {
                if (Double.IsNaN(uc_content.Width) == true || Double.IsNaN(uc_content.Height) == true)
                {
                    FailCheck = true; ;
                }
            }
            if (FailCheck == true)
            {
                Success.Width = DefaultWidth;
                Success.Height = DefaultHeight;
            }
            else if (uc_content.ActualWidth <= 0.0f || uc_content.ActualHeight <= 0.0f)
            {
                // If the declared size is NaN here, ZeroValueCheck treats it as unset,
                // so the default is used.
                Success.Width = ZeroValueCheck(DefaultWidth, uc_content.Width);
                Success.Height = ZeroValueCheck(DefaultHeight, uc_content.Height);
            }        
            else
            {
                Success.Width = ZeroValueCheck(DefaultWidth, uc_content.ActualWidth);
                Success.Height = ZeroValueCheck(DefaultHeight, uc_content.ActualHeight);
            }
            return new Rect(start_pos, Success);
        }
        #endregion
    }
}
