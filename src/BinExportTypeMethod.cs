/*
 * Translates ParamBinExportType values to the display strings shown in a selection list and back,
 * using SectionConverter as the only mapping. getStringList builds the list from the enum values
 * that have an entry, and getStringToType turns a chosen string back into its type.
 * getDefaultIndex finds where DefalutType sits in that list. With the current dictionary the list
 * holds just "Binary Merge", and its index 0 is the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    public static class BinExportTypeMethod
    {
        public static readonly string BinaryFileNoneState = "Please, open binary file";


        private static readonly string TypeStr_Unknown = "Unknown";
        private static readonly string TypeStr_BinaryMerge = "Binary Merge";
        private static readonly string TypeStr_FirmwareRead = "Firmware Read";

        public static readonly ParamBinExportType DefalutType = ParamBinExportType.BinaryMerge;
        /// <summary>
        /// Only types present here appear in lists or convert in either direction; TypeStr_Unknown
        /// and TypeStr_FirmwareRead have no entry, so their strings map back to Unknown.
        /// </summary>
        private static readonly Dictionary<ParamBinExportType, string>
          SectionConverter = new Dictionary<ParamBinExportType, string>()
          {
            { ParamBinExportType.BinaryMerge, TypeStr_BinaryMerge }
          };


        /// <summary>
        /// Returns null for any type without a dictionary entry, including Unknown.
        /// </summary>
        public static string getTypeToString(ParamBinExportType type)
        {
            string setReturn = null;

            if (SectionConverter.ContainsKey(type) == true)
            {
                setReturn = SectionConverter[type];
            }

            return setReturn;
        }

        /// <summary>
        /// Uses an exact, case-sensitive comparison; a string with no match, or null, yields
        /// Unknown.
        /// </summary>
        public static ParamBinExportType getStringToType(string value)
        {
            ParamBinExportType setReturn = ParamBinExportType.Unknown;

            foreach (var item in SectionConverter)
            {
                if (item.Value == value)
                {
                    setReturn = item.Key;
                    break;
                }
            }

            return setReturn;
        }

        /// <summary>
        /// Falls back to 0 when DefalutType is not in the list, which then selects the first listed
        /// entry.
        /// </summary>
        public static int getDefaultIndex()
        {
            int setReturn = 0;

            List<string> typeList = BinExportTypeMethod.getStringList();

            for (int i = 0; i < typeList.Count; i++)
            {
                if (BinExportTypeMethod.getStringToType(typeList.ToArray()[i]) == BinExportTypeMethod.DefalutType)
                {
                    setReturn = i;
                    break;
                }
            }

            return setReturn;
        }

        public static ParamBinExportType getDefault()
        {
            return BinExportTypeMethod.DefalutType;
        }

        public static List<string> getStringList()
        {
            var typeArray = Enum.GetValues(typeof(ParamBinExportType));

            List<string> _returnList = new List<string>();
            _returnList.Clear();

            foreach (ParamBinExportType item in typeArray)
            {
                // convVal is null for every value missing from SectionConverter, so only
                // registered types are listed, in the order Enum.GetValues returns them.
                var convVal = getTypeToString(item);

                // Unknown은 사용 안해요~
                if(convVal != null && item != ParamBinExportType.Unknown)
                {
                    _returnList.Add(convVal);
                }

            }

            return _returnList;
        }
    }
}
