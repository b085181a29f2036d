/*
 * Wraps an NPOI workbook held in one private field so callers can create or open an .xls/.xlsx
 * file, pick a worksheet, write values, formulas and formatting into cells, show a sheet in a
 * WinForms DataGridView and save the result. Every cell method takes 1-based row and column
 * numbers, shifts them to NPOI's 0-based indices and works on whichever sheet is currently active,
 * so SelectWorkSheet or CreateWorkSheet should run first to target a sheet. CreateExcel or
 * OpenExcel must come before the rest; most methods do nothing, or return an empty result, while
 * the workbook is null, and most swallow exceptions. Each formatting call gives the cell a fresh
 * style, replacing any style set before.
 */
using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using System.Windows.Forms;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;

namespace Main_App
{
    public class ExcelAutomationNPOI
    {

        /// <summary>
        /// The single workbook that every public method reads or changes; null means nothing is
        /// loaded, whether before CreateExcel or OpenExcel, after CloseExcel, or after a failed
        /// create or open.
        /// </summary>
        private IWorkbook workbook;
   
        /// <summary>
        /// Lazily created style that getCellStyle reuses and overwrites on each call, so every
        /// caller of getCellStyle receives the same object.
        /// </summary>
        private ICellStyle cellStyle;

        /// <summary>
        /// Builds a new in-memory .xlsx workbook with subject and creator document properties and
        /// one sheet named Sheet1; nothing reaches disk until SaveFile.
        /// </summary>
        public void CreateExcel(bool isVisible, bool isDisplayAlerts)
        {
            try
            {
                workbook = new XSSFWorkbook();

                XSSFWorkbook hssfworkbook = workbook as XSSFWorkbook;
                NPOI.POIXMLProperties properties = hssfworkbook.GetProperties();

                properties.CoreProperties.Subject = "BELVEVEX126 Data";
                properties.CoreProperties.Creator = "Evsator";
                // Commit pushes the property changes into the package so they are kept when the
                // workbook is later written.
                properties.Commit();

                ISheet sheet =  hssfworkbook.CreateSheet("Sheet1");
            }
            catch
            {
                // Any failure leaves no workbook, so later calls become no-ops instead of working
                // on a half-built one.
                workbook = null;
            }
        }

        /// <summary>
        /// Loads a workbook from a copy of the file rather than the file itself, choosing the HSSF
        /// reader for .xls in any letter case and the XSSF reader for every other extension.
        /// </summary>
        public bool OpenExcel(string filename, bool isVisible, bool isDisplayAlerts)
        {
            try
            {
                string fileExt = Path.GetExtension(filename);
                // The copy always goes to one fixed name in the temp folder plus the source's
                // extension, and File.Copy is told to overwrite, so each open replaces the
                // previous copy.
                string filetemp = Path.Combine(Path.GetTempPath(), "BELVEVEX126_APGTemp" + fileExt);
                System.IO.File.Copy(filename, filetemp,true);
                if (!File.Exists(filetemp))
                    return false;

                //read the template via FileStream, it is suggested to use FileAccess.Read to prevent file lock.
                if (fileExt.ToLower() == ".xls")
                {
                    using (FileStream file = new FileStream(filetemp, FileMode.Open, FileAccess.Read))
                    {
                        // The stream is disposed right after the constructor, so the workbook
                        // content is read from the copy here and later calls do not touch the
                        // file.
                        workbook = new HSSFWorkbook(file);
                    }
                }
                else
                {
                    using (FileStream file = new FileStream(filetemp, FileMode.Open, FileAccess.Read))
                    {                       
                        workbook = new XSSFWorkbook(file);
                    }

                }
                if (workbook != null)
                    return true;
                return false;
                
            }
            catch
            {
                // On any error, such as a missing source, a locked file or unreadable content, the
                // field is cleared and false is returned.
                workbook = null;
                return false;
            }
        }

        /// <summary>
        /// Returns sheet names in workbook order; an empty list means no workbook is loaded or it
        /// has no sheets.
        /// </summary>
        public List<string> GetWorkSheetNames()
        {
            List<string> result = new List<string>();
            if (workbook != null)
            {
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    result.Add(workbook.GetSheetName(i));
                }
            }

            return result;
        }

        public void CloseExcel()
        {
            if (workbook != null)
            {
                // Close is called before the reference is dropped, so later calls see no workbook.
                workbook.Close();
                workbook = null;
            }

        }

        /// <summary>
        /// Width units per character: the sheet stores column width in 1/256ths of a character
        /// width.
        /// </summary>
        public static int EXCEL_COLUMN_WIDTH_FACTOR = 256;
        /// <summary>
        /// Pixels per character width assumed by the two conversions below.
        /// </summary>
        public static int          UNIT_OFFSET_LENGTH = 7;
        /// <summary>
        /// Entry k is k*256/7 rounded down, the width units for k leftover pixels; the index range
        /// 0..6 matches pxs % 7.
        /// </summary>
        public static int[] UNIT_OFFSET_MAP = new int[] { 0, 36, 73, 109, 146, 182, 219 };
        /// <summary>
        /// Converts a pixel value to dwipsUnits
        /// </summary>
        /// 
        /// Excel measures column width in a strange unit. One 'unit' (as I call it)
        /// describes the width of a single zero '0' in the Normal style font. 
        /// A solid column 10 units wide can display exactly 10 zeros in the Normal font. For reference, the default column width in Excel is 8.43 units.
        /// 
        /// The column width can also be set in points or pixels, but since the units change with fonts, points and pixels are not good sutiable.
        /// 
        /// The width in units is stored within the XML file in a cols element, which contains a series of col elements defining the width of each column in the worksheet.
        /// 
        /// Why 7*n +5 ? 
        /// See http://msdn.microsoft.com/en-us/library/documentformat.openxml.spreadsheet.column.width.aspx  
        /// the pixel value assumes a standard 96dpi desktop
        /// 
        /// Each pixel is 3/4 of a point when a worksheet uses the Excel standard font, but there is an offset.
        /// 

        public static int pixel2WidthUnits(int pxs)
        {
            // Whole groups of 7 pixels each add 256 units and the remainder is looked up; e.g. 10
            // px gives 256*1 + map[3] = 256 + 109 = 365. A negative input gives a negative
            // remainder and the array index throws.
            return (EXCEL_COLUMN_WIDTH_FACTOR * (pxs / UNIT_OFFSET_LENGTH))
                    + UNIT_OFFSET_MAP[(pxs % UNIT_OFFSET_LENGTH)];
        }

        public static int widthUnits2Pixel(int widthUnits)
        {
            // Inverse of pixel2WidthUnits: whole characters give 7 pixels each, and leftover units
            // are divided by 256/7 ≈ 36.57 and rounded; e.g. 365 gives 7 + round(109/36.57 = 2.98)
            // = 10, so the round trip returns the original 10 px.
            int pixels = (widthUnits / EXCEL_COLUMN_WIDTH_FACTOR) * UNIT_OFFSET_LENGTH;
            int offsetWidthUnits = widthUnits % EXCEL_COLUMN_WIDTH_FACTOR;
            pixels += (int)Math.Round((float)offsetWidthUnits / ((float)EXCEL_COLUMN_WIDTH_FACTOR / UNIT_OFFSET_LENGTH));

            return pixels;
        }


        /// <summary>
        /// 오직 Sheet가 있을경우만 Excel문서가 존재하는 걸로 간주한다.
        /// </summary>
        public bool SelectWorkSheet(string name)
        {
            // Makes the named sheet active so later cell methods write there; returns false when
            // no workbook is loaded or when any of the lookup or activation calls throws.
            try
            {
                if (workbook != null)
                {
                    workbook.SetActiveSheet(workbook.GetSheetIndex(workbook.GetSheet(name)));
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        public void CreateWorkSheet(string name)
        {
            if (workbook != null)
            {

                // The new sheet becomes active at once, so following SetValue calls land on it;
                // any exception from CreateSheet, such as for a duplicate name, propagates to the
                // caller.
                ISheet sheet1 = workbook.CreateSheet(name);
                int idx = workbook.GetSheetIndex(sheet1);
                workbook.SetActiveSheet(idx);
            }
        }


        public void DeleteWorkSheet(string name)
        {
            try
            {
                if (workbook != null)
                {
                    // Resolves the name to an index before removing; any failure is silently
                    // ignored.
                    workbook.RemoveSheetAt(workbook.GetSheetIndex(workbook.GetSheet(name)));
                }
            }
            catch
            {
            }
        }
        public void ClearWorkSheet(string name)
        {
            try
            {
                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheet(name);
                    // Rows are copied to a list first because removing them while enumerating the
                    // sheet would change the collection being iterated.
                    List<IRow> rows = new List<IRow>();
                    foreach (IRow row in sheet)
                    {
                        rows.Add(row);
                    }
                    foreach (IRow row in rows)
                    {
                        // Only row objects are removed; sheet-level settings such as column widths
                        // and merged regions are left as they are.
                        sheet.RemoveRow(row);
                    }

                }
            }
            catch
            {
            }
        }




        public void SetActiveSheet(string name)
        {
            // Same as SelectWorkSheet but drops its success flag.
            SelectWorkSheet(name);
        }




        /// <summary>
        /// Autosizes columns 0 through right as 0-based indices, so right = 3 covers columns A to
        /// D; the true argument lets merged cells count toward the width.
        /// </summary>
        public void SetAutoFilt(string SheetName, int left, int right)
        {
            try
            {
                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheet(SheetName);
                    for (int i = 0; i <= right; i++)
                        sheet.AutoSizeColumn(i, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Excel의 ColumnNumber가 입력으로 들어오면 ColumnChar로 반환
        /// </summary>
        public string GetExcelColumnNumberToChar(int ColumnNumber)
        {
            // Numbers 1 to 26 map straight to 'A' to 'Z' by adding 64 to reach the ASCII code.
            if (ColumnNumber <= 26)
            {
                return ((char)(ColumnNumber + 64)).ToString();
            }

            // From 27 the result is two letters, the first from (n-1)/26 and the second from
            // (n-1)%26; e.g. 28 gives floor(27/26) = 1 → 'A' and 27 % 26 = 1 → 'B', i.e. "AB", and
            // 52 gives "AZ".
            return ((char)(System.Math.Floor((decimal)(ColumnNumber - 1) / (decimal)26) + 64)).ToString()
                + ((char)(((ColumnNumber - 1) % 26) + 65)).ToString();
        }

        /// <summary>
        /// Puts a formula into one cell of the active sheet, creating the row and cell when absent;
        /// the text goes to SetCellFormula as given, and both loops run exactly once.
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
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            cell.SetCellFormula(Comment);

                            if (numberFormat != null)
                            {
                                ICellStyle cellStyle = workbook.CreateCellStyle();
                                // The format string is looked up among the built-in formats, e.g.
                                // "0.00"; because a new style is assigned, the cell's earlier
                                // font, fill and alignment are replaced.
                                cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat(numberFormat);
                                cell.CellStyle = cellStyle;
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
        /// Writes text, storing it as a number when it parses as an int: "42" and "007" become
        /// numeric 42 and 7, while "3.5" or "abc" stay text.
        /// </summary>
        public void SetValue(int Row, int Column, string Comment, string numberFormat)
        {
            try
            {
                int result;
                bool isNumber = int.TryParse(Comment, out result);

                Row--;
                Column--;
                if (workbook != null)
                {

                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);
                    for (int i = Row; i <= Row; i++)
                    {
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            if (isNumber)
                            {
                                cell.SetCellValue(result);
                            }
                            else
                            {
                                cell.SetCellValue(Comment);
                            }

                            if (numberFormat != null)
                            {
                                ICellStyle cellStyle = workbook.CreateCellStyle();
                                cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat(numberFormat);
                                cell.CellStyle = cellStyle;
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
        /// Integer overload: always stores a numeric value and otherwise follows the same steps as
        /// the string version.
        /// </summary>
        public void SetValue(int Row, int Column, int Comment, string numberFormat)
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
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            cell.SetCellValue(Comment);

                            if (numberFormat != null)
                            {
                                ICellStyle cellStyle = workbook.CreateCellStyle();
                                cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat(numberFormat);
                                cell.CellStyle = cellStyle;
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
        /// Fills an inclusive 1-based rectangle from a flat array in row-major order; e.g. rows 1
        /// to 2 and columns 1 to 3 put data[0..2] into row 1 and data[3..5] into row 2. If data is
        /// shorter, the out-of-range access is caught and cells already written keep their values.
        /// </summary>
        public void SetValue(int startRow, int endRow, int startColumn, int endColumn, int[] data)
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
                    int index = 0;

                    for (int i = startRow; i <= endRow; i++)
                    {
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = startColumn; j <= endColumn; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            cell.SetCellValue(data[index]);

                            index++;
                        }
                    }
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// Text version of the range writer; every item is stored as a string, with no int parsing.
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
                    int index = 0;

                    for (int i = startRow; i <= endRow; i++)
                    {
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = startColumn; j <= endColumn; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            cell.SetCellValue(data[index]);

                            index++;
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads one cell of the active sheet as text; returns an empty string when no workbook is
        /// loaded or when the row or cell is missing, since the resulting null dereference is
        /// caught.
        /// </summary>
        public string GetValue(int Row, int Column, bool FormulaRefresh = false)
        {
            try
            {
                if (FormulaRefresh)
                    workbook.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();

                Row--;
                Column--;

                if (workbook != null)
                {
                    ICell cell = (workbook.GetSheetAt(workbook.ActiveSheetIndex).GetRow(Row).GetCell(Column));

                    switch (cell.CellType)
                    {
                        case CellType.Numeric:
                            // Numbers use the default ToString of the current culture, so 3.5 may
                            // come out as 3,5 on some systems.
                            return cell.NumericCellValue.ToString();

                        case CellType.String:
                            return cell.StringCellValue;

                        case CellType.Formula:
                            // A formula cell is read through its cached result type, numeric or
                            // text; other result types fall back to ToString.
                            if (cell.CachedFormulaResultType == CellType.Numeric)
                            {
                                return cell.NumericCellValue.ToString();
                            }
                            else if (cell.CachedFormulaResultType == CellType.String)
                            {
                                return cell.StringCellValue;
                            }
                            else
                                return cell.ToString();

                        default:
                            return cell.ToString();
                    }
                }

                return "";
            }
            catch
            {
                return "";
            }


        }
        /// <summary>
        /// Always returns null.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource GetValueToImage()
        {
            return null;
        }

        /// <summary>
        /// Shows one sheet in a grid: rows are rebuilt on each call, but columns are only ever
        /// added, so columns from a wider earlier sheet remain.
        /// </summary>
        public void SetSheetToDataGrid(string sheetName, System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                if (dgv != null && workbook != null)
                {
                    dgv.Rows.Clear();
                    // If the name cannot be selected, the currently active sheet is shown instead,
                    // since SelectWorkSheet reports failure without throwing.
                    this.SetActiveSheet(sheetName);

                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);

                    // LastRowNum is 0-based and inclusive, so a sheet whose last used row is row
                    // 10 has LastRowNum 9 and yields 10 grid rows, with gaps filled by empty rows.
                    for (int Row = 0; Row <= sheet.LastRowNum; Row++)
                    {
                        IRow row = sheet.GetRow(Row);

                        DataGridViewRow dr = new DataGridViewRow();
                        dr.HeaderCell.Value = (Row + 1).ToString();

                        if (row == null)
                        {
                            // A grid with no columns cannot take rows, so column A is added first
                            // when the sheet begins with an empty row.
                            if (dgv.Columns.Count == 0)
                            {
                                dgv.Columns.Add("0", GetExcelColumnNumberToChar(1));
                                dgv.Columns[0].Width = widthUnits2Pixel(sheet.GetColumnWidth(0));
                            }
                            dgv.Rows.Add(dr);
                            continue;
                        }

                        for (int Column = 0; Column <= row.LastCellNum; Column++)
                        {
                            DataGridViewTextBoxCell dtb = new DataGridViewTextBoxCell();
                            // GetValue expects 1-based indices, hence the +1, and reads from the
                            // sheet made active above.
                            dtb.Value = GetValue(Row + 1, Column + 1);

                            if (dgv.Columns.Count <= Column)
                            {
                                // Columns are created on demand, named by 0-based index, captioned
                                // with the letter, and given the sheet's width converted from
                                // width units to pixels.
                                dgv.Columns.Add(Column.ToString(), GetExcelColumnNumberToChar(Column + 1));
                                dgv.Columns[dgv.Columns.Count - 1].Width = widthUnits2Pixel(sheet.GetColumnWidth(Column));
                            }

                            dr.Cells.Add(dtb);
                        }

                        dgv.Rows.Add(dr);
                    }

                    dgv.Refresh();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Gives one cell a new font with the given point size, bold only when requested; the size
        /// is cast to short.
        /// </summary>
        public void SetFont(int Row, int Column, bool isBold, int fontSize)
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
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            // A new font and style are created on every call, so repeated calls
                            // add styles to the workbook and replace any fill or number format the
                            // cell had.
                            IFont font = workbook.CreateFont();
                            if (isBold)
                                font.Boldweight = (short)FontBoldWeight.Bold;
                            font.FontHeightInPoints = (short)fontSize;

                            ICellStyle cellStyle = workbook.CreateCellStyle();
                            cellStyle.SetFont(font);

                            cell.CellStyle = cellStyle;
                        }
                    }
                }
            }
            catch
            {
            }

        }
        public void SetOutLine(int Row, int Column)
        {
        }
        public void SetOutLine(int startRow, int endRow, int startColumn, int endColumn, bool InternalLine, bool BoldBorder)
        {
        }

        /// <summary>
        /// Copies alignment, borders, fills, number format, rotation and wrapping from myStyle into
        /// the shared cellStyle field and returns that one instance, so every result aliases the
        /// latest copy. For an HSSF style a blank new font is attached; otherwise the source's own
        /// font is reused.
        /// </summary>
        private ICellStyle getCellStyle(ICellStyle myStyle)
        {
            if (cellStyle == null)
            {
                cellStyle = workbook.CreateCellStyle();
            }

            IFont font = null;
            if (myStyle is NPOI.HSSF.UserModel.HSSFCellStyle)
                font = workbook.CreateFont();
            else
                font = (myStyle as NPOI.XSSF.UserModel.XSSFCellStyle).GetFont();
            cellStyle.Alignment = myStyle.Alignment;
            cellStyle.BorderBottom = myStyle.BorderBottom;
            cellStyle.BorderDiagonal = myStyle.BorderDiagonal;
            cellStyle.BorderDiagonalColor = myStyle.BorderDiagonalColor;
            cellStyle.BorderDiagonalLineStyle = myStyle.BorderDiagonalLineStyle;
            cellStyle.BorderLeft = myStyle.BorderLeft;
            cellStyle.BorderRight = myStyle.BorderRight;
            cellStyle.BorderTop = myStyle.BorderTop;
            cellStyle.BottomBorderColor = myStyle.BottomBorderColor;
            cellStyle.DataFormat = myStyle.DataFormat;
            cellStyle.FillBackgroundColor = myStyle.FillBackgroundColor;
            cellStyle.FillForegroundColor = myStyle.FillForegroundColor;
            cellStyle.FillPattern = myStyle.FillPattern;
            cellStyle.LeftBorderColor = myStyle.LeftBorderColor;
            cellStyle.RightBorderColor = myStyle.RightBorderColor;
            cellStyle.Rotation = myStyle.Rotation;
            cellStyle.TopBorderColor = myStyle.TopBorderColor;
            cellStyle.VerticalAlignment = myStyle.VerticalAlignment;
            cellStyle.WrapText = myStyle.WrapText;
            cellStyle.SetFont(font);

            return cellStyle;
        }

        /// <summary>
        /// Centres each cell in the inclusive 1-based rectangle; the fresh style holds only the
        /// alignment, so earlier bold, fill or number format on those cells is lost.
        /// </summary>
        public void SetHorizontalAlignToCentor(int startRow, int endRow, int startColumn, int endColumn)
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
                    for (int i = startRow; i <= endRow; i++)
                    {
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = startColumn; j <= endColumn; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            ICellStyle cellStyle = workbook.CreateCellStyle();
                            cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                            cell.CellStyle = cellStyle;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Bolds every cell in the inclusive 1-based rectangle with a new font and style per cell;
        /// other formatting those cells had is replaced.
        /// </summary>
        public void SetBold(int startRow, int endRow, int startColumn, int endColumn)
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
                    for (int i = startRow; i <= endRow; i++)
                    {
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = startColumn; j <= endColumn; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            IFont font = workbook.CreateFont();
                            font.Boldweight = (short)FontBoldWeight.Bold;

                            ICellStyle cellStyle = workbook.CreateCellStyle();
                            cellStyle.SetFont(font);

                            cell.CellStyle = cellStyle;

                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Merges the inclusive 1-based rectangle; e.g. (1, 2, 1, 3) becomes 0-based rows 0 to 1
        /// and columns 0 to 2, i.e. A1:C2.
        /// </summary>
        public void SetMerge(int startRow, int endRow, int startColumn, int endColumn)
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
                    CellRangeAddress range = new CellRangeAddress(startRow, endRow, startColumn, endColumn);
                    sheet.AddMergedRegion(range);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fills one cell with a palette colour index; the style is new, so font and alignment set
        /// earlier on the cell are dropped.
        /// </summary>
        public void SetColorIndex(int Row, int Column, int ColorIndex)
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
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = Column; j <= Column; j++)
                        {
                            ICell cell = row.GetCell(j);
                            if (cell == null)
                                cell = row.CreateCell(j);

                            ICellStyle cellStyle = workbook.CreateCellStyle();
                            // A solid fill pattern is set so the foreground colour shows.
                            cellStyle.FillForegroundColor = (short)ColorIndex;
                            cellStyle.FillPattern = FillPattern.SolidForeground;

                            cell.CellStyle = cellStyle;
                            
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Only the start values are shifted and the loops stop before endRow and endColumn, so the
        /// 1-based ends are still included: rows 2 to 4 give 0-based i = 1, 2, 3.
        /// </summary>
        public void SetColorIndex(int startRow, int endRow, int startColumn, int endColumn, int ColorIndex)
        {
            try
            {
                startRow--;
                startColumn--;

                if (workbook != null)
                {
                    ISheet sheet = workbook.GetSheetAt(workbook.ActiveSheetIndex);
                    for (int i = startRow; i < endRow; i++)
                    {
                        IRow row = sheet.GetRow(i);

                        if (row == null)
                            row = sheet.CreateRow(i);

                        for (int j = startColumn; j < endColumn; j++)
                        {
                            ICell cell = row.GetCell(j);

                            if (cell == null)
                                cell = row.CreateCell(j);

                            ICellStyle cellStyle = workbook.CreateCellStyle();
                            cellStyle.FillForegroundColor = (short)ColorIndex;
                            cellStyle.FillPattern = FillPattern.SolidForeground;
                            cell.CellStyle = cellStyle;
                            
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Picks the nearest entry in a default HSSF palette built fresh on each call and fills the
        /// cell with that entry's index; the workbook's own palette is not consulted.
        /// </summary>
        public void SetColor(int Row, int Column, System.Drawing.Color color)
        {

            var palette = new HSSFPalette(new NPOI.HSSF.Record.PaletteRecord());
            NPOI.HSSF.Util.HSSFColor myColor = palette.FindSimilarColor(color.R, color.G, color.B);
            SetColorIndex(Row, Column, myColor.Indexed);
        }
        public void SetColor(int Row, int Column, byte r, byte g, byte b)
        {
            var palette = new HSSFPalette(new NPOI.HSSF.Record.PaletteRecord());
            NPOI.HSSF.Util.HSSFColor myColor = palette.FindSimilarColor(r, g, b);
            SetColorIndex(Row, Column, myColor.Indexed);

        }
        public void SetColor(int Row, int Column, int color)
        {
            // The int is read as 0xRRGGBB; e.g. 0x336699 gives r = 0x33, g = 0x66, b = 0x99, and
            // the byte casts drop any higher bits.
            byte r = (byte)(color >> 16);
            byte g = (byte)(color >> 8);
            byte b = (byte)(color & 0xff);

            var palette = new HSSFPalette(new NPOI.HSSF.Record.PaletteRecord());
            NPOI.HSSF.Util.HSSFColor myColor = palette.FindSimilarColor(r, g, b);
            SetColorIndex(Row, Column, myColor.Indexed);

        }
        public void SetColor(int startRow, int endRow, int startColumn, int endColumn, int color)
        {

        }
        /// <summary>
        /// Writes the whole workbook to path, creating the file or truncating an existing one.
        /// </summary>
        public void SaveFile(string path)
        {

            try
            {
                if (workbook != null)
                {
                    FileStream sw = new FileStream(path,FileMode.Create,FileAccess.ReadWrite,FileShare.ReadWrite); 

                    workbook.Write(sw);
                    sw.Close();
                }
            }
            catch(Exception)
            {                
                // On failure a message is shown and the exception is rethrown, so the caller still
                // receives it.
                System.Windows.Forms.MessageBox.Show("can't save the file. check the file or path");
                throw;
            }
          
        }
        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool isSaved()
        {
            return false;
        }

        /// <summary>
        /// Snapshots the WPF clipboard: one dictionary entry per format the current data object
        /// offers, holding that format's data.
        /// </summary>
        public IDictionary<string, object> GetClipboardData()
        {
            var dict = new Dictionary<string, object>();
            var data = System.Windows.Clipboard.GetDataObject();
            foreach (var format in data.GetFormats())
            {
                dict.Add(format, data.GetData(format));
            }

            return dict;
        }

        public void SetClipboardData(IDictionary<string, object> dict)
        {
            // Builds a new data object from the entries and places it on the clipboard.
            var data = new System.Windows.DataObject();
            foreach (var entry in dict)
            {
                if (entry.Value != null)
                    data.SetData(entry.Key, entry.Value);
            }
            // The true argument keeps the data on the clipboard after the application exits.
            System.Windows.Clipboard.SetDataObject(data, true);

        }
    }
}
