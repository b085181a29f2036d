/*
 * Holds the fixed 1-based (row, column) cell positions of the PAN/EXC Excel sheets, plus small
 * helpers that turn those numbers into A1-style names, range strings and an OFFSET/INDIRECT
 * formula. PAN_EXC_IDX builds its RowColInfo values through ExcelSubMethod during static
 * initialization. FixedFormInfos keeps references to those same objects, and ExcelFormulaNodeData
 * reads their Row and Col. NodeHeaderInfo generates driving/sensing labels for a node grid.
 * PanelTestResultVariables keeps one status per test counter and recomputes a pass/fail yield on
 * every update, while SummaryInfos pulls counts and Tx selections out of a parameter list by key
 * substring.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// PAN와 EXC 쪽에서 공통적으로 사용하려는 포맷을 나타낸다
    /// </summary>
    public static class PAN_EXC_IDX
    {
        /// <summary>
        /// 공통
        /// </summary>
        public static readonly RowColInfo COMMON_TITLE_NAME = new RowColInfo(1, 1);
        /// <summary>
        /// Every position here is (row, column), both 1-based as Excel counts them, so (4, 1) is
        /// cell A4.
        /// </summary>
        public static readonly RowColInfo COMMON_TEST_COUNT = new RowColInfo(4, 1);
        public static readonly RowColInfo COMMON_HW_INFO_TITLE = new RowColInfo(3, 3);
        /// <summary>
        /// Each NAME_* cell sits one column left of its value cell: the sensing label is at D4 with
        /// its value at E4, and the driving label is at D5 with its value at E5.
        /// </summary>
        public static readonly RowColInfo COMMON_HW_INFO_NAME_SENS = new RowColInfo(4, 4);
        public static readonly RowColInfo COMMON_HW_INFO_SENSING = new RowColInfo(4, 5);
        public static readonly RowColInfo COMMON_HW_INFO_NAME_DRV = new RowColInfo(5, 4);
        public static readonly RowColInfo COMMON_HW_INFO_DRIVING = new RowColInfo(5, 5);
        /// <summary>
        /// (4, 7) is G4; ExcelFormulaNodeData uses this cell, written as $G$4, inside the inner
        /// INDIRECT of its formula.
        /// </summary>
        public static readonly RowColInfo COMMON_RAW_START_POS = new RowColInfo(4, 7);
        /// <summary>
        /// Static readonly fields initialize in textual order, so these two ints must stay above
        /// COMMON_RAW_START and the REF_GATHER_RAW_* fields that read them; if they were moved
        /// below, those fields would see 0.
        /// </summary>
        public static readonly int COMMON_RAW_START_ROW = 9;
        public static readonly int COMMON_RAW_START_COL = 3;
        /// <summary>
        /// (9, 3) is cell C9.
        /// </summary>
        public static readonly RowColInfo COMMON_RAW_START = new RowColInfo(COMMON_RAW_START_ROW, COMMON_RAW_START_COL);


        /// <summary>
        /// A field set from another field holds the same RowColInfo instance, not a copy, and
        /// RowColInfo has public setters, so assigning Row or Col through any alias moves every
        /// sheet group that shares that instance.
        /// </summary>
        public static readonly RowColInfo RESULT_WORK_TITLE_NAME = COMMON_TITLE_NAME;
        /// <summary>
        /// ExcelFormulaNodeData reads B4 as $B$4, the text joined with "!" as a sheet name, and B7
        /// as $B$7, whose value minus one is the row shift.
        /// </summary>
        public static readonly RowColInfo RESULT_WORK_TYPE_VALIDATION = new RowColInfo(4, 2);
        public static readonly RowColInfo RESULT_WORK_PANEL_NO = new RowColInfo(7, 2);
        /// <summary>
        /// The RESULT_WORK block is the common one shifted five columns right: test count A4→F4,
        /// hardware title C3→H3, D4→I4, E4→J4, D5→I5, E5→J5.
        /// </summary>
        public static readonly RowColInfo RESULT_WORK_TEST_COUNT = new RowColInfo(4, 6);
        public static readonly RowColInfo RESULT_WORK_HW_INFO_TITLE = new RowColInfo(3, 8);
        public static readonly RowColInfo RESULT_WORK_HW_INFO_NAME_SENS = new RowColInfo(4, 9);
        public static readonly RowColInfo RESULT_WORK_HW_INFO_SENSING = new RowColInfo(4, 10);
        public static readonly RowColInfo RESULT_WORK_HW_INFO_NAME_DRV = new RowColInfo(5, 9);
        public static readonly RowColInfo RESULT_WORK_HW_INFO_DRIVING = new RowColInfo(5, 10);

        /// <summary>
        /// These three are plain counts with no cell position attached; the gather graph below uses
        /// its own literal height and margin rather than these fields.
        /// </summary>
        public static readonly int LINE_GRAPH_HEIGHT = 40;
        public static readonly int LINE_GRAPH_WIDTH = 60;
        public static readonly int LINE_GRAPH_BOTTOM_MARGIN = 4;


        /// <summary>
        /// The REF_GATHER_RAW header cells reuse the common instances, so this sheet's header lands
        /// exactly where the common layout puts it.
        /// </summary>
        public static readonly RowColInfo REF_GATHER_RAW_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo REF_GATHER_RAW_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo REF_GATHER_RAW_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo REF_GATHER_RAW_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo REF_GATHER_RAW_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo REF_GATHER_RAW_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo REF_GATHER_RAW_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo REF_GATHER_RAW_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo REF_GATHER_RAW_AVG_START = COMMON_RAW_START;
        /// <summary>
        /// The raw sheet's blocks below are placed by adding this many rows to
        /// COMMON_RAW_START_ROW.
        /// </summary>
        public static readonly int REF_GATHER_RAW_AVG_HEIGHT = 5;
        /// <summary>
        /// Row 9 + 5 = 14, column 3, so the graph starts at C14.
        /// </summary>
        public static readonly RowColInfo REF_GATHER_RAW_GRAPH_START = new RowColInfo(COMMON_RAW_START_ROW + REF_GATHER_RAW_AVG_HEIGHT, COMMON_RAW_START_COL);
        /// <summary>
        /// 40 + 5 + 1 = 46 rows.
        /// </summary>
        public static readonly int GATHER_RAW_GRAPH_HEIGHT = 40 + REF_GATHER_RAW_AVG_HEIGHT + 1;
        public static readonly int GATHER_RAW_GRAPH_BOTTOM_MARGIN = 5;

        /// <summary>
        /// 9 + 46 + 5 + 5 = 65, so with a graph the result block starts at C65.
        /// </summary>
        public static readonly RowColInfo REF_GATHER_RAW_RESULT_START_WITH_GRAPH = new RowColInfo(COMMON_RAW_START_ROW + GATHER_RAW_GRAPH_HEIGHT + GATHER_RAW_GRAPH_BOTTOM_MARGIN + REF_GATHER_RAW_AVG_HEIGHT, COMMON_RAW_START_COL);
        /// <summary>
        /// Without a graph the start is 9 + 5 = 14, the same cell (C14) as
        /// REF_GATHER_RAW_GRAPH_START, though held in a separate object.
        /// </summary>
        public static readonly RowColInfo REF_GATHER_RAW_RESULT_START_WITHOUT_GRAPH = new RowColInfo(COMMON_RAW_START_ROW + REF_GATHER_RAW_AVG_HEIGHT, COMMON_RAW_START_COL);

        /// <summary>
        /// The node group aliases the common cells one for one, so each field points at the same
        /// object as its COMMON_ counterpart.
        /// </summary>
        public static readonly RowColInfo REF_GATHER_RES_NODE_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo REF_GATHER_RES_NODE_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo REF_GATHER_RES_NODE_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo REF_GATHER_RES_NODE_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo REF_GATHER_RES_NODE_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo REF_GATHER_RES_NODE_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo REF_GATHER_RES_NODE_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo REF_GATHER_RES_NODE_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo REF_GATHER_RES_NODE_START = COMMON_RAW_START;

        


        /// <summary>
        /// Each TEST_RESULT_* group (SIGNAL_DATA, TOLERANCE, OFFSET, JIT_MIN, JIT_MAX, JIT_DIFF,
        /// NODE) repeats the same nine aliases, so setting Row or Col on a COMMON_ object moves the
        /// matching cell in all of them at once.
        /// </summary>
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo TEST_RESULT_SIGNAL_DATA_RAW_START = COMMON_RAW_START;
        
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo TEST_RESULT_TOLERANCE_RAW_START = COMMON_RAW_START;

        public static readonly RowColInfo TEST_RESULT_OFFSET_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo TEST_RESULT_OFFSET_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo TEST_RESULT_OFFSET_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo TEST_RESULT_OFFSET_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo TEST_RESULT_OFFSET_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo TEST_RESULT_OFFSET_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo TEST_RESULT_OFFSET_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo TEST_RESULT_OFFSET_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo TEST_RESULT_OFFSET_RAW_START = COMMON_RAW_START;

        public static readonly RowColInfo TEST_RESULT_JIT_MIN_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo TEST_RESULT_JIT_MIN_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo TEST_RESULT_JIT_MIN_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo TEST_RESULT_JIT_MIN_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo TEST_RESULT_JIT_MIN_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo TEST_RESULT_JIT_MIN_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo TEST_RESULT_JIT_MIN_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo TEST_RESULT_JIT_MIN_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo TEST_RESULT_JIT_MIN_RAW_START = COMMON_RAW_START;

        public static readonly RowColInfo TEST_RESULT_JIT_MAX_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo TEST_RESULT_JIT_MAX_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo TEST_RESULT_JIT_MAX_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo TEST_RESULT_JIT_MAX_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo TEST_RESULT_JIT_MAX_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo TEST_RESULT_JIT_MAX_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo TEST_RESULT_JIT_MAX_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo TEST_RESULT_JIT_MAX_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo TEST_RESULT_JIT_MAX_RAW_START = COMMON_RAW_START;

        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo TEST_RESULT_JIT_DIFF_RAW_START = COMMON_RAW_START;

        public static readonly RowColInfo TEST_RESULT_NODE_TITLE_NAME = COMMON_TITLE_NAME;
        public static readonly RowColInfo TEST_RESULT_NODE_TEST_COUNT = COMMON_TEST_COUNT;
        public static readonly RowColInfo TEST_RESULT_NODE_HW_INFO_TITLE = COMMON_HW_INFO_TITLE;
        public static readonly RowColInfo TEST_RESULT_NODE_HW_INFO_NAME_SENS = COMMON_HW_INFO_NAME_SENS;
        public static readonly RowColInfo TEST_RESULT_NODE_HW_INFO_SENSING = COMMON_HW_INFO_SENSING;
        public static readonly RowColInfo TEST_RESULT_NODE_HW_INFO_NAME_DRV = COMMON_HW_INFO_NAME_DRV;
        public static readonly RowColInfo TEST_RESULT_NODE_HW_INFO_DRIVING = COMMON_HW_INFO_DRIVING;
        public static readonly RowColInfo TEST_RESULT_NODE_START_POS = COMMON_RAW_START_POS;
        public static readonly RowColInfo TEST_RESULT_NODE_RAW_START = COMMON_RAW_START;
    }

    /// <summary>
    /// excel 제어 기능을 세분화 하여 정리한 객체
    /// </summary>
    public static class ExcelSubMethod
    {
        /// <summary>
        /// colnum에서 알파벳으로 전환하여 반환
        /// </summary>
        /// <param name="ColumnNumber"> 들어온 숫자값 </param>
        /// <returns> 값으로 반환 </returns>
        public static string GetExcelColumnNumberToChar(int ColumnNumber)
        {
            // Converts a 1-based column number to letters in Excel's base-26 form without a zero
            // digit, building the name from the last letter backwards; zero or negative input
            // skips the loop and returns an empty string.
            int dividend = ColumnNumber;
            string columnName = String.Empty;
            int modulo;

            while (dividend > 0)
            {
                // Subtracting 1 maps 1..26 onto 0..25, so 26 gives 'Z' rather than a carry: modulo
                // is 25, the result is "Z", then (26 - 25) / 26 = 0 ends the loop.
                modulo = (dividend - 1) % 26;                      // 남는 숫자의 알파벳을 붙인 뒤
                // 65 is the character code of 'A', so modulo values 0..25 give 'A'..'Z'.
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                // Trace for 28: modulo 1 prepends 'B' and the dividend becomes 27 / 26 = 1; the
                // next modulo 0 prepends 'A' and the dividend becomes 0, giving "AB".
                dividend = (int)((dividend - modulo) / 26);
            }

            return columnName;
        }

        /// <summary>
        /// Builds an A1-style reference with the column letters first; absolute adds '$' before
        /// both parts, so (4, 2, true) gives "$B$4" and (4, 2) gives "B4". The row is written as
        /// given, with no range check.
        /// </summary>
        public static string GetExcelCellName(int row, int col, bool absolute = false)
        {
            string cellName = "";
            if (absolute)
            {
                cellName += "$";
            }
            cellName += GetExcelColumnNumberToChar(col);
            if (absolute)
            {
                cellName += "$";
            }
            cellName += row.ToString();
            return cellName;
        }
    }

    /// <summary>
    /// Produces formula strings of the form
    /// OFFSET(INDIRECT($B$4&amp;"!"&amp;INDIRECT($B$4&amp;"!$G$4")),($B$7-1),n), where n is the
    /// column offset passed to getFormula.
    /// </summary>
    public class ExcelFormulaNodeData
    {
        private string FormulaHeader = "";
        private string FormulaTail = "";
        private string ColNumStr = "";

        public ExcelFormulaNodeData()
        {
            // The three cells are read from the shared PAN_EXC_IDX objects once, at construction,
            // so the header keeps the Row/Col they held at that moment.
            int queueRowIdx = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Row;
            int queueColIdx = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Col;
            int offsetRowIdx = PAN_EXC_IDX.COMMON_RAW_START_POS.Row;
            int offsetColIdx = PAN_EXC_IDX.COMMON_RAW_START_POS.Col;
            int multiLineRowIdx = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
            int multiLineColIdx = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;

            string cellQueueName = ExcelSubMethod.GetExcelCellName(queueRowIdx, queueColIdx, true);
            string cellOffsetName = ExcelSubMethod.GetExcelCellName(offsetRowIdx, offsetColIdx, true);
            string cellMultiLineName = ExcelSubMethod.GetExcelCellName(multiLineRowIdx, multiLineColIdx, true);

            // In Excel terms, $B$4 supplies a sheet name, the inner INDIRECT reads the address
            // text stored in G4 of that sheet, the outer INDIRECT turns that text into a reference
            // on the same sheet, and OFFSET shifts from it.
            FormulaHeader = "OFFSET(INDIRECT(";
            FormulaHeader += cellQueueName + "&\"!\"&";           // queue sheetname 
            FormulaHeader += "INDIRECT(";
            FormulaHeader += cellQueueName + "&\"!" + cellOffsetName + "\")";
            // The "-1" makes a value of 1 in B7 mean no row shift; the trailing comma leaves the
            // column argument to getFormula.
            FormulaHeader += ")," + "(" + cellMultiLineName + "-1)" + ",";

            ColNumStr = "0";
            // The closing parenthesis ends OFFSET; the assembled string has no leading '='.
            FormulaTail = ")";
        }

        public string getFormula(int colNumber)
        {
            // getFormula(3) appends "3)", giving OFFSET(...,($B$7-1),3): three columns right of
            // the referenced cell.
            return FormulaHeader + colNumber.ToString() + FormulaTail;
        }
    }

    // excel에서 range 형태로 데이터를 끌어오기 위한 범위형 구조체
    public class RangeGather
    {
        /// <summary>
        /// Left and Right are column numbers, Top and Bottom row numbers. StartPos and EndPos are
        /// recomputed only by the constructor and setRange, so assigning the bounds one by one
        /// leaves them naming the old cells.
        /// </summary>
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public string StartPos { get; set; }
        public string EndPos { get; set; }

        public RangeGather(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            // The start corner is (top, left) and the end corner (bottom, right), e.g. (3, 5, 9,
            // 20) gives "C9" and "E20"; no ordering is enforced, so swapped bounds give a reversed
            // range.
            StartPos = ExcelSubMethod.GetExcelCellName(top, left);
            EndPos = ExcelSubMethod.GetExcelCellName(bottom, right);
        }

        public void setRange(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            StartPos = ExcelSubMethod.GetExcelCellName(top, left);
            EndPos = ExcelSubMethod.GetExcelCellName(bottom, right);
        }

        public string getRangeString()
        {
            // For the example above this returns "C9:E20", a relative range with no '$' and no
            // sheet prefix.
            return StartPos + ":" + EndPos;
        }
    }

    public class RowColInfo
    {
        public int Row { get; set; }
        public int Col { get; set; }

        /// <summary>
        /// ColStr is set once from the constructor's col, so after Col is assigned the two no
        /// longer agree.
        /// </summary>
        public string ColStr
        {
            get;
            private set;
        }

        public RowColInfo(int row, int col)
        {
            Row = row;
            Col = col;
            ColStr = ExcelSubMethod.GetExcelColumnNumberToChar(col);
        }
    }


    /// <summary>
    /// Builds display labels for a grid of driving rows by sensing columns: per-index D(..) and
    /// S(..) labels in 1-keyed dictionaries, ordered lists of distinct labels, and one "[D/S]"
    /// label per grid cell.
    /// </summary>
    public class NodeHeaderInfo
    {
        private int SensingCount;
        private int DrivingCount;
        private Dictionary<int, string> HeadersSens;
        private Dictionary<int, string> HeadersDrv;
        private const string ConnHead = "["; // ====> 연결 기호
        private const string ConnMiddle = "/";
        private const string ConnTail = "]";
        public string[] SingleLineSeqHeaders { get; set; }
        public List<string> ColHeaders { get; set; }
        public List<string> RowHeaders { get; set; }

        public NodeHeaderInfo(int DrvCnt, int SensCnt)
        {
            SensingCount = SensCnt;
            DrivingCount = DrvCnt;
            // Padding depends on the larger count: below 100, labels are zero-padded to two
            // digits, as in D(07); at 100 or more the D format adds no padding at all, as in D(7).
            int colMaxCnt = Math.Max(SensCnt, DrvCnt);
            int HeaderFormatCnt = 2;
            if (colMaxCnt >= 100) HeaderFormatCnt = 3;
            HeadersSens = new Dictionary<int, string>();
            HeadersSens.Clear();
            HeadersDrv = new Dictionary<int, string>();
            HeadersDrv.Clear();
            // Sized SensCnt × DrvCnt; a negative product makes the allocation throw.
            SingleLineSeqHeaders = new string[SensCnt * DrvCnt];
            int singleLineCounter = 0;

            ColHeaders = new List<string>();
            ColHeaders.Clear();
            RowHeaders = new List<string>();
            RowHeaders.Clear();

            // Driving is the outer loop, so SingleLineSeqHeaders is row-major: with DrvCnt 2 and
            // SensCnt 2 it becomes [D(00)/S(00)], [D(00)/S(01)], [D(01)/S(00)], [D(01)/S(01)].
            for (int row = 0; row < DrvCnt; row++)
            {
                string rowHeader = "";
                // Keys are index + 1 while the label shows the 0-based index, so key 1 maps to
                // "D(00)".
                int rowKey = row + 1;
                if (HeaderFormatCnt == 2)
                {
                    rowHeader += string.Format("D({0:D2})", row);
                }
                else
                {
                    rowHeader += string.Format("D({0:D})", row);
                }

                if (!(this.HeadersDrv.ContainsKey(rowKey)))
                {
                    this.HeadersDrv.Add(rowKey, rowHeader);
                }
                else
                {
                    this.HeadersDrv[rowKey] = rowHeader;
                }

                if (!this.RowHeaders.Contains(rowHeader))
                {
                    this.RowHeaders.Add(rowHeader);
                }

                // make sensCnt number Headers
                for (int sens = 0; sens < SensCnt; sens++)
                {
                    // Sensing labels are regenerated for every driving row and overwrite identical
                    // entries; with DrvCnt 0 this loop never runs, leaving HeadersSens and
                    // ColHeaders empty even when SensCnt is positive.
                    string colHeader = "";
                    int colKey = sens + 1;
                    if (HeaderFormatCnt == 2)
                    {
                        colHeader += String.Format("S({0:D2})", sens);
                    }
                    else
                    {
                        colHeader += String.Format("S({0:D})", sens);
                    }

                    // update the Sens-count
                    if (!(this.HeadersSens.ContainsKey(colKey)))
                    {
                        this.HeadersSens.Add(colKey, colHeader);
                    }
                    else
                    {
                        this.HeadersSens[colKey] = colHeader;
                    }

                    // CSV-Header version
                    if (singleLineCounter < SingleLineSeqHeaders.Length)
                    {
                        // The counter advances once per (driving, sensing) pair, so the index of a
                        // cell's label is row × SensCnt + sens.
                        SingleLineSeqHeaders[singleLineCounter] = ConnHead + rowHeader + ConnMiddle + colHeader + ConnTail;
                        ++singleLineCounter;
                    }

                    // The Contains check keeps one copy of each label in ColHeaders, in first-seen
                    // order, despite the repeated passes.
                    if (!this.ColHeaders.Contains(colHeader))
                    {
                        this.ColHeaders.Add(colHeader);
                    }
                }
            }
        }

        // , get Conn_string with driving, sensing
        public string getConnectString(int row, int col)
        {
            // Takes the same 1-based keys as the dictionaries: getConnectString(1, 1) gives
            // "[D(00)/S(00)]", equal to SingleLineSeqHeaders[0], while a missing key yields a
            // placeholder part such as "[D:(NA)/S(00)]".
            return
                "" +
                ConnHead +
                getDrvHeader(row) +
                ConnMiddle +
                getSensHeader(col) +
                ConnTail;
        }
        // , get the Driving string by number
        public string getDrvHeader(int row)
        {
            // Key 0, or any key above DrvCnt, is not in the dictionary and returns "D:(NA)".
            string rowHeader = "D:(NA)";
            if (this.HeadersDrv.ContainsKey(row))
            {
                rowHeader = HeadersDrv[row];
            }
            return rowHeader;
        }

        // , get the Sensing string by number
        public string getSensHeader(int col)
        {
            // Same rule for sensing: keys run from 1 to SensCnt, and any other key gives "S:(NA)".
            string colHeader = "S:(NA)";
            if (this.HeadersSens.ContainsKey(col))
            {
                colHeader = HeadersSens[col];
            }
            return colHeader;
        }
    }


    /// <summary>
    /// Bundles the common header positions for one sheet. Each property starts as the shared
    /// PAN_EXC_IDX object, so setting Row or Col through it changes the static layout too, while
    /// assigning a new RowColInfo affects only this instance.
    /// </summary>
    public class FixedFormInfos
    {
        public RowColInfo TitleName { get; set; }
        public RowColInfo TestCount { get; set; }
        public RowColInfo HwInfoTitle { get; set; }
        public RowColInfo HwInfoSensName { get; set; }
        public RowColInfo HwInfoSensVal { get; set; }
        public RowColInfo HwInfoDrvName { get; set; }
        public RowColInfo HwInfoDrvVal { get; set; }
        public RowColInfo RawStartPos { get; set; }
        public RowColInfo ResultRawStart { get; set; }

        public string SheetHeader { get; set; }

        public FixedFormInfos()
        {
            TitleName = PAN_EXC_IDX.COMMON_TITLE_NAME;
            TestCount = PAN_EXC_IDX.COMMON_TEST_COUNT;
            HwInfoTitle = PAN_EXC_IDX.COMMON_HW_INFO_TITLE;
            HwInfoSensName = PAN_EXC_IDX.COMMON_HW_INFO_NAME_SENS;
            HwInfoSensVal = PAN_EXC_IDX.COMMON_HW_INFO_SENSING;
            HwInfoDrvName = PAN_EXC_IDX.COMMON_HW_INFO_NAME_DRV;
            HwInfoDrvVal = PAN_EXC_IDX.COMMON_HW_INFO_DRIVING;
            RawStartPos = PAN_EXC_IDX.COMMON_RAW_START_POS;
            ResultRawStart = PAN_EXC_IDX.COMMON_RAW_START;
            // "Unknown" stays the value until a caller sets SheetHeader.
            SheetHeader = "Unknown";
        }

    }

    // 총시험항목 , 페일항목 , 패스항목 , 수율
    public class PanelTestYield
    {
        /// <summary>
        /// Plain counters with no consistency check between them; PanelTestResultVariables fills
        /// them so that TotalCount = PassCount + FailCount and Yield is a percentage.
        /// </summary>
        private int totalCnt;
        private int passCnt;
        private int failCnt;
        private double yieldVal;

        public int TotalCount { get { return this.totalCnt; } set { this.totalCnt = value; } }
        public int PassCount { get { return this.passCnt; } set { this.passCnt = value; } }
        public int FailCount { get { return this.failCnt; } set { this.failCnt = value; } }
        public double Yield { get { return this.yieldVal; } set { this.yieldVal = value; } }

        public PanelTestYield()
        {
            this.TotalCount = 0;
            this.PassCount = 0;
            this.FailCount = 0;
            this.Yield = 0.0f;
        }
    }

    public class PanelTestResultVariables
    {
        /// <summary>
        /// Holds one status per test counter; a repeated counter replaces its earlier status, so
        /// the counts reflect distinct counters rather than calls.
        /// </summary>
        private Dictionary<int, PanelTestStatus> Items;
        public PanelTestYield innerPanelYield { get; set; }

        public PanelTestResultVariables()
        {
            init_ResultVariable();
        }

        public void init_ResultVariable()
        {
            // Replacing both objects discards all recorded statuses and the last yield.
            Items = new Dictionary<int, PanelTestStatus>();
            Items.Clear();
            innerPanelYield = new PanelTestYield();    // pass.fail.total 값을 보관
        }

        public Dictionary<int, PanelTestStatus> getPanelYieldList()
        {
            // Returns a new dictionary holding the same entries, so adding or removing keys on it
            // leaves Items unchanged.
            Dictionary<int, PanelTestStatus> copy = new Dictionary<int, PanelTestStatus>(Items);
            return copy;
        }

        public PanelTestYield getYieldResultItem(int testCounter, PanelTestStatus resultState)
        {
            // A fresh PanelTestYield is created on every call, so an object returned by an earlier
            // call keeps its old numbers.
            innerPanelYield = new PanelTestYield();
            double innerPassCount = 0.0f;
            double innerFailCount = 0.0f;

            if (!(Items.ContainsKey(testCounter)))
            {
                Items.Add(testCounter, resultState);
            }
            else
            {
                Items[testCounter] = resultState;       // overwrite the status
            }

            // rebuild the pass/total, based on the ResultVariable
            foreach (KeyValuePair<int, PanelTestStatus> sample in new Dictionary<int, PanelTestStatus>(Items))
            {
                // Counts are rebuilt from every stored entry on each call by iterating a copy of
                // Items; entries whose getIsSuccess() is true count as passes and all others as
                // fails, so {1: pass, 2: fail, 3: pass} gives 2 passes and 1 fail.
                if (sample.Value.getIsSuccess())
                {
                    innerPassCount += 1.0;
                }
                else
                {
                    innerFailCount += 1.0;
                }
            }

            innerPanelYield.PassCount = (int)innerPassCount;
            innerPanelYield.FailCount = (int)innerFailCount;
            innerPanelYield.TotalCount = (innerPanelYield.PassCount + innerPanelYield.FailCount);
            // Items always holds at least the entry just added, so the denominator is at least 1;
            // for the example above, 2 / 3 × 100 ≈ 66.67.
            innerPanelYield.Yield = innerPassCount / (innerPassCount + innerFailCount);
            innerPanelYield.Yield *= 100.0;
            return innerPanelYield;
        }
    }


    /// <summary>
    /// Parameter Summary에 항목 중에 자주 가져오는 구조체
    /// </summary>
    public class SummaryInfos
    {
        /// <summary>
        /// A property whose key never appears keeps its default: null for the strings and 0 for the
        /// counts.
        /// </summary>
        public int DrvCountNumber { get; private set; }
        public int SensCountNumber { get; private set; }
        public string DrivingCount { get; private set; }
        public string SensingCount { get; private set; }
        public string TxNearSel { get; private set; }
        public string TxFarSel { get; private set; }

        public SummaryInfos(PanelTestParameterVariables newItem)
        {
            // Keys are matched by case-sensitive substring in the order of the if-chain, so a key
            // containing two of the texts hits only the first matching branch; if several keys
            // contain the same text, the one enumerated last wins.
            foreach (KeyValuePair<string, ParamStream> sample in new Dictionary<string, ParamStream>(newItem.getList()))
            {
                if (sample.Key.Contains("Driving_Num"))       //  Driving
                {
                    this.DrivingCount = Get_ParamStreamToString(sample.Value);
                    this.DrvCountNumber = Get_ParamStreamToInteger(sample.Value);
                }
                else if (sample.Key.Contains("Sensing_Num"))       //  Sensing
                {
                    this.SensingCount = Get_ParamStreamToString(sample.Value);
                    this.SensCountNumber = Get_ParamStreamToInteger(sample.Value);
                }
                else if (sample.Key.Contains("Tx_Line_Near"))
                {
                    this.TxNearSel = Get_ParamStreamToString(sample.Value);
                }
                else if (sample.Key.Contains("Tx_Line_Far"))
                {
                    this.TxFarSel = Get_ParamStreamToString(sample.Value);
                }
            }
        }

        private string Get_ParamStreamToString(ParamStream source)
        {
            // Only a boxed int is converted; a value of any other type, or null, gives "N/A".
            string buffer = "N/A";
            if (source.objVal is int)
            {
                buffer = ((int)source.objVal).ToString();
            }
            return buffer;
        }

        private int Get_ParamStreamToInteger(ParamStream source)
        {
            // Uses the same test as above and returns 0 when objVal is not an int, so a 0 here can
            // mean either a stored 0 or a missing or non-int value.
            int buffer = 0;
            if (source.objVal is int)
            {
                buffer = ((int)source.objVal);
            }
            return buffer;
        }
    }
}
