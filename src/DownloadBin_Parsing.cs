using System;
using System.Collections.Generic;

namespace Main_App
{
    /// <summary>
    /// Outcome of DownloadBin_Parsing.AppBinary_Parsing. NULL_INPUT is the refusal: nothing to
    /// write could be taken from the input.
    /// </summary>
    public enum BinParsingResult
    {
        NULL_INPUT = 0,
        ONLY_APPLICATION,
    }

    /// <summary>
    /// Result of AppBinary_Parsing: the outcome and one write section per table of the binary's
    /// description, in table order.
    /// </summary>
    public class BinParsingStream
    {
        public BinParsingResult isResult { get; set; } = BinParsingResult.NULL_INPUT;
        public List<BinWrite_info> infoValues { get; set; } = new List<BinWrite_info>();
    }

    /// <summary>
    /// File types the firmware open dialogs offer.
    /// </summary>
    public static class BinControlMethod
    {
        public static readonly string[] FileExtensions = { "bin" };
    }

    /// <summary>
    /// Parses an application binary by its description (AppFileParsing_Define.cs): the file info
    /// at 0, the table header at 64, a reserved block at 80 and, from 160, one 16-byte entry per
    /// table. Each entry gives the table type, where its data lies in the file (source index and
    /// length) and where it goes on the device (destination address).
    /// </summary>
    public class DownloadBin_Parsing
    {
        /// <summary>
        /// Where the store-parameter and checksum tables lie in the file; set by a successful
        /// AppBinary_Parsing, null before.
        /// </summary>
        public StoreParamInsertInfo ParamInsertInfo { get; private set; }

        /// <summary>
        /// Refuses (NULL_INPUT, no sections) a null or short input, a description without tables,
        /// and a table whose data does not lie inside the file.
        /// </summary>
        public BinParsingStream AppBinary_Parsing(byte[] source, bool DEBUG_MSG_ON)
        {
            BinParsingStream stream = new BinParsingStream();

            if (source == null || source.Length < AppBinBlock_Idx.BLK_IDX_TABLE_ADDR_INF)
            {
                return stream;
            }

            AppBinDesc_Data desc = new AppBinDesc_Data();

            int idx = AppBinBlock_Idx.BLK_IDX_FILE_INF;
            desc.File_Information.fixed_name = Slice(source, idx + AppDescIdx_File_info.IDX_FIXED_NAME, AppDescSize_File_info._fixedName);
            desc.File_Information.chip_count = Slice(source, idx + AppDescIdx_File_info.IDX_CHIP_COUNT, AppDescSize_File_info._chipCount);
            desc.File_Information.fixed_rsy = Slice(source, idx + AppDescIdx_File_info.IDX_FIXED_RSY, AppDescSize_File_info._fixedRsv);
            desc.File_Information.customer = Slice(source, idx + AppDescIdx_File_info.IDX_CUSTOMER, AppDescSize_File_info._customer);
            desc.File_Information.project_id = Slice(source, idx + AppDescIdx_File_info.IDX_PROJECET_ID, AppDescSize_File_info._projectId);
            desc.File_Information.tsp_size = Slice(source, idx + AppDescIdx_File_info.IDX_TSP_SIZE, AppDescSize_File_info._tspSize);
            desc.File_Information.fw_ver = Slice(source, idx + AppDescIdx_File_info.IDX_FW_VERSION, AppDescSize_File_info._fwVer);
            desc.File_Information.base_fw_type = Slice(source, idx + AppDescIdx_File_info.IDX_BASE_FW_TYPE, AppDescSize_File_info._baseFwType);
            desc.File_Information.base_fw_ver = Slice(source, idx + AppDescIdx_File_info.IDX_BASE_FW_VERSION, AppDescSize_File_info._baseFwVer);
            desc.File_Information.fw_compile_t = Slice(source, idx + AppDescIdx_File_info.IDX_FW_COMPILE_TIME, AppDescSize_File_info._fwCompile_t);
            desc.File_Information.reserved = Slice(source, idx + AppDescIdx_File_info.IDX_RESERVED, AppDescSize_File_info._reserved);

            idx = AppBinBlock_Idx.BLK_IDX_TABLE_START_ADDR;
            desc.TableHeader.chip_num = Slice(source, idx + AppDescIdx_TableHeader.IDX_CHIP_NUM, AppDescSize_TableHeader._chipNum);
            desc.TableHeader.table_count = Slice(source, idx + AppDescIdx_TableHeader.IDX_TABLE_COUNT, AppDescSize_TableHeader._tableCount);
            desc.TableHeader.reserved_a = Slice(source, idx + AppDescIdx_TableHeader.IDX_RESERVED_A, AppDescSize_TableHeader._reserved_A);
            desc.TableHeader.tbl_section_start_addr = Slice(source, idx + AppDescIdx_TableHeader.IDX_TBL_SECTION_START_ADDR, AppDescSize_TableHeader._tblSectionStartAddress);
            desc.TableHeader.reserved_b = Slice(source, idx + AppDescIdx_TableHeader.IDX_RESERVED_B, AppDescSize_TableHeader._reserved_B);

            desc.Reserved.reserved = Slice(source, AppBinBlock_Idx.BLK_IDX_RESERVED + AppDescIdx_Reserved.IDX_RESERVED, AppDescSize_Reserved._reserved);

            int tableCount = desc.TableHeader.table_count[0];
            if (tableCount == 0 || source.Length < AppBinBlock_Idx.BLK_IDX_TABLE_ADDR_INF + tableCount * AppDescIdx_Table_info.TOTAL_SIZE)
            {
                return stream;
            }

            List<BinWrite_info> sections = new List<BinWrite_info>();
            desc.Table_info = new AppDescDetail_Table_info[tableCount];
            for (int i = 0; i < tableCount; i++)
            {
                idx = AppBinBlock_Idx.BLK_IDX_TABLE_ADDR_INF + i * AppDescIdx_Table_info.TOTAL_SIZE;
                desc.Table_info[i].tbl_serial = Slice(source, idx + AppDescIdx_Table_info.IDX_TBL_SERIAL, AppDescSize_Table_info._tblSerial);
                desc.Table_info[i].chip_num = Slice(source, idx + AppDescIdx_Table_info.IDX_CHIP_NUM, AppDescSize_Table_info._chipNum);
                desc.Table_info[i].tbl_type = Slice(source, idx + AppDescIdx_Table_info.IDX_TBL_TYPE, AppDescSize_Table_info._tblType);
                desc.Table_info[i].reserved_a = Slice(source, idx + AppDescIdx_Table_info.IDX_RESERVED_A, AppDescSize_Table_info._reserved_a);
                desc.Table_info[i].dataSrcAddr = Slice(source, idx + AppDescIdx_Table_info.IDX_TBL_SRC_ADDR, AppDescSize_Table_info._dataSrcAddr);
                desc.Table_info[i].tbl_length = Slice(source, idx + AppDescIdx_Table_info.IDX_TBL_LENGTH, AppDescSize_Table_info._tblLength);
                desc.Table_info[i].dataDestAddr = Slice(source, idx + AppDescIdx_Table_info.IDX_TBL_DEST_ADDR, AppDescSize_Table_info._dataDestAddr);

                // Source index and length are read as StoreParamInsertInfo reads them.
                int srcIdx = BitConverter.ToInt32(desc.Table_info[i].dataSrcAddr, 0);
                int length = BitConverter.ToInt32(desc.Table_info[i].tbl_length, 0);
                if (srcIdx < 0 || length <= 0 || srcIdx > source.Length - length)
                {
                    return stream;
                }

                BinWrite_info section = new BinWrite_info();
                section.wrData = Slice(source, srcIdx, length);
                section.Dest_Addr = BitConverter.ToUInt32(desc.Table_info[i].dataDestAddr, 0);
                section.type = (BinaryTableType)desc.Table_info[i].tbl_type[0];
                sections.Add(section);
            }

            stream.infoValues = sections;
            stream.isResult = BinParsingResult.ONLY_APPLICATION;
            ParamInsertInfo = new StoreParamInsertInfo(desc);

            if (DEBUG_MSG_ON)
            {
                foreach (BinWrite_info section in sections)
                {
                    ParsedSection_Look(section, DEBUG_MSG_ON);
                }
            }
            return stream;
        }

        /// <summary>
        /// Prints the section's destination, length and table type; with DEBUG_MSG_ON also its
        /// bytes.
        /// </summary>
        public void ParsedSection_Look(BinWrite_info info, bool DEBUG_MSG_ON)
        {
            Console.WriteLine(string.Format("\t[Bin Section] Dest : 0x{0:X08} / Length : {1} / Type : {2}", info.Dest_Addr, info.wrData.Length, info.type));
            if (DEBUG_MSG_ON)
            {
                Debug_Print.Byte_Array("Bin Section Data", info.wrData);
            }
        }

        private static byte[] Slice(byte[] source, int index, int length)
        {
            byte[] part = new byte[length];
            Buffer.BlockCopy(source, index, part, 0, length);
            return part;
        }
    }
}
