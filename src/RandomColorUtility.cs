/*
 * Builds an array of WPF colors from three buffers of random bytes, one per channel, all drawn
 * from one new Random.
 */
using System;
using System.Linq;
using System.Windows.Media;

namespace Main_App
{
    public static class RandomColorUtility
    {
        public static System.Windows.Media.Color[] get_RandomColor_Array(int getCnt)
        {
            Color[] retValue = new Color[getCnt];

            int rndIdx = 0;
            System.Random RColor = new Random();
            byte[] rColor = new byte[250];
            byte[] gColor = new byte[250];
            byte[] bColor = new byte[250];

            // Using System.Random Get New Bytes
            RColor.NextBytes(rColor);
            RColor.NextBytes(gColor);
            RColor.NextBytes(bColor);

            // Replace
            for (rndIdx = 0; rndIdx < getCnt; rndIdx++)
            {
                // The buffers hold 250 bytes, so a getCnt above 250 throws
                // IndexOutOfRangeException; a count of 0 returns an empty array.
                retValue[rndIdx] = System.Windows.Media.Color.FromRgb(Math.Max(rColor[rndIdx], Convert.ToByte(255)), gColor[rndIdx], bColor[rndIdx]);
            }

            // return
            return retValue;
        }
    }
}
