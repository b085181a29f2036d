/*
 * Converts between the four ScreenAngle steps and degree values and turns an angle a quarter turn
 * either way. The two rotate methods undo each other, and the degree methods map IS_0 to IS_270
 * onto 0 to 270 and back.
 */
namespace Main_App
{
    public static class SetItemUtilityMethod
    {
        /// <summary>
        /// Steps IS_0 to IS_90 to IS_180 to IS_270 and back to IS_0; a value outside the four cases
        /// gives IS_0.
        /// </summary>
        public static ScreenAngle AngleRightRotate(ScreenAngle currAngle)
        {
            // 이미지 시계방향으로 90도 회전
            ScreenAngle resultAngle = ScreenAngle.IS_0;
            switch (currAngle)
            {
                case ScreenAngle.IS_0: resultAngle = ScreenAngle.IS_90; break;
                case ScreenAngle.IS_90: resultAngle = ScreenAngle.IS_180; break;
                case ScreenAngle.IS_180: resultAngle = ScreenAngle.IS_270; break;
                case ScreenAngle.IS_270: resultAngle = ScreenAngle.IS_0; break;
            }
            return resultAngle;
        }

        /// <summary>
        /// Undoes AngleRightRotate, so IS_0 goes to IS_270; a value outside the four cases also
        /// gives IS_0.
        /// </summary>
        public static ScreenAngle AngleLeftRotate(ScreenAngle currAngle)
        {
            // 이미지 반시계방향으로 90도 회전
            ScreenAngle resultAngle = ScreenAngle.IS_0;
            switch (currAngle)
            {
                case ScreenAngle.IS_0: resultAngle = ScreenAngle.IS_270; break;
                case ScreenAngle.IS_90: resultAngle = ScreenAngle.IS_0; break;
                case ScreenAngle.IS_180: resultAngle = ScreenAngle.IS_90; break;
                case ScreenAngle.IS_270: resultAngle = ScreenAngle.IS_180; break;
            }
            return resultAngle;
        }


        /// <summary>
        /// revX and revY act as sign flips: the degree value is multiplied by both, 360 is added so
        /// a single flip stays positive, and % 360 folds the sum back. For IS_90 with revX -1 and
        /// revY 1 this gives 360 - 90 = 270; with both 1, 450 % 360 = 90; and IS_0 gives 360 % 360
        /// = 0.
        /// </summary>
        public static double GetAngleValue_withRelative(ScreenAngle currAngle, double revX, double revY)
        {
            double angleValue = 0;

            switch (currAngle)
            {
                case ScreenAngle.IS_0: angleValue = 0; break;
                case ScreenAngle.IS_90: angleValue = 90; break;
                case ScreenAngle.IS_180: angleValue = 180; break;
                case ScreenAngle.IS_270: angleValue = 270; break;
            }

            //value update
            angleValue = 360 + (angleValue * revX * revY);

            //360 over --> 360
            if (angleValue != 0)
            {
                angleValue = angleValue % 360;
            }
            return angleValue;
        }

        public static double GetAngleValue(ScreenAngle currAngle)
        {
            double angleValue = 0;

            switch (currAngle)
            {
                case ScreenAngle.IS_0: angleValue = 0; break;
                case ScreenAngle.IS_90: angleValue = 90; break;
                case ScreenAngle.IS_180: angleValue = 180; break;
                case ScreenAngle.IS_270: angleValue = 270; break;
            }

            return angleValue;
        }

        /// <summary>
        /// Only exact multiples of 90 map to a step: 450 leaves 90 and gives IS_90, while 45, or a
        /// negative such as -90 whose remainder in C# stays -90, falls back to IS_0.
        /// </summary>
        public static ScreenAngle GetAngleDef(double angle)
        {
            double result = 0;

            if (angle != 0)
            {
                result = angle % 360;
            }

            ScreenAngle currAngle = ScreenAngle.IS_0;
            if (result == 0) currAngle = ScreenAngle.IS_0;
            else if (result == 90) currAngle = ScreenAngle.IS_90;
            else if (result == 180) currAngle = ScreenAngle.IS_180;
            else if (result == 270) currAngle = ScreenAngle.IS_270;
            return currAngle;
        }
    }
}
