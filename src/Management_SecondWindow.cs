/*
 * Supplies random inputs for cell-group tests. get_RandomCell_Select_info draws two row and two
 * column indices inside the given counts, then picks a max-signal cell between each pair. It uses
 * CustomRandomNum, whose single static Random is guarded by a lock and whose bounds are sorted
 * before use. get_Random_GroupValidStateList returns a fixed list of seven DrawValidState
 * combinations, and get_RandomCount gives one bounded draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Main_App
{
    /// <summary>
    /// Holds a row range, a column range and one cell chosen inside them; the two ends of each
    /// range are stored in the order drawn, not sorted.
    /// </summary>
    public class RandomCell_info
    {
        public int row_small
        {
            get;
            set;
        }
        public int row_large
        {
            get;
            set;
        }
        public int col_small
        {
            get;
            set;
        }
        public int col_large
        {
            get;
            set;
        }

        public int maxSig_Row
        {
            get;
            set;
        }
        public int maxSig_Col
        {
            get;
            set;
        }
        public RandomCell_info()
        {

        }

    }

    public class CustomRandomNum
    {
        /// <summary>
        /// Static, so every instance shares one generator; the lock object exists because
        /// System.Random is not safe for concurrent calls.
        /// </summary>
        private static readonly System.Random s_Random = new Random();
        private static readonly object s_RandomLock = new object();

        public CustomRandomNum()
        {

        }

        /// <summary>
        /// One shared Random serves every call and instance, so back-to-back calls do not repeat
        /// a seed. The upper bound is exclusive: Next(5, 2) is sorted to Next(2, 5)
        /// and yields 2 to 4. Equal bounds return that value.
        /// </summary>
        public int Next(int range_min , int range_max)
        {
            // Random 함수 컨트롤..
            System.Random RK = s_Random;
            System.Threading.Thread.Sleep((int)3);

            // Min , Max 순차구성.. 이거 안해주면.. Random 함수에서 Exception 유발..
            int SortValue_Min = Math.Min(range_min, range_max);
            int SortValue_Max = Math.Max(range_min, range_max);

            lock (s_RandomLock)
            {
                return RK.Next(SortValue_Min , SortValue_Max);
            }
        }
    }

    public static class RandomGathering_Method
    {
        /// <summary>
        /// Builds seven new entries on every call, so callers may change them freely. Some
        /// combinations repeat: entries two and five match, as do six and seven, so an index picked
        /// uniformly lands on those settings more often.
        /// </summary>
        public static List<DrawValidState> get_Random_GroupValidStateList()
        {
            // 랜덤 GroupAngle 유효성 정보 취득
            List<DrawValidState> retList = new List<DrawValidState>();
            retList.Clear();

            DrawValidState makeInfo_1 = new DrawValidState();
            makeInfo_1.RectMinMax_TopBottom = MinMaxValid.REVERSE;
            makeInfo_1.RectMinMax_LeftRight = MinMaxValid.NORMAL;
            makeInfo_1.RectRange_TopBottom = RangeValid.NORMAL;
            makeInfo_1.RectRange_LeftRight = RangeValid.OUT_OF_RANGE;
            makeInfo_1.PointRange_MaxSignal = RangeValid.NORMAL;
            retList.Add(makeInfo_1);

            DrawValidState makeInfo_2 = new DrawValidState();
            makeInfo_2.RectMinMax_TopBottom = MinMaxValid.NORMAL;
            makeInfo_2.RectMinMax_LeftRight = MinMaxValid.REVERSE;
            makeInfo_2.RectRange_TopBottom = RangeValid.OUT_OF_RANGE;
            makeInfo_2.RectRange_LeftRight = RangeValid.NORMAL;
            makeInfo_2.PointRange_MaxSignal = RangeValid.NORMAL;
            retList.Add(makeInfo_2);

            DrawValidState makeInfo_3 = new DrawValidState();
            makeInfo_3.RectMinMax_TopBottom = MinMaxValid.REVERSE;
            makeInfo_3.RectMinMax_LeftRight = MinMaxValid.NORMAL;
            makeInfo_3.RectRange_TopBottom = RangeValid.OUT_OF_RANGE;
            makeInfo_3.RectRange_LeftRight = RangeValid.NORMAL;
            makeInfo_3.PointRange_MaxSignal = RangeValid.OUT_OF_RANGE;
            retList.Add(makeInfo_3);

            DrawValidState makeInfo_4 = new DrawValidState();
            makeInfo_4.RectMinMax_TopBottom = MinMaxValid.REVERSE;
            makeInfo_4.RectMinMax_LeftRight = MinMaxValid.NORMAL;
            makeInfo_4.RectRange_TopBottom = RangeValid.OUT_OF_RANGE;
            makeInfo_4.RectRange_LeftRight = RangeValid.OUT_OF_RANGE;
            makeInfo_4.PointRange_MaxSignal = RangeValid.NORMAL;
            retList.Add(makeInfo_4);

            DrawValidState makeInfo_5 = new DrawValidState();
            makeInfo_5.RectMinMax_TopBottom = MinMaxValid.NORMAL;
            makeInfo_5.RectMinMax_LeftRight = MinMaxValid.REVERSE;
            makeInfo_5.RectRange_TopBottom = RangeValid.OUT_OF_RANGE;
            makeInfo_5.RectRange_LeftRight = RangeValid.NORMAL;
            makeInfo_5.PointRange_MaxSignal = RangeValid.NORMAL;
            retList.Add(makeInfo_5);

            DrawValidState makeInfo_6 = new DrawValidState();
            makeInfo_6.RectMinMax_TopBottom = MinMaxValid.NORMAL;
            makeInfo_6.RectMinMax_LeftRight = MinMaxValid.REVERSE;
            makeInfo_6.RectRange_TopBottom = RangeValid.NORMAL;
            makeInfo_6.RectRange_LeftRight = RangeValid.OUT_OF_RANGE;
            makeInfo_6.PointRange_MaxSignal = RangeValid.NORMAL;
            retList.Add(makeInfo_6);

            DrawValidState makeInfo_7 = new DrawValidState();
            makeInfo_7.RectMinMax_TopBottom = MinMaxValid.NORMAL;
            makeInfo_7.RectMinMax_LeftRight = MinMaxValid.REVERSE;
            makeInfo_7.RectRange_TopBottom = RangeValid.NORMAL;
            makeInfo_7.RectRange_LeftRight = RangeValid.OUT_OF_RANGE;
            makeInfo_7.PointRange_MaxSignal = RangeValid.NORMAL;
            retList.Add(makeInfo_7);

            return retList;
        }

        // 랜덤 셀 그룹 테스트를 위한 선택 범위 취득 인터페이스
        public static RandomCell_info get_RandomCell_Select_info(int row_cnt , int col_cnt)
        {
            CustomRandomNum Rm = new CustomRandomNum();
            RandomCell_info retRegion = new RandomCell_info();

            // Next(0, row_cnt) yields 0 to row_cnt - 1, and a count of 0 or 1 always yields 0,
            // since equal bounds return that value.
            int firstRandRow = Rm.Next(0, row_cnt);
            int secondRandRow = Rm.Next(0, row_cnt);

            int firstRandCol = Rm.Next(0, col_cnt);
            int secondRandCol = Rm.Next(0, col_cnt);

            // The two draws are not ordered, so row_small can exceed row_large; for example, draws
            // of 7 and 2 are stored as small 7 and large 2.
            retRegion.row_small = firstRandRow;
            retRegion.row_large = secondRandRow;
            retRegion.col_small = firstRandCol;
            retRegion.col_large = secondRandCol;
            
            CustomRandomNum Rm2 = new CustomRandomNum();

            // Because CustomRandomNum.Next sorts its bounds, the max-signal row still falls
            // between the two ends. With 7 and 2 it is 2 to 6, and it reaches the larger end only
            // when both ends are equal. Rm2 shares the same static generator as Rm.
            retRegion.maxSig_Row = Rm2.Next(retRegion.row_small, retRegion.row_large);
            retRegion.maxSig_Col = Rm2.Next(retRegion.col_small, retRegion.col_large);

            // 로그 ..
            System.Console.WriteLine(
            string.Format("Random Cell Range =>> Row : {0} ~ {1},", retRegion.row_small, retRegion.row_large)
            + string.Format("Col : {0}~{1},  ", retRegion.col_small, retRegion.col_large)
            + string.Format("Max-Row[{0}], Max-Col[{1}]", retRegion.maxSig_Row, retRegion.maxSig_Col)
            );

            return retRegion;
        }

        // Random Count 값 취득
        public static int get_RandomCount(int rangeMin , int rangeMax)
        {
            // Each call creates a new, unshared Random. The upper bound is exclusive, and a
            // rangeMin greater than rangeMax throws ArgumentOutOfRangeException, since no sorting
            // is done here.
            int retValue = 0;
            System.Random RM = new Random();
            retValue = RM.Next(rangeMin, rangeMax);
            return retValue;
        }
    }
}
