using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Main_App.Tests
{
    public class ExcelImportTests
    {
        [Fact]
        public void WorkbookReadSheetBySheetAsTheParameterReadersDo()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            IWorkbook book = new XSSFWorkbook();
            ISheet common = book.CreateSheet("Common");
            common.CreateRow(0).CreateCell(0).SetCellValue(2);
            common.CreateRow(2).CreateCell(1).SetCellValue("Name");
            book.CreateSheet("Node").CreateRow(3).CreateCell(0).SetCellValue("0x1A");
            using (FileStream stream = File.Create(path))
            {
                book.Write(stream);
            }

            try
            {
                ExcelAutomation excel = new ExcelAutomation();
                excel.OpenExcel(path, false, false, true);
                Assert.Equal(new List<string> { "Common", "Node" }, excel.GetWorkSheetNames());

                excel.SelectWorkSheet("Common");
                Assert.Equal("2", excel.GetValue(1, 1));
                Assert.Equal("Name", excel.GetValue(3, 2));
                excel.SelectWorkSheet("Node");
                Assert.Equal("0x1A", excel.GetValue(4, 1));
                excel.CloseExcel();
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
