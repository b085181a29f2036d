// Stand-in for Spire.XLS (e-iceblue; namespaces Spire.Xls, Spire.Xls.Collections and
// Spire.Xls.Core.Spreadsheet), which no package registry serves. It holds only the types and
// members that ExcelLibrary.cs (ExcelBuildAutomationSpireXLS) calls. Workbooks, sheets, cells and
// data validation lists are handed on to NPOI, so loading .xls/.xlsx files, creating, selecting
// and removing sheets, writing numbers, text, formulas and arrays, reading evaluated values and
// saving act on real files. A workbook is saved in the format it has (a new workbook as .xlsx, a
// loaded file in its own format). Rows and columns are 1-based, as in Spire.XLS. Styles, borders,
// column widths, grid lines and charts only change appearance and are taken without effect;
// charts are neither drawn nor saved.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using NPOI.OpenXmlFormats.Spreadsheet;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Spire.Xls.Collections;
using Spire.Xls.Core.Spreadsheet;
using Stubs.Excel;

namespace Spire.Xls.Core.Spreadsheet
{
    public class XlsWorksheet
    {
        [Flags]
        public enum TRangeValueType
        {
            Blank = 0,
            Error = 1,
            Boolean = 2,
            Number = 4,
            Formula = 8,
            String = 16
        }
    }
}

namespace Spire.Xls.Collections
{
    public class WorksheetsCollection
    {
        private readonly Workbook owner;

        internal WorksheetsCollection(Workbook owner)
        {
            this.owner = owner;
        }

        public int Count => owner.Book.NumberOfSheets;

        public Worksheet this[int index] => new Worksheet(owner, owner.Book.GetSheetAt(index));

        public void Remove(string sheetName)
        {
            owner.Book.RemoveSheetAt(owner.Book.GetSheetIndex(sheetName));
        }
    }

    // Charts added to a sheet object are kept with that object only; they are not saved.
    public class ChartsCollection
    {
        private readonly List<Chart> items = new List<Chart>();

        public int Count => items.Count;

        public Chart this[int index] => items[index];

        public Chart Add()
        {
            Chart chart = new Chart();
            items.Add(chart);
            return chart;
        }
    }
}

namespace Spire.Xls
{
    public enum ExcelChartType { Line }

    public enum HorizontalAlignType { Center, Right }

    public enum LineStyleType { Thin, Medium }

    public class Workbook
    {
        // A new workbook has no sheets until CreateEmptySheets or LoadFromFile.
        internal IWorkbook Book = new XSSFWorkbook();

        public Worksheet ActiveSheet => new Worksheet(this, Book.GetSheetAt(Book.ActiveSheetIndex));

        public int ActiveSheetIndex
        {
            get => Book.ActiveSheetIndex;
            set => Book.SetActiveSheet(value);
        }

        public WorksheetsCollection Worksheets => new WorksheetsCollection(this);

        // Adds an empty sheet for each name, after the existing ones; the last one added becomes
        // the active sheet.
        public void CreateEmptySheets(string[] names)
        {
            foreach (string name in names)
            {
                Book.SetActiveSheet(Book.GetSheetIndex(Book.CreateSheet(name)));
            }
        }

        public void LoadFromFile(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                Book = WorkbookFactory.Create(stream);
            }
        }

        public void SaveToFile(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Book.Write(stream);
            }
        }
    }

    public class Worksheet : XlsWorksheet
    {
        internal readonly Workbook Owner;
        internal readonly ISheet Sheet;

        internal Worksheet(Workbook owner, ISheet sheet)
        {
            Owner = owner;
            Sheet = sheet;
        }

        // The program finds sheets by this name, so it is the sheet's name.
        public string CodeName => Sheet.SheetName;

        public CellRange this[int row, int column] => new CellRange(this, row, column);

        // The sheet from A1 on; its indexers take sheet addresses.
        public CellRange Range => new CellRange(this, 1, 1);

        public ChartsCollection Charts { get; } = new ChartsCollection();

        // Appearance only, taken without effect.
        public bool GridLinesVisible { get; set; } = true;

        public TRangeValueType GetCellType(int row, int column, bool bNeedFormulaSubType)
        {
            ICell cell = Sheet.GetRow(row - 1)?.GetCell(column - 1);
            if (cell == null)
            {
                return TRangeValueType.Blank;
            }

            if (cell.CellType != CellType.Formula)
            {
                return ValueType(cell.CellType);
            }

            return bNeedFormulaSubType ? TRangeValueType.Formula | ValueType(cell.CachedFormulaResultType) : TRangeValueType.Formula;
        }

        // Writes the values one cell after another, down from the first cell when isVertical,
        // otherwise across.
        public void InsertArray(object[] arrObject, int firstRow, int firstColumn, bool isVertical)
        {
            for (int i = 0; i < arrObject.Length; i++)
            {
                ICell cell = isVertical ? CellAt(firstRow + i, firstColumn) : CellAt(firstRow, firstColumn + i);
                NpoiCells.SetValue(cell, arrObject[i]);
            }
        }

        internal ICell CellAt(int row, int column)
        {
            return NpoiCells.CellAt(Sheet, row - 1, column - 1);
        }

        private static TRangeValueType ValueType(CellType type)
        {
            switch (type)
            {
                case CellType.Numeric: return TRangeValueType.Number;
                case CellType.String: return TRangeValueType.String;
                case CellType.Boolean: return TRangeValueType.Boolean;
                case CellType.Error: return TRangeValueType.Error;
                default: return TRangeValueType.Blank;
            }
        }
    }

    public class CellRange
    {
        private readonly Worksheet owner;
        private readonly int row, column;

        // The values act on the first cell (row, column); the rest of a block is only addressed
        // by the calls that change appearance.
        internal CellRange(Worksheet owner, int row, int column)
        {
            this.owner = owner;
            this.row = row;
            this.column = column;
        }

        public CellRange this[int row, int column] => new CellRange(owner, row, column);

        // An A1-style address such as "B2" or "A1:C4".
        public CellRange this[string name]
        {
            get
            {
                CellRangeAddress area = CellRangeAddress.ValueOf(name);
                return new CellRange(owner, area.FirstRow + 1, area.FirstColumn + 1);
            }
        }

        // The first cell's value as text, with formulas evaluated and the number format applied.
        public string EnvalutedValue
        {
            get => NpoiCells.Text(owner.Sheet, row - 1, column - 1);
        }

        public double NumberValue
        {
            set => owner.CellAt(row, column).SetCellValue(value);
        }

        public string Text
        {
            set => owner.CellAt(row, column).SetCellValue(value);
        }

        // Given with its leading "=", as in Excel.
        public string Formula
        {
            set => owner.CellAt(row, column).SetCellFormula(value.TrimStart('='));
        }

        public Validation DataValidation => new Validation(owner, row, column);

        // Appearance only, taken without effect.
        public CellStyle Style { get; set; } = new CellStyle();

        public double ColumnWidth { get; set; }

        public void BorderInside(LineStyleType borderLine, Color borderColor)
        {
        }

        public void BorderAround(LineStyleType borderLine, Color borderColor)
        {
        }
    }

    // The drop-down list of one cell.
    public class Validation
    {
        private readonly Worksheet owner;
        private readonly CellRangeAddress address;

        internal Validation(Worksheet owner, int row, int column)
        {
            this.owner = owner;
            address = new CellRangeAddress(row - 1, row - 1, column - 1, column - 1);
        }

        // Replaces the cell's list with these values. NPOI 2.4.1 has no public call that removes a
        // validation, and Excel rejects two on one cell, so an .xlsx sheet's earlier list for the
        // cell is taken out of the sheet's XML (reached through NPOI's internal GetCTWorksheet).
        public string[] Values
        {
            set
            {
                if (owner.Sheet is XSSFSheet sheet)
                {
                    CT_Worksheet xml = (CT_Worksheet)typeof(XSSFSheet).GetMethod("GetCTWorksheet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(sheet, null);
                    if (xml.dataValidations != null)
                    {
                        xml.dataValidations.dataValidation.RemoveAll(v => v.sqref == address.FormatAsString());
                        xml.dataValidations.count = (uint)xml.dataValidations.dataValidation.Count;
                    }
                }

                IDataValidationHelper helper = owner.Sheet.GetDataValidationHelper();
                owner.Sheet.AddValidationData(helper.CreateValidation(helper.CreateExplicitListConstraint(value),
                    new CellRangeAddressList(address.FirstRow, address.LastRow, address.FirstColumn, address.LastColumn)));
            }
        }

        public bool IsSuppressDropDownArrow
        {
            set
            {
                foreach (IDataValidation validation in owner.Sheet.GetDataValidations())
                {
                    foreach (CellRangeAddress region in validation.Regions.CellRangeAddresses)
                    {
                        if (region.FormatAsString() == address.FormatAsString())
                        {
                            validation.SuppressDropDownArrow = value;
                        }
                    }
                }
            }
        }
    }

    // Appearance only, taken without effect.
    public class CellStyle
    {
        public Color Color { get; set; }

        public ExcelFont Font { get; } = new ExcelFont();

        public HorizontalAlignType HorizontalAlignment { get; set; }
    }

    public class ExcelFont
    {
        public bool IsBold { get; set; }

        public double Size { get; set; }
    }

    // Appearance only, taken without effect.
    public class Chart
    {
        public string ChartTitle { get; set; }

        public ChartTextArea ChartTitleArea { get; } = new ChartTextArea();

        public ExcelChartType ChartType { get; set; }

        public CellRange DataRange { get; set; }

        public int LeftColumn { get; set; }

        public int TopRow { get; set; }

        public int RightColumn { get; set; }

        public int BottomRow { get; set; }

        public ChartAxis PrimaryCategoryAxis { get; } = new ChartAxis();

        public ChartAxis PrimaryValueAxis { get; } = new ChartAxis();
    }

    public class ChartTextArea
    {
        public bool IsBold { get; set; }

        public int Size { get; set; }

        public int TextRotationAngle { get; set; }
    }

    public class ChartAxis
    {
        public string Title { get; set; }

        public ExcelFont Font { get; } = new ExcelFont();

        public ChartTextArea TitleArea { get; } = new ChartTextArea();

        public bool HasMajorGridLines { get; set; }
    }
}
