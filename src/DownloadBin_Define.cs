/*
 * Holds a firmware image, its write list and the location of its store-parameter data, all built
 * by parsing the image once at construction. GeneratedBinInfos copies the input bytes, runs
 * DownloadBin_Parsing.AppBinary_Parsing on the copy, and keeps the parsed write entries plus a
 * clone of the parser's StoreParamInsertInfo. StoreParamInsertInfo walks the descriptor's table
 * entries to find where the store-parameter table and the checksum table start and how long each
 * is. Both Clone methods rebuild the object through its constructor, then overwrite fields with
 * the source's values.
 */
using System;
using System.Windows;
using System.Security.Permissions;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Main_App
{
    //중요함
    [Serializable]
    public class GeneratedBinInfos : ICloneable
    {
        /// <summary>
        /// Private copy of the input image, so later changes to the caller's array do not reach it.
        /// </summary>
        public byte[] BinSource_Firmware { get; set; }
        public List<BinWrite_info> BinSource_FirmwareWrite_Infos { get; set; }

        public byte[] BinSource_StoreParam { get; set; }
        public byte[] GeneratedBin { get; set; }
        public StoreParamInsertInfo ParamInsertInfos { get; set; } 

        /// <summary>
        /// Every field starts null. With a null binSource the object stays empty and no parsing
        /// happens.
        /// </summary>
        public GeneratedBinInfos(byte[] binSource)
        {
            BinSource_Firmware = null;
            BinSource_FirmwareWrite_Infos = null;
            BinSource_StoreParam = null;
            ParamInsertInfos = null;
            GeneratedBin = null;

            if (binSource != null)
            {
                // Copied first so the parser works on this object's own buffer.
                BinSource_Firmware = new byte[binSource.Length];
                System.Buffer.BlockCopy(binSource, 0, BinSource_Firmware, 0, binSource.Length);

                BinSource_FirmwareWrite_Infos = null;
                DownloadBin_Parsing parsing = new DownloadBin_Parsing();
                BinParsingStream parseStream = new BinParsingStream();
                parseStream = parsing.AppBinary_Parsing(BinSource_Firmware, false);

                // Any result other than NULL_INPUT still yields a list, which is empty when the
                // parser found no entries.
                if (parseStream.isResult != BinParsingResult.NULL_INPUT)
                {
                    BinSource_FirmwareWrite_Infos = new List<BinWrite_info>();
                    BinSource_FirmwareWrite_Infos.Clear();

                    if (parseStream.infoValues.Count > 0)
                    {
                        // A new List copied from the parser's, so adding or removing entries here
                        // leaves parseStream.infoValues unchanged.
                        BinSource_FirmwareWrite_Infos = new List<BinWrite_info>(parseStream.infoValues);
                    }

                    // Cloned from the parser so this object holds its own StoreParamInsertInfo.
                    // The `as` cast gives null if Clone returns another type.
                    ParamInsertInfos = parsing.ParamInsertInfo.Clone() as StoreParamInsertInfo;

                }
            }
      
        }
          public object Clone() 
        {

            // Passing the firmware bytes re-runs the full parse. Any field that is null in this
            // object keeps whatever that parse produced rather than becoming null.
            GeneratedBinInfos infoObj =  new GeneratedBinInfos(this.BinSource_Firmware);

            if (BinSource_FirmwareWrite_Infos != null)
            {
                // A new list holding the same elements replaces the freshly parsed one.
                infoObj.BinSource_FirmwareWrite_Infos = new List<BinWrite_info>(this.BinSource_FirmwareWrite_Infos);
            }

            // Byte arrays are copied element by element, so the clone shares no buffers with this
            // object.
            if( BinSource_StoreParam != null)
            {
                infoObj.BinSource_StoreParam = new byte[ BinSource_StoreParam.Length];
                System.Buffer.BlockCopy(BinSource_StoreParam, 0, infoObj.BinSource_StoreParam, 0, BinSource_StoreParam.Length);
            }


            if ( GeneratedBin != null)
            {
                infoObj.GeneratedBin = new byte[GeneratedBin.Length];
                System.Buffer.BlockCopy(GeneratedBin, 0, infoObj.GeneratedBin, 0, GeneratedBin.Length);
            }

            if (ParamInsertInfos != null)
            {
                infoObj.ParamInsertInfos = ParamInsertInfos.Clone() as StoreParamInsertInfo;
            }

            return infoObj;

        }
        
       

      

    }



    [Serializable]
    /// <summary>
    /// parameter 정보 
    /// </summary>
    public class StoreParamInsertInfo : ICloneable
    {
        public bool StoreValidCheck { get; set; }
        public int BinIndex_CheckSum { get; set; }
        public int BinSize_CheckSum { get; set; }
        public int BinIndex_StoreParam { get; set; }
        public int BinSize_StoreParam { get; set; }
        /// <summary>
        /// Descriptor the offsets were read from; Clone passes this same reference on.
        /// </summary>
        public AppBinDesc_Data BinDesc { get; set; }

        /// <summary>
        /// Scans every table entry. An entry counts only when both its length and source-address
        /// arrays are non-null and non-empty. If several entries share a type, the last one wins.
        /// </summary>
        public StoreParamInsertInfo(AppBinDesc_Data binDesc)
        {

            this.StoreValidCheck = false;
            this.BinIndex_CheckSum = 0;
            this.BinSize_CheckSum = 0;
            this.BinIndex_StoreParam = 0;
            this.BinSize_StoreParam = 0;

            try
            {
                BinDesc = binDesc;


                if (binDesc.Table_info.Length != 0)
                {
                    for (int loop = 0; loop < binDesc.Table_info.Length; loop++)
                    {
                        if (binDesc.Table_info[loop].tbl_length != null && binDesc.Table_info[loop].dataSrcAddr != null && binDesc.Table_info[loop].tbl_length.Length != 0 && binDesc.Table_info[loop].dataSrcAddr.Length != 0)
                        {

                            // BitConverter reads four bytes in the machine's byte order; an array
                            // shorter than 4 bytes throws and lands in the catch. Example: an
                            // APP_STORE_PARAM entry decoding to address 4096 and length 64 sets
                            // BinIndex_StoreParam = 4096 and BinSize_StoreParam = 64.
                            int dataSrcAddr = BitConverter.ToInt32(binDesc.Table_info[loop].dataSrcAddr, 0);
                            int tblLength = BitConverter.ToInt32(binDesc.Table_info[loop].tbl_length, 0);
                            BinaryTableType tableType = (BinaryTableType)binDesc.Table_info[loop].tbl_type[0];


                            if (tableType == BinaryTableType.APP_STORE_PARAM)
                            {
                                this.BinIndex_StoreParam = dataSrcAddr;
                                this.BinSize_StoreParam = tblLength;
                            }
                            else if (tableType == BinaryTableType.APP_CHECKSUM_DATA)
                            {
                                this.BinIndex_CheckSum = dataSrcAddr;
                                this.BinSize_CheckSum = tblLength;
                            }
                        }
                    }
                    // Valid only when both tables were found with a positive length. Finding just
                    // one leaves StoreValidCheck false.
                    if (this.BinSize_CheckSum > 0 && this.BinSize_StoreParam > 0)
                    {
                        this.StoreValidCheck = true;
                    }
                }

            }
            catch
            {
                // Any exception, including a null binDesc or an empty tbl_type, resets every
                // number to zero and the flag to false. BinDesc keeps the value assigned before
                // the throw.
                this.StoreValidCheck = false;
                this.BinIndex_CheckSum = 0;
                this.BinSize_CheckSum = 0;
                this.BinIndex_StoreParam = 0;
                this.BinSize_StoreParam = 0;
            }
        }
        public object Clone() {
            // The constructor re-scans the same descriptor, then the initializer copies the
            // current values over the scanned ones, so values changed after construction survive
            // cloning.
            return new StoreParamInsertInfo(this.BinDesc)
            {
                StoreValidCheck = this.StoreValidCheck,
                BinIndex_CheckSum = this.BinIndex_CheckSum,
                BinSize_CheckSum = this.BinSize_CheckSum,
                BinIndex_StoreParam = this.BinIndex_StoreParam,
                BinSize_StoreParam = this.BinSize_StoreParam
            };
        
        }

    }
}
