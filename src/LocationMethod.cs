/*
 * Moves a content rectangle back onto the monitor that holds its top-left point.
 * ContentValidPositionInfo_RightSide builds an integer rectangle from the point and size, finds
 * the first monitor whose Bounds contain the point, and tests both corners against that monitor's
 * WorkingArea. Only when a corner falls outside does Rebuild_Location move the rectangle inside.
 * FindMonitor is the shared inclusive point-in-rectangle test behind both checks, and the lookup
 * also writes monitor edges to the console.
 */
using System.Windows;
using Main_App;

namespace Main_App
{
    public static class LocationMethod
    {
        /// <summary>
        /// Each double is cast to int, which truncates toward zero, so 10.7 becomes 10 and -3.5
        /// becomes -3.
        /// </summary>
        public static System.Drawing.Rectangle Build_ContentRect(double x , double y , double width , double height)
        {
            System.Drawing.Rectangle rcAngle = new System.Drawing.Rectangle();
            rcAngle.X = (int)x;
            rcAngle.Y = (int)y;
            rcAngle.Width = (int)width;
            rcAngle.Height = (int)height;
            return rcAngle;
        }
        /// <summary>
        /// Both edges count as inside, and Rectangle.Right is X + Width, so on a monitor at X 0
        /// with width 1920 a point at X 1920 still matches.
        /// </summary>
        public static bool FindMonitor(System.Drawing.Rectangle MonitorAngle , Point srcPoint)
        {
            if (
                (srcPoint.X >= MonitorAngle.Left)
                && (srcPoint.X <= MonitorAngle.Right)
                && (srcPoint.Y >= MonitorAngle.Top)
                && (srcPoint.Y <= MonitorAngle.Bottom)
                )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the top-left and bottom-right corners are tested, and against WorkingArea, not
        /// Bounds.
        /// </summary>
        public static bool FitableCheck(ModifiedScreenInfo ScreenInfo, System.Drawing.Rectangle srcContent)
        {
            Point checkPoint_left = new Point((double)srcContent.X, (double)srcContent.Y);
            Point checkPoint_right = new Point((double)(srcContent.X + srcContent.Width), (double)(srcContent.Y + srcContent.Height));
            if (
                FindMonitor(ScreenInfo.WorkingArea, checkPoint_left)
                && FindMonitor(ScreenInfo.WorkingArea, checkPoint_right)
                )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true with ResultIdx set to the first screen whose Bounds hold startPos.
        /// Otherwise it returns false with ResultIdx left at 0, which is also a valid index, so
        /// callers must check the return value before using it.
        /// </summary>
        public static bool getCurrentMonitorIndex(Point startPos, ModifiedScreenInfo[] allScreen, ref int ResultIdx)
        {
            // 인덱스 결과 값이 존재하는지 안한지 확인
            System.Console.WriteLine("------------------------------------");
            System.Console.WriteLine("");
            System.Console.WriteLine("");
            bool searchResult = false;
            ResultIdx = 0;
            for (int ix = 0; ix < allScreen.Length; ix++)
            {
                System.Console.WriteLine("Pos >> Monitor Idx [" + ix.ToString() + "]");
                System.Console.WriteLine("\t\t Left : [" + allScreen[ix].Bounds.Left.ToString() + "]");
                System.Console.WriteLine("\t\t Right : [" + allScreen[ix].Bounds.Right.ToString() + "]");
                System.Console.WriteLine("\t\t Top : [" + allScreen[ix].Bounds.Top.ToString() + "]");
                System.Console.WriteLine("\t\t Bottom : [" + allScreen[ix].Bounds.Bottom.ToString() + "]");
                if (FindMonitor(allScreen[ix].Bounds, startPos))
                {
                    ResultIdx = ix;
                    searchResult = true;
                    return searchResult;
                }
            }
            System.Console.WriteLine("");
            System.Console.WriteLine("");
            System.Console.WriteLine("------------------------------------");
            return searchResult;
        }
        public static Point Rebuild_Location(ModifiedScreenInfo selMonitor, System.Drawing.Rectangle srcContent)
        {
            int WorkingAreaLeft = selMonitor.WorkingArea.X;
            int WorkingAreaRight = selMonitor.WorkingArea.X + selMonitor.WorkingArea.Width;
            int WorkingAreaTop = selMonitor.WorkingArea.Y;
            int WorkingAreaBottom = selMonitor.WorkingArea.Y + selMonitor.WorkingArea.Height;

            // Horizontal order matters: the left clamp runs first and the right clamp second, so
            // content wider than the working area ends with its right edge aligned and its left
            // edge off the area. Example: area X 0, width 1920, content X 1800, width 300 gives
            // Right 2100, so X becomes 1800 - 180 = 1620.
            if (srcContent.X < WorkingAreaLeft)
            {
                srcContent.X = WorkingAreaLeft;
            }
            if (srcContent.Right > WorkingAreaRight)
            {
                srcContent.X =
                    srcContent.X - (srcContent.Right - WorkingAreaRight);
            }
            // Vertically the order is reversed, bottom first and then top, so content taller than
            // the area keeps its top edge on WorkingAreaTop.
            if (srcContent.Bottom > WorkingAreaBottom)
            {
                srcContent.Y =
                    srcContent.Y - (srcContent.Bottom - WorkingAreaBottom);
            }
            if (srcContent.Y < WorkingAreaTop)
            {
                srcContent.Y = srcContent.Y + (WorkingAreaTop - srcContent.Y);
            }
            // srcContent is a struct copy, so the caller's rectangle is unchanged and only the
            // moved origin comes back.
            return new Point(srcContent.X, srcContent.Y);
        }
        public static Point ContentValidPositionInfo_RightSide(
            Point innerLocScreen,
            double contentWidth,
            double contentHeight
           )
        {
            Point copied_point = new Point(innerLocScreen.X , innerLocScreen.Y);
            System.Drawing.Rectangle posContent = Build_ContentRect(
                innerLocScreen.X,
                innerLocScreen.Y,
                contentWidth,
                contentHeight
                );

            System.Collections.Generic.List <ModifiedScreenInfo> search_space = new System.Collections.Generic.List <ModifiedScreenInfo>(ModifiedScreens.AllScreens.Values);
            ModifiedScreenInfo[] searchMonitor = search_space.ToArray();
            int search_index = 0;

            // If the point lies on no monitor, or the content already fits, the input point is
            // returned as given; only a repositioned result is rounded to whole pixels.
            if (getCurrentMonitorIndex(innerLocScreen, searchMonitor, ref search_index))
            {
                System.Console.WriteLine("=======================================================================");
                System.Console.WriteLine("\t\t\tSearch Okay , Monitor Idx [" + search_index.ToString() + "]");
                System.Console.WriteLine("\t\t\t\t\t Monitor start Point : [" + searchMonitor[search_index].Bounds.X.ToString() + "]");
                System.Console.WriteLine("\t\t\t\t\t\t\t X : [" + searchMonitor[search_index].Bounds.X.ToString() + "] / Y : [" + searchMonitor[search_index].Bounds.Y.ToString() + "]");
                System.Console.WriteLine("=======================================================================");

                if (FitableCheck(searchMonitor[search_index], posContent) == false)
                {
                    copied_point = Rebuild_Location(searchMonitor[search_index], posContent);
                }
            }
            return new Point(copied_point.X, copied_point.Y);
        }
    }
}
