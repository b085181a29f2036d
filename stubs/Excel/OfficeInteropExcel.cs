// Stand-in for the Microsoft Office Excel primary interop assembly (Microsoft.Office.Interop.Excel),
// which no package registry serves. It holds only the types and members that ExcelAutomation.cs and
// ExcelBuildAutomation.cs call. There is no COM and no Excel process: workbooks, sheets and cells
// are handed on to NPOI, so opening .xls/.xlsx files, reading and writing cell values, adding,
// naming, selecting and deleting sheets, protection, hyperlinks and saving act on real files.
// A workbook is saved in the format it has (a new workbook as .xlsx, an opened file in its own
// format), as Excel does when SaveAs gets no FileFormat. Calls that only change appearance
// (fonts, colours, borders, alignment, number formats, merging, column widths, AutoFit) and the
// chart calls are accepted without effect; charts are neither drawn nor kept with the sheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Stubs.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlBorderWeight { xlMedium }

    public enum XlBordersIndex { xlEdgeLeft, xlEdgeTop, xlEdgeBottom, xlEdgeRight, xlInsideVertical, xlInsideHorizontal }

    public enum XlChartType { xlLine }

    public enum XlColorIndex { xlColorIndexAutomatic }

    public enum XlHAlign { xlHAlignCenter }

    public enum XlLineStyle { xlContinuous }

    public enum XlPlatform { xlWindows }

    // The program only casts numbers to it (1 = rows, 2 = columns).
    public enum XlRowCol { }

    public enum XlSaveAsAccessMode { xlExclusive }

    public class Application
    {
        public bool Visible { get; set; }

        public bool DisplayAlerts { get; set; } = true;

        public Workbooks Workbooks { get; } = new Workbooks();

        // There is no application process to end.
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        private int created;

        // A new workbook has one sheet, "Sheet1", and is named Book1, Book2, ... until it is saved.
        public Workbook Add(object Template = null)
        {
            IWorkbook book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            created++;
            return new Workbook(book, null, "Book" + created);
        }

        // Only the file name is used: the file is read into memory and not locked, so ReadOnly and
        // the other options change nothing here.
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            string path = Path.GetFullPath(Filename);
            using (FileStream stream = File.OpenRead(path))
            {
                return new Workbook(WorkbookFactory.Create(stream), path, path);
            }
        }
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }
    }

    public class Workbook : _Workbook
    {
        internal readonly IWorkbook Book;
        private string path;

        internal Workbook(IWorkbook book, string path, string fullName)
        {
            Book = book;
            this.path = path;
            FullName = fullName;
            Saved = true;
        }

        public string FullName { get; private set; }

        // True while nothing has changed since the workbook was opened, created or saved.
        public bool Saved { get; internal set; }

        public object ActiveSheet => new Worksheet(this, Book.GetSheetAt(Book.ActiveSheetIndex));

        public Sheets Sheets => new Sheets(this);

        public Sheets Worksheets => new Sheets(this);

        public void Save()
        {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Book.Write(stream);
            }

            Saved = true;
        }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null,
            XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlExclusive, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            path = Path.GetFullPath((string)Filename);
            FullName = path;
            Save();
        }

        // Unsaved changes are dropped unless SaveChanges is true.
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool save && save)
            {
                if (Filename is string name)
                {
                    SaveAs(name);
                }
                else
                {
                    Save();
                }
            }
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook owner;

        internal Sheets(Workbook owner)
        {
            this.owner = owner;
        }

        // As in Excel, the new sheet goes before the active sheet, gets the next free name
        // "SheetN" and becomes the active sheet.
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            IWorkbook book = owner.Book;
            int position = book.ActiveSheetIndex;
            int n = book.NumberOfSheets + 1;
            while (book.GetSheet("Sheet" + n) != null)
            {
                n++;
            }

            ISheet sheet = book.CreateSheet("Sheet" + n);
            book.SetSheetOrder(sheet.SheetName, position);
            book.SetActiveSheet(position);
            owner.Saved = false;
            return new Worksheet(owner, sheet);
        }

        public IEnumerator GetEnumerator()
        {
            List<Worksheet> list = new List<Worksheet>();
            for (int i = 0; i < owner.Book.NumberOfSheets; i++)
            {
                list.Add(new Worksheet(owner, owner.Book.GetSheetAt(i)));
            }

            return list.GetEnumerator();
        }
    }

    public interface _Worksheet
    {
        Range Range { get; }

        Range Cells { get; }

        void Delete();

        void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null);

        void Unprotect(object Password = null);
    }

    public class Worksheet : _Worksheet
    {
        internal readonly Workbook Owner;
        internal readonly ISheet Sheet;

        internal Worksheet(Workbook owner, ISheet sheet)
        {
            Owner = owner;
            Sheet = sheet;
        }

        private int Index => Owner.Book.GetSheetIndex(Sheet);

        public string Name
        {
            get => Sheet.SheetName;
            set
            {
                Owner.Book.SetSheetName(Index, value);
                Owner.Saved = false;
            }
        }

        // Cells, Range and Columns all give the whole sheet; their indexers pick the cells.
        public Range Cells => WholeSheet();

        public Range Range => WholeSheet();

        public Range Columns => WholeSheet();

        // From the first to the last row and column that hold cells (A1 on an empty sheet).
        public Range UsedRange
        {
            get
            {
                int firstCol = int.MaxValue, lastCol = 0;
                foreach (IRow row in Rows())
                {
                    if (row.FirstCellNum >= 0)
                    {
                        firstCol = Math.Min(firstCol, row.FirstCellNum);
                        lastCol = Math.Max(lastCol, row.LastCellNum - 1);
                    }
                }

                if (firstCol == int.MaxValue)
                {
                    return new Range(this, 0, 0, 0, 0);
                }

                return new Range(this, Sheet.FirstRowNum, firstCol, Sheet.LastRowNum, lastCol);
            }
        }

        public Hyperlinks Hyperlinks => new Hyperlinks(this);

        public void Delete()
        {
            Owner.Book.RemoveSheetAt(Index);
            Owner.Saved = false;
        }

        public void Select(object Replace = null)
        {
            Owner.Book.SetActiveSheet(Index);
        }

        // Only the password is used; NPOI protects the whole sheet with it.
        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null)
        {
            Sheet.ProtectSheet(Password as string ?? "");
            Owner.Saved = false;
        }

        public void Unprotect(object Password = null)
        {
            Sheet.ProtectSheet(null);
            Owner.Saved = false;
        }

        // Charts are not kept: every call gives a new, empty collection.
        public object ChartObjects(object Index = null)
        {
            return new ChartObjects();
        }

        internal List<IRow> Rows()
        {
            List<IRow> rows = new List<IRow>();
            foreach (IRow row in Sheet)
            {
                rows.Add(row);
            }

            return rows;
        }

        private Range WholeSheet()
        {
            SpreadsheetVersion version = Owner.Book is HSSFWorkbook ? SpreadsheetVersion.EXCEL97 : SpreadsheetVersion.EXCEL2007;
            return new Range(this, 0, 0, version.LastRowIndex, version.LastColumnIndex);
        }
    }

    public class Range
    {
        private readonly Worksheet owner;
        private readonly int firstRow, firstCol, lastRow, lastCol;
        private readonly int countBy;   // 0 cells, 1 rows, 2 columns

        internal Range(Worksheet owner, int firstRow, int firstCol, int lastRow, int lastCol, int countBy = 0)
        {
            this.owner = owner;
            this.firstRow = firstRow;
            this.firstCol = firstCol;
            this.lastRow = lastRow;
            this.lastCol = lastCol;
            this.countBy = countBy;
        }

        // The cell at 1-based row and column within this range. Setting it writes the value.
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = firstRow + Convert.ToInt32(RowIndex) - 1;
                int col = firstCol + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(owner, row, col, row, col);
            }
            set
            {
                WriteCell(firstRow + Convert.ToInt32(RowIndex) - 1, firstCol + Convert.ToInt32(ColumnIndex) - 1, value);
            }
        }

        // An A1-style address on the sheet, such as "B2", "A1:C4" or "A:A".
        public Range this[string Address]
        {
            get
            {
                CellRangeAddress area = CellRangeAddress.ValueOf(Address);
                int row1 = area.FirstRow < 0 ? 0 : area.FirstRow;
                int row2 = area.LastRow < 0 ? lastRow : area.LastRow;
                int col1 = area.FirstColumn < 0 ? 0 : area.FirstColumn;
                int col2 = area.LastColumn < 0 ? lastCol : area.LastColumn;
                return new Range(owner, row1, col1, row2, col2);
            }
        }

        // The block spanned by two cells, given in either order.
        public Range this[Range Cell1, Range Cell2]
        {
            get
            {
                return new Range(owner, Math.Min(Cell1.firstRow, Cell2.firstRow), Math.Min(Cell1.firstCol, Cell2.firstCol),
                    Math.Max(Cell1.lastRow, Cell2.lastRow), Math.Max(Cell1.lastCol, Cell2.lastCol));
            }
        }

        public Range Rows => new Range(owner, firstRow, firstCol, lastRow, lastCol, 1);

        public Range Columns => new Range(owner, firstRow, firstCol, lastRow, lastCol, 2);

        public int Count
        {
            get
            {
                int rows = lastRow - firstRow + 1;
                int cols = lastCol - firstCol + 1;
                return countBy == 1 ? rows : countBy == 2 ? cols : rows * cols;
            }
        }

        // The first cell's value as it is shown, with its number format applied and formulas
        // evaluated; an empty cell gives "".
        public string Text
        {
            get => NpoiCells.Text(owner.Sheet, firstRow, firstCol);
        }

        // A one-dimensional array fills each row of the range from its first column, as Excel does.
        public object Value2
        {
            set
            {
                Array data = (Array)value;
                for (int row = firstRow; row <= lastRow; row++)
                {
                    for (int i = 0; i < data.Length && firstCol + i <= lastCol; i++)
                    {
                        WriteCell(row, firstCol + i, data.GetValue(i));
                    }
                }
            }
        }

        // Removes the cells of the range.
        public void Clear()
        {
            foreach (IRow row in owner.Rows())
            {
                if (row.RowNum < firstRow || row.RowNum > lastRow)
                {
                    continue;
                }

                List<ICell> cells = new List<ICell>();
                foreach (ICell cell in row.Cells)
                {
                    if (cell.ColumnIndex >= firstCol && cell.ColumnIndex <= lastCol)
                    {
                        cells.Add(cell);
                    }
                }

                foreach (ICell cell in cells)
                {
                    row.RemoveCell(cell);
                }
            }

            owner.Owner.Saved = false;
        }

        // Appearance only, taken without effect.
        public Font Font { get; } = new Font();

        public Interior Interior { get; } = new Interior();

        public Borders Borders { get; } = new Borders();

        public object HorizontalAlignment { get; set; }

        public object NumberFormat { get; set; }

        public object FormulaHidden { get; set; }

        public object ColumnWidth { get; set; }

        public object BorderAround(object LineStyle = null, object Weight = null, object ColorIndex = null, object Color = null)
        {
            return null;
        }

        public object Merge(object Across = null)
        {
            return null;
        }

        public object AutoFit()
        {
            return null;
        }

        internal ICell FirstCell()
        {
            return NpoiCells.CellAt(owner.Sheet, firstRow, firstCol);
        }

        private void WriteCell(int rowIndex, int colIndex, object value)
        {
            NpoiCells.SetValue(NpoiCells.CellAt(owner.Sheet, rowIndex, colIndex), value);

            owner.Owner.Saved = false;
        }
    }

    public class Font
    {
        public object Bold { get; set; }

        public object Size { get; set; }
    }

    public class Interior
    {
        public object Color { get; set; }

        public object ColorIndex { get; set; }
    }

    public class Borders
    {
        public Border this[XlBordersIndex Index] => new Border();
    }

    public class Border
    {
        public object LineStyle { get; set; }
    }

    public class Hyperlinks
    {
        private readonly Worksheet owner;

        internal Hyperlinks(Worksheet owner)
        {
            this.owner = owner;
        }

        // Links the anchor's first cell to Address; an empty cell shows the address, as in Excel.
        public object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            ICell cell = ((Range)Anchor).FirstCell();
            IHyperlink link = owner.Owner.Book.GetCreationHelper().CreateHyperlink(HyperlinkType.Url);
            link.Address = Address;
            cell.Hyperlink = link;
            if (cell.CellType == CellType.Blank)
            {
                cell.SetCellValue(Address);
            }

            owner.Owner.Saved = false;
            return link;
        }
    }

    public class ChartObjects : IEnumerable
    {
        private readonly List<ChartObject> items = new List<ChartObject>();

        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            ChartObject item = new ChartObject("Chart " + (items.Count + 1));
            items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ChartObject
    {
        internal ChartObject(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public Chart Chart { get; } = new Chart();
    }

    public class Chart
    {
        private readonly SeriesCollection series = new SeriesCollection();

        public XlChartType ChartType { get; set; }

        public ChartTitle ChartTitle { get; } = new ChartTitle();

        // Without an index the series collection, otherwise the series of that name.
        public dynamic SeriesCollection(object Index = null)
        {
            if (Index == null)
            {
                return series;
            }

            return series.Items.Find(s => s.Name == (string)Index);
        }

        public void SetSourceData(Range Source, object PlotBy = null)
        {
        }

        public void ChartWizard(object Source = null, object Gallery = null, object Format = null, object PlotBy = null,
            object CategoryLabels = null, object SeriesLabels = null, object HasLegend = null, object Title = null,
            object CategoryTitle = null, object ValueTitle = null, object ExtraTitle = null)
        {
            if (Title is string text)
            {
                ChartTitle.Caption = text;
            }
        }
    }

    public class ChartTitle
    {
        public string Caption { get; internal set; }
    }

    public class SeriesCollection
    {
        internal readonly List<Series> Items = new List<Series>();

        public Series NewSeries()
        {
            Series item = new Series();
            Items.Add(item);
            return item;
        }
    }

    public class Series
    {
        public XlChartType ChartType { get; set; }

        public string Name { get; set; }

        public object Values { get; set; }

        public object XValues { get; set; }
    }
}
