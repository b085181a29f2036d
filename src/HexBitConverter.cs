/*
 * Converts between a 32-bit unsigned value and per-bit states. GetBitState and GetBitResults read
 * bits by shifting right and masking with 1. GetPickerToHex rebuilds a value by OR-ing 1 <<
 * BitIndex for each set picker item, and DebugView_PickerPropList prints the items to the console.
 * The functions keep no state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;


namespace Main_App
{
    public static class HexBitConverter
    {
        public static bool GetBitState(UInt32 hex_val, int bitCnt)
        {
            UInt32 bitCheckVal = (hex_val >> bitCnt) & 1;

            bool result = false;

            if (bitCheckVal != 0)
                result = true;

            return result;

        }

        /// <summary>
        /// Returns a new dictionary keyed 0 to maxCount - 1, and a maxCount of 0 or less gives an
        /// empty one. Example: sourceValue 5 with maxCount 4 gives {0:true, 1:false, 2:true,
        /// 3:false}.
        /// </summary>
        public static Dictionary<int, bool> GetBitResults(UInt32 sourceValue, int maxCount)
        {
            Dictionary<int, bool> retBitDictionary = new Dictionary<int, bool>();
            retBitDictionary.Clear();

            for (int i = 0; i < maxCount; i++)
            {
                UInt32 bitCheckVal = (sourceValue >> i) & 1;
                bool bitState = false;

                if (bitCheckVal != 0)
                    bitState = true;

                retBitDictionary.Add(i, bitState);
            }

            return new Dictionary<int, bool>(retBitDictionary);
        }

        

        /// <summary>
        /// List order does not matter because each item sets only its own bit. Unset items leave
        /// their bit at 0, so an empty list gives 0.
        /// </summary>
        public static uint GetPickerToHex(List<HexBitPickerProp> checkList)
        {
            uint resultHex = 0;

            foreach (HexBitPickerProp item in checkList)
            {
                uint targetHex = (uint)1 << item.BitIndex;

                if (item.IsBitSet)
                    resultHex = resultHex | targetHex;
            }

            return resultHex;
        }


        public static void DebugView_PickerPropList(List<HexBitPickerProp> list)
        {
            string displayMessage = "";

            foreach (HexBitPickerProp item in list)
            {
                string debugStr = "";
                debugStr += "[";
                // Each item becomes an entry such as "[03:T] / ", with the index padded to two
                // digits and the flag cut to T or F.
                debugStr += string.Format("{0:D02}:", item.BitIndex);
                debugStr += item.IsBitSet.ToString().ToUpper().Substring(0, 1);
                debugStr += "] / ";
                displayMessage += debugStr;
            }
            Console.WriteLine("BitInformation >> " + displayMessage);
        }
    }
}
