using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Stubs.TouchController;
using Xunit;

namespace Main_App.Tests
{
    public class PanelTestTests
    {
        private static byte[] HWords(params int[] values)
        {
            return values.SelectMany(v => BitConverter.GetBytes((ushort)v)).ToArray();
        }

        [Fact]
        public void MassProductTest_StartsOnTheDeviceAndReadsTheResultBuffers()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));

            // 2 driving x 3 sensing. Each result type has a pointer word at 0x20000100 + 4n that
            // holds the address of its buffer.
            var buffers = new Dictionary<ParamValueType, byte[]>
            {
                { ParamValueType.AddrSig, HWords(1000, 1010, 990, 1005, 995, 1020) },
                { ParamValueType.AddrJitMin, HWords(998, 1007, 985, 1001, 990, 1015) },
                { ParamValueType.AddrJitMax, HWords(1003, 1012, 993, 1009, 999, 1024) },
                { ParamValueType.AddrTole, HWords(0, 1, 1, 0, 1, 2) },
                { ParamValueType.AddrOfst, HWords(150, 160, 155) },
                { ParamValueType.AddrResNode, new byte[] { 0, 0, 0, 0x04, 0, 0 } },
            };
            var addrItems = new List<ParamStream>();
            uint pointer = 0x20000100, buffer = 0x20001000;
            foreach (var type in buffers.Keys)
            {
                var item = new ParamStream(type) { ByteSize = 4 };
                item.Addr.Apply = pointer;
                addrItems.Add(item);
                device.WriteMemory(pointer, BitConverter.GetBytes(buffer), 0, 4);
                device.WriteMemory(buffer, buffers[type], 0, buffers[type].Length);
                pointer += 4;
                buffer += 0x100;
            }
            // The done word: WORK_DONE with the offset error bit.
            var doneStream = new ParamStream(ParamValueType.PanelResult) { ByteSize = 4 };
            doneStream.Addr.Apply = 0x20000200;
            device.WriteMemory(0x20000200, BitConverter.GetBytes(0x80000004u), 0, 4);

            var addressWorker = new PanelTestResultAddressSetWorker(addrItems);
            addressWorker.setBasicInfo(new PanelBasicInfo { DrivingNumber = 2, SensingNumber = 3, RefBuffAddress = 0x20002000 });
            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(addressWorker, comm).IsSuccess);
            Assert.Equal(0x20001500u, addressWorker.resultAddressList[addrItems[5]].Address);

            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(new RamWorkerWrite_HostCmd(HostCommandControl.ADDRESS, HostCommandControl.DO_PANEL_TEST), comm).IsSuccess);
            var doneWorker = new PanelTestDoneCheckWorker(doneStream);
            WorkerResult done = WorkerRouting.Run(doneWorker, comm);
            Assert.Equal(Touch_Comm_result.SUCCESS, done.IsSuccess);
            Assert.Equal(HostCommandControl.DO_PANEL_TEST, device.ReadMemory(HostCommandControl.ADDRESS, 4));
            Assert.Equal(BitConverter.GetBytes(0x00000004u), device.ReadMemory(0x20000200, 4));
            var status = new PanelTestStatus(BitConverter.ToUInt32(done.resultData, 0));
            Assert.False(status.getIsSuccess());
            Assert.True(status.getSetState(PanelResultBit.ERR_OFFSET));

            var readWorker = new PanelTestResultReadWorker(PanelTestType.MassProduct_Test);
            readWorker.ResultSourceUpdate(addressWorker.resultAddressList);
            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(readWorker, comm).IsSuccess);

            var results = readWorker.PanelResultData.ToDictionary(r => r.Key.Type, r => r.Value.NodeCellObjectValues);
            Assert.Equal(new object[] { 1000, 1010, 990, 1005, 995, 1020 }, results[ParamValueType.AddrSig]);
            Assert.Equal(new object[] { 150, 160, 155 }, results[ParamValueType.AddrOfst]);
            Assert.Equal(new object[] { 0, 0, 0, 4, 0, 0 }, results[ParamValueType.AddrResNode]);
            Assert.Equal(new object[] { 5, 5, 8, 8, 9, 9 }, results[ParamValueType.AddrEmptyJitDiff]);
        }

        private static KeyValuePair<ParamStream, PanelTestResultData> Result(ParamValueType type, int rows, NumberOfBytes unit, params int[] values)
        {
            var data = new PanelTestResultData { ParamType = type };
            data.NodeInfo.DrvCnt_Row = rows;
            data.NodeInfo.SensCnt_Column = 3;
            data.NodeInfo.Unit = unit;
            data.NodeCellObjectValues = values.Cast<object>().ToList();
            return new KeyValuePair<ParamStream, PanelTestResultData>(new ParamStream(type), data);
        }

        private static List<string> RowValues(IWorkbook book, string sheet, int row, int col, int count)
        {
            // The builder's rows and columns count from 1, NPOI's from 0.
            IRow cells = book.GetSheet(sheet).GetRow(row - 1);
            return Enumerable.Range(col - 1, count).Select(c => cells.GetCell(c).ToString()).ToList();
        }

        [Fact]
        public void TestResultExport_WritesTheResultSheetsAndBacksUpThePreviousWorkbook()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string save = Path.Combine(root, "PanelResult");
            string backup = Path.Combine(root, "Backup");
            var basic = new PanelBasicInfo { DrivingNumber = 2, SensingNumber = 3, RefBuffAddress = 0x20002000 };
            var results = new Dictionary<ParamStream, PanelTestResultData>(new[]
            {
                Result(ParamValueType.AddrSig, 2, NumberOfBytes.HWORD, 1000, 1010, 990, 1005, 995, 1020),
                Result(ParamValueType.AddrOfst, 1, NumberOfBytes.HWORD, 150, 160, 155),
                Result(ParamValueType.AddrResNode, 2, NumberOfBytes.BYTE, 0, 0, 0, 4, 0, 0),
            }.ToDictionary(r => r.Key, r => r.Value));
            var yield = new PanelTestResultVariables();
            yield.getYieldResultItem(1, new PanelTestStatus(0x00000004));

            try
            {
                IPanelExcelBuild builder = new ExcelBuilder_TestResultNPOI(basic, save, backup);
                bool formBuilt = false;
                var form = new PanelTestWorker_ExcelFormBuilder(builder);
                form.OnWorkerComplete += ok => formBuilt = ok;
                form.WorkerMethod();
                Assert.True(formBuilt);

                var rawWorker = new PanelTestExcelRawBuildWorker(1);
                WorkerResult written = null;
                rawWorker.OnWorkerComplete += (s, e) => written = (WorkerResult)e;
                rawWorker.ExcelBuilderUpdate(builder);
                rawWorker.ResultInfoUpdate(results);
                rawWorker.YieldUpdate(yield);
                rawWorker.Do();
                Assert.Equal(Touch_Comm_result.SUCCESS, written.IsSuccess);

                string workbook = Path.Combine(save, "PanelTestResult.xlsx");
                IWorkbook book;
                using (var stream = File.OpenRead(workbook))
                    book = new XSSFWorkbook(stream);
                Assert.Equal(new[] { "Working", "ResultNode", "Signal", "Tolerance", "JitterMIN", "JitterMAX", "JitterDiff", "Offset" },
                             Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName));
                // Test 1 is the first row at the raw start, with its index just left of the data.
                int row = PAN_EXC_IDX.COMMON_RAW_START.Row, col = PAN_EXC_IDX.COMMON_RAW_START.Col;
                Assert.Equal(new[] { "1", "1000", "1010", "990", "1005", "995", "1020" }, RowValues(book, "Signal", row, col - 1, 7));
                Assert.Equal(new[] { "1", "150", "160", "155" }, RowValues(book, "Offset", row, col - 1, 4));
                Assert.Equal(new[] { "1", "0", "0", "0", "4", "0", "0" }, RowValues(book, "ResultNode", row, col - 1, 7));
                Assert.Equal(new[] { "1" }, RowValues(book, "Working", PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row, PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col, 1));
                // The Working sheet's node view has its column headers above the grid.
                Assert.Equal(builder.HeaderInfo.ColHeaders, RowValues(book, "Working", row - 1, col, 3));

                // A second export starts a new workbook and keeps the first under its last write time.
                string backupName = "PanelTestResult_Backup_" + File.GetLastWriteTime(workbook).ToString("yyyyMMdd_HHmmss_ff") + ".xlsx";
                byte[] first = File.ReadAllBytes(workbook);
                form.WorkerMethod();
                Assert.Equal(first, File.ReadAllBytes(Path.Combine(backup, backupName)));
                using (var stream = File.OpenRead(workbook))
                    Assert.Null(new XSSFWorkbook(stream).GetSheet("Signal").GetRow(row - 1));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ReferenceGathering_WorkbookIsReadBackAsTheMassProductionReferences()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var basic = new PanelBasicInfo { DrivingNumber = 2, SensingNumber = 3, RefBuffAddress = 0x20002000 };
            var yield = new PanelTestResultVariables();
            try
            {
                IPanelExcelBuild builder = new ExcelBuilder_ReferenceNPOI(basic, root, Path.Combine(root, "Backup"));
                var form = new PanelTestWorker_ExcelFormBuilder(builder);
                form.OnWorkerComplete += Assert.True;
                form.WorkerMethod();
                // Two gatherings; the Ref-Avg row's formula cells round their averages down.
                int[][] gathered = { new[] { 1000, 1010, 990, 1005, 995, 1020 }, new[] { 1001, 1013, 990, 1006, 996, 1021 } };
                for (int n = 1; n <= 2; n++)
                {
                    yield.getYieldResultItem(n, new PanelTestStatus(0));
                    var rawWorker = new PanelTestExcelRawBuildWorker(n);
                    rawWorker.ExcelBuilderUpdate(builder);
                    rawWorker.ResultInfoUpdate(new[] { Result(ParamValueType.AddrRef, 2, NumberOfBytes.HWORD, gathered[n - 1]) }.ToDictionary(r => r.Key, r => r.Value));
                    rawWorker.YieldUpdate(yield);
                    rawWorker.Do();
                }

                List<int> references = null;
                var parser = new Main_App.Std.Class.FileParsing_PanelRefData(
                    Path.Combine(root, PANEL_EXCEL_BUILDER.REF_GATHER_FILE_NAME + PANEL_EXCEL_BUILDER.OUTPUT_FILE_EXTENSION), PANEL_EXCEL_BUILDER.REF_GATHER_DATA_SHEET_NAME, basic);
                parser.OnWorkerComplete += result => references = result;
                parser.WorkerMethod();
                Assert.Equal(new List<int> { 1000, 1011, 990, 1005, 995, 1020 }, references);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void PanelTestParameterWorkbook_HexItemGivesItsWriteData()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            IWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("PanelTest");
            sheet.CreateRow(0).CreateCell(0).SetCellValue(2);
            // Columns as ParamIdx numbers them: type, size, name, R/W, default, store and apply address, value.
            string[][] rows =
            {
                new[] { "Type", "Size", "Name", "RW", "Default", "Store", "Apply", "Value" },
                new[] { "hex", "4", "Addr_Base_Frame16", "RW", "0x0", "0x0", "0x20000300", "0x20001A00" },
                new[] { "dec", "2", "Driving_Num", "RW", "0x0", "0x0", "0x20000304", "2" },
            };
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r + 2);
                for (int c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (FileStream stream = File.Create(path))
                book.Write(stream);

            try
            {
                PanelTestParameterVariables variables = null;
                var parser = new Main_App.Std.Class.FileParsing_PanelTestParameter(path);
                parser.OnWorkerComplete += result => variables = result;
                parser.WorkerMethod();

                var basic = new PanelBasicInfo();
                var written = new List<byte[]>();
                foreach (KeyValuePair<string, ParamStream> item in variables.getList())
                {
                    basic.setPanelBasicInfo(item.Key, item.Value);
                    written.Add(ParameterParser.getObjectValueToWriteValue(item.Value, PARAM_AREA_SEL.Ram));
                }
                Assert.Equal(new[] { BitConverter.GetBytes(0x20001A00u), new byte[] { 2, 0 } }, written);
                Assert.Equal(2, basic.DrivingNumber);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ParameterSet_UnalignedBlockIsReadBackAtItsOwnAddress()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));
            // In the bootloader with panel-test support; the block starts one byte past a word.
            device.WriteMemory(DeviceInformation.STATE_INFO_ADDRESS, new byte[] { 0, 0, 0x10, 0xB7 }, 0, 4);
            var block = new BinWrite_info { Dest_Addr = 0x20000101, wrData = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 } };
            var worker = new PanelTestPropertiesSetWorker(PanelSetOp.PARAM_SET, new List<BinWrite_info> { block }, new FlashAccess_CommonProp());
            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(worker, comm).IsSuccess);
            comm.Communicator_Close();

            Assert.Equal(block.wrData, device.ReadMemory(0x20000101, 9));
            Assert.Equal(0x20000101u, worker.innerReadData[0].Dest_Addr);
            Assert.Equal(block.wrData, worker.innerReadData[0].wrData);
        }

        private static Dictionary<string, ParamStream> TesterVariables(params object[] nameValues)
        {
            var variables = new Dictionary<string, ParamStream>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                var item = new ParamStream(ParamValueType.dec) { ParamIndex = i / 2, ParamOriginalName = (string)nameValues[i], objVal = nameValues[i + 1] };
                variables.Add(item.ParamPropKeyName, item);
            }
            var resultNode = new ParamStream(ParamValueType.AddrResNode) { ParamIndex = variables.Count, ParamOriginalName = "Addr_Base_Result8" };
            variables.Add(resultNode.ParamPropKeyName, resultNode);
            return variables;
        }

        [Theory]
        [InlineData(995, true, 0)]
        [InlineData(500, false, 1)]
        public void VirtualTester_JudgesTheNodeSetAgainstTheReference(int node4Signal, bool pass, int node4Result)
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));

            // 2 driving lines (0, 1) x 3 sensing channels (0..2); one offset and one reference
            // frame, two jitter frames; open/short from 30 %, offset from 10 %.
            var variables = TesterVariables(
                "Start_Driving_Half_0", 0, "End_Driving_Half_0", 1, "Start_Sensing_Half_0", 0, "End_Sensing_Half_0", 2,
                "Driving_Frequency", 200, "Sensing_Count_Signal", 1, "Sensing_Count_Jitter", 2,
                "Tx_Line_Near", 0, "Tx_Line_Far", 1,
                "Err_Range_Of_OpenShort", 30, "Err_Range_Of_Offset", 10, "Err_Range_Of_Jitter", 50, "Err_Range_Of_Resistance", 20);
            var tester = new PanelTestWorker_VirtualTester(variables, PanelTestType.MassProduct_Test);
            tester.RefValueUpdate(new List<int> { 1000, 1010, 990, 1005, 995, 1020 });

            // Every sensing run ends at once (normal-mode interrupt status set). The frame base
            // register is plain memory here, so the base the tester reads back moves on by
            // EMEM_ADDR_BASE at each base write: the offset row is read at 0x40008000 (left zero)
            // and the sensed frames at 0x60008000.
            device.WriteMemory(OBRERIX_REG.TCH_CORE_REG.INTR_STS, BitConverter.GetBytes(OBRERIX_REG.TCH_CORE_MASK.TCH_MODE_NORMAL_Msk), 0, 2);
            byte[] frame = HWords(1000, 1010, 990, 1005, node4Signal, 1020);
            device.WriteMemory(0x60008000, frame, 0, frame.Length);
            // The EMEM control word: write protect and extend mode on.
            device.WriteMemory(OBRERIX_REG.EMEM_REG.CTRL, HWords(0x0021), 0, 2);

            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(tester, comm).IsSuccess);
            // Only extend mode is turned off; write protect stays on.
            Assert.Equal(HWords(0x0001), device.ReadMemory(OBRERIX_REG.EMEM_REG.CTRL, 2));

            var status = new PanelTestStatus(tester.PanelTestResultBits);
            Assert.Equal(pass, status.getIsSuccess());
            Assert.Equal(!pass, status.getSetState(PanelResultBit.ERR_OPEN));
            // Resistance and jitter are judged only when open/short/offset found nothing.
            Assert.Equal(pass, (tester.PanelTestResultBits & OBRERIX_DEF.TEST_RES.DONE_BIT_JITTER) != 0);
            Assert.Equal(new object[] { 0, 0, 0, 0, node4Result, 0 },
                         tester.PanelResultData.Single(r => r.Key.Type == ParamValueType.AddrResNode).Value.NodeCellObjectValues);
        }
    }
}
