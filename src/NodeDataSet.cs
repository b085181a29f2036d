using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// One grid view's layout, the address chunks read for it, and its parsed cell values in
    /// row-major order.
    /// </summary>
    public class NodeDataSet
    {
        DataParserClass DataParser = new DataParserClass();

        /// <summary>
        /// Upper bound in bytes for a chunk built from several rows; a single row wider than this
        /// is still read whole.
        /// </summary>
        private const int MAX_SET_COUNT = 60;

        private int _column;
        /// <summary>
        /// Row and Column are clamped to at least 1. Their product is cast to ushort, so 300 x 300
        /// = 90000 wraps to 24464. A product of 0, while Row is still unset, becomes 1 through
        /// nodeCellCount.
        /// </summary>
        public int Column
        {
            get { return _column; }
            set
            {
                _column = value < 1 ? 1 : value;
                nodeCellCount = (ushort)(_row * _column);
            }
        }
        private int _row;
        public int Row
        {
            get { return _row; }
            set
            {
                _row = value < 1 ? 1 : value;
                nodeCellCount = (ushort)(_row * _column);
            }
        }

        public UInt32 Address { get; set; }

        private ushort _length;
        public ushort nodeCellCount
        {
            get { return _length; }
            set { _length = value >= 1 ? value : (ushort)1; }
        }

        public NumberOfBytes UnitOfLength { get; set; }

        public RangeInfoV2 NodeCell_ColorRange { get; set; }

        public Sign Node_sign { get; set; }

        public NumberBase Node_numberBase { get; set; }

        public int RawRead_Length { get; set; }

        public UiContentItemV6 uiLayoutData { get; set; }


        //Read Length
        //단계 [1] : 
        //실제 컨텐츠에서 표시할 컨텐츠 시작 주소로 부터 맨 마지막 행 시작 번지
        //  읽어오는 시작주소 Address는 첫 행이다.
        //  컨텐츠 시작 주소를 points index 기준으로 1만큼씩 증가시키는 를 행 까지 > Final Row Cell Item Start Address
        //  * Row가 1개일 경우 Final Row Cell Item Start Address == Address
        public UInt32 FinalRowStartAddress { get; set; }
        //단계 [2] : 
        //컨텐츠에서 보여질 전체 라인을 수동적으로 계산하여 읽기를 한다. 모라?? 왜???
        //자. 잘 봐, , 4byte unit에  3x2개의 그리드를 표시한다고 하자
        //이 때 4byte unit이 읽어야할 length = (3 * 4(byte)) * 2 이다
        //메모리 영역 주소는 아래와 같이 읽어야 한다
        //0x[10]00_0000 ~ 0x[10]00_0003       
        //0x[10]00_0004 ~ 0x[10]00_0007
        //0x[10]00_0008 ~ 0x[10]00_000B
        //0x[10]00_000C ~ 0x[10]00_000F
        //0x[10]00_0010 ~ 0x[10]00_0013
        //0x[10]00_0014 ~ 0x[10]00_0017
        //이 때 주의아할건 2Row로 가기 위해서 0x[10]00_0008 ~ 0x[10]00_000B , 0x[10]00_000C ~ 0x[10]00_000F 는 메모리 상에선 읽고 쓸 수 가 없다
        //0x[10]00_0008을 읽기 위해서 Physical Address는 4byte unit 규칙을 가짐에 따라 0x[10]00_0010 ~ 0x[10]00_0013 영역의 read, write가 동기화 된다
        //0x[10]00_0009, 0x[10]00_000A, 0x[10]00_000B은 아무런 데이터 영역이 아니게 된다
        //이런 이유로 operation을 취해서 읽고 쓰는 과정이 필요한 것


        public int ReadSetItemsTotalCount { get; set; }
        public Dictionary<UInt32, int> ReadSetItems { get; set; } = new Dictionary<UInt32, int>(); //주소 , 읽기길이 기록

        public int PureRowBuyteItemsTotalCount { get; set; }
        public Dictionary<UInt32, int> PureRowByteItems { get; set; } = new Dictionary<UInt32, int>(); //주소 , 읽기길이 기록

        private void ReadItemsPrint(String Header, Dictionary<UInt32, int> items , int totalByteLen)
        {
            System.Console.WriteLine("-------------------------------------------------------");
            System.Console.WriteLine("[" + Header + "] -> TotalByteCount : " + totalByteLen.ToString());
            foreach (KeyValuePair<UInt32, int> item in items)
            {
                System.Console.WriteLine("\t" + "[" + String.Format("Addr : 0x{0:X8}", item.Key) + "]" + " , Count : " + item.Value.ToString());
            }
            if (items != null && items.Count >= 1)
            {
                System.Console.WriteLine("\t" + "[" + String.Format("Last Req Addr : 0x{0:X8}", items.Keys.Last()) + "]");
            }
            System.Console.WriteLine("-------------------------------------------------------");
        }
        public void DataSet_Update(UiContentItemV6 item)
        {
            uiLayoutData = item;
            Column = item.Node_Column;
            Row = item.Node_Row;
            UnitOfLength = item.Unit;

            // The integer value of UnitOfLength serves as the byte size of one cell. Example: 3 x
            // 2 cells of 4 bytes = 24 bytes.
            RawRead_Length = item.Node_Column * item.Node_Row * (int)UnitOfLength;

            Address = (UInt32)item.Address;
            NodeCell_ColorRange = new RangeInfoV2(false, item.Node_ColorRange.Min, item.Node_ColorRange.Max);
            Node_sign = item.Node_sign;
            Node_numberBase = item.Node_numberBase;

            int unitlenofrow = Column * (int)UnitOfLength;
            //Read Length
            //단계 [1] : 
            //실제 컨텐츠에서 표시할 컨텐츠 시작 주소로 부터 맨 마지막 행 시작 번지
            FinalRowStartAddress = Address;
            // Example: Address 0x1000, 3 columns of 4 bytes, 2 rows: row width 12, so the last row
            // starts at 0x100C.
            if (Row >= 1) FinalRowStartAddress += (UInt32)(Row - 1) * (UInt32)unitlenofrow;

            //Pure Row Object
            PureRowByteItems = new Dictionary<UInt32, Int32>();
            PureRowBuyteItemsTotalCount = 0;
            // One entry per display row, keyed by its start address; keys rise by the row width,
            // so Add meets no duplicate while the width is nonzero.
            for (int row_idx = 0; row_idx < Row; row_idx++)
            {
                UInt32 addr = Address + (UInt32)(row_idx * unitlenofrow);
                PureRowByteItems.Add(addr, unitlenofrow);
                PureRowBuyteItemsTotalCount += unitlenofrow;
            }

            //단계 [2] : 
            //컨텐츠에서 보여질 전체 라인을 수동적으로 계산하여 읽기를 한다. 모라?? 왜???
            //자. 잘 봐, , 4byte unit에  3x2개의 그리드를 표시한다고 하자
            //이 때 4byte unit이 읽어야할 length = (3 * 4(byte)) * 2 이다
            //메모리 영역 주소는 아래와 같이 읽어야 한다
            //0x[10]00_0000 ~ 0x[10]00_0003       
            //0x[10]00_0004 ~ 0x[10]00_0007
            //0x[10]00_0008 ~ 0x[10]00_000B
            //0x[10]00_000C ~ 0x[10]00_000F
            //0x[10]00_0010 ~ 0x[10]00_0013
            //0x[10]00_0014 ~ 0x[10]00_0017
            //이 때 주의아할건 2Row로 가기 위해서 0x[10]00_0008 ~ 0x[10]00_000B , 0x[10]00_000C ~ 0x[10]00_000F 는 메모리 상에선 읽고 쓸 수 가 없다
            //0x[10]00_0008을 읽기 위해서 Physical Address는 4byte unit 규칙을 가짐에 따라 0x[10]00_0010 ~ 0x[10]00_0013 영역의 read, write가 동기화 된다
            //0x[10]00_0009, 0x[10]00_000A, 0x[10]00_000B은 아무런 데이터 영역이 아니게 된다
            //이런 이유로 operation을 취해서 읽고 쓰는 과정이 필요한 것
            int currLength;
            int MemoryLaneWidth;
            int MemoryLaneCnt;
            int remainLen;


            ReadSetItems = new Dictionary<UInt32, int>();
            ReadSetItemsTotalCount = 0;

            currLength = 0;
            // 막줄에 대한 읽기 처리 PureRowByteItems 로 이동

            MemoryLaneWidth = Column * (int)UnitOfLength;
            // Packs as many whole rows as fit in MAX_SET_COUNT bytes, so every chunk starts on a
            // row boundary. Example: 10 rows of 12 bytes: 60 fits, 72 does not, so chunks are 60
            // bytes (5 rows). A single row, or a row of 60 bytes or more, gives one row per chunk.
            if (MAX_SET_COUNT > MemoryLaneWidth && Row > 1)
            {
                for (int row_idx = 0; row_idx < Row; row_idx++)
                {
                    currLength += MemoryLaneWidth;
                    if (currLength > MAX_SET_COUNT)
                    {
                        currLength -= MemoryLaneWidth;
                        break;
                    }
                }
            }
            else
            {
                currLength = MemoryLaneWidth;
            }


            // currLength is nonzero only while the unit size is nonzero; otherwise this division
            // throws. Example: 7 rows of 12 bytes with 60-byte chunks gives one chunk plus 24
            // bytes left.
            MemoryLaneCnt = RawRead_Length / currLength;
            remainLen = RawRead_Length % currLength;
            for (int memLane_idx = 0; memLane_idx < MemoryLaneCnt; memLane_idx++)
            {
                UInt32 addr = Address + (UInt32)(memLane_idx * currLength);
                ReadSetItems.Add(addr, currLength);
                ReadSetItemsTotalCount += currLength;
            }

            //-. ReadSetItemsTotalCount == RawRead_Length true 여야 한다.
            if (remainLen > 0)
            {
                // The tail starts right after the last full chunk, Address + 60 in the example
                // above, and covers whole rows.
                ReadSetItems.Add(Address + (UInt32)(MemoryLaneCnt * currLength), remainLen);
                ReadSetItemsTotalCount += remainLen;
            }

            ReadItemsPrint("(" + item.Name + ")" + "ORG Row Unit Items", PureRowByteItems, PureRowBuyteItemsTotalCount);
            ReadItemsPrint("(" + item.Name + ")" + "Custom Row Unit Sum Items", ReadSetItems, ReadSetItemsTotalCount);
            // Resets the view buffer to Column x Row zeros to match the new layout; values from
            // the previous layout are dropped.
            clear_ViewNodeData();
        }

        public List<Int32> viewNodeData = new List<Int32>();
        /// <summary>
        /// Places parsed values by byte offset from Address. If they would run past the buffer, or
        /// the address is below Address, nothing is written and only a console line is printed.
        /// </summary>
        public void PushNodeViewData(UInt32 address, List<byte> rawVal)
        {
            if (Address <= address)
            {
                int unitViewStartIndex;
                // Example: Address 0x1000, address 0x103C, 4-byte unit: offset 60 / 4 = cell 15.
                unitViewStartIndex = (int)(address - Address) / (int)UnitOfLength;

                List<Int32> list = DataParser.ParsingByteToUnit(rawVal.ToArray(), UnitOfLength);
                if (list.Count <= (viewNodeData.Count - unitViewStartIndex))
                {
                    for(int idx = 0; idx < list.Count; idx++)
                    {
                        viewNodeData[unitViewStartIndex + idx] = list.ToArray()[idx];
                    }
                }
                else
                {
                    System.Console.WriteLine("NodeViewData Push Error [ input.Count > (viewNodeData.Count - unitViewStartIndex) ]");
                }
            }
            else
            {
                System.Console.WriteLine("NodeViewData Push Error [ Address index Error ]");
            }
        }
        public void clear_ViewNodeData()
        {
            viewNodeData = new List<Int32>(Enumerable.Repeat(0, Column * Row).ToArray()); //initial data
        }
        public int get_NodeCellData(int idx_Col, int idx_Row)
        {
            // Row-major order: with 3 columns, column 1 of row 1 is index 4. Indices are not
            // checked, so out-of-range values throw from the list indexer.
            int arrayindex = (Column * idx_Row) + idx_Col;
            return viewNodeData[arrayindex];
        }
        public NodeDataSet(UiContentItemV6 item)
        {
            // Derives every field at construction, so the read plans and the view buffer exist
            // before the first push.
            DataSet_Update(item);
        }
        
        public void DataSet_DefaultSetting(UiContentItemV6 item)
        {

        }


    }
}
