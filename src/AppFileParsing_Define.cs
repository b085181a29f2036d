/*
 * Fixed byte layouts for an application binary. Each AppDescSize_ class gives field widths, and
 * its matching AppDescIdx_ class gives each field's offset within the block plus the block's
 * TOTAL_SIZE. Every offset equals the previous offset plus the previous width, so the two classes
 * must change together. A width change shifts all later offsets, and the widths must still sum to
 * TOTAL_SIZE. AppBinBlock_Idx places the top blocks in the file: 64-byte file info at 0, 16-byte
 * table header at 64, an 80-byte reserved area at 80, and table entries from 160.
 */
namespace Main_App
{
    public class AppDescSize_File_info
    {
        #region '  '
        /// <summary>
        /// Widths sum to 64 (10+1+1+4+1+2+2+1+4+20+18), matching AppDescIdx_File_info.TOTAL_SIZE.
        /// </summary>
        public const int _fixedName = 10;
        public const int _chipCount = 1;
        public const int _fixedRsv = 1;
        public const int _customer = 4;
        public const int _projectId = 1;
        public const int _tspSize = 2;
        public const int _fwVer = 2;
        public const int _baseFwType = 1;
        public const int _baseFwVer = 4;
        public const int _fwCompile_t = 20;
        public const int _reserved = 18;
        #endregion
    }
    public class AppDescIdx_File_info
    {
        #region '  '
        /// <summary>
        /// Offsets follow the widths in AppDescSize_File_info. For example, IDX_BASE_FW_VERSION 22
        /// plus 4 bytes gives IDX_FW_COMPILE_TIME 26, and IDX_RESERVED 46 plus 18 bytes reaches
        /// TOTAL_SIZE 64.
        /// </summary>
        public const int IDX_FIXED_NAME = 0;
        public const int IDX_CHIP_COUNT = 10;
        public const int IDX_FIXED_RSY = 11;
        public const int IDX_CUSTOMER = 12;
        public const int IDX_PROJECET_ID = 16;
        public const int IDX_TSP_SIZE = 17;
        public const int IDX_FW_VERSION = 19;
        public const int IDX_BASE_FW_TYPE = 21;
        public const int IDX_BASE_FW_VERSION = 22;
        public const int IDX_FW_COMPILE_TIME = 26;
        public const int IDX_RESERVED = 46;
        public const int TOTAL_SIZE = 64;
        #endregion
    }



    public class AppDescSize_TableHeader{
            #region '  '
        /// <summary>
        /// Widths 1+1+2+4+8 sum to the 16-byte TOTAL_SIZE of AppDescIdx_TableHeader.
        /// </summary>
        public const int _chipNum = 1;
        public const int _tableCount = 1;
        public const int _reserved_A = 2;
        public const int _tblSectionStartAddress = 4;
        public const int _reserved_B = 8;
        #endregion
    }

    public class AppDescIdx_TableHeader
    {
        #region '  '
        public const int IDX_CHIP_NUM = 0;
        public const int IDX_TABLE_COUNT = 1;
        public const int IDX_RESERVED_A = 2;
        /// <summary>
        /// The section start address is a 4-byte field at offset 4, so the reserved field before it
        /// covers offsets 2 and 3.
        /// </summary>
        public const int IDX_TBL_SECTION_START_ADDR = 4;
        public const int IDX_RESERVED_B = 8;
        public const int TOTAL_SIZE = 16;
        #endregion
    }

    public class AppDescSize_Reserved
    {
        #region '  '       
        /// <summary>
        /// The whole 80-byte block is reserved. It occupies file bytes 80 to 159 and ends where the
        /// table entries begin.
        /// </summary>
        public const int _reserved = 80;
        #endregion
    }

    public class AppDescIdx_Reserved
    {
        #region '  '        
        public const int IDX_RESERVED = 0;
        public const int TOTAL_SIZE = 80;
        #endregion
    }

    public class AppDescSize_Table_info
    {
        #region '  '
        /// <summary>
        /// One table entry: widths 1+1+1+1+4+4+4 sum to 16 bytes, the TOTAL_SIZE of
        /// AppDescIdx_Table_info.
        /// </summary>
        public const int _tblSerial = 1;
        public const int _chipNum = 1;
        public const int _tblType = 1;
        public const int _reserved_a = 1;
        public const int _dataSrcAddr = 4;
        public const int _tblLength = 4;
        public const int _dataDestAddr = 4;
        #endregion
    }

    public class AppDescIdx_Table_info
    {
        #region '  '
        public const int IDX_TBL_SERIAL = 0;
        public const int IDX_CHIP_NUM = 1;
        public const int IDX_TBL_TYPE = 2;
        public const int IDX_RESERVED_A = 3;
        /// <summary>
        /// The three 4-byte fields sit at offsets 4, 8 and 12. Each fits one Int32, which is how
        /// StoreParamInsertInfo reads dataSrcAddr and tbl_length.
        /// </summary>
        public const int IDX_TBL_SRC_ADDR = 4;
        public const int IDX_TBL_LENGTH = 8;
        public const int IDX_TBL_DEST_ADDR = 12;
        public const int TOTAL_SIZE = 16;
        #endregion
    }

    public class AppDescSize_FW_Ver_info
    {
        #region '  '
        /// <summary>
        /// Same 64 bytes as the file-info block, but byte 11 holds the chip number and the base
        /// firmware version is 3 bytes. As a result, compile time starts at 25 and the reserved
        /// field grows to 19 bytes.
        /// </summary>
        public const int _fixedName = 10;
        public const int _chipCount = 1;

        public const int _chipNum = 1;
        public const int _customer = 4;
        public const int _projectId = 1;
        public const int _tspSize = 2;
        public const int _fwVer = 2;
        public const int _baseFwType = 1;
        public const int _baseFwVer = 3;
        public const int _fwCompile_t = 20;
        public const int _reserved = 19;
        #endregion
    }

    public class AppDescIdx_FW_Ver_info
    {
        #region '  '
        /// <summary>
        /// IDX_BASE_FW_VERSION 22 plus 3 bytes gives IDX_FW_COMPILE_TIME 25. Then 25 + 20 gives
        /// IDX_RESERVED 45, and 45 + 19 reaches 64.
        /// </summary>
        public const int IDX_FIXED_NAME = 0;
        public const int IDX_CHIP_COUNT = 10;

        public const int IDX_CHIP_NUM = 11;
        public const int IDX_CUSTOMER = 12;
        public const int IDX_PROJECET_ID = 16;
        public const int IDX_TSP_SIZE = 17;
        public const int IDX_FW_VERSION = 19;
        public const int IDX_BASE_FW_TYPE = 21;
        public const int IDX_BASE_FW_VERSION = 22;
        public const int IDX_FW_COMPILE_TIME = 25;
        public const int IDX_RESERVED = 45;

        public const int TOTAL_SIZE = 64;

        #endregion
    }

    public class AppDescSize_CheckSum_Data
    {

        #region '  '
        /// <summary>
        /// A 2-byte field followed by 62 checksum bytes fills the 64-byte block.
        /// </summary>
        public const int _fwLengthDivQ = 2;
        public const int _checkSum = 62;
        #endregion

    }
    public class AppDescIdx_CheckSum_Data
    {
        #region '  '

        public const int IDX_FW_LENGTH_DIV_Q = 0;
        public const int IDX_CHECKSUM_DATA = 2;
        public const int TOTAL_SIZE = 64;

        #endregion
    }

    public class AppDescSize_FW_Header
    {

        #region '  '

        /// <summary>
        /// The payload is the whole 1008-byte block, so its width equals TOTAL_SIZE.
        /// </summary>
        public const int _paylod = 1008;
        #endregion

    }
    public class AppDescIdx_FW_Header
    {

        #region '  '

        public const int IDX_PAYLOAD = 0;
        public const int TOTAL_SIZE = 1008;
        #endregion
    }

    public class AppDescSize_BaseFW_Ver_info
    {
        #region '  '
        /// <summary>
        /// Same widths as AppDescSize_FW_Ver_info, with the compile-time field named for the base
        /// firmware.
        /// </summary>
        public const int _fixedName = 10;
        public const int _chipCount = 1;

        public const int _chipNum = 1;
        public const int _customer = 4;
        public const int _projectId = 1;
        public const int _tspSize = 2;
        public const int _fwVer = 2;
        public const int _baseFwType = 1;
        public const int _baseFwVer = 3;
        public const int _baseFwCompile_t = 20;
        public const int _reserved = 19;
        #endregion
    }

    public class AppDescIdx_BaseFW_Ver_info
    {
        #region '  '
        /// <summary>
        /// Offsets match AppDescIdx_FW_Ver_info exactly, and both blocks are 64 bytes.
        /// </summary>
        public const int IDX_FIXED_NAME = 0;
        public const int IDX_CHIP_COUNT = 10;

        public const int IDX_CHIP_NUM = 11;
        public const int IDX_CUSTOMER = 12;
        public const int IDX_PROJECET_ID = 16;
        public const int IDX_TSP_SIZE = 17;
        public const int IDX_FW_VERSION = 19;
        public const int IDX_BASE_FW_TYPE = 21;
        public const int IDX_BASE_FW_VERSION = 22;
        public const int IDX_BASE_FW_COMPILE_TIME = 25;
        public const int IDX_RESERVED = 45;

        public const int TOTAL_SIZE = 64;

        #endregion
    }

    public class AppDescSize_FW_Default_Param
    {

        #region '  '
        /// <summary>
        /// A single 496-byte payload that fills its whole block.
        /// </summary>
        public const int _paylod = 496;
        #endregion
    }
    public class AppDescIdx_FW_Default_Param
    {

        #region '  '
        public const int IDX_PAYLOAD = 0;
        public const int TOTAL_SIZE = 496;
        #endregion
    }

    public class AppBinBlock_Idx
    {
        /// <summary>
        /// Start offsets of the top blocks in the file. Each is the previous start plus that
        /// block's TOTAL_SIZE: 0 + 64 = 64, 64 + 16 = 80, 80 + 80 = 160.
        /// </summary>
        public const int BLK_IDX_FILE_INF = 0;
        public const int BLK_IDX_TABLE_START_ADDR = 64;
        public const int BLK_IDX_RESERVED = 80;
        public const int BLK_IDX_TABLE_ADDR_INF = 160;

    }
}
