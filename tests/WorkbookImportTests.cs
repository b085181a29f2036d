using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Main_App.Tests
{
    public class WorkbookImportTests
    {
        private static string Save(IWorkbook book)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            using (FileStream stream = File.Create(path))
            {
                book.Write(stream);
            }
            return path;
        }

        private static void Row(ISheet sheet, int row, params string[] cells)
        {
            IRow r = sheet.CreateRow(row - 1);
            for (int i = 0; i < cells.Length; i++)
            {
                r.CreateCell(i).SetCellValue(cells[i]);
            }
        }

        [Fact]
        public void RegisterMapWorkbook_GivesRegistersAndDefineFile()
        {
            // Per sheet: A1 = number of register rows, rows from 3: name, address, bits, -, access, value, description.
            IWorkbook book = new XSSFWorkbook();
            book.CreateSheet("MAP").CreateRow(0).CreateCell(0).SetCellValue("overview");
            ISheet ctrl = book.CreateSheet("CTRL");
            ctrl.CreateRow(0).CreateCell(0).SetCellValue(3);
            Row(ctrl, 3, "CTRL_MODE", "0x40000000", "[7:4]/[0]", "", "rw", "0x00_F1", "mode select");
            Row(ctrl, 4, "", "0x40000004");
            Row(ctrl, 5, "CTRL_STAT", "40000008", "", "", "ro", "0x0", "status");
            ISheet irq = book.CreateSheet("INT");
            irq.CreateRow(0).CreateCell(0).SetCellValue(1);
            Row(irq, 3, "INT_EN", "0x40001000", "[31:0]", "", "w", "0xFFFFFFFF", "enable");
            string path = Save(book);

            try
            {
                var parser = new FileParsing_RegisterMap(path);
                RegisterVariables registers = null;
                parser.OnWorkerComplete += result => registers = result;
                parser.WorkerMethod();

                Dictionary<string, CustomProperty> list = registers.getList();
                Assert.Equal(new[] { "CTRL_MODE", "CTRL_STAT", "INT_EN" }, list.Keys);
                Assert.Equal(0x40000000u, list["CTRL_MODE"].address);
                Assert.Equal("CTRL", list["CTRL_MODE"].Category);
                Assert.Equal(0xF1, list["CTRL_MODE"].Value);
                Assert.Equal("mode select", list["CTRL_MODE"].Description);
                Assert.Equal(0x40000008u, list["CTRL_STAT"].address);
                Assert.Equal("INT", list["INT_EN"].Category);
                Assert.Equal(-1, list["INT_EN"].Value);

                Assert.Equal(new[]
                {
                    "", "//register block CTRL",
                    "#define\tCTRL_MODE\t\t\t(0x40000000)",
                    "#define\tCTRL_STAT\t\t\t(0x40000008)",
                    "", "//register block INT",
                    "#define\tINT_EN\t\t\t(0x40001000)",
                }, File.ReadAllLines(path + ".txt"));
            }
            finally
            {
                File.Delete(path);
                File.Delete(path + ".txt");
            }
        }

        [Fact]
        public void TuningParameterWorkbook_GivesParametersByKey()
        {
            // Per sheet: A1 = number of parameters, row 3 = headers, rows from 4 in ParamIdx column order.
            IWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Param");
            sheet.CreateRow(0).CreateCell(0).SetCellValue(3);
            Row(sheet, 3, "Type", "Size", "Name", "RW", "Default", "Store", "Apply", "Value", "Desc", "Note", "Min", "Max");
            Row(sheet, 4, "dec", "2", "Gain [Rx]", "RW", "0x1000", "0x2000", "0x3000", "-12", "rx gain", "dB");
            Row(sheet, 5, "HEX", "4", "Mask", "RO/NONE/", "1004", "2004", "3004", "0x1A2B");
            Row(sheet, 6, "boolean", "1", "Enable", "rw", "0x1008", "0x2008", "0x3008", "true");
            string path = Save(book);

            try
            {
                var parser = new FileParsing_TuningParameter(path);
                ParameterVariables parameters = null;
                bool success = false;
                parser.OnWorkerComplete += (result, ok, desc) => { parameters = result; success = ok; };
                parser.WorkerMethod();

                Assert.True(success);
                Assert.Equal("Param", parameters.SelectedSheetName);
                Dictionary<string, ParamStream> list = parameters.getList();
                Assert.Equal(new[] { "(000)_Gain (Rx)", "(001)_Mask", "(002)_Enable" }, list.Keys);

                ParamStream gain = list["(000)_Gain (Rx)"];
                Assert.Equal(ParamValueType.dec, gain.Type);
                Assert.Equal(2, gain.ByteSize);
                Assert.Equal(RW_Option.RW, gain.RW_Prop);
                Assert.Equal(new uint[] { 0x1000, 0x2000, 0x3000 }, new[] { gain.Addr.Default, gain.Addr.Store, gain.Addr.Apply });
                Assert.Equal(-12, gain.objVal);
                Assert.Equal("rx gain", gain.Desc);

                ParamStream mask = list["(001)_Mask"];
                Assert.Equal(ParamValueType.hex, mask.Type);
                Assert.Equal(RW_Option.RO, mask.RW_Prop);
                Assert.Equal(0x3004u, mask.Addr.Apply);
                Assert.Equal("0x00001A2B", mask.objVal);

                Assert.Equal(ParamValueType.boolean, list["(002)_Enable"].Type);
                Assert.Equal(true, list["(002)_Enable"].objVal);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
