/*
 * Splits a bootloader version record of at most 32 bytes into an 8-byte header text, three ASCII
 * digit bytes for major, minor and revision, and a 21-byte tail text, then joins them into
 * VersionInfoString. Each part is copied into its own array and checked with CheckByteToString
 * before it is decoded; a failed check blanks that part and sets an error Result. An exception
 * from a short input is caught and leaves placeholder values, so the size-over path is the only
 * one that returns without building the string.
 */
using System;

namespace Main_App
{
    public class BootloaderVersionInfo
    {

        private DataParserClass dataParser;

        public byte[] SourceStream { get; set; }

        // HEADER PART
        private const int HeaderByteSize = 8;
        public string HeaderString { get; set; }
        public byte[] HeaderSrcArray { get; set; }
        // VERSION PART
        public string Ver_Major { get; set; }
        public string Ver_Minor { get; set; }
        public string Ver_Revision { get; set; }
        private const int VerByteSize = 3;
        public byte[] VersionSrcArray { get; set; }
        //: TAIL ~ DATE AND TIME
        private const int TailByteSize = 21;
        public string TailString { get; set; }
        public byte[] TailSrcArray { get; set; }

        // WHOLE STRING ASSEMBLING
        public string VersionInfoString { get; set; }

        public VersionReadResult Result { get; set; }

        public BootloaderVersionInfo(byte[] srcArray, UserAccount account)
        {
            dataParser = new DataParserClass();
            Result = VersionReadResult.ERR_Unknown;

            // 8 + 3 + 21 = 32, the full record size; on rejection the constructor returns early,
            // so VersionInfoString and the part strings stay null.
            if (srcArray.Length > 32)
            {
                Result = VersionReadResult.ERR_SizeOver;
                return;
            }
            else
            {
                dataParser.ParsingByteToString(srcArray);
            }

            // Keeps its own copy of the input, so later changes to the caller's array do not reach
            // SourceStream.
            SourceStream = new byte[srcArray.Length];
            Buffer.BlockCopy(srcArray, 0, SourceStream, 0, srcArray.Length);

            try
            {
                // Shorter inputs make one of the BlockCopy calls throw; the catch at the end then
                // sets the part strings to empty or a dash so the join below still works.
                HeaderSrcArray = new byte[HeaderByteSize];
                Buffer.BlockCopy(srcArray, 0, HeaderSrcArray, 0, HeaderByteSize);

                if (dataParser.CheckByteToString(HeaderSrcArray))
                {
                    HeaderString = dataParser.ParsingByteToString(HeaderSrcArray);
                }
                else
                {
                    HeaderString = "";
                    Result = VersionReadResult.ERR_Header;
                }

                VersionSrcArray = new byte[VerByteSize];
                Buffer.BlockCopy(srcArray, HeaderByteSize, VersionSrcArray, 0, VerByteSize);

                if (dataParser.CheckByteToString(VersionSrcArray))
                {
                    byte majorSrc = (VersionSrcArray.Length >= 1) ? VersionSrcArray[0] : (byte)0x2D;
                    byte minorSrc = (VersionSrcArray.Length >= 2) ? VersionSrcArray[1] : (byte)0x2D;
                    byte revisionSrc = (VersionSrcArray.Length >= 3) ? VersionSrcArray[2] : (byte)0x2D;

                    // A byte outside ASCII 0 to 9 is replaced with 0x2D, the ASCII hyphen, so a
                    // bad digit shows as a dash while the parse goes on.
                    majorSrc = (AsciiNumberCheck(majorSrc)) ? majorSrc : (byte)0x2D;
                    minorSrc = (AsciiNumberCheck(minorSrc)) ? minorSrc : (byte)0x2D;
                    revisionSrc = (AsciiNumberCheck(revisionSrc)) ? revisionSrc : (byte)0x2D;

                    string tmp_Ver_Major = "";
                    string tmp_Ver_Minor = "";
                    string tmp_Ver_Revision = "";

                    // validCount starts at the number of version bytes and drops by one after each
                    // finished conversion, so inside the catch it equals how many conversions did
                    // not finish: a failure on the minor byte leaves 2 and marks minor and
                    // revision as dashes while keeping major.
                    int validCount = VerByteSize;

                    try
                    {
                        tmp_Ver_Major = dataParser.ValueToString(majorSrc, NumberBase.ASCII, Sign.Unsigned, NumberOfBytes.BYTE);
                        validCount = (validCount >= 1) ? validCount - 1 : 0;
                        tmp_Ver_Minor = dataParser.ValueToString(minorSrc, NumberBase.ASCII, Sign.Unsigned, NumberOfBytes.BYTE);
                        validCount = (validCount >= 1) ? validCount - 1 : 0;
                        tmp_Ver_Revision = dataParser.ValueToString(revisionSrc, NumberBase.ASCII, Sign.Unsigned, NumberOfBytes.BYTE);
                        validCount = (validCount >= 1) ? validCount - 1 : 0;
                    }
                    catch
                    {
                        if (validCount >= 1) { tmp_Ver_Revision = "-"; }
                        if (validCount >= 2) { tmp_Ver_Minor = "-"; }
                        if (validCount >= 3) { tmp_Ver_Major = "-"; }
                    }

                    // Empty conversion results are also shown as a dash, so no version part is
                    // left empty.
                    if (string.IsNullOrEmpty(tmp_Ver_Major)) { tmp_Ver_Major = "-"; }
                    if (string.IsNullOrEmpty(tmp_Ver_Minor)) { tmp_Ver_Minor = "-"; }
                    if (string.IsNullOrEmpty(tmp_Ver_Revision)) { tmp_Ver_Revision = "-"; }

                    Ver_Major = tmp_Ver_Major;
                    Ver_Minor = tmp_Ver_Minor;
                    Ver_Revision = tmp_Ver_Revision;
                }
                else
                {
                    Ver_Major = "-";
                    Ver_Minor = "-";
                    Ver_Revision = "-";
                    Result = VersionReadResult.ERR_Version;
                }

                TailSrcArray = new byte[TailByteSize];
                Buffer.BlockCopy(srcArray, HeaderByteSize + VerByteSize, TailSrcArray, 0, TailByteSize);

                if (dataParser.CheckByteToString(TailSrcArray))
                {
                    TailString = dataParser.ParsingByteToString(TailSrcArray);
                    Result = VersionReadResult.Success;
                }
                else
                {
                    TailString = "";
                    Result = VersionReadResult.ERR_Tail;
                }
            }
            catch
            {
                HeaderString = "";
                Ver_Major = "-";
                Ver_Minor = "-";
                Ver_Revision = "-";
                TailString = "";
            }


            VersionInfoString = "";

            VersionInfoString += HeaderString;
            VersionInfoString += "_V";
            // If the header text is H and the three bytes convert to 1, 2 and 3, this yields
            // H_V1.2.3; every path reaching this line has set all three version parts, so none is
            // null here.
            VersionInfoString += Ver_Major.ToString() + ".";
            VersionInfoString += Ver_Minor.ToString() + ".";
            VersionInfoString += Ver_Revision.ToString();

            // Only ADMIN, the lowest account in enum order, also gets the tail text; others see only
            // the header and version.
            if (account <= UserAccount.ADMIN)
            {
                // The tail is appended straight after the revision with no separator.
                VersionInfoString += TailString;
            }
        }

        /// <summary>
        /// True only for bytes 0x30 to 0x39, the ASCII digits 0 to 9.
        /// </summary>
        private bool AsciiNumberCheck(byte src)
        {
            if ((src >= 0x30) && (src <= 0x39))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
