/*
 * Wraps one Excel instance driven over COM so callers can build or open a workbook, pick a
 * worksheet, write and format cells, add or rebind charts, save, and shut Excel down. CreateExcel
 * or OpenExcel must run first to set excel and wb; the cell, format and chart methods all act on
 * workSheet, which is set only by CreateWorkSheet or SelectWorkSheet and the methods that call it.
 * The methods that touch single cells share the range field as a scratch slot. CloseExcel closes
 * and quits Excel, then releases the COM references from innermost to outermost and nulls the
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace Main_App
{
    internal partial class ExcelBuildAutomation
    {
        private Application excel;
        /// <summary>
        /// Current workbook; null until CreateExcel or OpenExcel runs, and again after CloseExcel.
        /// </summary>
        private Workbook wb = null;
        /// <summary>
        /// Sheet that every cell, format and chart method targets; it stays null after CreateExcel
        /// or OpenExcel until a sheet is created or selected, and while null the guarded methods do
        /// nothing.
        /// </summary>
        private Worksheet workSheet = null;
        /// <summary>
        /// Scratch slot reused by the single-cell methods and GetValue; CloseExcel releases
        /// whatever it still holds.
        /// </summary>
        private Range range;

        /// <summary>
        /// Applied to Excel's DisplayAlerts only for the duration of SaveFile and SaveAsFile.
        /// </summary>
        private bool isDisplayAlerts = true;

        public void CreateExcel(bool isVisible, bool isDisplayAlerts)
        {
            // Starts a new COM server from the CLSID and casts it to Application; each call
            // replaces excel without releasing an earlier instance.
            excel = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));

            excel.Visible = isVisible;
            this.isDisplayAlerts = isDisplayAlerts;

            // Adds a new workbook with Excel's default sheets; none of them is assigned to
            // workSheet.
            wb = excel.Workbooks.Add(Type.Missing);
        }

        public void OpenExcel(string filename, bool isVisible, bool isDisplayAlerts)
        {
            excel = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));

            excel.Visible = isVisible;
            this.isDisplayAlerts = isDisplayAlerts;

            // The positional arguments open the file writable (ReadOnly false), with empty
            // passwords, and ignore a read-only recommendation.
            wb = excel.Workbooks.Open(filename, 0, false, 5, "", "", true, XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
        }

        /// <summary>
        /// Needs workSheet set; rows are fitted before columns over the used range only.
        /// </summary>
        public void Autofit()
        {
            workSheet.UsedRange.Rows.AutoFit();
            workSheet.UsedRange.Columns.AutoFit();
        }

        /// <summary>
        /// Finds the first chart whose title equals ChartName and points its series named
        /// SeriesName plus an index at new data. With SeriesName "S" and range2 {"B1:B9","C1:C9"},
        /// series "S0" and "S1" get y values from B1:B9 and C1:C9, both sharing x values from
        /// range1. The same naming is produced by the nine-argument MakeChart, so charts built
        /// there can be rebound here. An exception from any step is caught and logged, keeping
        /// series changed before it.
        /// </summary>
        public void ChangeChartRange(string ChartName, string range1, string[] range2, string SeriesName)
        {
            if (workSheet != null)
            {
                try
                {
                    foreach (ChartObject obj in workSheet.ChartObjects() as ChartObjects)
                    {
                        Chart chart = obj.Chart;

                        if (chart.ChartTitle.Caption.Equals(ChartName))
                        {
                            Range xValues = workSheet.Range[range1];
                            for (int i = 0; i < range2.Length; i++)
                            {
                                Series series1 = chart.SeriesCollection(SeriesName + i);

                                series1.XValues = xValues;
                                series1.Values = workSheet.Range[range2[i]];
                            }

                            // ChartWizard resets the title to ChartName and the axis titles after
                            // the series change.
                            chart.ChartWizard(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, ChartName, "xAxis", "yAxis", Type.Missing);

                            // Only the first chart with a matching title is changed.
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    Console.WriteLine("Change Chart Range Exception");
                }
            }
        }

        public void column_width_manual()
        {
            if(workSheet != null)
            {
                // Only column A is widened; the width is in Excel's column-width units.
                workSheet.Columns["A:A"].ColumnWidth = 300;
            }
        }

        /// <summary>
        /// Adds a chart at left 0 and top y_loc (points), 300 by 300, with one series per address
        /// in range2, all sharing x values from range1 and named SeriesName plus the index ("S0",
        /// "S1", ...).
        /// </summary>
        public void MakeChart(int y_loc, string ChartName, string range1, string[] range2, string SeriesName, XlChartType chartType, string customX_X, string customX_Y, bool ExchangeRowCol)
        {
            if (workSheet != null)
            {
                ChartObjects xlCharts = workSheet.ChartObjects() as ChartObjects;
                ChartObject myChart = xlCharts.Add(0, y_loc, 300, 300);
                Chart c = myChart.Chart;
                c.ChartType = chartType;

                SeriesCollection seriesCollection = (SeriesCollection)myChart.Chart.SeriesCollection();

                Range xValues = workSheet.Range[range1];

                for (int i = 0; i < range2.Length; i++)
                {
                    Series s = seriesCollection.NewSeries();
                    s.XValues = xValues;
                    s.Values = workSheet.Range[range2[i]];
                    s.Name = SeriesName + i;
                }

                // An extra line series is added only when both custom arguments are given; its x
                // values are assigned the customX_X string itself rather than a Range, and its y
                // values come from the customX_Y address.
                if (customX_X != null && customX_Y != null)
                {
                    Series s = seriesCollection.NewSeries();
                    s.Values = workSheet.Range[customX_Y];
                    s.XValues = customX_X;
                    s.ChartType = XlChartType.xlLine;
                    s.Name = "";
                }

                c.ChartWizard(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, ChartName, "xAxis", "yAxis", Type.Missing);

                // Writes the name of every chart object on the sheet to the console, not only the
                // new one.
                foreach (var item in xlCharts)
                {
                    Console.WriteLine((item as ChartObject).Name);
                }
            }
        }

        /// <summary>
        /// Resolves the address to a Range on workSheet and hands it to the private overload.
        /// </summary>
        public void MakeChart(string ChartName, string range, XlChartType chartType, bool ExchangeRowCol)
        {
            if (workSheet != null)
            {
                MakeChart(ChartName, workSheet.Range[range], chartType, ExchangeRowCol);
            }
        }

        private void MakeChart(string ChartName, Range r, XlChartType chartType, bool ExchangeRowCol)
        {
            if (workSheet != null)
            {
                ChartObjects xlCharts = workSheet.ChartObjects() as ChartObjects;
                // Each chart from this path is placed at the same spot (left 60, top 10), so
                // repeated calls stack charts on top of each other.
                ChartObject myChart = xlCharts.Add(60, 10, 300, 300);
                Chart c = (Chart)myChart.Chart;

                Range chartRange = r;

                // Source data is set before the chart type so the type is applied to the series
                // built from the range.
                c.SetSourceData(chartRange, (XlRowCol)(ExchangeRowCol ? 2 : 1)); //2 == Exchange Row and Col
                c.ChartType = chartType;
                c.ChartWizard(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, ChartName, "xAxis", "yAxis", Type.Missing);
                foreach (var item in xlCharts)
                {
                    Console.WriteLine((item as ChartObject).Name);
                }
            }
        }

        public string GetWorkbook_FullName()
        {
            // Returns null when no workbook has been created or opened.
            if (wb != null)
            {
                return wb.FullName;
            }

            return null;
        }

        //현재 workbook 안의 worksheet의 이름들을 List<string>으로 반환함.
        public List<string> GetWorkSheetNames()
        {
            List<string> x = new List<string>();
            // Names come in the workbook's sheet order; needs wb set.
            foreach (Worksheet item in wb.Worksheets)
            {
                x.Add(item.Name);
            }

            return x;
        }

        //엑셀 객체 닫을 때 호출
        public void CloseExcel()
        {
            try
            {
                // Closes without saving; unsaved changes are discarded. If wb is null the close is
                // skipped and Quit and the releases below still run.
                if (wb != null)
                {
                    // Quit follows Close so Excel shuts down with no open workbook left.
                    wb.Close(false, Type.Missing, Type.Missing);
                }

                if (excel != null)
                {
                    excel.Quit();
                }

                // releaseObject pattern
                if (range != null) 
                {
                    // Each reference gets ReleaseComObject then FinalReleaseComObject, and the
                    // field is nulled so the null checks in other methods skip it afterwards.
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

                // An exception anywhere in the block is swallowed and stops the releases after it,
                // leaving those fields set.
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

        /// <summary>
        /// Converts a 1-based column number to letters. 28 gives floor(27/26)=1 and 27%26=1, so
        /// 'A'+'B' is "AB"; 702 gives floor(701/26)=26 and 701%26=25, so "ZZ". Only 1 through 702
        /// give letters; zero, negatives or larger numbers yield non-letter characters.
        /// </summary>
        public string GetExcelColumnNumberToChar(int ColumnNumber)
        {
            if (ColumnNumber > 26)
            {
                return ((char)(ushort)((Math.Floor((ColumnNumber - 1) / 26.0)) + 64)).ToString() + ((char)((ColumnNumber - 1) % 26 + 65)).ToString();
            }
            else
            {
                return ((char)(ColumnNumber + 64)).ToString();
            }
        }

        public void CreateWorkSheet(string name)
        {
            if (workSheet != null)
            {
                // Releases the previous sheet reference before the field is overwritten.
                Marshal.ReleaseComObject(workSheet);
            }

            // With every argument missing, the new sheet is inserted before the active one and
            // becomes active, which is why ActiveSheet returns it.
            wb.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            workSheet = (Worksheet)wb.ActiveSheet;
            // A name already used in the workbook makes this assignment fail, and the added sheet
            // stays under its default name.
            workSheet.Name = name;
        }

        public void CreateWorkSheet(string name, string password)
        {
            if (workSheet != null)
            {
                Marshal.ReleaseComObject(workSheet);
            }

            wb.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            workSheet = (Worksheet)wb.ActiveSheet;
            workSheet.Name = name;
            // Protects contents and scenarios but not drawing objects; UserInterfaceOnly is true,
            // so users are locked out while code through this class can still write cells.
            workSheet.Protect(password, false, true, true, true,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        public bool SelectWorkSheet(string name)
        {
            // Finds the sheet by its exact name and keeps it in workSheet; the active sheet does
            // not change (SetActiveSheet selects it). A missing name leaves workSheet as it was.
            foreach (Worksheet item in wb.Worksheets)
            {
                // Comparison is exact and case-sensitive; the first matching sheet wins.
                if (item.Name == name)
                {
                    workSheet = item;
                    return true;
                }
            }

            return false;
        }

        public void DeleteWorkSheet(string name)
        {
            if(SelectWorkSheet(name))
            {
                // workSheet still refers to the deleted sheet, so another sheet must be selected
                // before cell methods are used.
                workSheet.Delete();
            }
        }

        public void ClearWorkSheet(string name)
        {
            if(SelectWorkSheet(name))
            {
                // Clear removes contents and formatting; the cleared sheet stays current.
                workSheet.Cells.Clear();
            }
        }

        public void SetActiveSheet(string name)
        {
            if(SelectWorkSheet(name))
            {
                // Select makes the sheet active in Excel, so a following CreateWorkSheet inserts
                // its sheet before this one.
                workSheet.Select(Type.Missing);
            }
        }

        public void SetHyperLink(int Row, int Column, string Link)
        {
            if (workSheet != null)
            {
                // The cell is the anchor the link is attached to; the local reference is released
                // once the link is added.
                Range Comment = (Range)workSheet.Cells[Row, Column];

                workSheet.Hyperlinks.Add(Comment, Link, Type.Missing, Type.Missing, Type.Missing);

                Marshal.ReleaseComObject(Comment);
            }
        }

        public void SetValue(int Row, int Column, object Comment, string numberFormat)
        {
            if (workSheet != null)
            {
                // The value is written through the Cells indexer; a null numberFormat keeps the
                // cell's existing format.
                workSheet.Cells[Row, Column] = Comment;

                range = (Range)workSheet.Cells[Row, Column];

                if (numberFormat != null)
                {
                    range.NumberFormat = numberFormat;
                }

                // FormulaHidden hides the formula from the formula bar only while the sheet is
                // protected.
                range.FormulaHidden = true;

                Marshal.ReleaseComObject(range);
            }
        }

        public void SetValue(int startRow, int endRow, int startColumn, int endColumn, int[] data)
        {
            if (workSheet != null)
            {
                Range Range1 = (Range)workSheet.Cells[startRow, startColumn];
                Range Range2 = (Range)workSheet.Cells[endRow, endColumn];
                Range chartRange = workSheet.Range[Range1, Range2];

                // A one-dimensional array fills across a row: rows 1 to 1 and columns 1 to 3 with
                // {4,5,6} set A1=4, B1=5, C1=6; a range of several rows gets the same values in
                // each row.
                chartRange.Value2 = data;

                Marshal.ReleaseComObject(Range1);
                Marshal.ReleaseComObject(Range2);
                Marshal.ReleaseComObject(chartRange);
            }
        }

        public void SetValue(int startRow, int endRow, int startColumn, int endColumn, string[] data)
        {
            // Passes a null format so cell formats are left as they are.
            SetValue(startRow, endRow, startColumn, endColumn, data, null);
        }

        public void SetValue(int startRow, int endRow, int startColumn, int endColumn, string[] data, string numberformat)
        {
            if(workSheet != null)
            {
                Range Range1 = (Range)workSheet.Cells[startRow, startColumn];
                Range Range2 = (Range)workSheet.Cells[endRow, endColumn];
                Range chartRange = workSheet.Range[Range1, Range2];

                chartRange.Value2 = data;

                if(numberformat != null)
                {
                    chartRange.NumberFormat = numberformat;
                }

                Marshal.ReleaseComObject(Range1);
                Marshal.ReleaseComObject(Range2);
                Marshal.ReleaseComObject(chartRange);
            }
        }

        /// <summary>
        /// Returns the displayed text, so a cell showing 1234.5 as "1,235" returns "1,235"; returns
        /// null when no sheet is set.
        /// </summary>
        public string GetValue(int Row, int Column)
        {
            if (workSheet != null)
            {
                range = (Range)workSheet.Cells[Row, Column];

                return range.Text;
            }

            return null;
        }

        public int GetLastRowNum()
        {
            if (workSheet != null)
            {
                // This counts the rows of the used range, which equals the last row number only
                // when that range starts at row 1; data in rows 3 to 10 returns 8. Returns -1 when
                // no sheet is set.
                return workSheet.UsedRange.Rows.Count;
            }

            return -1;
        }

        public int GetLastColumnNum()
        {
            if (workSheet != null)
            {
                // Same counting as GetLastRowNum but for columns; -1 when no sheet is set.
                return workSheet.UsedRange.Columns.Count;
            }

            return -1;
        }

        public void SetFont(int Row, int Column, bool isBold, int fontSize)
        {
            // Needs workSheet set; this and the other single-cell formatters have no null check.
            range = (Range)workSheet.Cells[Row, Column];

            range.Font.Bold = isBold;
            range.Font.Size = fontSize;

            Marshal.ReleaseComObject(range);
        }

        public void SetOutLine(int Row, int Column)
        {
            range = (Range)workSheet.Cells[Row, Column];

            // Draws a medium continuous border around the outside of the one cell.
            range.BorderAround(
                XlLineStyle.xlContinuous,
                XlBorderWeight.xlMedium,
                XlColorIndex.xlColorIndexAutomatic,
                XlColorIndex.xlColorIndexAutomatic);

            Marshal.ReleaseComObject(range);
        }

        public void SetOutLine(int startRow, int endRow, int startColumn, int endColumn)
        {
            Range tmp1 = (Range)workSheet.Cells[startRow, startColumn];
            Range tmp2 = (Range)workSheet.Cells[endRow, endColumn];

            Range chartRange = workSheet.Range[tmp1, tmp2];

            // All four edges plus the inside lines are set, giving a full grid over the rectangle.
            chartRange.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            chartRange.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
            chartRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            chartRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            chartRange.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
            chartRange.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;

            Marshal.ReleaseComObject(tmp1);
            Marshal.ReleaseComObject(tmp2);
            Marshal.ReleaseComObject(chartRange);
        }

        public void SetBold(int startRow, int endRow, int startColumn, int endColumn)
        {
            Range tmp1 = (Range)workSheet.Cells[startRow, startColumn];
            Range tmp2 = (Range)workSheet.Cells[endRow, endColumn];

            Range chartRange = workSheet.Range[tmp1, tmp2];

            // Needs workSheet set; bolds every cell in the rectangle.
            chartRange.Font.Bold = true;

            Marshal.ReleaseComObject(tmp1);
            Marshal.ReleaseComObject(tmp2);
            Marshal.ReleaseComObject(chartRange);

        }

        public void SetMerge(int startRow, int endRow, int startColumn, int endColumn)
        {
            try
            {
                Range tmp1 = (Range)workSheet.Cells[startRow, startColumn];
                Range tmp2 = (Range)workSheet.Cells[endRow, endColumn];

                Range chartRange = workSheet.Range[tmp1, tmp2];

                // Merge(false) joins the whole rectangle into one cell rather than merging row by
                // row; any exception is swallowed.
                chartRange.Merge(false);

                Marshal.ReleaseComObject(tmp1);
                Marshal.ReleaseComObject(tmp2);
                Marshal.ReleaseComObject(chartRange);
            }
            catch (Exception)
            {
            }
        }

        public void SetColor(int Row, int Column, int color)
        {
            range = (Range)workSheet.Cells[Row, Column];

            // Color takes red + green×256 + blue×65536, so 255 is red and 16711680 is blue.
            range.Interior.Color = color;

            Marshal.ReleaseComObject(range);
        }

        public void SetColor(int startRow, int endRow, int startColumn, int endColumn, int color)
        {
            Range tmp1 = (Range)workSheet.Cells[startRow, startColumn];
            Range tmp2 = (Range)workSheet.Cells[endRow, endColumn];

            Range chartRange = workSheet.Range[tmp1, tmp2];

            chartRange.Interior.Color = color;

            Marshal.ReleaseComObject(tmp1);
            Marshal.ReleaseComObject(tmp2);
            Marshal.ReleaseComObject(chartRange);
        }

        public void SetColorIndex(int Row, int Column, int ColorIndex)
        {
            range = (Range)workSheet.Cells[Row, Column];

            // ColorIndex picks from the workbook palette instead of giving an RGB value.
            range.Interior.ColorIndex = ColorIndex;

            Marshal.ReleaseComObject(range);
        }

        public void SetColorIndex(int startRow, int endRow, int startColumn, int endColumn, int colorIndex)
        {
            Range tmp1 = (Range)workSheet.Cells[startRow, startColumn];
            Range tmp2 = (Range)workSheet.Cells[endRow, endColumn];

            Range chartRange = workSheet.Range[tmp1, tmp2];

            chartRange.Interior.ColorIndex = colorIndex;

            Marshal.ReleaseComObject(tmp1);
            Marshal.ReleaseComObject(tmp2);
            Marshal.ReleaseComObject(chartRange);
        }

        public void SetTextAlignmentByCenter(int Row, int Column)
        {
            range = (Range)workSheet.Cells[Row, Column];

            // Centres horizontally only; vertical alignment is left unchanged.
            range.HorizontalAlignment = XlHAlign.xlHAlignCenter;

            Marshal.ReleaseComObject(range);
        }

        public void SetTextAlignmentByCenter(int startRow, int endRow, int startColumn, int endColumn)
        {
            Range tmp1 = (Range)workSheet.Cells[startRow, startColumn];
            Range tmp2 = (Range)workSheet.Cells[endRow, endColumn];

            Range chartRange = workSheet.Range[tmp1, tmp2];

            chartRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;

            Marshal.ReleaseComObject(tmp1);
            Marshal.ReleaseComObject(tmp2);
            Marshal.ReleaseComObject(chartRange);
        }

        public void SaveFile(string fileName)
        {
            if (wb != null)
            {
                // The stored setting governs prompts during the save, such as the one for
                // replacing an existing file.
                excel.DisplayAlerts = isDisplayAlerts;

                // Saved under fileName, which then becomes the workbook's path.
                wb.SaveAs(fileName);

                // DisplayAlerts is set back to true afterwards, whatever it was before the call.
                excel.DisplayAlerts = true;
            }
        }

        public void SaveAsFile(string path)
        {
            if(wb != null)
            {
                excel.DisplayAlerts = isDisplayAlerts;

                // Saves with exclusive access mode; alerts are handled the same way as in
                // SaveFile.
                wb.SaveAs(path,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                excel.DisplayAlerts = true;
            }
        }

        /// <summary>
        /// Reports whether the workbook has no changes since its last save; with no workbook it
        /// returns true, so there is nothing to save.
        /// </summary>
        public bool isSaved()
        {
            if(wb != null)
            {
                return wb.Saved;
            }

            return true;
        }
    }
}
