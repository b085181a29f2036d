/*
 * Holds one NPOI workbook in a field and lets callers build, edit, read and save it by worksheet
 * and cell. CreateExcel or OpenExcelFromFile fills the field. The Set and Get methods then work on
 * the sheet at ActiveSheetIndex, which the select and create sheet methods move. SaveExcelFile or
 * SaveFile writes the workbook out, and CloseExcel drops it. Row and column arguments are 1-based
 * and are turned into NPOI's 0-based indices inside each method. With no workbook open, most calls
 * do nothing or return false or an empty result. Nearly every method catches its own exceptions,
 * and the message boxes depend on a constant set to false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using MsgBox = System.Windows.MessageBox;
using System.Windows.Forms;
using NPOI;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Main_App
{
    public class ExcelBuildAutomationNPOI
    {
        /// <summary>
        /// A null value means nothing is open, and each method checks for that. When set, it always
        /// holds an XSSFWorkbook (the xlsx format), because both the create and open paths
        /// construct that type.
        /// </summary>
        private IWorkbook workbook;

        /// <summary>
        /// The constructor replaces the "N/A" default with its argument, even when that argument is
        /// null, and nothing else sets it afterwards.
        /// </summary>
        public string ExternalTag { get; private set; } = "N/A";

        /// <summary>
        /// GenealogyPlatformSW 의 작업중간에 사용되는 데이터는 엑셀로 유지되는 인터페이스 해주기에 임시 저장파일 이름을 정의 함.
        /// </summary>
        private static readonly string TmpWorkFileName = "(TmpEdit)XLSWorksFile";

        /// <summary>
        /// NPOI는 COM을 사용하지 않기에 MSGBOX 출력은 하지 않게 고정 시킴
        /// </summary>
        private static readonly bool ErrorMessageBoxEnable = false;

        /// <summary>
        /// NPOI에서 발생된 메시지박스임을 표시하기 위해서..
        /// </summary>
        private static readonly string ExcelMethodName = "[NPOI]";


        /// <summary>
        /// No workbook is created here, so CreateExcel or OpenExcelFromFile must run before any
        /// cell or sheet call has an effect.
        /// </summary>
        public ExcelBuildAutomationNPOI(string Tag)
        {
            ExternalTag = Tag;
        }

        /// <summary>
        /// Used after a failed create or open, so later calls see no workbook rather than one that
        /// is only partly built.
        /// </summary>
        private void InitWorkBook()
        {
            workbook = null;
        }

        /// <summary>
        /// Replaces any current workbook with a new xlsx workbook, writes its core document
        /// properties and adds one sheet per name in list order. No sheet is made active
        /// explicitly, so cell writes go to the default active index 0, which is the first name. If
        /// CreateSheet rejects a name, for example a duplicate, or the list is null, the catch
        /// resets the workbook to null and every sheet made so far is lost. An empty list leaves a
        /// workbook with no sheets, and later cell writes then throw inside their own try blocks.
        /// </summary>
        public void CreateExcel(List<string> SheetNames)
        {
            try
            {
                workbook = new XSSFWorkbook();

                XSSFWorkbook xSSFWorkbook = workbook as XSSFWorkbook;

                POIXMLProperties props = xSSFWorkbook.GetProperties();
                props.CoreProperties.Subject = "BELVEVEX Panel Test Reference Make";
                props.CoreProperties.Creator = "BelbeDor";
                // Commit stores the property values into the package, so they are written out with
                // the workbook on save.
                props.Commit();

                // Add a new sheet
                foreach (string name in SheetNames)
                {
                    xSSFWorkbook.CreateSheet(name);
                }
            }
            catch (Exception ex)
            {
                if (ErrorMessageBoxEnable) MsgBox.Show(ex.Message, ExcelMethodName + "ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
                InitWorkBook();
            }
        }

        /// <summary>
        /// Returns true only when a workbook exists and Write finished without throwing. The
        /// workbook stays open after saving, so editing and saving again is possible.
        /// </summary>
        public bool SaveExcelFile(string savePath)
        {
            bool ret = false;
            try
            {
                if (workbook != null)
                {
                    // FileMode.Create creates the file or truncates an existing one at this path
                    // before writing begins.
                    FileStream fs = new FileStream(savePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    workbook.Write(fs);
                    fs.Close();
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                if (ErrorMessageBoxEnable) MsgBox.Show(ex.Message, ExcelMethodName + "ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // A failed save keeps the in-memory workbook, so the save can be retried.
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Copies the source to the temp folder and loads the workbook from that copy, so the
        /// source path is only read during the copy. Example: filePath "C:\data\ref.xlsx" with no
        /// workingFilename gives a copy named "(TmpEdit)XLSWorksFile.xlsx" in Path.GetTempPath().
        /// The copy overwrites the file of the same name each time, so instances using the same
        /// workingFilename share one temp file. The content is always parsed as xlsx, whatever the
        /// extension. A missing source or content that cannot be parsed throws, which leaves the
        /// workbook null and returns false.
        /// </summary>
        public bool OpenExcelFromFile(string filePath, string workingFilename = null)
        {
            bool ret = false;

            string tmpWorkName = TmpWorkFileName;

            try
            {
                if (workingFilename != null)
                {
                    tmpWorkName = workingFilename;
                }

                // 원본 파일의 확장자 추출
                string extension = Path.GetExtension(filePath);

                // 임시 파일 경로 생성: 임시 폴더에 원본 확장자를 유지한 파일명 생성
                string tempFilePath = Path.Combine(Path.GetTempPath(), tmpWorkName + extension);

                // 원본 파일을 임시 파일로 복사
                File.Copy(filePath, tempFilePath, true);

                // 임시 파일에서 워크북 열기
                if (File.Exists(tempFilePath))
                {
                    // The stream is disposed right after construction, so later calls use only the
                    // in-memory workbook and never touch the temp file.
                    using (FileStream file = new FileStream(tempFilePath, FileMode.Open, FileAccess.Read))
                    {
                        workbook = new XSSFWorkbook(file);
                    }
                    if (workbook != null)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                if (ErrorMessageBoxEnable) MsgBox.Show(ex.Message, ExcelMethodName + "ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
                InitWorkBook();
                ret = false;
            }


            return ret;
        }

        public void SetSheetStyle()
        {
            try
            {
                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);
                }
            }
            catch (Exception ex)
            {
                if (ErrorMessageBoxEnable) MsgBox.Show(ex.Message, ExcelMethodName + "ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Accepts only an int or a string. A string that Int32.TryParse accepts is stored as a
        /// number, so "42" becomes numeric 42, while "4.5" or "abc" is stored as text. Any other
        /// type, including null, returns before anything is written. Example: Row 1 and Column 1
        /// address cell A1. A row or column of 0 or less becomes a negative index, CreateRow or
        /// CreateCell throws, and the exception is swallowed.
        /// </summary>
        public void SetValue(int Row, int Column, object objValue, object style = null)
        {
            try
            {
                bool IsNumeric = false;
                int number = 0;
                string str = "";

                if (objValue is int)
                {
                    IsNumeric = true;
                    number = (int)objValue;
                }
                else if (objValue is string)
                {
                    IsNumeric = Int32.TryParse((string)objValue, out number);
                    if (IsNumeric == false)
                    {
                        str = (string)objValue;
                    }
                }
                else
                {
                    return;
                }


                // Converts the 1-based arguments to NPOI's 0-based row and column indices.
                Row--;
                Column--;

                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);


                    // The loop runs exactly once. Reusing an existing row and cell keeps the other
                    // cells in that row and replaces only this cell's value.
                    for (int i = Row; i <= Row; i++)
                    {
                        IRow row1 = sheet.GetRow(i);
                        if (row1 == null)
                        {
                            row1 = sheet.CreateRow(i);
                        }

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell1 = row1.GetCell(j);
                            if (cell1 == null)
                            {
                                cell1 = row1.CreateCell(j);
                            }

                            // The int goes through NPOI's double overload, so the cell holds a
                            // numeric value rather than text.
                            if (IsNumeric == true)
                                cell1.SetCellValue(number);
                            else
                                cell1.SetCellValue(str);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ErrorMessageBoxEnable) MsgBox.Show(ex.Message, ExcelMethodName + "ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the array in a single line starting at the 1-based (startRow, startCol): downward
        /// when isVertical is true, otherwise across. Example: startRow 2, startCol 3 and three
        /// items across give endCol 5, so the values land in C2, D2 and E2. An empty array makes
        /// the end index one less than the start, so no cell is touched. A null array throws on
        /// Length and is swallowed. Strings parse to numbers exactly as in the single-cell
        /// overload.
        /// </summary>
        public void SetValue(int startRow, int startCol, object[] objValue, bool isVertical)
        {
            try
            {
                int len = objValue.Length;
                int endRow = isVertical == true ? startRow + (len - 1) : startRow;
                int endCol = isVertical == true ? startCol : startCol + (len - 1);

                startRow--;
                startCol--;
                endRow--;
                endCol--;

                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);
                    // Counts across both loops. Only one dimension spans more than one cell, so
                    // this equals the offset along the line and keeps array elements and cells
                    // aligned.
                    int loopIdx = 0;

                    for (int i = startRow; i <= endRow; i++)
                    {
                        IRow row1 = sheet.GetRow(i);
                        if (row1 == null)
                        {
                            row1 = sheet.CreateRow(i);
                        }

                        for (int j = startCol; j <= endCol; j++)
                        {
                            ICell cell1 = row1.GetCell(j);
                            if (cell1 == null)
                            {
                                cell1 = row1.CreateCell(j);
                            }

                            bool IsNumeric = false;
                            int number = 0;
                            string str = "";
                            if (objValue[loopIdx] is int)
                            {
                                IsNumeric = true;
                                number = (int)objValue[loopIdx];
                            }
                            else if (objValue[loopIdx] is string)
                            {
                                IsNumeric = Int32.TryParse((string)objValue[loopIdx], out number);

                                if (IsNumeric == false)
                                {
                                    str = (string)objValue[loopIdx];
                                }
                            }
                            else
                            {
                                // A value that is neither int nor string is skipped but still uses
                                // up its cell position. The cell has already been fetched or
                                // created above, so it keeps its old value or stays blank.
                                loopIdx++;
                                continue;
                            }

                            if (IsNumeric == true)
                                cell1.SetCellValue(number);
                            else
                                cell1.SetCellValue(str);

                            loopIdx++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ErrorMessageBoxEnable) MsgBox.Show(ex.Message, ExcelMethodName + "ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Fills the rectangle from the 1-based startRow..endRow and startColumn..endColumn in
        /// row-major order: each row left to right, then the next row. Example: rows 1 to 2 and
        /// columns 1 to 3 put data[0..2] in A1..C1 and data[3..5] in A2..C2. Every value is stored
        /// as text, with no numeric parsing. If data is shorter than the block, the indexer throws,
        /// cells written before that point remain, and the exception is swallowed without a
        /// message.
        /// </summary>
        public void SetValue(int startRow, int endRow, int startColumn, int endColumn, string[] data)
        {
            try
            {
                startRow--;
                startColumn--;
                endRow--;
                endColumn--;

                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);
                    int count = 0;
                    for (int i = startRow; i <= endRow; i++)
                    {
                        IRow row1 = sheet.GetRow(i);
                        if (row1 == null)
                        {
                            row1 = sheet.CreateRow(i);
                        }

                        for (int j = startColumn; j <= endColumn; j++)
                        {
                            ICell cell1 = row1.GetCell(j);
                            if (cell1 == null)
                            {
                                cell1 = row1.CreateCell(j);
                            }

                            cell1.SetCellValue(data[count]);
                            count++;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void SetRangeColorStyle(int startRow, int endRow, int startCol, int endCol, Color color)
        {
        }

        public void SetDataValidation(int Row, int Column, List<string> Command, object style = null)
        {
        }

        /// <summary>
        /// Puts the given formula text into one 1-based cell, creating the row and cell if needed.
        /// NPOI parses the text while setting it, and text it cannot parse throws and is swallowed
        /// here.
        /// </summary>
        public void SetFormula(int Row, int Column, string Command, object style = null)
        {
            try
            {
                var text = Command;

                Row--;
                Column--;

                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);

                    for (int i = Row; i <= Row; i++)
                    {
                        IRow row1 = sheet.GetRow(i);
                        if (row1 == null)
                        {
                            row1 = sheet.CreateRow(i);
                        }

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell1 = row1.GetCell(j);
                            if (cell1 == null)
                            {
                                cell1 = row1.CreateCell(j);
                            }

                            cell1.SetCellFormula(text);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                if (ErrorMessageBoxEnable) MsgBox.Show(ex.Message, ExcelMethodName + "ExcelFile Build Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void SetLineChart(RangeGather src_Range, RangeGather view_Range, string TitleName, string CategoryAxis, string ValueAxis)
        {
        }


        public void SetNodeHeaderStyle(int startRow, int endRow, int startCol, int endCol)
        {
        }

        public void SetNodeValueStyle(int startRow, int endRow, int startCol, int endCol)
        {

        }

        public void SetNodeBorderLineStyle(int startRow, int endRow, int startCol, int endCol)
        {
        }

        public void SetColumnSize(int startRow, int endRow, int startCol, int endCol, double width)
        {
        }


        public void LineChartRangeUpdate(string TitleName, RangeGather newRangeInfoV2)
        {

        }


        /// <summary>
        /// Reads one 1-based cell as a string. For a formula cell it returns the cached result:
        /// numbers through double.ToString in the current culture, strings as they are, and
        /// anything else through the cell's ToString. Example: a numeric cell holding 3 returns
        /// "3". A row or cell that was never created comes back as null, the dereference throws,
        /// and the method returns "".
        /// </summary>
        public string GetValue(int Row, int Column, bool FormulaRefresh = false)
        {
            try
            {
                if (FormulaRefresh == true)
                {
                    // EvaluateAll recomputes and caches every formula cell in the workbook, so the
                    // cached results read below reflect values written since the last evaluation.
                    // Any exception here, including one caused by having no workbook open, returns
                    // "".
                    workbook.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
                }

                Row--;
                Column--;

                if (workbook != null)
                {
                    IRow row1 = workbook.GetSheetAt(workbook.ActiveSheetIndex).GetRow(Row);
                    ICell cell1 = row1.GetCell(Column);

                    switch (cell1.CellType)
                    {
                        case CellType.Formula:
                            {
                                switch (cell1.CachedFormulaResultType)
                                {
                                    case CellType.Numeric:
                                        {
                                            return cell1.NumericCellValue.ToString();
                                        }
                                    case CellType.String:
                                        {
                                            return cell1.StringCellValue;
                                        }
                                    default:
                                        {
                                            return cell1.ToString();
                                        }
                                };
                            }
                        case CellType.String:
                            {
                                return cell1.StringCellValue;
                            }
                        case CellType.Numeric:
                            {
                                return cell1.NumericCellValue.ToString();
                            }
                        default:
                            {
                                return cell1.ToString();
                            }
                    };
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Lists sheet names in workbook order. Returns an empty list when no workbook is open.
        /// </summary>
        public List<string> GetWorkSheetNames()
        {
            List<string> ret = new List<string>();
            int index = 0;
            if (workbook != null)
            {
                foreach (ISheet s in workbook)
                {
                    ret.Add(s.SheetName);
                    index++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Does nothing when no workbook is open, so calling it again after a close has no effect.
        /// </summary>
        public void CloseExcel()
        {
            if (workbook != null)
            {
                // Close releases the workbook before the reference is dropped; every later call
                // then acts as if nothing is open.
                workbook.Close();

                workbook = null;
            }

        }

        /// <summary>
        /// Makes the named sheet the active one, and every cell read and write after that targets
        /// it. Returns true whenever the lookup and selection calls do not throw. Any exception
        /// returns false.
        /// </summary>
        public bool SelectWorkSheet(string name)
        {
            try
            {
                if (workbook != null)
                {
                    workbook.SetActiveSheet(workbook.GetSheetIndex(workbook.GetSheet(name)));
                    return true;
                }
                else return false;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// The index is 0-based, unlike the 1-based row and column arguments elsewhere. An index
        /// that NPOI rejects throws, and the method returns false.
        /// </summary>
        public bool SelectWorkSheetByIndex(int idx)
        {
            try
            {
                if (workbook != null)
                {
                    workbook.SetActiveSheet(idx);
                    return true;
                }
                else return false;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// Adds the sheet at the end and makes it active, so the following cell calls write to it.
        /// There is no try block here: a name that CreateSheet rejects throws to the caller. With
        /// no workbook open, nothing happens.
        /// </summary>
        public void CreateWorkSheet(string name)
        {
            if (workbook != null)
            {
                var worksheet = workbook.CreateSheet(name);
                var sheetIndex = workbook.GetSheetIndex(worksheet);
                workbook.SetActiveSheet(sheetIndex);
            }
        }

        /// <summary>
        /// Removes the sheet found by name. Any exception, for example from a name that is not in
        /// the workbook, is swallowed with no result reported.
        /// </summary>
        public void DeleteWorkSheet(string name)
        {
            try
            {
                if (workbook != null)
                {
                    workbook.RemoveSheetAt(workbook.GetSheetIndex(workbook.GetSheet(name)));
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Sets a formula as the other SetFormula overload does, and when numberFormat is not null
        /// it also assigns a built-in data format such as "0.00". Each call with a format creates a
        /// new cell style, adds it to the workbook and replaces the cell's whole existing style.
        /// Any exception is swallowed silently.
        /// </summary>
        public void SetFormula(int Row, int Column, string Comment, string numberFormat)
        {
            try
            {
                Row--;
                Column--;

                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);

                    for (int i = Row; i <= Row; i++)
                    {
                        IRow row1 = sheet.GetRow(i);
                        if (row1 == null)
                        {
                            row1 = sheet.CreateRow(i);
                        }

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell1 = row1.GetCell(j);
                            if (cell1 == null)
                            {
                                cell1 = row1.CreateCell(j);
                            }

                            cell1.SetCellFormula(Comment);

                            if (numberFormat != null)
                            {
                                var format = workbook.CreateCellStyle();

                                format.DataFormat = HSSFDataFormat.GetBuiltinFormat(numberFormat);

                                cell1.CellStyle = format;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Stores Comment as a number when int.TryParse accepts it and as text otherwise. Example:
        /// "007" becomes numeric 7 and loses its leading zeros, while "7a" stays text. The optional
        /// numberFormat is applied the same way as in the formula overload, with a new style each
        /// time. Errors are swallowed silently.
        /// </summary>
        public void SetValue(int Row, int Column, string Comment, string numberFormat)
        {
            try
            {
                var result = int.TryParse(Comment, out var Value);

                Row--;
                Column--;

                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);

                    for (int i = Row; i <= Row; i++)
                    {
                        IRow row1 = sheet.GetRow(i);
                        if (row1 == null)
                        {
                            row1 = sheet.CreateRow(i);
                        }

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell1 = row1.GetCell(j);
                            if (cell1 == null)
                            {
                                cell1 = row1.CreateCell(j);
                            }

                            if (result)
                            {
                                cell1.SetCellValue(Value);
                            }
                            else
                            {
                                cell1.SetCellValue(Comment);
                            }

                            if (numberFormat != null)
                            {
                                var format = workbook.CreateCellStyle();

                                format.DataFormat = HSSFDataFormat.GetBuiltinFormat(numberFormat);

                                cell1.CellStyle = format;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Unlike SaveExcelFile, failures are not turned into a return value: the exception is
        /// rethrown, so callers must handle it. With no workbook open, the method returns without
        /// writing. The using block disposes the stream on both success and failure.
        /// </summary>
        public void SaveFile(string path)
        {
            try
            {
                if (workbook != null)
                {
                    using (FileStream file2 = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        workbook.Write(file2);
                    }
                }
            }
            catch (Exception)
            {
                // Shown every time a save fails, independent of ErrorMessageBoxEnable. It uses the
                // Windows Forms box through the MessageBox alias.
                MessageBox.Show("can't save the file. check the file or path");
                throw;
            }
        }
    }
}
