/*
 * Turns NaN into 0 and passes every other double through, including infinities.
 */
using System;
using System.Windows;

namespace Main_App
{
    public static class ValidDouble
    {
        #region Method
        public static double Checked(double value)
        {
            if (Double.IsNaN(value) == true)
            {
                return 0;
            }
            return value;
        }
        #endregion
    }
}
