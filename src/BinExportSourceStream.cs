/*
 * Parses a firmware image through DownloadBin_Parsing and keeps the parse result alongside its own
 * copy of the raw bytes and the source path.
 */
using System;

namespace Main_App
{
    public class BinExportSourceStream
    {
        public BinParsingStream ParsedStream { get; set; }
        public byte[] BinRawData { get; set; }
        public string BinPath { get; set; }

        public BinExportSourceStream(byte[] raw, string binPath)
        {
            var parsing = new DownloadBin_Parsing();
            this.ParsedStream = parsing.AppBinary_Parsing(raw, false);

            this.BinRawData = new byte[raw.Length];
            Buffer.BlockCopy(raw, 0, this.BinRawData, 0, raw.Length);

            this.BinPath = binPath;
        }
    }
}
