/*
 * Builds and reads spreadsheet files through one Spire.XLS workbook held in a single field. A
 * caller first creates a workbook from sheet names or opens a copy of an existing file, then picks
 * the active sheet by code name or index. Reads, writes, styling and chart calls all go to that
 * active sheet, and the caller then saves to a path and closes. Caught exceptions are swallowed,
 * with an optional message box, so callers learn of failure only through return values or
 * unchanged output. The two static classes hold the fixed file, sheet and chart names and a
 * feature flag that the panel test output uses.
 */
using Spire.Xls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// Wraps one Spire.XLS workbook at a time, and every cell, style and chart call acts on
    /// whichever sheet is active. While the workbook is null (before create or open, after close,
    /// or after a failed create or open), each call returns without doing anything, or
    /// returns false, an empty value or Error.
    /// </summary>
    public class ExcelBuildAutomationSpireXLS
    {
        /// <summary>
        /// Base name of the scratch copy that OpenExcelFromFile loads; the source file's extension
        /// is appended, so every open without a workingFilename reuses and overwrites the same file
        /// in the system temp folder.
        /// </summary>
        private static readonly string TmpWorkFileName = "(TmpEdit)SpireXLSFile";
        /// <summary>
        /// Gates every MessageBox call in the catch blocks; at false, errors leave no trace beyond
        /// the return value, and at true each one shows a WPF dialog titled with the
        /// ExcelMethodName prefix, e.g. "[XLS]ExcelFile Build Error".
        /// </summary>
        private static readonly Boolean ErrorMessageBoxEnable = false;
        private static readonly string ExcelMethodName = "[XLS]";

        /// <summary>
        /// The one shared state of this class; null means no workbook, and every public method
        /// checks it before touching Spire.
        /// </summary>
        private Spire.Xls.Workbook workbook;
        public string ExternalTag { get; private set; } = "N/A";
        /// <summary>
        /// Starts with no workbook, so CreateExcel or OpenExcelFromFile must succeed before any
        /// other call has an effect.
        /// </summary>
        public ExcelBuildAutomationSpireXLS(string Tag)
        {
            ExternalTag = Tag;
            InitWorkBook();
        }
        private void InitWorkBook()
        {
            workbook = null;
        }

        /// <summary> 신규 엑셀파일 생성 함수 </summary>
        public void CreateExcel(List<string> SheetNames)
        {
            // Any exception, including a NullReferenceException from a null SheetNames, lands in
            // the catch and resets the workbook to null, dropping whatever workbook was held
            // before.
            try
            {
                workbook = new Spire.Xls.Workbook();
                // With an empty list the new workbook is kept but its sheets are left as Spire
                // constructs them, and the active index is not set here.
                if (SheetNames.Count > 0 && workbook != null)
                {
                    List<string> arSheets = new List<string>(SheetNames);
                    workbook.CreateEmptySheets(arSheets.ToArray());
                    // Makes the first sheet active so that later cell calls work without an
                    // explicit SelectWorkSheet.
                    workbook.ActiveSheetIndex = 0;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
                InitWorkBook();
            }
        }

        /// <summary> 엑셀 파일 오픈 함수 </summary>
        public Boolean OpenExcelFromFile(string filePath, string workingFilename = null)
        {
            Boolean isOpenExcel = false;
            String tmpWorkFile = TmpWorkFileName;

            try
            {
                // A caller-given working name lets two instances open files at the same time
                // without both writing to the shared default temp name.
                if (workingFilename != null)
                    tmpWorkFile = workingFilename;

                string exePath = Path.GetExtension(filePath);
                // Keeps the source extension so Spire can tell the format from the copy, e.g.
                // "report.xlsx" opens as "(TmpEdit)SpireXLSFile.xlsx" in the temp folder; the
                // source file itself is never loaded or locked by the workbook.
                string tmpPath = Path.Combine(Path.GetTempPath(), tmpWorkFile + exePath);    // 원본파일에 대한 Collision 방지를 위한 Temp 폴더에 임시파일 생성
                // Overwrite is allowed, so a stale copy from an earlier open is replaced; if the
                // copy throws, the catch also discards any workbook already open.
                File.Copy(filePath, tmpPath, true);  // 임시폴더로 파일 Copy
                // This early false return leaves any previously opened workbook in place, unlike
                // the catch path, which clears it.
                if (!File.Exists(tmpPath))
                    return false;

                workbook = new Spire.Xls.Workbook();
                // If loading throws, the half-built workbook is dropped in the catch; reaching the
                // next line means the load finished, so the method reports success.
                workbook.LoadFromFile(tmpPath);

                if (workbook != null)
                {
                    isOpenExcel = true;
                }
                else
                {
                    isOpenExcel = false;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
                InitWorkBook();
                isOpenExcel = false;
            }
            return isOpenExcel;
        }

        /// <summary> 지정한 시트를 활성 시트로 진입 시키고 함수 전체 스코를 유지 시킴 </summary>
        public bool SelectWorkSheet(String name)
        {
            try
            {
                if (workbook != null)
                {
                    int idx = 0;
                    Boolean bFind = false;

                    // Fast path: the requested sheet is already active, so the index is left
                    // alone.
                    if (workbook.ActiveSheet.CodeName == name) return true;

                    // Matches on each sheet's CodeName and not on its tab name; with duplicate
                    // code names the first match wins.
                    for (int i = 0; i < workbook.Worksheets.Count; i++)
                    {
                        if (workbook.Worksheets[i].CodeName == name)
                        {
                            idx = i;
                            bFind = true;
                            break;
                        }
                    }

                    // Runs even when nothing matched, so a miss makes sheet 0 active while
                    // returning false; callers that ignore the result will then write to the first
                    // sheet.
                    workbook.ActiveSheetIndex = idx;
                    return bFind;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public bool SelectWorkSheetByIndex(int idx)
        {
            try
            {
                if (workbook != null)
                {
                    // Any index Spire rejects throws and is turned into false; a valid index
                    // returns true and the active sheet changes.
                    workbook.ActiveSheetIndex = idx;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary> 지정한 시트를 신규로 생성하고 함수 전체 스코를 유지 시킴 </summary>
        /// <param name="name"></param>
        public void CreateWorkSheet(string name)
        {
            // Unlike most methods here, this one has no try, so exceptions from Spire reach the
            // caller.
            if (workbook != null)
            {
                List<string> SheetNames = new List<string>();
                SheetNames.Clear();
                SheetNames.Add(name);
                // Adds a sheet without changing the active sheet, so a following SelectWorkSheet
                // is needed to write into it.
                workbook.CreateEmptySheets(SheetNames.ToArray());
            }
        }

        /// <summary> 지정한 시트를 신규로 생성하고 함수 전체 스코를 유지 시킴 </summary>
        /// <param name="names"></param>
        public void CreateWorkSheets(List<string> names)
        {
            if (workbook != null)
            {
                // Copying the list throws ArgumentNullException for null names, and with no try
                // here that exception reaches the caller.
                List<string> SheetNames = new List<string>(names);

                workbook.CreateEmptySheets(SheetNames.ToArray());
            }
        }

        /// <summary> Workbook에 존재하는 Sheet를 삭제하고 함수 전체 스코를 유지 시킴  </summary>
        public void DeleteWorkSheet(String name)
        {
            try
            {
                if (workbook != null)
                {
                    // Removes by name; a missing name or any other Spire error is swallowed, so
                    // the caller cannot tell whether a sheet was deleted.
                    workbook.Worksheets.Remove(name);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On failure the workbook is kept, so the save can be retried, and false is returned.
        /// </summary>
        public bool SaveExcelFile(string savePath)
        {
            bool isSaved = false;
            try
            {
                if (workbook != null)
                {
                    // Spire chooses the output format; PANEL_EXCEL_BUILDER fixes generated names
                    // to .xlsx, so callers are expected to pass that extension.
                    workbook.SaveToFile(savePath);
                    isSaved = true;
                }
                else
                {
                    isSaved = false;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return isSaved;
        }

        /// <summary> 사용중인 엑셀 종료 함수 </summary>
        public void CloseExcel()
        {
            // Only drops the reference; nothing is saved, so unsaved changes are lost, and the
            // temp copy from OpenExcelFromFile stays on disk.
            if (workbook != null)
            {
                workbook = null;
            }
        }



        /// <summary> Worksheet 내부 특정 Range 정보를 읽어서 데이터 타입을 반환 함수 </summary>
        public Spire.Xls.Core.Spreadsheet.XlsWorksheet.TRangeValueType GetValueType(Int32 Row, Int32 Column)
        {
            // Error is both the start value and the catch value, so a null workbook and a failed
            // read look the same to the caller.
            Spire.Xls.Core.Spreadsheet.XlsWorksheet.TRangeValueType rt = Spire.Xls.Core.Spreadsheet.XlsWorksheet.TRangeValueType.Error;
            try
            {
                if (workbook != null)
                {
                    workbook.ActiveSheet.GetCellType(Row, Column, true);
                    // Only the result of this second call, with the flag at false, is returned.
                    rt = workbook.ActiveSheet.GetCellType(Row, Column, false);
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
                rt = Spire.Xls.Core.Spreadsheet.XlsWorksheet.TRangeValueType.Error;
            }
            return rt;
        }


        /// <summary> Worksheet 내부 특정 Range 정보를 읽어서 결과값 문자열 형태로 반환 함수 </summary>
        public String GetValue(Int32 Row, Int32 Column)
        {
            String rt = "";
            try
            {
                if (workbook != null)
                {
                    // Returns Spire's EnvalutedValue text, the computed result for formula cells,
                    // not the formula itself; the empty string stands for no workbook, an error or
                    // an empty cell alike.
                    rt = workbook.ActiveSheet[Row, Column].EnvalutedValue;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
                rt = "";
            }
            return rt;
        }

        /// <summary>
        /// Reads arrayCount cells in a line: down one column when isVertical, else across one row;
        /// e.g. Row 2, Column 3, count 3, vertical reads (2,3), (3,3), (4,3); a count of 0 or less
        /// gives an empty list.
        /// </summary>
        public List<String> GetValues(Int32 Row, Int32 Column, Int32 arrayCount, Boolean isVertical)
        {
            List<String> rt = new List<string>();
            rt.Clear();

            // Both counts start at 1 so the loop that is not along the chosen line runs once.
            int vCnt = 1;
            int hCnt = 1;
            if (isVertical)
                vCnt = arrayCount;
            else
                hCnt = arrayCount;

            try
            {
                if (workbook != null)
                {
                    for (int r = Row; r < Row + vCnt; r++)
                    {
                        for (int c = Column; c < Column + hCnt; c++)
                            rt.Add(workbook.ActiveSheet[r, c].EnvalutedValue);
                    }
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // One failing cell discards all values read so far, so the result is either
                // complete or empty.
                rt = new List<string>();
                rt.Clear();
            }
            return rt;
        }

        /// <summary> Worksheet 내부 특정 Range 정보를 변경하는  </summary>
        public void SetValue(Int32 Row, Int32 Column, Object objValue, CellStyle style = null)
        {
            try
            {
                Boolean isInteger = false;
                int numValue = 0;
                String strValue = "";
                if (objValue is Int32)
                {
                    isInteger = true;
                    numValue = (Int32)objValue;
                }
                else if (objValue is String)
                {
                    isInteger = int.TryParse((String)objValue, out numValue);
                    if (isInteger == false)
                    {
                        strValue = (String)objValue;
                    }
                }
                else
                {
                    // This return comes before the workbook check, so unsupported types are
                    // dropped quietly even with a workbook open.
                    return;
                }
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;
                    if (isInteger)
                        sheet.Range[Row, Column].NumberValue = numValue;
                    else
                        sheet.Range[Row, Column].Text = strValue;

                    // The style is applied after the value, to this one cell only.
                    if (style != null)
                        sheet.Range[Row, Column].Style = style;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetValue(Int32 startRow, Int32 startCol, Object[] objValue, Boolean isVertical)
        {
            try
            {
                if (workbook != null)
                {
                    // Spire writes the array from the start cell down the column when isVertical
                    // is true, else across the row.
                    workbook.ActiveSheet.InsertArray(objValue, startRow, startCol, isVertical);
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        public void SetFormula(Int32 Row, Int32 Column, String Command, CellStyle style = null)
        {
            try
            {
                // The leading "=" is added here, so Command must not start with one; e.g.
                // "SUM(A1:A3)" becomes "=SUM(A1:A3)".
                String formula = "=" + Command;

                if (workbook != null)
                {
                    workbook.ActiveSheet.Range[Row, Column].Formula = formula;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        public void SetDataValidation(Int32 Row, Int32 Column, List<String> Command, CellStyle style = null)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;
                    List<String> validationData = new List<string>(Command);
                    // The list entries become the allowed values of the cell's validation list;
                    // the list is copied first, so later changes to Command do not reach the
                    // sheet.
                    sheet.Range[Row, Column].DataValidation.Values = validationData.ToArray();
                    // False keeps the in-cell drop-down arrow shown, so users pick from the listed
                    // values.
                    sheet.Range[Row, Column].DataValidation.IsSuppressDropDownArrow = false;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetRangeColorStyle(Int32 startRow, Int32 endRow, Int32 startCol, Int32 endCol, System.Drawing.Color color)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;

                    // Row and column numbers become two cell names, and joined with ":" they give
                    // the range address that sheet.Range resolves; every range method below builds
                    // its range the same way.
                    String strCellStart = ExcelSubMethod.GetExcelCellName(startRow, startCol, false);
                    String strCellEnd = ExcelSubMethod.GetExcelCellName(endRow, endCol, false);
                    // Sets the fill colour of each cell in the rectangle spanned by the two
                    // corners.
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.Color = color;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetColumnSize(Int32 startRow, Int32 endRow, Int32 startCol, Int32 endCol, double width)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;

                    String strCellStart = ExcelSubMethod.GetExcelCellName(startRow, startCol, false);
                    String strCellEnd = ExcelSubMethod.GetExcelCellName(endRow, endCol, false);
                    // Width is a column property, so the rows only help form the address and every
                    // column the range spans gets the same width.
                    sheet.Range[strCellStart + ":" + strCellEnd].ColumnWidth = width;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetFontSize(Int32 startRow, Int32 endRow, Int32 startCol, Int32 endCol, double fontSize)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;

                    String strCellStart = ExcelSubMethod.GetExcelCellName(startRow, startCol, false);
                    String strCellEnd = ExcelSubMethod.GetExcelCellName(endRow, endCol, false);
                    // One font size for the whole rectangle, in points.
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.Font.Size = fontSize;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetNodeHeaderStyle(Int32 startRow, Int32 endRow, Int32 startCol, Int32 endCol)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;

                    String strCellStart = ExcelSubMethod.GetExcelCellName(startRow, startCol, false);
                    String strCellEnd = ExcelSubMethod.GetExcelCellName(endRow, endCol, false);

                    // Header look: bold, 8 point, light gray fill, centred; it pairs with
                    // SetNodeValueStyle, which keeps the same size but drops bold and aligns
                    // right.
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.Font.IsBold = true;
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.Font.Size = 8;
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.Color = System.Drawing.Color.LightGray;
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.HorizontalAlignment = Spire.Xls.HorizontalAlignType.Center;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetNodeValueStyle(Int32 startRow, Int32 endRow, Int32 startCol, Int32 endCol)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;

                    String strCellStart = ExcelSubMethod.GetExcelCellName(startRow, startCol, false);
                    String strCellEnd = ExcelSubMethod.GetExcelCellName(endRow, endCol, false);

                    // Bold is cleared on purpose, so cells that once had the header style show as
                    // plain values; the fill colour is left as it is.
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.Font.IsBold = false;
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.Font.Size = 8;
                    sheet.Range[strCellStart + ":" + strCellEnd].Style.HorizontalAlignment = Spire.Xls.HorizontalAlignType.Right;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetNodeBorderLineStyle(Int32 startRow, Int32 endRow, Int32 startCol, Int32 endCol)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;

                    String strCellStart = ExcelSubMethod.GetExcelCellName(startRow, startCol, false);
                    String strCellEnd = ExcelSubMethod.GetExcelCellName(endRow, endCol, false);
                    var Range = sheet.Range[strCellStart + ":" + strCellEnd];

                    // Thin black lines between cells inside the range, then a medium black outline
                    // on the outer edge; inner lines go first so the outer edge ends up medium.
                    Range.BorderInside(LineStyleType.Thin, System.Drawing.Color.Black);
                    Range.BorderAround(LineStyleType.Medium, System.Drawing.Color.Black);
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetSheetStyle()
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;
                    sheet.GridLinesVisible = false;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Re-points the data range of every chart on the active sheet whose title equals
        /// TitleName, so duplicate titles all get the new range and no match changes nothing;
        /// charts on other sheets are never searched.
        /// </summary>
        public void LineChartRangeUpdate(String TitleName, RangeGather newRangeInfoV2)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;
                    if (sheet.Charts.Count > 0)
                    {
                        // The count is read once, and since no chart is added or removed in the
                        // loop, each chart is visited once.
                        int ChartCount = sheet.Charts.Count;
                        for (int i = 0; i < ChartCount; i++)
                        {
                            Chart chart = sheet.Charts[i];
                            if (chart.ChartTitle == TitleName)
                            {
                                chart.DataRange = sheet.Range[newRangeInfoV2.getRangeString()];
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        /// <summary>
        /// Adds a new line chart on the active sheet: src_Range gives the data cells, and
        /// view_Range gives the rows and columns the chart covers on the sheet. Each call adds one
        /// more chart, even when the same title already exists.
        /// </summary>
        public void SetLineChart(RangeGather src_Range, RangeGather view_Range, String TitleName, String CategoryAxis, String ValueAxis)
        {
            try
            {
                if (workbook != null)
                {
                    Worksheet sheet = workbook.ActiveSheet;

                    Chart chart = sheet.Charts.Add();

                    // The data range is set before the chart type and titles, and all of it must
                    // go to this chart before the workbook is saved.
                    chart.DataRange = sheet.Range[src_Range.getRangeString()];
                    chart.LeftColumn = view_Range.Left;
                    chart.TopRow = view_Range.Top;
                    chart.RightColumn = view_Range.Right;
                    chart.BottomRow = view_Range.Bottom;
                    chart.ChartType = Spire.Xls.ExcelChartType.Line;

                    // This title is the key LineChartRangeUpdate later matches, so it must stay
                    // the same between creating and updating a chart.
                    chart.ChartTitle = TitleName;
                    chart.ChartTitleArea.IsBold = true;
                    chart.ChartTitleArea.Size = 10;


                    chart.PrimaryCategoryAxis.Title = CategoryAxis;
                    chart.PrimaryCategoryAxis.Font.IsBold = true;
                    chart.PrimaryCategoryAxis.TitleArea.IsBold = true;


                    chart.PrimaryValueAxis.Title = ValueAxis;
                    chart.PrimaryValueAxis.HasMajorGridLines = false;
                    // Turns the value-axis title to run vertically along the axis, with bold text.
                    chart.PrimaryValueAxis.TitleArea.TextRotationAngle = 90;
                    chart.PrimaryValueAxis.TitleArea.IsBold = true;
                }
            }
            catch (Exception err)
            {
                if (ErrorMessageBoxEnable)
                    MessageBox.Show($"{err.Message}", $"{ExcelMethodName}ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }

    /// <summary> Panel 테스트 감지는 정보 테이블에 대한 속성 On/Off 설정 정보 // 중요함 사전에 꼭 설정해야 동작이 가능함</summary>
    public static class PANEL_TEST_FEATURE
    {
        /// <summary>
        /// Static readonly and not const, so the value is read at run time instead of being copied
        /// into callers when they are built.
        /// </summary>
        public static readonly bool TOLERANCE_VIEW_ENABLE = true;
    }

    /// <summary>
    /// Holds the fixed file names, sheet names and chart title for two output workbooks: a
    /// reference-data file and a test-result file; the file name constants carry no extension, so
    /// OUTPUT_FILE_EXTENSION is appended to them.
    /// </summary>
    public class PANEL_EXCEL_BUILDER
    {
        /// <summary> 자동으로 생성되는 파일의 이름의 확장자는 xlsx로 고정 적용 </summary>
        public const String OUTPUT_FILE_EXTENSION = ".xlsx";
        /// <summary>
        /// Sheet names here must match the names given to CreateExcel or CreateWorkSheet(s) for the
        /// sheets being built.
        /// </summary>
        public const String COMMON_SHEET_NAME = "common";
        /// <summary>
        /// The working-area sheet name, kept next to the common sheet name for both output files.
        /// </summary>
        public const String COMMON_WORKSPACE_SHEET_NAME = "Working";

        //--------------------------------------------------------- Ref Data
        public const String REF_GATHER_FILE_NAME = "PanelRefData";
        /// <summary>
        /// Reference-data file: one sheet for the gathered raw data and one for the result nodes.
        /// </summary>
        public const String REF_GATHER_DATA_SHEET_NAME = "Ref_Data";
        /// <summary>
        /// Goes with REF_GATHER_DATA_SHEET_NAME as the second sheet of the reference-data file.
        /// </summary>
        public const String REF_GATHER_RES_NODE_SHEET_NAME = "Result_Node";

        //************************************************************* Graph Section 선언
        public const String REF_GATHER_DATA_RAW_GRAPH_TITLE = "Gathering Data";

        //--------------------------------------------------------- Test Result
        public const String TEST_RESULT_FILE_NAME = "PanelTestResult";
        /// <summary>
        /// Test-result file: one sheet for each measured quantity, plus a result-node sheet; each
        /// trailing comment names the quantity its sheet holds.
        /// </summary>
        public const String TEST_RESULT_SIGNAL_DATA_SHEET_NAME = "Signal";                    // PATTERN ON
        public const String TEST_RESULT_TOLERANCE_SHEET_NAME = "Tolerance";                  // TOLERANCE
        public const String TEST_RESULT_JITTER_MIN_SHEET_NAME = "JitterMIN";          // JitterMIN
        public const String TEST_RESULT_JITTER_MAX_SHEET_NAME = "JitterMAX";          // JitterMAX
        public const String TEST_RESULT_JITTER_DIFF_SHEET_NAME = "JitterDiff";          // JitterDiff
        public const String TEST_RESULT_OFFSET_SHEET_NAME = "Offset";                        // Offset
        /// <summary>
        /// Differs from REF_GATHER_RES_NODE_SHEET_NAME, with no underscore, so the two result-node
        /// sheet names are not interchangeable.
        /// </summary>
        public const String TEST_RESULT_RES_NODE_SHEET_NAME = "ResultNode";

    }
}
