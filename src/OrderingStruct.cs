/*
 * Decodes ordering status from raw half-words and supports its display: each 16-bit unit equal to
 * 0xFFFF marks an unordered slot, and any other value an ordered one. OrderingMethod builds
 * index-to-bool maps or full OrderingInfos snapshots and compares two of them with DiffCheck.
 * OrderingInfos can also copy itself and format a one-line summary. The colour, visibility and
 * naming helpers give UC_OrderingGridView each rectangle's look and a name that maps back to its
 * index.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using System.Linq;

namespace Main_App
{
    public static class OrderingMethod
    {
        /// <summary>
        /// One parser shared by both parsing methods of this static class.
        /// </summary>
        static DataParserClass dataParser = new DataParserClass();
        /// <summary>
        /// The key is the unit's position: units [0x0003, 0xFFFF] give {0: true, 1: false}, and an
        /// empty stream gives an empty map.
        /// </summary>
        public static Dictionary<int, bool> GetOrderingList(byte[] raw)
        {
            List<int> r = dataParser.ParsingByteToUnit(raw, NumberOfBytes.HWORD);
            Dictionary<int, bool> res = new Dictionary<int, bool>();
            res.Clear();
            int orderCount = r.Count;
            for (int i = 0; i < orderCount; i++)
            {
                if (r.ToArray()[i] == 0xFFFF)
                {
                    res.Add(i, false);
                }
                else
                {
                    res.Add(i, true);
                }
            }

            return res;
        }

        /// <summary>
        /// orderCount and moveState are stored as given and are never checked against the number of
        /// parsed units.
        /// </summary>
        public static OrderingInfos GetOrderingInfos(byte[] Raw, int orderCount, MoveStatus moveState)
        {
            OrderingInfos res = new OrderingInfos();
            res.OrderCount = (orderCount);
            res.MoveState = moveState;

            List<int> r = dataParser.ParsingByteToUnit(Raw, NumberOfBytes.HWORD);
            // Starting with "not started" and "complete" means each 0xFFFF clears IsOrderComplete
            // and each other unit sets IsOrderStarting; an empty stream ends up not started yet
            // complete.
            res.IsOrderStarting = false;
            res.IsOrderComplete = true;
            res.Infos = new Dictionary<int, bool>();
            res.Infos.Clear();
            res.CheckedCount = 0;
            // Units [1, 0xFFFF, 2] give Infos {0:T, 1:F, 2:T}, CheckedCount 2, IsOrderStarting
            // true and IsOrderComplete false.
            for (int i = 0; i < r.Count; i++)
            {
                if (r.ToArray()[i] == 0xFFFF)
                {
                    res.Infos.Add(i, false);
                    res.IsOrderComplete = false;
                }
                else
                {
                    res.Infos.Add(i, true);
                    res.IsOrderStarting = true;
                    res.CheckedCount += 1;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns true when either map is null, the counts differ, or any key of prevInfos is
        /// absent from newInfos or holds a different value; two empty maps compare equal.
        /// </summary>
        public static bool DiffCheck(Dictionary<int,bool> prevInfos, Dictionary<int, bool> newInfos)
        {
            bool diff = false;

            if (prevInfos != null && newInfos != null)
            {
                if(prevInfos.Count != newInfos.Count)
                {
                    diff = true;
                }
                else
                {
                    foreach (var infos in prevInfos)
                    {
                        if (!newInfos.Keys.Contains(infos.Key))
                        {
                            diff = true;
                            break;
                        }
                        else
                        {
                            if (newInfos[infos.Key] != infos.Value)
                            {
                                diff = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                diff = true;
            }

            return diff;
        }

        /// <summary>
        /// Runs the same map comparison on Infos, then also compares IsOrderComplete,
        /// IsOrderStarting, MoveState and OrderCount. CheckedCount and DiffState are not compared,
        /// and a count mismatch in Infos skips the other field checks.
        /// </summary>
        public static bool DiffCheck(OrderingInfos prevInfos, OrderingInfos newInfos)
        {
            bool diff = false;

            if (prevInfos != null && newInfos != null)
            {
                if (prevInfos.Infos.Count != newInfos.Infos.Count)
                {
                    diff = true;
                }
                else
                {
                    // OrderCount 갯수 비교
                    foreach (var infos in prevInfos.Infos)
                    {
                        // * Ordering Bit Compare
                        if (!newInfos.Infos.Keys.Contains(infos.Key))
                        {
                            diff = true;
                            break;
                        }
                        else
                        {
                            if (newInfos.Infos[infos.Key] != infos.Value)
                            {
                                diff = true;
                                break;
                            }
                        }
                    }

                    // * Is OldInfo IsComplete / IsStart -> differ
                    if (prevInfos.IsOrderComplete != newInfos.IsOrderComplete)
                    {
                        diff = true;
                    }

                    if (prevInfos.IsOrderStarting != newInfos.IsOrderStarting)
                    {
                        diff = true;
                    }

                    // * Move Infomation Diff Compare
                    if (prevInfos.MoveState != newInfos.MoveState)
                    {
                        diff = true;
                    }

                    // * Order Count Diff Compare
                    if (prevInfos.OrderCount != newInfos.OrderCount)
                    {
                        diff = true;
                    }
                }
            }
            else
            {
                diff = true;
            }

            return diff;
        }

    }

    /// <summary>
    /// Brushes for the ordering cells; GetColor picks only between NibbleMark and NoMark.
    /// </summary>
    public static class OrderViewColorMethod
    {
        public static readonly SolidColorBrush NoMark = new SolidColorBrush(Colors.White);
        public static readonly SolidColorBrush WordMark = new SolidColorBrush(Colors.LightGreen);
        public static readonly SolidColorBrush HWordMark = new SolidColorBrush(Colors.LightGreen);
        public static readonly SolidColorBrush ByteMark = new SolidColorBrush(Colors.PaleTurquoise);
        public static readonly SolidColorBrush NibbleMark = new SolidColorBrush(Colors.PaleGoldenrod);


        public static SolidColorBrush GetColor(int bitIndex)
        {
            int _index = bitIndex;
            SolidColorBrush defColor = NoMark;

            // Every fourth index, counting from 0, gets NibbleMark: 0, 4 and 8 are marked, while 1
            // to 3 are white. Negative multiples of 4 also leave a remainder of 0.
            if (_index % 4 == 0)
            {
                defColor = NibbleMark;
            }
            else
            {
                defColor = NoMark;
            }

            return defColor;
        }
    }



    public static class OrderRectangleMargin
    {
        /// <summary>
        /// Uses the same every-fourth rule as GetColor, so the visible margin lines up with the
        /// coloured cell at the start of each group of four.
        /// </summary>
        public static Visibility GetVisibleControl(int bitIndex)
        {
            if (bitIndex % 4 == 0)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        

    }


    /// <summary>
    /// Holds separate driving and sensing snapshots, each starting as a fresh OrderingInfos.
    /// </summary>
    public class OrderingVariables
    {
        public OrderingInfos DrivingInfos { get; set; } = new OrderingInfos();
        public OrderingInfos SensingInfos { get; set; } = new OrderingInfos();
    }


    /// <summary>
    /// A snapshot of one ordering state: per-index flags in Infos, the counts, the start and
    /// complete flags, the move state, and DiffState, which UploadInfo takes from its caller's diff
    /// result.
    /// </summary>
    public class OrderingInfos
    {
        public int OrderCount { get; set; }
        public int CheckedCount { get; set; }
        public bool IsOrderStarting { get; set; }
        public bool IsOrderComplete { get; set; }

        public MoveStatus MoveState { get; set; }
        public bool DiffState { get; set; }
        public Dictionary<int, bool> Infos = new Dictionary<int, bool>();
        DataParserClass dataParser = new DataParserClass();

        /// <summary>
        /// Leaves CheckedCount at its default of 0, so a new instance reads as 00/00 in
        /// GetInfoViewStr.
        /// </summary>
        public OrderingInfos()
        {
            this.OrderCount = 0;
            this.IsOrderStarting = false;
            this.IsOrderComplete = false;
            this.MoveState = MoveStatus.MS_UNKNOWN;
            this.DiffState = false;
            this.Infos = new Dictionary<int, bool>();
        }

        /// <summary>
        /// Copies every field of prev_info, but takes DiffState from diffChk rather than from
        /// prev_info.
        /// </summary>
        public void UploadInfo(OrderingInfos prev_info, bool diffChk)
        {
            this.OrderCount = prev_info.OrderCount;
            this.IsOrderStarting = prev_info.IsOrderStarting;
            this.IsOrderComplete = prev_info.IsOrderComplete;
            this.MoveState = prev_info.MoveState;
            this.DiffState = diffChk;
            this.CheckedCount = prev_info.CheckedCount;
            // Infos gets its own copy of the entries, so later changes to prev_info.Infos do not
            // show up here.
            this.Infos = new Dictionary<int, bool>(prev_info.Infos);
        }

        public string summaryBoolResStr(bool src)
        {
            if (src == false)
            {
                return "F";
            }
            else
            {
                return "T";
            }
        }


        public string GetInfoViewStr()
        {
            string IsStart, IsComp, Move, Diff;

            IsStart = summaryBoolResStr(this.IsOrderStarting) ?? "";
            IsComp = summaryBoolResStr(this.IsOrderComplete) ?? "";
            Move = Enum.GetName(typeof(MoveStatus), this.MoveState).ToUpper() ?? "";
            Diff = summaryBoolResStr(this.DiffState) ?? "";

            // With 2 of 16 checked, started, not complete, MS_UNKNOWN and no diff, this gives
            // "[CNT:02/16 OrS:T/OrC:F/Move:MS_UNKNOWN/Diff:F]"; D2 pads each count to at least two
            // digits.
            return "[CNT:" + string.Format("{0:D2}/{1:D2}", this.CheckedCount, this.OrderCount) + " OrS:" + IsStart + "/OrC:" + IsComp + "/Move:" + Move + "/Diff:" + Diff + "]";
        }

    }




/// <summary>
/// Builds and parses rectangle names so that UC_OrderingGridView can recover a rectangle's channel
/// index from its Name.
/// </summary>
public static class OrderingRectNameMethod
    {
        /*-- Used Library Container --*/
        static readonly string NamePrefix = "RectIdx_";


        /*-- Defined Default Method --*/
        public static string GetName(int idx)
        {
            return NamePrefix + idx.ToString();
        }

        public static int GetIndex(string rectName)
        {
            int res = 0;
            try
            {
                // Removing the prefix leaves the number, so "RectIdx_12" gives 12.
                res = int.Parse(rectName.Replace(NamePrefix, ""));
            }
            catch
            {
                // Any name that does not parse, including null, yields 0, which is also the index
                // of the first rectangle.
                res = 0;
            }

            return res;
        }




    }



}
