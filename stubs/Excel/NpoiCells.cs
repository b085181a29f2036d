// Part of the Excel stand-ins (OfficeInteropExcel.cs, SpireXls.cs): how a value given to a cell is stored
// in the NPOI cell behind it.
using System;
using NPOI.SS.UserModel;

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
    }
}
