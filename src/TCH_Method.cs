/*
 * Turns a panel test's parameter dictionary into typed settings and builds ordered index sequences
 * from start and end indexes. GetOrderInfos reads the start and end index of two halves each for
 * the Drv and Sens sides into an OrderingIndexInfos. GetOrderArray takes one pair of halves and
 * joins them into a single int array: GetOrderSize sizes the array and SetOrderSeqArry produces
 * each half's run. GetPanelSettings copies named, type-checked values into a PanelTest_Config_Type
 * and logs each assignment or rejection to the console. GetMask and GetNotMask build 16-bit masks
 * for setting or clearing one bit. The methods keep no state between calls.
 */
using System;
using System.Collections.Generic;

using System.Windows.Controls;


namespace Main_App
{
    /// <summary>
    /// Static helpers with no fields. Every method works only on its arguments and, for the two
    /// dictionary readers, on the console, so calls can come in any order.
    /// </summary>
    public static class TCH_Method
    {
        /// <summary>
        /// Returns a 16-bit mask with only bit pos set, for OR-ing a flag into a ushort register
        /// value.
        /// </summary>
        public static ushort GetMask(int pos)
        {
            // The shift is done in int and then narrowed, so pos 0 gives 0x0001, pos 3 gives
            // 0x0008 and pos 15 gives 0x8000. A position of 16 or more puts the bit above the
            // ushort range, and an unchecked cast drops it, giving 0.
            return (ushort)(1 << pos);
        }
        /// <summary>
        /// Returns the complement of GetMask(pos), for AND-ing with a value to clear bit pos while
        /// keeping the other 15 bits.
        /// </summary>
        public static ushort GetNotMask(int pos)
        {
            // The ~ operator promotes the ushort to int, so ~0x0008 is 0xFFFFFFF7. The cast keeps
            // the low 16 bits, 0xFFF7, which is why the result must be narrowed again.
            return (ushort)(~GetMask(pos));
        }

        /// <summary>
        /// Fills orderArry with half_0's index run followed by half_1's run and returns true. It
        /// returns false and sets debugMsg when the computed size cannot hold both runs. debugMsg
        /// is written only on failure, so callers should read it only when the result is false.
        /// </summary>
        public static bool GetOrderArray(OrderingIdx half_0, OrderingIdx half_1, ref int[] orderArry, ref string debugMsg)
        {
            // The total element count comes from the same start and end indexes that the runs are
            // built from, so the array is sized before any run exists.
            int order_CntMax = GetOrderSize(half_0, half_1);

            // The array is allocated before the size check, so the caller's reference is replaced
            // by a zero-filled array of the computed size even when the method then returns false.
            orderArry = new int[order_CntMax];

            // half_0 is built first and copied first, so its indexes always occupy the front of
            // the array. A half whose start or end is -1 yields an empty list and contributes
            // nothing.
            List<int> rechOrder_0 = SetOrderSeqArry(half_0.StartIndex, half_0.EndIndex);
            List<int> rechOrder_1 = SetOrderSeqArry(half_1.StartIndex, half_1.EndIndex);

            // GetOrderSize and SetOrderSeqArry both count |end - start| + 1 for a half with both
            // indexes set and 0 otherwise, so this branch is taken only if those two counts
            // disagree.
            if (order_CntMax < (rechOrder_0.Count) + ( rechOrder_1.Count))
            {
                debugMsg = "Order Count Error";
                return false;
            }

            // One cursor is shared by both loops, so half_1's values continue right after the last
            // value of half_0 instead of starting again at 0.
            int order_Cnt = 0;

            // Example: half_0 = (0, 3) and half_1 = (7, 5) give a size of 4 + 3 = 7. The array
            // becomes 0, 1, 2, 3, 7, 6, 5, with the second half counting down because its start is
            // above its end.
            foreach (int value in rechOrder_0)
            {
                // The length test keeps every write inside the array, so a longer list would be
                // cut off rather than cause an index error.
                if (orderArry.Length > order_Cnt)
                    orderArry[order_Cnt++] = value;
            }
            foreach (int value in rechOrder_1)
            {
                if (orderArry.Length > order_Cnt)
                    orderArry[order_Cnt++] = value;
            }

            // When both halves are unset, the size is 0, and the method returns true with an empty
            // array.
            return true;
        }
        /// <summary>
        /// Builds the inclusive run of indexes from half_start to half_end, counting up or down
        /// depending on which index is larger. Only the exact value -1 in either argument marks the
        /// half as unset and gives an empty list. Other negative values are used as ordinary
        /// indexes.
        /// </summary>
        public static List<int> SetOrderSeqArry(int half_start, int half_end)
        {
            List<int> rechOrder = new List<int>();
            int position = 0;
            if (half_start != -1 && half_end != -1)
            {
                // Equal indexes form a one-element run. This gives the same count as the |end -
                // start| + 1 rule that GetOrderSize uses.
                if (half_end == half_start)
                {
                    rechOrder.Clear();
                    rechOrder.Add(half_start);
                    return rechOrder;
                }
                else if (half_end > half_start)
                {
                    rechOrder.Clear();
                    // position is the inclusive element count. Example: start 2 and end 5 give 4
                    // values, 2, 3, 4, 5, in ascending order.
                    position = half_end - half_start + 1;
                    for (int i = 0; i < position; i++)
                    {
                        int value = half_start + i;

                        if (half_end >= value)
                        {
                            rechOrder.Add(value);
                        }
                    }
                    return rechOrder;
                }
                else
                {
                    rechOrder.Clear();
                    // For a reversed half the count is start - end + 1. Example: start 5 and end 2
                    // give 5, 4, 3, 2, so the run begins at half_start and walks down to half_end.
                    position = half_start - half_end + 1;
                    for (int i = 0; i < position; i++)
                    {
                        int value = half_start - i;

                        if (half_start >= value)
                        {
                            rechOrder.Add(value);
                        }
                    }
                    return rechOrder;
                }
            }
            // Reached when either index is -1. The caller then gets an empty list, which counts as
            // zero elements in GetOrderArray.
            return new List<int>();
        }
        /// <summary>
        /// Returns the total number of indexes covered by both halves, with each half counted
        /// inclusively and regardless of direction. GetOrderArray uses this to size its output
        /// array.
        /// </summary>
        public static int GetOrderSize(OrderingIdx half_0, OrderingIdx half_1)
        {
            int order_CntMax = 0;

            if (half_0.StartIndex != -1 && half_0.EndIndex != -1)
            {
                // This one-element case is the same result the general formula gives for equal
                // indexes. It is handled separately but does not change the count.
                if (half_0.StartIndex == half_0.EndIndex)
                    order_CntMax += 1;
                else
                {
                    // Taking Max and Min makes the count independent of direction. Both (2, 5) and
                    // (5, 2) add 4.
                    int half_Max = Math.Max(half_0.StartIndex, half_0.EndIndex);
                    int half_Min = Math.Min(half_0.StartIndex, half_0.EndIndex);
                    order_CntMax += half_Max - half_Min + 1;
                }
            }
            // The second half is counted on its own. One half can be unset while the other adds
            // its full run, and if both are unset the total is 0.
            if (half_1.StartIndex != -1 && half_1.EndIndex != -1)
            {
                if (half_1.StartIndex == half_1.EndIndex)
                    order_CntMax += 1;
                else
                {
                    int half_Max = Math.Max(half_1.StartIndex, half_1.EndIndex);
                    int half_Min = Math.Min(half_1.StartIndex, half_1.EndIndex);
                    order_CntMax += half_Max - half_Min + 1;
                }
            }
            return order_CntMax;
        }

        /// <summary>
        /// Collects the eight start and end indexes for the two Drv halves and the two Sens halves
        /// from a parameter dictionary. Matching uses the dictionary key after a fixed-length
        /// prefix is removed, not ParamOriginalName as GetPanelSettings does.
        /// </summary>
        public static OrderingIndexInfos GetOrderInfos(Dictionary<string, ParamStream> panelTestVariables)
        {
            // A fresh result is built for each call. Any index whose key is absent keeps the value
            // the OrderingIndexInfos constructor gives it.
            OrderingIndexInfos order_T = new OrderingIndexInfos();

            Console.WriteLine("");
            foreach (KeyValuePair<string, ParamStream> keyValues in panelTestVariables)
            {
                // Entries whose boxed value is not exactly an int are skipped without any message,
                // unlike GetPanelSettings, which logs each rejected type.
                if (keyValues.Value.objVal is int)
                {
                    // The first PrefixIdxStrLength characters of each key are dropped before
                    // matching. A key shorter than that length makes Substring throw
                    // ArgumentOutOfRangeException.
                    string prokey = keyValues.Key.Substring(PropDictionaryNameMethod.PrefixIdxStrLength);
                    int intValue = (int)keyValues.Value.objVal;

                    // The comparisons are exact and case-sensitive, and they are separate ifs, not
                    // an else-if chain. If two keys strip to the same name, the one enumerated
                    // last wins.
                    if (prokey.Equals("Start_Driving_Half_0"))
                    {
                        order_T.Drv_Half_0.StartIndex = intValue;
                    }
                    if (prokey.Equals("End_Driving_Half_0"))
                    {
                        order_T.Drv_Half_0.EndIndex = intValue;
                    }
                    if (prokey.Equals("Start_Driving_Half_1"))
                    {
                        order_T.Drv_Half_1.StartIndex = intValue;
                    }
                    if (prokey.Equals("End_Driving_Half_1"))
                    {
                        order_T.Drv_Half_1.EndIndex = intValue;
                    }

                    // The Sens halves are filled the same way as the Drv halves above. Both can be
                    // passed separately to GetOrderArray to build their index arrays.
                    if (prokey.Equals("Start_Sensing_Half_0"))
                    {
                        order_T.Sens_Half_0.StartIndex = intValue;
                    }
                    if (prokey.Equals("End_Sensing_Half_0"))
                    {
                        order_T.Sens_Half_0.EndIndex = intValue;
                    }
                    if (prokey.Equals("Start_Sensing_Half_1"))
                    {
                        order_T.Sens_Half_1.StartIndex = intValue;
                    }
                    if (prokey.Equals("End_Sensing_Half_1"))
                    {
                        order_T.Sens_Half_1.EndIndex = intValue;
                    }
                }
            }

            // The caller gets whatever was matched. No error is reported for missing or wrongly
            // typed entries, so unset halves show up only through their index values.
            return order_T;
        }
        /// <summary>
        /// Copies each recognised parameter into a new PanelTest_Config_Type by matching
        /// ParamOriginalName exactly. Before assigning, it checks the boxed type: int fields need a
        /// boxed int and Addr and Result fields need a boxed uint. Each assignment or rejection is
        /// written to the console. The caller gets only the filled object back, never a failure
        /// flag.
        /// </summary>
        public static PanelTest_Config_Type GetPanelSettings(Dictionary<string, ParamStream> panelTestVariables)
        {
            PanelTest_Config_Type Config;
            // Fields with no matching, correctly typed parameter keep the values the new config
            // object starts with.
            Config = new PanelTest_Config_Type();

            // Each entry is tested against every name in turn, because the checks are independent
            // ifs. If two entries share the same ParamOriginalName, the one enumerated last
            // overwrites the earlier one.
            foreach (KeyValuePair<string, ParamStream> keyValue in panelTestVariables)
            {
                // Matching uses ParamOriginalName, not the dictionary key, and is exact and
                // case-sensitive. Names with spaces, such as this one, must match including the
                // space.
                if (keyValue.Value.ParamOriginalName.Equals("Delay Offset"))
                {
                    // The is test checks the exact boxed type. A boxed long, short or uint holding
                    // the same number fails here and goes to the else branch.
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.DelayOffset = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        // A type mismatch leaves the field unchanged and only logs the actual
                        // runtime type name. Processing then continues with the remaining names.
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The driving and amplifier settings that follow use the same pattern: an exact
                // name and a boxed int are both required for the field to be set.
                if (keyValue.Value.ParamOriginalName.Equals("Driving_Frequency"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Driving_Frequency = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Pre_Amp_CF"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Pre_Amp_CF = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The two gain parameters are also named with spaces ("First Gain", "Second
                // Gain"), unlike the underscore names around them.
                if (keyValue.Value.ParamOriginalName.Equals("First Gain"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.First_Gain = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Second Gain"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Second_Gain = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The two Vcm mode values are separate int fields, one for the driving side and
                // one for the sensing side.
                if (keyValue.Value.ParamOriginalName.Equals("Driving_Vcm_Mode"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Driving_Vcm_Mode = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }

                if (keyValue.Value.ParamOriginalName.Equals("Sensing_Vcm_Mode"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Sensing_Vcm_Mode = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }

                // These eight index parameters use the same names GetOrderInfos looks for after
                // prefix removal. Here they are found by ParamOriginalName and stored as flat
                // fields, not as OrderingIdx pairs.
                if (keyValue.Value.ParamOriginalName.Equals("Start_Driving_Half_0"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Start_Driving_Half_0 = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("End_Driving_Half_0"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.End_Driving_Half_0 = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Start_Driving_Half_1"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Start_Driving_Half_1 = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("End_Driving_Half_1"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.End_Driving_Half_1 = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }

                // The sensing-half indexes follow the same exact-name, boxed-int rule as the
                // driving halves above.
                if (keyValue.Value.ParamOriginalName.Equals("Start_Sensing_Half_0"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Start_Sensing_Half_0 = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("End_Sensing_Half_0"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.End_Sensing_Half_0 = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Start_Sensing_Half_1"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Start_Sensing_Half_1 = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("End_Sensing_Half_1"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.End_Sensing_Half_1 = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }

                // The line counts are plain int fields. They are not checked against the start and
                // end indexes read above.
                if (keyValue.Value.ParamOriginalName.Equals("Driving_Num"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Driving_Num = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Sensing_Num"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Sensing_Num = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // Address parameters from here on require a boxed uint. An int-typed value with
                // the same number is rejected and logged, and the field keeps its initial value.
                if (keyValue.Value.ParamOriginalName.Equals("AddrBase_Frame16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_Frame16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The names in this group start with "AddrBase_". Later address names use
                // "Addr_Base_", and each name must match exactly as written.
                if (keyValue.Value.ParamOriginalName.Equals("AddrBase_tmp16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_tmp16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("AddrBase_tmp32"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_tmp32 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("AddrBase_Signal16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_Signal16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("AddrBase_Reference16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_Reference16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The jitter and range base addresses use the "Addr_Base_" spelling, and that
                // spelling is what the parameter's original name must contain.
                if (keyValue.Value.ParamOriginalName.Equals("Addr_Base_JitterMin16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_JitterMin16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Addr_Base_JitterMax16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_JitterMax16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Addr_Base_Range16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_Range16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The parameter named AddrBase_ResultNodeMap fills the Addr_Base_Result8 field, so
                // the parameter name and the field name differ here.
                if (keyValue.Value.ParamOriginalName.Equals("AddrBase_ResultNodeMap"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_Result8 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // Result and ResultNearFar are also read as boxed uint values, like the addresses.
                if (keyValue.Value.ParamOriginalName.Equals("Result"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Result = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("ResultNearFar"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.ResultNearFar = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The sensing count values go back to requiring a boxed int.
                if (keyValue.Value.ParamOriginalName.Equals("Sensing_Count_Signal"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Sensing_Count_Signal = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Sensing_Count_Jitter"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Sensing_Count_Jitter = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }

                // The near and far Tx line values are int fields set only when the matching name
                // carries a boxed int.
                if (keyValue.Value.ParamOriginalName.Equals("Tx_Line_Near"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Tx_Line_Near = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Tx_Line_Far"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Tx_Line_Far = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The four error-range settings are int fields. No range check is applied here, so
                // any int value is stored as given.
                if (keyValue.Value.ParamOriginalName.Equals("Err_Range_Of_OpenShort"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Err_Range_Of_OpenShort = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Err_Range_Of_Offset"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Err_Range_Of_Offset = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Err_Range_Of_Jitter"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Err_Range_Of_Jitter = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Err_Range_Of_Resistance"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Err_Range_Of_Resistance = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // This address sits among int settings but still requires a boxed uint.
                if (keyValue.Value.ParamOriginalName.Equals("Addr_Base_Offset16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_Offset16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }

                // The detection switches and their threshold are int fields and follow the same
                // int type check.
                if (keyValue.Value.ParamOriginalName.Equals("AdvancedShortDetection"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.AdvancedShortDetection = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("GndShortSelfDetection"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.GndShortSelfDetection = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("AdvancedShortDetectionThreshold"))
                {
                    if (keyValue.Value.objVal is int)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.AdvancedShortDetectionThreshold = (int)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                // The last three entries are addresses again and need boxed uint values under
                // their "Addr_Base_" names.
                if (keyValue.Value.ParamOriginalName.Equals("Addr_Base_Self16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_Self16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Addr_Base_Result16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_Result16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
                if (keyValue.Value.ParamOriginalName.Equals("Addr_Base_FullRange16"))
                {
                    if (keyValue.Value.objVal is uint)
                    {
                        Console.WriteLine("[" + keyValue.Value.ParamOriginalName + "] Set OK : Type is : " + keyValue.Value.objVal.GetType().Name);
                        Config.Addr_Base_FullRange16 = (uint)keyValue.Value.objVal;
                    }
                    else
                    {
                        Console.WriteLine("[ F A I L ] ----> [" + keyValue.Value.ParamOriginalName + "] : Set Fail,, Because -> Type is : " + keyValue.Value.objVal.GetType().Name);
                    }
                }
            }

            // The caller cannot tell which fields were set. Rejections and missing names show up
            // only in the console log and as unchanged initial values.
            return Config;
        }
    }
}
