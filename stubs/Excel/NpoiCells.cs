// Part of the Excel stand-ins (OfficeInteropExcel.cs, SpireXls.cs): how a value given to a cell is stored
// in the NPOI cell behind it, and the formula evaluator that reads it.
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
        /// NPOI's evaluator with every cell taken as final, so it records no dependencies between
        /// cells (under Mono that recording throws); the values it computes are the same.
        /// </summary>
        public static IFormulaEvaluator Evaluator(IWorkbook book)
        {
            IStabilityClassifier allFinal = new TotallyImmutable();
            return book is XSSFWorkbook xlsx ? (IFormulaEvaluator)new XSSFFormulaEvaluator(xlsx, allFinal) : new HSSFFormulaEvaluator(book, allFinal);
        }
    }
}
