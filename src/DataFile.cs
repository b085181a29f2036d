/*
 * Describes a binary image in two ways: AppBinBlock_Stream keeps each section as one raw byte
 * array, while AppBinDesc_Data and the AppDescDetail_* structs split those sections into named
 * byte-array fields. No field has a length or an initializer, so every array is null in a default
 * or new instance until code elsewhere assigns it. These are structs holding array references, so
 * copying one copies only the references, and both copies then share and change the same bytes.
 */
using System;

namespace Main_App
{
    public struct AppBinBlock_Stream
    {
        public Byte[] _str_fileInfo;

        public Byte[] _str_tableHeader;
        public Byte[] _str_reserved;
        public Byte[] _str_tableAddrInfo;
        public Byte[] _str_fw_info;
        public Byte[] _str_chkSum;
        public Byte[] _str_fw_Text;
    }
    public struct AppBinDesc_Data
    {
        public AppDescDetail_File_info File_Information;

        public AppDescDetail_TableHeader TableHeader;
        public AppDescDetail_Reserved Reserved;
        /// <summary>
        /// Unlike the other members this is an array of records, and nothing here ties its length
        /// to TableHeader.table_count, so whoever fills it must keep the two consistent.
        /// </summary>
        public AppDescDetail_Table_info[] Table_info;
        public AppDescDetail_FW_Ver_info Fw_Version_info;
        public AppDescDetail_CheckSum_Data CheckSumData;

    }
    public struct AppDescDetail_TableHeader
    {
        public Byte[] chip_num;
        public Byte[] table_count;
        public Byte[] reserved_a;
        public Byte[] tbl_section_start_addr;
        public Byte[] reserved_b;
    }
    public struct AppDescDetail_Table_info
    {
        public Byte[] tbl_serial;
        public Byte[] chip_num;
        public Byte[] tbl_type;
        public Byte[] reserved_a;
        public Byte[] dataSrcAddr;
        public Byte[] tbl_length;
        public Byte[] dataDestAddr;
    }
    public struct AppDescDetail_CheckSum_Data
    {
        public Byte[] fw_length_divQ;
        public Byte[] checkSum_data;
    }
    public struct AppDescDetail_FW_Ver_info
    {
        public Byte[] fixed_name;
        public Byte[] chip_count;
        public Byte[] chip_num;
        public Byte[] customer;
        public Byte[] project_id;
        public Byte[] tsp_size;
        public Byte[] fw_ver;
        public Byte[] base_fw_type;
        public Byte[] base_fw_ver;
        public Byte[] fw_compile_t;
        public Byte[] reserved;
    }
    public struct AppDescDetail_File_info
    {
        /// <summary>
        /// Same layout as AppDescDetail_FW_Ver_info, except that the third field is fixed_rsy
        /// rather than chip_num.
        /// </summary>
        public Byte[] fixed_name;
        public Byte[] chip_count;
        public Byte[] fixed_rsy;
        public Byte[] customer;
        public Byte[] project_id;
        public Byte[] tsp_size;
        public Byte[] fw_ver;
        public Byte[] base_fw_type;
        public Byte[] base_fw_ver;
        public Byte[] fw_compile_t;
        public Byte[] reserved;
    }
    public struct AppDescDetail_Reserved
    {
        public Byte[] reserved;
    }
    public struct AppDescDetail_FW_Header
    {
        public Byte[] payload;
    }
    public struct AppDescDetail_FW_Default_Param
    {
        public Byte[] payload;
    }
    public struct AppDescDetail_BaseFW_Ver_info
    {
        public Byte[] fixed_name;
        public Byte[] chip_count;
        public Byte[] chip_num;
        public Byte[] customer;
        public Byte[] project_id;
        public Byte[] tsp_size;
        public Byte[] fw_ver;
        public Byte[] base_fw_type;
        public Byte[] base_fw_ver;
        /// <summary>
        /// Matches AppDescDetail_FW_Ver_info, except that the compile-time field is named
        /// base_fw_compile_t.
        /// </summary>
        public Byte[] base_fw_compile_t;
        public Byte[] reserved;
    }

}
