/*
 * Finds the largest whole font size at which a string, drawn in Arial with a fixed padding, still
 * fits a given area. Get_TextFillUpRenderSize starts either at size 1 or, for node cells, at an
 * estimate scaled by text length. FontSizeSearch then moves the size one point at a time, up or
 * down, until the fit changes, staying between 1 and 500. Get_NodeCellFontFillUpSize measures a
 * run of '0' characters of the given length instead of real text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Main_App
{
    public static class FontSizeVerifyMethod
    {
        #region constant1
        public static readonly int NODE_CELL_FONT_DEFAULT_LENGTH = 1;

        private const int FillUpFontSize_Minimum = 1;
        private const int FillUpFontSize_Maximum = 500;
        private const int FillUpMargin_Width = 7;
        private const int FillUpMargin_Height = 3;
        #endregion
        #region Method
        public static int Get_NodeCellFontFillUpSize(int textLength, double area_width, double area_height)
        {
            string backupStr = "";
            for(int i =0; i < textLength; i++)
            {
                backupStr += "0";
            }
            return Get_TextFillUpRenderSize(backupStr, area_width, area_height, size_variable_start: true);
        }
        public static int Get_TextFillUpRenderSize(string src_str, double target_width, double target_height, bool size_variable_start = false)
        {
            int fillUpSize = 1;
            int retSize = 0;
            if (size_variable_start == true)
            {
                // The start is the shorter side times a factor that shrinks with length. For
                // example, 4 characters in a 100 by 50 area give 50 × 0.4 = 20. At 12 or more
                // characters the factor is zero or negative, so the start falls back to 1.
                fillUpSize = (int)(Math.Min(target_width, target_height) * Make_FontSizeVariable_NodeView(src_str.Length));
                fillUpSize = (fillUpSize <= 0) ? 1 : fillUpSize;
            }
            retSize = FontSizeSearch(src_str, target_width, target_height, fillUpSize);
            // Whatever the search returns, the result is never below 1.
            retSize = (retSize <= 0) ? 1 : retSize;
            return retSize;
        }

        private static double Make_FontSizeVariable_NodeView(int textLength)
        {
            // The factor drops by 0.05 per character, from 0.55 for one character.
            return 0.6 - (textLength * 0.05);
        }
        private static int FontSizeSearch(string str, double area_width, double area_height, int startFontSize)
        {
            int fontSize = startFontSize;
            // If the start size already fits, the search grows the size. Otherwise it shrinks it
            // until both sides fit.
            bool SearchDir_increase = SmallerAreaCheck(MeasureString(str, fontSize), area_width, area_height);
            int AddDecFontSize = (SearchDir_increase == true) ? 1 : -1;
            // When stepping up, the loop ends one step after the last size that fit, so the size is
            // stepped back once afterwards if it no longer fits.
            while (ValidAreaCheck(MeasureString(str, fontSize), area_width, area_height, SearchDir_increase) == true)
            {                             
                fontSize += AddDecFontSize;
                if (fontSize >= FillUpFontSize_Maximum)
                {
                    fontSize = FillUpFontSize_Maximum;
                    break;
                }
                // A downward search stops at 1 even if the text still does not fit there.
                if (fontSize <= FillUpFontSize_Minimum)
                {
                    fontSize = FillUpFontSize_Minimum;
                    break;
                }
            }
            if (SearchDir_increase == true && SmallerAreaCheck(MeasureString(str, fontSize), area_width, area_height) == false)
            {
                fontSize -= 1;
            }
            return fontSize;
        }

        private static Size MeasureString(string candidate, double fontSize)
        {
            var formattedText = new FormattedText(
            candidate,
            System.Globalization.CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface("Arial"),                
            fontSize,
            Brushes.Black);

            // The 7 and 3 added to width and height leave a margin, so text is judged to fit only
            // with some room to spare.
            return new Size(formattedText.Width + FillUpMargin_Width, formattedText.Height + FillUpMargin_Height);
        }


        private static bool ValidAreaCheck(Size src, double width, double height, bool SearchDir_increase)
        {
            if (SearchDir_increase == false)
            {
                return LargerAreaCheck(src, width, height);
            }
            else
            {
                return SmallerAreaCheck(src, width, height);
            }
        }

        private static bool SmallerAreaCheck(Size src, double area_width, double area_height)
        {
            if ((src.Width <= area_width) &&
                (src.Height <= area_height))
            {
                return true;
            }
            return false;
        }
        private static bool LargerAreaCheck(Size src, double area_width, double area_height)
        {
            // Either side overflowing counts as too big, so a downward search continues until both
            // sides fit.
            if ((src.Width > area_width) ||
                (src.Height > area_height))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
