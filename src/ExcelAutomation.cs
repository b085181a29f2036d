/*
 * Drives an Excel instance through COM interop: one object holds the application, a single
 * workbook and a current worksheet, and every cell method reads or writes that current sheet using
 * 1-based row and column numbers. A caller starts with CreateExcel or OpenExcel. It then picks a
 * sheet, either by creating one or through SelectWorkSheet, which DeleteWorkSheet, ClearWorkSheet
 * and SetActiveSheet also call. After that it writes values and formatting, saves, and ends with
 * CloseExcel, which quits Excel and releases the COM wrappers. Block methods build a range from
 * two corner cells and release the three wrappers they create. The isDisplayAlerts flag chosen at
 * startup is applied only while saving.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Main_App
{
    // Token: 0x0200001E RID: 30
    internal partial class ExcelAutomation
    {
        // Token: 0x0400009C RID: 156
        private bool isDisplayAlerts = true;

        // Token: 0x0400008B RID: 139
        private Microsoft.Office.Interop.Excel.Range range;

        // Token: 0x04000087 RID: 135
        private Application excel;

        /// <summary>
        /// The one workbook this object works on. CreateExcel or OpenExcel sets it, and CloseExcel
        /// closes it and sets it back to null.
        /// </summary>
        private Workbook wb;

        /// <summary>
        /// The sheet that every cell method acts on. It is set by CreateWorkSheet and
        /// SelectWorkSheet. SetValue and GetValue check it for null, but the formatting methods use
        /// it directly, so a sheet must be chosen before they are called.
        /// </summary>
        private Worksheet workSheet;

        // Token: 0x06000124 RID: 292 RVA: 0x000032A4 File Offset: 0x000014A4
        public void CreateExcel(bool isVisible, bool isDisplayAlerts)
        {
            // Each call starts a separate Excel process, so a second CreateExcel or OpenExcel
            // without CloseExcel replaces the fields and the earlier instance is no longer
            // reachable here.
            excel = new Application();
            excel.Visible = isVisible;
            this.isDisplayAlerts = isDisplayAlerts;
            wb = excel.Workbooks.Add();
            // The new workbook is trimmed by name. A name that is absent is a no-op, because
            // SelectWorkSheet returns false. Each deletion first selects that sheet, so workSheet
            // ends up on a removed sheet; create or select a sheet before writing cells.
            DeleteWorkSheet("Sheet2");
            DeleteWorkSheet("Sheet3");
        }

        // Token: 0x06000125 RID: 293 RVA: 0x000032F8 File Offset: 0x000014F8
        public void OpenExcel(string filename, bool isVisible, bool isDisplayAlerts, bool IsReadonly = false)
        {
            excel = new Application();
            excel.Visible = isVisible;
            this.isDisplayAlerts = isDisplayAlerts;
            // The arguments follow Workbooks.Open's parameters in order, so IsReadonly is passed
            // as the read-only flag and the two empty strings as the open and write passwords.
            wb = excel.Workbooks.Open(filename, 0, IsReadonly, 5, "", "", true, XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
        }

        // Token: 0x06000126 RID: 294 RVA: 0x00003374 File Offset: 0x00001574
        public List<string> GetWorkSheetNames()
        {
            List<string> list = new List<string>();
            // Names are collected in the workbook's tab order; a sheet's name appears in the list
            // only while the sheet exists.
            foreach (object obj in ((_Workbook)wb).Worksheets)
            {
                Worksheet worksheet = (Worksheet)obj;
                list.Add(worksheet.Name);
            }

            return list;
        }

        // Token: 0x06000127 RID: 295 RVA: 0x000033DC File Offset: 0x000015DC
        public void CloseExcel()
        {
            // The empty catch swallows any COM error, so if one step throws, the later fields in
            // this block are neither released nor set to null.
            try
            {
                // The workbook is closed without saving, so any change not written by SaveFile or
                // SaveAsFile is discarded. If wb is null the close is skipped and the releases
                // below still run.
                if (wb != null)
                {
                    wb.Close(false, Type.Missing, Type.Missing);
                }
                // Quit runs before the wrappers are released, so Excel is told to exit while this
                // object still holds its references.
                if (excel != null)
                {
                    excel.Quit();
                }

                // Release order goes from range to sheet to workbook to application, and each
                // field is set to null so that a later CloseExcel skips it.
                if (range != null)
                {
                    Marshal.ReleaseComObject(range);
                    Marshal.FinalReleaseComObject(range);
                    range = null;
                }

                if (workSheet != null)
                {
                    Marshal.ReleaseComObject(workSheet);
                    Marshal.FinalReleaseComObject(workSheet);
                    workSheet = null;
                }

                if (wb != null)
                {
                    Marshal.ReleaseComObject(wb);
                    Marshal.FinalReleaseComObject(wb);
                    wb = null;
                }

                if (excel != null)
                {
                    Marshal.ReleaseComObject(excel);
                    Marshal.FinalReleaseComObject(excel);
                    excel = null;
                }
            }
            catch
            {
            }
        }

        // Token: 0x06000128 RID: 296 RVA: 0x000034E0 File Offset: 0x000016E0
        public string GetExcelColumnNumberToChar(int ColumnNumber)
        {
            // Two letters are built from a base-26 split. For 28: floor(27 / 26) = 1 gives 'A' (1
            // + 64), and 27 % 26 = 1 gives 'B' (1 + 65), so the result is "AB". The mapping holds
            // for columns 1 through 702, which is "ZZ".
            if (ColumnNumber > 26)
            {
                return ((char)(Math.Floor((ColumnNumber - 1) / 26.0) + 64.0)).ToString() +
                       ((char)((ColumnNumber - 1) % 26 + 65)).ToString();
            }

            // Single letters: 1 maps to 'A' and 26 to 'Z', by adding 64 to reach the ASCII
            // capitals.
            return ((char)(ColumnNumber + 64)).ToString();
        }

        // Token: 0x06000129 RID: 297 RVA: 0x00003554 File Offset: 0x00001754
        public void CreateWorkSheet(string name)
        {
            // The previous sheet's wrapper is released before the field is overwritten.
            if (workSheet != null)
            {
                Marshal.ReleaseComObject(workSheet);
            }

            // Sheets.Add inserts a sheet and makes it the active one, which is why ActiveSheet is
            // read straight afterwards to pick it up.
            wb.Sheets.Add();
            workSheet = (Worksheet)wb.ActiveSheet;
            workSheet.Name = name;
        }

        // Token: 0x0600012A RID: 298 RVA: 0x000035A4 File Offset: 0x000017A4
        public void CreateWorkSheet(string name, string password)
        {
            if (workSheet != null)
            {
                Marshal.ReleaseComObject(workSheet);
            }

            wb.Sheets.Add();
            workSheet = (Worksheet)wb.ActiveSheet;
            workSheet.Name = name;
            // The last true is UserInterfaceOnly, so the sheet is locked against a user's edits
            // while code such as SetValue can still write to it.
            workSheet.Protect(password, false, true, true, true);
        }

        public bool SelectWorkSheet(string name)
        {
            // Finds the sheet by its exact name and keeps it in workSheet, without making it the
            // active sheet (SetActiveSheet does that). A missing name leaves workSheet as it was.
            foreach (object obj in ((_Workbook)wb).Worksheets)
            {
                Worksheet worksheet = (Worksheet)obj;
                // The comparison is case-sensitive, so "sheet1" does not match a sheet named
                // "Sheet1".
                if (worksheet.Name == name)
                {
                    workSheet = worksheet;
                    return true;
                }
            }

            return false;
        }

        // Token: 0x0600012B RID: 299 RVA: 0x000035F4 File Offset: 0x000017F4
        public void DeleteWorkSheet(string name)
        {
            // After deletion, workSheet still refers to the removed sheet until another sheet is
            // selected or created.
            if (SelectWorkSheet(name))
            {
                ((_Worksheet)workSheet).Delete();
            }
        }

        // Token: 0x0600012C RID: 300 RVA: 0x0000360E File Offset: 0x0000180E
        public void ClearWorkSheet(string name)
        {
            // Clear removes both contents and formatting from every cell of the named sheet, and
            // leaves that sheet as the current one.
            if (SelectWorkSheet(name))
            {
                ((_Worksheet)workSheet).Cells.Clear();
            }
        }

        // Token: 0x0600012D RID: 301 RVA: 0x0000362D File Offset: 0x0000182D
        public void SetActiveSheet(string name)
        {
            if (SelectWorkSheet(name))
            {
                // Select makes the sheet the one visible in Excel, as well as storing it as the
                // current sheet.
                workSheet.Select(Type.Missing);
            }
        }

        // Token: 0x0600012E RID: 302 RVA: 0x00003650 File Offset: 0x00001850
        public void SetValue(int Row, int Column, object Comment, string numberFormat)
        {
            // Without a current sheet the call does nothing. Comment is stored as the cell's
            // value, whatever its type.
            if (workSheet != null)
            {
                ((dynamic)workSheet).Cells[Row, Column] = Comment;
                // The cell is fetched again as a Range to set its format. A null numberFormat
                // leaves the existing format, and FormulaHidden keeps a formula out of the formula
                // bar while the sheet is protected.
                range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[Row, Column];
                if (numberFormat != null)
                {
                    range.NumberFormat = numberFormat;
                }

                range.FormulaHidden = true;
                Marshal.ReleaseComObject(range);
            }
        }

        // Token: 0x0600012F RID: 303 RVA: 0x000036BC File Offset: 0x000018BC
        public void SetValue(int startRow, int endRow, int startColumn, int endColumn, int[] data)
        {
            if (workSheet != null)
            {
                // The block runs from the start corner to the end corner. A one-dimensional array
                // fills the cells across a row, so data {1,2,3} with columns 1 to 3 fills A, B and
                // C. With several rows, each row gets the same values.
                var range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[startRow, startColumn];
                var range2 = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[endRow, endColumn];
                var range3 = ((_Worksheet)workSheet).Range[range, range2];
                range3.Value2 = data;
                Marshal.ReleaseComObject(range);
                Marshal.ReleaseComObject(range2);
                Marshal.ReleaseComObject(range3);
            }
        }

        // Token: 0x06000130 RID: 304 RVA: 0x00003734 File Offset: 0x00001934
        public void SetValue(int startRow, int endRow, int startColumn, int endColumn, string[] data)
        {
            if (workSheet != null)
            {
                // Same corner-to-corner fill as the int overload, with strings written as text
                // values.
                var range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[startRow, startColumn];
                var range2 = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[endRow, endColumn];
                var range3 = ((_Worksheet)workSheet).Range[range, range2];
                range3.Value2 = data;
                Marshal.ReleaseComObject(range);
                Marshal.ReleaseComObject(range2);
                Marshal.ReleaseComObject(range3);
            }
        }

        // Token: 0x06000131 RID: 305 RVA: 0x000037AB File Offset: 0x000019AB
        public string GetValue(int Row, int Column)
        {
            // Text is the cell's displayed string after formatting, not its raw value. The wrapper
            // stays in the range field until CloseExcel releases it, and null is returned when no
            // sheet is current.
            if (workSheet != null)
            {
                range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[Row, Column];
                return range.Text;
            }

            return null;
        }

        // Token: 0x06000132 RID: 306 RVA: 0x000037E2 File Offset: 0x000019E2
        public void SetFont(int Row, int Column, bool isBold, int fontSize)
        {
            // Bold and size are applied to one cell; fontSize is in points.
            range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[Row, Column];
            range.Font.Bold = isBold;
            range.Font.Size = fontSize;
            Marshal.ReleaseComObject(range);
        }

        // Token: 0x06000133 RID: 307 RVA: 0x00003818 File Offset: 0x00001A18
        public void SetOutLine(int Row, int Column)
        {
            // Draws a medium, automatic-colour frame around a single cell only, with no inner
            // lines.
            range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[Row, Column];
            range.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlMedium, XlColorIndex.xlColorIndexAutomatic,
                XlColorIndex.xlColorIndexAutomatic);
            Marshal.ReleaseComObject(range);
        }

        // Token: 0x06000134 RID: 308 RVA: 0x00003858 File Offset: 0x00001A58
        public void SetOutLine(int startRow, int endRow, int startColumn, int endColumn)
        {
            // All six border indexes are set, so every cell in the block gets a thin continuous
            // grid, inner lines as well as the outer edge.
            var range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[startRow, startColumn];
            var range2 = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[endRow, endColumn];
            var range3 = ((_Worksheet)workSheet).Range[range, range2];
            range3.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            range3.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
            range3.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            range3.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            range3.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
            range3.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;
            Marshal.ReleaseComObject(range);
            Marshal.ReleaseComObject(range2);
            Marshal.ReleaseComObject(range3);
        }

        // Token: 0x06000135 RID: 309 RVA: 0x00003934 File Offset: 0x00001B34
        public void SetBold(int startRow, int endRow, int startColumn, int endColumn)
        {
            // Only turns bold on; there is no corresponding call here that turns it off.
            var range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[startRow, startColumn];
            var range2 = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[endRow, endColumn];
            var range3 = ((_Worksheet)workSheet).Range[range, range2];
            range3.Font.Bold = true;
            Marshal.ReleaseComObject(range);
            Marshal.ReleaseComObject(range2);
            Marshal.ReleaseComObject(range3);
        }

        // Token: 0x06000136 RID: 310 RVA: 0x000039B4 File Offset: 0x00001BB4
        public void SetMerge(int startRow, int endRow, int startColumn, int endColumn)
        {
            // The sheet is unprotected with a fixed password, merged, and then re-protected with
            // the same options as CreateWorkSheet. Any exception is swallowed, so a failure after
            // Unprotect leaves the sheet unprotected.
            try
            {
                ((_Worksheet)workSheet).Unprotect("<SHEET_PASSWORD>");
                var range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[startRow, startColumn];
                var range2 = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[endRow, endColumn];
                var range3 = ((_Worksheet)workSheet).Range[range, range2];
                // Merge(false) joins the whole block into one cell instead of one merged cell per
                // row.
                range3.Merge(false);
                Marshal.ReleaseComObject(range);
                Marshal.ReleaseComObject(range2);
                Marshal.ReleaseComObject(range3);
                ((_Worksheet)workSheet).Protect("<SHEET_PASSWORD>", false, true, true, true);
            }
            catch (Exception ex)
            {
            }
        }

        // Token: 0x06000137 RID: 311 RVA: 0x00003A60 File Offset: 0x00001C60
        public void SetColor(int Row, int Column, int color)
        {
            // Interior.Color takes a packed value of red + green * 256 + blue * 65536, so 255 is
            // pure red and 16711680 is pure blue.
            range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[Row, Column];
            range.Interior.Color = color;
            Marshal.ReleaseComObject(range);
        }

        // Token: 0x06000138 RID: 312 RVA: 0x00003A98 File Offset: 0x00001C98
        public void SetColor(int startRow, int endRow, int startColumn, int endColumn, int color)
        {
            var range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[startRow, startColumn];
            var range2 = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[endRow, endColumn];
            var range3 = ((_Worksheet)workSheet).Range[range, range2];
            range3.Interior.Color = color;
            Marshal.ReleaseComObject(range);
            Marshal.ReleaseComObject(range2);
            Marshal.ReleaseComObject(range3);
        }

        // Token: 0x06000139 RID: 313 RVA: 0x00003B18 File Offset: 0x00001D18
        public void SetColorIndex(int Row, int Column, int ColorIndex)
        {
            // ColorIndex selects an entry from the workbook's colour palette instead of giving an
            // RGB value.
            range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[Row, Column];
            range.Interior.ColorIndex = ColorIndex;
            Marshal.ReleaseComObject(range);
        }

        // Token: 0x0600013A RID: 314 RVA: 0x00003B50 File Offset: 0x00001D50
        public void SetColorIndex(int startRow, int endRow, int startColumn, int endColumn, int colorIndex)
        {
            var range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[startRow, startColumn];
            var range2 = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[endRow, endColumn];
            var range3 = ((_Worksheet)workSheet).Range[range, range2];
            range3.Interior.ColorIndex = colorIndex;
            Marshal.ReleaseComObject(range);
            Marshal.ReleaseComObject(range2);
            Marshal.ReleaseComObject(range3);
        }

        // Token: 0x0600013B RID: 315 RVA: 0x00003BD0 File Offset: 0x00001DD0
        public void SetTextAlignmentByCenter(int Row, int Column)
        {
            range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[Row, Column];
            // HorizontalAlignment is set through the enum's integer value; only horizontal
            // centring is changed.
            range.HorizontalAlignment = (int)XlHAlign.xlHAlignCenter;
            Marshal.ReleaseComObject(range);
        }

        // Token: 0x0600013C RID: 316 RVA: 0x00003C10 File Offset: 0x00001E10
        public void SetTextAlignmentByCenter(int startRow, int endRow, int startColumn, int endColumn)
        {
            var range = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[startRow, startColumn];
            var range2 = (Microsoft.Office.Interop.Excel.Range)((dynamic)workSheet).Cells[endRow, endColumn];
            var range3 = ((_Worksheet)workSheet).Range[range, range2];
            range3.HorizontalAlignment = (int)XlHAlign.xlHAlignCenter;
            Marshal.ReleaseComObject(range);
            Marshal.ReleaseComObject(range2);
            Marshal.ReleaseComObject(range3);
        }

        // Token: 0x0600013D RID: 317 RVA: 0x00003C90 File Offset: 0x00001E90
        public void SaveFile()
        {
            if (wb != null)
            {
                // Alerts follow the flag only for the duration of the save and are then set back
                // to true, whatever their state was before.
                excel.DisplayAlerts = isDisplayAlerts;
                wb.Save();
                excel.DisplayAlerts = true;
            }
        }

        // Token: 0x0600013E RID: 318 RVA: 0x00003CC0 File Offset: 0x00001EC0
        public void SaveAsFile(string path)
        {
            if (wb != null)
            {
                excel.DisplayAlerts = isDisplayAlerts;
                // xlExclusive is passed as the access mode; the unspecified options keep Excel's
                // defaults for file format and passwords.
                wb.SaveAs(path, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing);
                excel.DisplayAlerts = true;
            }
        }

        // Token: 0x0600013F RID: 319 RVA: 0x00003D4B File Offset: 0x00001F4B
        public bool isSaved()
        {
            // Reports true when there is no workbook, as after CloseExcel, so callers see nothing
            // left to save. Otherwise it reports Excel's Saved flag, which turns false after a
            // change.
            return wb == null || wb.Saved;
        }
    }
}
