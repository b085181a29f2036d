// Part of the Excel stand-ins (OfficeInteropExcel.cs, SpireXls.cs): how a value given to a cell is stored
// in the NPOI cell behind it, the cell at a place, and a cell's value as it is shown.
using System;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Stubs.Excel
{
    internal static class NpoiCells
    {
        /// <summary>
        /// null clears the cell; text, booleans and dates keep their type; other numbers are stored
        /// as doubles; anything else as its text.
        /// </summary>
        public static void SetValue(ICell cell, object value)
        {
            switch (value)
            {
                case null:
                    cell.SetCellType(CellType.Blank);
                    break;
                case string text:
                    cell.SetCellValue(text);
                    break;
                case bool flag:
                    cell.SetCellValue(flag);
                    break;
                case DateTime date:
                    cell.SetCellValue(date);
                    break;
                case IConvertible number when !(value is char):
                    cell.SetCellValue(number.ToDouble(null));
                    break;
                default:
                    cell.SetCellValue(value.ToString());
                    break;
            }
        }

        /// <summary>
        /// The cell at a 0-based row and column, made when it is not there yet.
        /// </summary>
        public static ICell CellAt(ISheet sheet, int row, int column)
        {
            IRow sheetRow = sheet.GetRow(row) ?? sheet.CreateRow(row);
            return sheetRow.GetCell(column) ?? sheetRow.CreateCell(column);
        }

        /// <summary>
        /// The cell's value as it is shown, with its number format applied and formulas evaluated;
        /// an empty cell gives "". NPOI's evaluator takes every cell as final, so it records no
        /// dependencies between cells (under Mono that recording throws); the values it computes
        /// are the same.
        /// </summary>
        public static string Text(ISheet sheet, int row, int column)
        {
            ICell cell = sheet.GetRow(row)?.GetCell(column);
            if (cell == null)
            {
                return "";
            }

            IStabilityClassifier allFinal = new TotallyImmutable();
            IWorkbook book = sheet.Workbook;
            IFormulaEvaluator evaluator = book is XSSFWorkbook xlsx ? (IFormulaEvaluator)new XSSFFormulaEvaluator(xlsx, allFinal) : new HSSFFormulaEvaluator(book, allFinal);
            return new DataFormatter().FormatCellValue(cell, evaluator);
        }
    }
}
