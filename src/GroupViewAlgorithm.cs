/*
 * Turns a flat integer array of group records, seven values per group, into drawable rectangle
 * items, checks each against a row and column grid, and provides sizing and tally helpers around
 * those reads. GroupDataParsingInfo works out the byte lengths of a group data read from a packet
 * count, and GroupCheckSumResultCount tallies read outcomes into a summary line.
 * GroupViewDataControl.Make_GroupData_Inf slices the array, passes each group through
 * RawPacket_Parsing, which calls GroupPacketValidCheck, and then swaps the stored list in through
 * Update_GroupData. DrawItem, DrawAreaInformation and DrawValidState are cloneable holders for
 * each parsed group, and the last three classes are plain holders with defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// Describes the size of a group data read: a data section of seven bytes per packet, plus one
    /// group-count byte, one maximum-packet-count byte and a two-byte checksum, with the total also
    /// rounded up to a multiple of four.
    /// </summary>
    public class GroupDataParsingInfo
    {
        public const int DEFAULT_SIZE_GROUP_COUNT = 1;
        public const int DEFAULT_SIZE_MAXIMUM_PACKET_COUNT = 1;
        public const int DEFAULT_SIZE_GROUP_DATA_CHECKSUM = 2;

        public const int DEFAULT_COUNT_MAXIMUM_PACKET = 30;
        /// <summary>
        /// 30 packets times 7 bytes gives 210.
        /// </summary>
        public const int DEFAULT_SIZE_GROUP_DATA = (DEFAULT_COUNT_MAXIMUM_PACKET * 7);
        /// <summary>
        /// 210 plus the four bytes of the two count fields and the checksum (1 + 1 + 2) gives 214.
        /// </summary>
        public const int DEFAULT_LENGTH_GROUP_PROTOCOL = (DEFAULT_SIZE_GROUP_DATA + 4);
        /// <summary>
        /// Integer division rounds up to the next multiple of four: (214 + 3) / 4 = 54, and 54 * 4
        /// = 216.
        /// </summary>
        public const int DEFAULT_LENGTH_GROUP_PROTOCOL_ALIGNMENT = ((DEFAULT_SIZE_GROUP_DATA + 4 + 3) / 4) * 4;

        /* Variable */
        public int UnitByteSize { get; set; }
        public int PacketProtocolByteSize { get; set; }
        public int GroupCount_Length { get; set; }
        public int MaximumPacketCount_Length { get; set; }
        public int CheckSum_Length { get; set; }

        public int MaximumPacketCount { get; set; }
        public int DataSection_Length { get; set; }
        public int ProtocolRead_Length { get; set; }
        public int ProtocolRead_AlignmentLength { get; set; }
        public int MinimumPacketLength { get; set; }         // minimum requirement of read packet length 

        /* Function */
        public GroupDataParsingInfo()
        {
            UnitByteSize = 1;
            PacketProtocolByteSize = 7;
            GroupCount_Length = 1;
            MaximumPacketCount_Length = 1;
            CheckSum_Length = 2;
            MaximumPacketCount = DEFAULT_COUNT_MAXIMUM_PACKET;
            DataSection_Length = DEFAULT_SIZE_GROUP_DATA;
            ProtocolRead_Length = DEFAULT_LENGTH_GROUP_PROTOCOL;
            ProtocolRead_AlignmentLength = DEFAULT_LENGTH_GROUP_PROTOCOL_ALIGNMENT;
            // 11 equals one seven-byte packet plus the four count and checksum bytes.
            MinimumPacketLength = 11;
        }

        /// <summary>
        /// Recomputes the three derived lengths from the instance field lengths rather than the
        /// constants, so changing GroupCount_Length, MaximumPacketCount_Length or CheckSum_Length
        /// first changes the result. For newCount 10 this gives 70, 74 and 76; for 0 it gives 0, 4
        /// and 4. The count is not range-checked.
        /// </summary>
        public void PacketCountUpdate(int newCount)
        {
            MaximumPacketCount = newCount;
            DataSection_Length = (MaximumPacketCount * 7);
            ProtocolRead_Length = (DataSection_Length + GroupCount_Length + MaximumPacketCount_Length + CheckSum_Length);
            // 74 % 4 is 2, so the length becomes (18 + 1) * 4 = 76, while 72 stays 72. This
            // matches the rounding used for the constant.
            ProtocolRead_AlignmentLength = ((ProtocolRead_Length % 4 == 0) ? (ProtocolRead_Length) : (((ProtocolRead_Length / 4) + 1) * 4));
        }

    }

    /// <summary>
    /// Counts how each group data read ended and reports every outcome as a share of all reads.
    /// </summary>
    public class GroupCheckSumResultCount
    {
        public int Repeat_Interval { get; set; }

        public int Success { get; set; }
        public int ChecksumError { get; set; }
        public int Invalid_Data { get; set; }           // =>      when drv/sense count is wrong
        public int Count_over { get; set; }             // =>      when count_over is wrong
        public int Read_Fail { get; set; }

        /// <summary>
        /// Computed on each access from the five counters, so it always matches them.
        /// </summary>
        public int Total_Request
        {
            get
            {
                return (Success + ChecksumError + Invalid_Data + Count_over + Read_Fail);
            }
        }

        public GroupCheckSumResultCount()
        {
            Success = 0;
            ChecksumError = 0;
            Read_Fail = 0;
            Count_over = 0;
            Invalid_Data = 0;
        }

        /// <summary>
        /// Resets the five outcome counters but leaves Repeat_Interval as it is.
        /// </summary>
        public void clear()
        {
            Success = 0;
            ChecksumError = 0;
            Read_Fail = 0;
            Count_over = 0;
            Invalid_Data = 0;
        }

        /// <summary>
        /// Returns a share of Total_Request in percent, so 3 of 12 gives 25.0. With no reads
        /// recorded, the double division by zero gives NaN for 0, not an exception.
        /// </summary>
        public double get_result_percent(int selected_count)
        {
            return ((double)selected_count / ((double)Total_Request)) * 100.0;
        }

        /// <summary>
        /// Builds one line with the total, then each counter and its percent rounded to three
        /// decimals. Numbers use the current culture's ToString format, and the percents read NaN
        /// before any result is counted.
        /// </summary>
        public string get_GroupData_Read_Result_String()
        {
            string Convert_Str = "";
            Convert_Str += "GroupDataRead Result(" + (Total_Request).ToString() + "), ";
            Convert_Str += "Success(" + (Success).ToString() + "), [" + (Math.Round(get_result_percent(Success), 3)).ToString() + "%] /,   ";
            Convert_Str += "ChecksumError(" + (ChecksumError).ToString() + "), [" + (Math.Round(get_result_percent(ChecksumError), 3)).ToString() + "%] /,   ";
            Convert_Str += "Read_Fail(" + (Read_Fail).ToString() + "), [" + (Math.Round(get_result_percent(Read_Fail), 3)).ToString() + "%] /,   ";
            Convert_Str += "Count_over(" + (Count_over).ToString() + "), [" + (Math.Round(get_result_percent(Count_over), 3)).ToString() + "%] /,   ";
            Convert_Str += "Invalid_Data(" + (Invalid_Data).ToString() + "), [" + (Math.Round(get_result_percent(Invalid_Data), 3)).ToString() + "%]";

            return Convert_Str;
        }

        /// <summary>
        /// Adds one to the counter matching the result. Any value not listed, including values
        /// outside the named members, falls into the default branch and counts as Success.
        /// </summary>
        public void result_count_update(GROUP_DATA_READ_RESULT group_parsing_result)
        {
            switch (group_parsing_result)
            {
                case GROUP_DATA_READ_RESULT.READ_FAIL:
                    Read_Fail += 1;
                    break;
                case GROUP_DATA_READ_RESULT.COUNT_OVER:
                    Count_over += 1;
                    break;
                case GROUP_DATA_READ_RESULT.INVALID_DATA:
                    Invalid_Data += 1;
                    break;
                case GROUP_DATA_READ_RESULT.CHECKSUM_ERROR:
                    ChecksumError += 1;
                    break;
                case GROUP_DATA_READ_RESULT.SUCCESS:
                default:
                    Success += 1;
                    break;
            }
        }
    }

    /// <summary>
    /// Holds the column and row bounds of a group's rectangle. RawPacket_Parsing fills them so that
    /// Start is never greater than End, and both ends are included.
    /// </summary>
    public class DrawAreaInformation : ICloneable
    {
        public int Col_Start { get; set; }
        public int Col_End { get; set; }
        public int Row_Start { get; set; }
        public int Row_End { get; set; }

        public DrawAreaInformation(int col_start = 0, int col_end = 0, int row_start = 0, int row_end = 0)
        {
            Col_Start = col_start;
            Col_End = col_end;
            Row_Start = row_start;
            Row_End = row_end;
        }

        public object Clone()
        {
            return new DrawAreaInformation(Col_Start, Col_End, Row_Start, Row_End);
        }
    }

    /// <summary>
    /// Holds five validity flags, all NORMAL by default. Each getter returns true only when every
    /// flag it covers is still NORMAL.
    /// </summary>
    public class DrawValidState : ICloneable
    {
        public MinMaxValid RectMinMax_TopBottom { get; set; }
        public MinMaxValid RectMinMax_LeftRight { get; set; }
        public RangeValid RectRange_TopBottom { get; set; }
        public RangeValid RectRange_LeftRight { get; set; }
        public RangeValid PointRange_MaxSignal { get; set; }

        public DrawValidState()
        {
            RectMinMax_TopBottom = MinMaxValid.NORMAL;
            RectMinMax_LeftRight = MinMaxValid.NORMAL;
            RectRange_TopBottom = RangeValid.NORMAL;
            RectRange_LeftRight = RangeValid.NORMAL;
            PointRange_MaxSignal = RangeValid.NORMAL;
        }

        public bool getRectMinMaxState_TopBottom()
        {
            if (RectMinMax_TopBottom != MinMaxValid.NORMAL)
                return false;

            return true;
        }

        public bool getRectMinMaxState_LeftRight()
        {
            if (RectMinMax_LeftRight != MinMaxValid.NORMAL)
                return false;

            return true;
        }

        /// <summary>
        /// Covers both out-of-range flags but not the reversed-bounds flags.
        /// </summary>
        public bool getRectRangeState()
        {
            if (RectRange_LeftRight != RangeValid.NORMAL)
                return false;

            if (RectRange_TopBottom != RangeValid.NORMAL)
                return false;

            return true;
        }

        /// <summary>
        /// Covers all four rectangle flags. The max-signal flag is checked separately by
        /// getMaxSigValidState.
        /// </summary>
        public bool getRectValidState()
        {
            if (RectMinMax_TopBottom != MinMaxValid.NORMAL)
                return false;

            if (RectMinMax_LeftRight != MinMaxValid.NORMAL)
                return false;

            if (RectRange_TopBottom != RangeValid.NORMAL)
                return false;

            if (RectRange_LeftRight != RangeValid.NORMAL)
                return false;

            return true;
        }

        public bool getMaxSigValidState()
        {
            if (PointRange_MaxSignal != RangeValid.NORMAL)
                return false;

            return true;
        }

        public object Clone()
        {
            DrawValidState acquire = new DrawValidState()
            {
                RectMinMax_TopBottom = this.RectMinMax_TopBottom,
                RectMinMax_LeftRight = this.RectMinMax_LeftRight,
                RectRange_TopBottom = this.RectRange_TopBottom,
                RectRange_LeftRight = this.RectRange_LeftRight,
                PointRange_MaxSignal = this.PointRange_MaxSignal
            };

            return acquire;
        }
    }

    /// <summary>
    /// One parsed group: its normalised area, width and height in cells, the max-signal position
    /// used as its centre, its type and its validity flags.
    /// </summary>
    [Serializable]
    public class DrawItem : ICloneable
    {
        public int Group_Idx { get; set; }
        public int ByCol { get; set; }
        public int ByRow { get; set; }
        public int Cell_Count { get; set; }
        public int CenterPos_Col { get; set; }
        public int CenterPos_Row { get; set; }
        public DrawType Draw_Type { get; set; }
        public DrawAreaInformation DrawAreaInfo { get; set; }
        public DrawValidState ValidCheck { get; set; }

        public DrawItem()
        {
            Group_Idx = 0;
            DrawAreaInfo = new DrawAreaInformation(0, 0, 0, 0);
            ByCol = 0;
            ByRow = 0;
            Cell_Count = 0;
            CenterPos_Col = 0;
            CenterPos_Row = 0;
            Draw_Type = DrawType.RESERVED_00;
            ValidCheck = new DrawValidState();
        }

        /// <summary>
        /// Clones the nested area and validity objects too, so editing the copy never alters the
        /// original item.
        /// </summary>
        public object Clone()
        {
            DrawItem acquire = new DrawItem()
            {
                Group_Idx = this.Group_Idx,
                DrawAreaInfo = (this.DrawAreaInfo.Clone() as DrawAreaInformation),
                ByCol = this.ByCol,
                ByRow = this.ByRow,
                Cell_Count = this.Cell_Count,
                CenterPos_Col = this.CenterPos_Col,
                CenterPos_Row = this.CenterPos_Row,
                Draw_Type = this.Draw_Type,
                ValidCheck = (this.ValidCheck.Clone() as DrawValidState)
            };

            return acquire;
        }

    }

    /// <summary>
    /// Holds the most recently parsed group list and its count, replacing both wholesale on each
    /// successful Make_GroupData_Inf call.
    /// </summary>
    public class GroupViewDataControl
    {
        private int groupCount;
        private List<DrawItem> groupSelect_inf = new List<DrawItem>();
        /// <summary>
        /// Set to true only while Update_GroupData swaps the list, and false again once the swap is
        /// done.
        /// </summary>
        public bool UpdateState;

        /// <summary>
        /// Grid sizes from the last Make_GroupData_Inf call, with negative inputs stored as 0.
        /// </summary>
        private int innerNodeRow;
        private int innerNodeCol;

        public GroupViewDataControl()
        {
            groupSelect_inf.Clear();
            groupCount = 0;
        }

        public int get_GroupViewDataCount()
        {
            return groupCount;
        }

        /// <summary>
        /// Returns the live list, not a copy. The next update clears that same list object before
        /// replacing the field, so a reference kept from an earlier call ends up empty.
        /// </summary>
        public List<DrawItem> get_GroupViewData()
        {
            return groupSelect_inf;
        }

        /// <summary>
        /// Runs three independent checks, each setting its own flag, so one packet can carry
        /// several faults. Bounds use a strict greater-than: with 10 columns, Right = 10 stays
        /// NORMAL and Right = 11 is OUT_OF_RANGE.
        /// </summary>
        public DrawValidState GroupPacketValidCheck(GroupViewPacket innerPacket, int nodeRowCnt, int nodeColCnt)
        {
            DrawValidState Validity_Acquire = new DrawValidState();

            // [1] check the exceeding the driving/sensing count
            if (Math.Max(innerPacket.Right, innerPacket.Left) > nodeColCnt)
            {
                Validity_Acquire.RectRange_LeftRight = RangeValid.OUT_OF_RANGE;
            }
            if (Math.Max(innerPacket.Top, innerPacket.Bottom) > nodeRowCnt)
            {
                Validity_Acquire.RectRange_TopBottom = RangeValid.OUT_OF_RANGE;
            }

            // [2] check the minmax reverse
            if (innerPacket.Left > innerPacket.Right)
            {
                Validity_Acquire.RectMinMax_LeftRight = MinMaxValid.REVERSE;
            }
            if (innerPacket.Top > innerPacket.Bottom)
            {
                Validity_Acquire.RectMinMax_TopBottom = MinMaxValid.REVERSE;
            }

            // [3] check the max sigal position
            bool isMaxSigRowInvalid = false;
            bool isMaxSigColInvalid = false;

            // Compares against Top and Bottom as given. When they are reversed, for example Top 5
            // and Bottom 2, every row is either above 2 or below 5, so the max-signal point is
            // always flagged along with the reversed-bounds flag.
            if ((innerPacket.MaxSigRow_Drv > innerPacket.Bottom) || (innerPacket.MaxSigRow_Drv < innerPacket.Top))
            {
                isMaxSigRowInvalid = true;
            }
            if ((innerPacket.MaxSigColumn_Sens > innerPacket.Right) || (innerPacket.MaxSigColumn_Sens < innerPacket.Left))
            {
                isMaxSigColInvalid = true;
            }

            if (isMaxSigRowInvalid | isMaxSigColInvalid)
            {
                Validity_Acquire.PointRange_MaxSignal = RangeValid.OUT_OF_RANGE;
            }


            return Validity_Acquire;
        }

        /// <summary>
        /// Builds one DrawItem. Validity is judged on the raw bounds, but the area is normalised
        /// with Min and Max, so a reversed packet still yields a usable rectangle.
        /// </summary>
        private DrawItem RawPacket_Parsing(int CurrGroupIdx, GroupViewPacket CurrPacket, int nodeRowCnt, int nodeColCnt)
        {
            DrawItem Drawing_info = new DrawItem();
            Drawing_info.Group_Idx = CurrGroupIdx;       // from 0 to groupCount
            // check if invalid region.
            DrawValidState tmp_validCheck = GroupPacketValidCheck(CurrPacket, nodeRowCnt, nodeColCnt);
            Drawing_info.ValidCheck = (tmp_validCheck.Clone() as DrawValidState);

            Drawing_info.DrawAreaInfo.Col_Start = Math.Min(CurrPacket.Left, CurrPacket.Right);
            Drawing_info.DrawAreaInfo.Col_End = Math.Max(CurrPacket.Left, CurrPacket.Right);
            Drawing_info.DrawAreaInfo.Row_Start = Math.Min(CurrPacket.Top, CurrPacket.Bottom);
            Drawing_info.DrawAreaInfo.Row_End = Math.Max(CurrPacket.Top, CurrPacket.Bottom);

            // The counts include both ends: Left 3 and Right 5 give 3 columns, and Top 2 with
            // Bottom 2 gives 1 row, so Cell_Count is 3.
            Drawing_info.ByCol = (Drawing_info.DrawAreaInfo.Col_End - Drawing_info.DrawAreaInfo.Col_Start + 1);
            Drawing_info.ByRow = (Drawing_info.DrawAreaInfo.Row_End - Drawing_info.DrawAreaInfo.Row_Start + 1);
            Drawing_info.Cell_Count = (Drawing_info.ByCol) * (Drawing_info.ByRow);

            Drawing_info.CenterPos_Col = CurrPacket.MaxSigColumn_Sens;
            Drawing_info.CenterPos_Row = CurrPacket.MaxSigRow_Drv;
            // The cast accepts any integer, including values that match no named DrawType member.
            Drawing_info.Draw_Type = (DrawType)(CurrPacket.Type);
            return Drawing_info;
        }

        private void Update_GroupData(int MaxCount, List<DrawItem> newStream)
        {
            UpdateState = true;

            groupSelect_inf.Clear();
            // Copies newStream into a new list, so later changes to the caller's list do not reach
            // the stored data.
            groupSelect_inf = new List<DrawItem>(newStream);
            groupCount = MaxCount;

            UpdateState = false;
        }

        /// <summary>
        /// Reads GroupCount records of seven ints: Left, Right, Top, Bottom, max-signal row,
        /// max-signal column and type. Negative values are clamped to 0. If the array is shorter
        /// than GroupCount * 7, it returns false and leaves the stored data alone, and any entries
        /// past that length are ignored. A GroupCount of 0 empties the stored list and returns
        /// true, while a negative GroupCount skips the loop and is stored as the count.
        /// </summary>
        public bool Make_GroupData_Inf(int GroupCount, int[] rawPacket, int nodeRow, int nodeCol)
        {
            innerNodeRow = ((nodeRow >= 0) ? nodeRow : 0);
            innerNodeCol = ((nodeCol >= 0) ? nodeCol : 0);

            int groupstartidx = 0;

            GroupViewPacket onepacket = new GroupViewPacket();
            List<DrawItem> List_drawingInfo = new List<DrawItem>();

            int requireseq_count = (GroupCount * 7);
            if (rawPacket.Length < requireseq_count)
                return false;

            List_drawingInfo.Clear();

            int cr_point = 0;

            // [1] parsing the packet
            for (int GrpItemIdx = 0; GrpItemIdx < GroupCount; GrpItemIdx++)
            {
                // Each record starts at a multiple of seven, so group 2 starts at index 14.
                groupstartidx = GrpItemIdx * 7;

                onepacket = new GroupViewPacket();

                onepacket.Left = ((rawPacket[groupstartidx] >= 0) ? (rawPacket[groupstartidx]) : 0);
                onepacket.Right = ((rawPacket[groupstartidx + 1] >= 0) ? (rawPacket[groupstartidx + 1]) : 0);
                onepacket.Top = ((rawPacket[groupstartidx + 2] >= 0) ? rawPacket[groupstartidx + 2] : 0);
                onepacket.Bottom = ((rawPacket[groupstartidx + 3] >= 0) ? rawPacket[groupstartidx + 3] : 0);

                onepacket.MaxSigRow_Drv = ((rawPacket[groupstartidx + 4] >= 0) ? rawPacket[groupstartidx + 4] : 0);
                onepacket.MaxSigColumn_Sens = ((rawPacket[groupstartidx + 5] >= 0) ? rawPacket[groupstartidx + 5] : 0);
                onepacket.Type = ((rawPacket[groupstartidx + 6] >= 0) ? rawPacket[groupstartidx + 6] : 0);

                List_drawingInfo.Add(RawPacket_Parsing(GrpItemIdx, onepacket, innerNodeRow, innerNodeCol));
            }


            // [2] exception step
            int selected_pkt_count = (GroupCount - cr_point);

            // [3] update
            Update_GroupData(selected_pkt_count, List_drawingInfo);

            return true;
        }


    }

    /// <summary>
    /// A start and end pair, both 0 by default.
    /// </summary>
    [Serializable]
    public class SectionInfo
    {
        public int Start { get; set; }
        public int End { get; set; }

        public SectionInfo()
        {
            Start = 0;
            End = 0;
        }
    }

    /// <summary>
    /// Starts disabled, with zero address and length and its own pair of zeroed SectionInfo
    /// objects, so instances never share sections.
    /// </summary>
    [Serializable]
    public class PartialNodeViewInfo
    {
        public bool FeatureEnable { get; set; }

        public UInt32 Address { get; set; }
        public UInt32 ByteLength { get; set; }

        public SectionInfo ColSection { get; set; }
        public SectionInfo RowSection { get; set; }

        public PartialNodeViewInfo()
        {
            FeatureEnable = false;

            Address = 0;
            ByteLength = 0;

            ColSection = new SectionInfo();
            RowSection = new SectionInfo();
        }
    }
    

    /// <summary>
    /// Defaults to failure with index 0, so FindIdx carries meaning only once IsSuccess has been
    /// set to true.
    /// </summary>
    public class ParamSearchResult
    {
        public bool IsSuccess { get; set; }
        public int FindIdx { get; set; }

        public ParamSearchResult()
        {
            IsSuccess = false;
            FindIdx = 0;
        }
    }
}
