/*
 * Decodes a fixed-layout application version record of at most 57 bytes into display strings and
 * joins them into VersionInfoString. The IDX_ and BYTE_LENGTH_ constants chain each field's offset
 * from the previous one, so the last field, compile time, ends at 0x25 + 20 = 57, which is why the
 * constructor rejects longer input. The constructor runs one converter per field, and each
 * converter copies its own slice before decoding it; the two hex converters share
 * HexNibbleToString_withZeroRemove. The two reserved ranges are never decoded. The field strings,
 * Result and VersionInfoString are all filled during construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    public class ApplicationVersionInfo
    {
        /// <summary>
        /// Each IDX_ is the previous IDX_ plus its BYTE_LENGTH_, so changing one length shifts
        /// every later field and also moves the 57-byte limit checked in the constructor.
        /// </summary>
        public const int BYTE_LENGTH_FIXED_ID = 10;
        public const int IDX_FIXED_ID = 0x0000;

        public const int BYTE_LENGTH_RESERVED_A = 4;
        public const int IDX_RESERVED_A = IDX_FIXED_ID + BYTE_LENGTH_FIXED_ID;          // 0x0000 + 10  = 0x000A

        public const int BYTE_LENGTH_CHIP_COUNT = 1;
        public const int IDX_CHIP_COUNT = IDX_RESERVED_A + BYTE_LENGTH_RESERVED_A;      // 0x000A + 4   = 0x000E

        public const int BYTE_LENGTH_CHIP_INDEX = 1;
        public const int IDX_CHIP_INDEX = IDX_CHIP_COUNT + BYTE_LENGTH_CHIP_COUNT;      // 0x000E + 1   = 0x000F

        public const int BYTE_LENGTH_CUSTOM_CODE = 4;
        public const int IDX_CUSTOM_CODE = IDX_CHIP_INDEX + BYTE_LENGTH_CHIP_INDEX;     // 0x000F + 1   = 0x0010

        public const int BYTE_LENGTH_PROJECT_ID = 1;
        public const int IDX_PROJECT_ID = IDX_CUSTOM_CODE + BYTE_LENGTH_CUSTOM_CODE;    // 0x0010 + 4   = 0x0014

        public const int BYTE_LENGTH_TSP_SIZE = 2;
        public const int IDX_TSP_SIZE = IDX_PROJECT_ID + BYTE_LENGTH_PROJECT_ID;        // 0x0014 + 1   = 0x0015

        public const int BYTE_LENGTH_FW_VERSION = 2;
        public const int IDX_FW_VERSION = IDX_TSP_SIZE + BYTE_LENGTH_TSP_SIZE;          // 0x0015 + 2   = 0x0017

        public const int BYTE_LENGTH_BASE_FW_VERSION = 11;
        public const int IDX_BASE_FW_VERSION = IDX_FW_VERSION + BYTE_LENGTH_FW_VERSION; // 0x0017 + 2   = 0x0019

        public const int BYTE_LENGTH_RESERVED_B = 1;
        public const int IDX_RESERVED_B = IDX_BASE_FW_VERSION + BYTE_LENGTH_BASE_FW_VERSION; // 0x0019 + 11  = 0x0024

        public const int BYTE_LENGTH_COMPILE_TIME = 20;
        public const int IDX_COMPILE_TIME = IDX_RESERVED_B + BYTE_LENGTH_RESERVED_B;    // 0x0024 + 1   = 0x0025

        /// <summary>
        /// Underscore-joined summary built at the end of the constructor, for example C_3_12.3_V1.5
        /// when the custom code text is C, the project id is 3, the TSP size is 12.3 and the
        /// firmware is V1.5; ADMIN accounts get two more parts.
        /// </summary>
        public string VersionInfoString { get; set; }

        /// <summary>
        /// Success only when every field decodes, ERR_SizeOver for input over 57 bytes, and
        /// ERR_Unknown when a field fails or a slice copy throws.
        /// </summary>
        public VersionReadResult Result { get; set; }

        public string STR_FIXED_ID { get; set; }
        public string STR_CHIP_COUNT { get; set; }
        public string STR_CHIP_INDEX { get; set; }
        public string STR_CUSTOM_CODE { get; set; }
        public string STR_PROJECT_ID { get; set; }
        public string STR_TSP_SIZE { get; set; }
        public string STR_FW_VERSION { get; set; }
        public string STR_BASE_FW_VERSION { get; set; }
        public string STR_COMPILE_TIME { get; set; }


        private DataParserClass DataParsing = new DataParserClass();

        public ApplicationVersionInfo(byte[] srcArray, UserAccount account)
        {
            DataParsing = new DataParserClass();
            Result = VersionReadResult.ERR_Unknown;

            // Input longer than the layout is rejected before any field is read, leaving every
            // STR_ property null; string concatenation treats null as empty, so VersionInfoString
            // still gets its underscores.
            if (srcArray.Length > (57))
            {
                Result = VersionReadResult.ERR_SizeOver;
            }
            else
            {
                // Input shorter than 57 bytes makes a converter's Buffer.BlockCopy throw, which
                // lands in the catch below and clears every field even if earlier ones decoded;
                // Result then stays ERR_Unknown.
                try
                {
                    // count records how many fields failed to decode. Result is set to Success
                    // only when every field decodes; otherwise it stays ERR_Unknown.
                    int count = 0;

                    string tmp_fixedId = "";
                    if (!Convert_ByteToString(srcArray, IDX_FIXED_ID, BYTE_LENGTH_FIXED_ID, out tmp_fixedId))
                    {
                        count++;
                    }
                    STR_FIXED_ID = tmp_fixedId;

                    string tmp_chipCount = "";
                    // Chip count, chip index and project id are single bytes shown in decimal, so
                    // 0x0A becomes 10.
                    if (!Convert_SingleByteToString(srcArray, IDX_CHIP_COUNT, BYTE_LENGTH_CHIP_COUNT, out tmp_chipCount))
                    {
                        count++;
                    }
                    STR_CHIP_COUNT = tmp_chipCount;

                    string tmp_chipIndex = "";
                    if (!Convert_SingleByteToString(srcArray, IDX_CHIP_INDEX, BYTE_LENGTH_CHIP_INDEX, out tmp_chipIndex))
                    {
                        count++;
                    }
                    STR_CHIP_INDEX = tmp_chipIndex;


                    string tmp_customCode = "";
                    if (Convert_ByteToString(srcArray, IDX_CUSTOM_CODE, BYTE_LENGTH_CUSTOM_CODE, out tmp_customCode) == false)
                    {
                        count++;
                    }
                    STR_CUSTOM_CODE = tmp_customCode;

                    string tmp_projectId = "";
                    if (!Convert_SingleByteToString(srcArray, IDX_PROJECT_ID, BYTE_LENGTH_PROJECT_ID, out tmp_projectId))
                    {
                        count++;
                    }
                    STR_PROJECT_ID = tmp_projectId;


                    string tmp_tspSize = "";
                    if (Convert_ByteToTSPSizeString(srcArray, IDX_TSP_SIZE, BYTE_LENGTH_TSP_SIZE, out tmp_tspSize) == false)
                    {
                        count++;
                    }
                    STR_TSP_SIZE = tmp_tspSize;

                    string tmp_fwVersion = "";
                    if (!Convert_ByteToFWVersionString(srcArray, IDX_FW_VERSION, BYTE_LENGTH_FW_VERSION, out tmp_fwVersion))
                    {
                        count++;
                    }
                    STR_FW_VERSION = tmp_fwVersion;



                    string tmp_baseFwVersion = "";
                    if (!Convert_ByteToString(srcArray, IDX_BASE_FW_VERSION, BYTE_LENGTH_BASE_FW_VERSION, out tmp_baseFwVersion))
                    {
                        count++;
                    }
                    STR_BASE_FW_VERSION = tmp_baseFwVersion;


                    string tmp_compileTime = "";
                    if (Convert_ByteToString(srcArray, IDX_COMPILE_TIME, BYTE_LENGTH_COMPILE_TIME, out tmp_compileTime) == false)
                    {
                        count++;
                    }
                    STR_COMPILE_TIME = tmp_compileTime;


                    if (count > 0)
                    {
                        Result = VersionReadResult.ERR_Unknown;
                    }
                    else
                    {
                        Result = VersionReadResult.Success;
                    }
                }
                catch
                {
                    // Clearing to empty strings means no field keeps a value decoded before the
                    // failure, and the join below sees only blanks.
                    STR_FIXED_ID = "";
                    STR_CHIP_COUNT = "";
                    STR_CHIP_INDEX = "";
                    STR_CUSTOM_CODE = "";
                    STR_PROJECT_ID = "";
                    STR_TSP_SIZE = "";
                    STR_FW_VERSION = "";
                    STR_BASE_FW_VERSION = "";
                    STR_COMPILE_TIME = "";
                }
            }


            // The join runs on every path that finishes the constructor, including size overflow
            // and caught failures, so VersionInfoString is never null after construction.
            VersionInfoString = "";

            VersionInfoString += STR_CUSTOM_CODE;
            VersionInfoString += "_";
            VersionInfoString += STR_PROJECT_ID;
            VersionInfoString += "_";
            VersionInfoString += STR_TSP_SIZE;
            VersionInfoString += "_";
            VersionInfoString += STR_FW_VERSION;

            // Only ADMIN, the lowest account in enum order, sees the base firmware version,
            // prefixed with "B", and the compile time.
            if(account <= UserAccount.ADMIN)
            {
				VersionInfoString += "_";
				VersionInfoString += "B" + STR_BASE_FW_VERSION;
				VersionInfoString += "_";
				VersionInfoString += STR_COMPILE_TIME;
			}


        }

        /// <summary>
        /// Reads the two-byte slice as a number through ParsingByteToUint32 with HWORD, then
        /// formats bits 4 to 15 as the integer part and the lowest nibble as the fraction, both in
        /// hex with leading zeros dropped. A value of 0x0123 gives 12.3, and 0x0000 gives 0.0.
        /// </summary>
        private bool Convert_ByteToTSPSizeString(byte[] src, int startIdx, int length, out string outputStr)
        {
            bool validData = false;

            byte[] subArray = new byte[length];
            // The copy sits outside the try, so a slice past the end of src throws to the caller
            // instead of returning false.
            Buffer.BlockCopy(src, startIdx, subArray, 0, length);

            string resultStr = "";

            try
            {
                uint regValue = DataParsing.ParsingByteToUint32(subArray, NumberOfBytes.HWORD);

                uint x_nib_3 = (regValue >> 4) & 0x0FFF;
                uint y_nib_0 = (regValue >> 0) & 0x000F;

                string x_strVal = HexNibbleToString_withZeroRemove(x_nib_3);
                string y_strVal = HexNibbleToString_withZeroRemove(y_nib_0);

                resultStr = "";
                // An all-zero part strips to an empty string and is written as 0, so the result is
                // never empty and validData is true whenever no exception occurs.
                resultStr += (string.IsNullOrEmpty(x_strVal) ? "0" : x_strVal);
                resultStr += ".";
                resultStr += (string.IsNullOrEmpty(y_strVal) ? "0" : y_strVal);
                
                if(!string.IsNullOrEmpty(resultStr) )
                {
                    validData = true;
                }
                else
                {
                    validData = false;
                }

                outputStr = resultStr;
            }
            catch
            {
                validData = false;
                outputStr = "";
            }

            return validData;
        }


        /// <summary>
        /// Formats the two-byte value as V, then the high byte and the low byte in hex with leading
        /// zeros dropped, joined by a dot: 0x0105 gives V1.5, 0x0A10 gives VA.10 and 0x0000 gives
        /// V0.0.
        /// </summary>
        private bool Convert_ByteToFWVersionString(byte[] src, int startIdx, int length, out string outputStr)
        {
            bool validData = false;

            byte[] subArray = new byte[length];
            Buffer.BlockCopy(src, startIdx, subArray, 0, length);

            string resultStr = "";

            try
            {
                uint regValue = DataParsing.ParsingByteToUint32(subArray, NumberOfBytes.HWORD);

                uint x_nib_2_to_1 = (regValue >> 8) & 0x00FF;
                uint y_nib_1_to_0 = (regValue >> 0) & 0x00FF;

                string x_strVal = HexNibbleToString_withZeroRemove(x_nib_2_to_1);
                string y_strVal = HexNibbleToString_withZeroRemove(y_nib_1_to_0);

                resultStr = "V";
                resultStr += (string.IsNullOrEmpty(x_strVal) ? "0" : x_strVal);
                resultStr += ".";
                resultStr += (string.IsNullOrEmpty(y_strVal) ? "0" : y_strVal);

                if (!string.IsNullOrEmpty(resultStr))
                {
                    validData = true;
                }
                else
                {
                    validData = false;
                }

                outputStr = resultStr;
            }
            catch
            {
                validData = false;
                outputStr = "";
            }

            return validData;
        }


        /// <summary>
        /// Decodes the slice to text with ParsingByteToString and reports success only when that
        /// text is non-empty; as with the other converters, the copy throws to the caller if the
        /// slice runs past src.
        /// </summary>
        private bool Convert_ByteToString(byte[] src, int startIdx, int length, out string outputStr)
        {
            bool validData = false;

            byte[] subArray = new byte[length];
            Buffer.BlockCopy(src, startIdx, subArray, 0, length);

            try
            {
                string outStr = DataParsing.ParsingByteToString(subArray);
                if (!string.IsNullOrEmpty(outStr))
                {
                    validData = true;
                }
                else
                {
                    validData = false;
                }

                outputStr = outStr;
            }
            catch
            {
                validData = false;
                outputStr = "";
            }

            return validData;
        }

        /// <summary>
        /// Uses only the first byte of the slice and writes it in decimal; ToString on an int is
        /// never empty, so this returns true whenever the copy succeeds.
        /// </summary>
        private bool Convert_SingleByteToString(byte[] src, int startIdx, int length, out string outputStr)
        {
            bool validData = false;

            byte[] subArray = new byte[length];
            Buffer.BlockCopy(src, startIdx, subArray, 0, length);

            try
            {
                int byteVal = subArray[0];
                string outStr = byteVal.ToString();

                if (!string.IsNullOrEmpty(outStr))
                {
                    validData = true;
                }
                else
                {
                    validData = false;
                }

                outputStr = outStr;
            }
            catch
            {
                validData = false;
                outputStr = "";
            }

            return validData;
        }


        /// <summary>
        /// Writes the 32-bit value as eight hex digits, most significant first, by shifting each
        /// nibble to the top and then down to bits 0 to 3, then keeps the digits from the first
        /// non-zero one on. 0x012 gives 00000012 and then 12; zero gives an empty string, which the
        /// callers replace with 0.
        /// </summary>
        private string HexNibbleToString_withZeroRemove(uint sourceValue)
        {
            List<string> msgList = new List<string>();
            msgList.Clear();

            string retStr = "";
			try
			{
				for (int i = 0; i < 8; i++)
				{
					uint sliced = (sourceValue << (i * 4));

					sliced = (sliced & 0xF0000000);
					sliced = (sliced >> 28);
					sliced = (sliced & 0x0F);

					msgList.Add(string.Format("{0:X}", sliced));
				}

				retStr = "";
				bool checkFirstNonZeroDig = false;
				for (int x = 0; x < msgList.Count; x++)
				{
					if (msgList.ToArray()[x] != "0")
					{
						checkFirstNonZeroDig = true;
					}

					if (checkFirstNonZeroDig)
					{
						retStr += msgList.ToArray()[x];
					}
				}

			}
			catch
			{
				retStr = "";
			}
			return retStr;
        }

		/// <summary>
		/// Drops leading '0' characters and keeps the rest, including later zeros: 00105 becomes
		/// 105 and 000 becomes an empty string.
		/// </summary>
		private string ZeroHeadRemove(string orgSrc)
		{
			string output = "";
			bool checkNonZero = false;
			for (int i = 0; i < orgSrc.Length; i++)
			{
				if (orgSrc.ToCharArray()[i] != '0')
				{
					checkNonZero = true;
				}

				if (checkNonZero)
				{
					output += orgSrc.ToCharArray()[i].ToString();
				}
			}

			return output;
		}
	}
}
