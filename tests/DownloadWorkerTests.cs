using System;
using System.Collections.Generic;
using System.Linq;
using Stubs.TouchController;
using Xunit;

namespace Main_App.Tests
{
    public class DownloadWorkerTests
    {
        private static readonly byte[] Code = Enumerable.Range(0, 200).Select(i => (byte)(i * 7 + 1)).ToArray();
        private static readonly byte[] Param = Enumerable.Range(0, 64).Select(i => (byte)(0xC0 - i)).ToArray();
        private const uint ParamDest = 0x1000;

        /// <summary>
        /// An application binary as AppFileParsing_Define.cs describes it: file info, table header,
        /// reserved block, one entry per table, then the tables' data.
        /// </summary>
        private static byte[] AppBin(params (BinaryTableType type, byte[] data, uint dest)[] tables)
        {
            var bin = new List<byte>(new byte[AppBinBlock_Idx.BLK_IDX_TABLE_ADDR_INF + tables.Length * AppDescIdx_Table_info.TOTAL_SIZE]);
            bin[AppBinBlock_Idx.BLK_IDX_TABLE_START_ADDR + AppDescIdx_TableHeader.IDX_TABLE_COUNT] = (byte)tables.Length;
            for (int i = 0; i < tables.Length; i++)
                AddTable(bin, i, tables[i].type, tables[i].data, tables[i].dest);
            return bin.ToArray();
        }

        private static byte[] AppBin()
        {
            return AppBin((BinaryTableType.APP_PARAMETER, Code, 0x0000), (BinaryTableType.APP_STORE_PARAM, Param, ParamDest));
        }

        private static void AddTable(List<byte> bin, int serial, BinaryTableType type, byte[] data, uint dest)
        {
            int entry = AppBinBlock_Idx.BLK_IDX_TABLE_ADDR_INF + serial * AppDescIdx_Table_info.TOTAL_SIZE;
            bin[entry + AppDescIdx_Table_info.IDX_TBL_SERIAL] = (byte)serial;
            bin[entry + AppDescIdx_Table_info.IDX_TBL_TYPE] = (byte)type;
            Put(bin, entry + AppDescIdx_Table_info.IDX_TBL_SRC_ADDR, (uint)bin.Count);
            Put(bin, entry + AppDescIdx_Table_info.IDX_TBL_LENGTH, (uint)data.Length);
            Put(bin, entry + AppDescIdx_Table_info.IDX_TBL_DEST_ADDR, dest);
            bin.AddRange(data);
        }

        private static void Put(List<byte> bin, int index, uint value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            for (int i = 0; i < 4; i++) bin[index + i] = bytes[i];
        }

        private static StandInTouchController Device()
        {
            return new StandInTouchController(StandInTouchController.Connection.HidToI2cBridge, 0x7777, 0xB030, "standin-ft260");
        }

        /// <summary>
        /// The write and verify options DownloadWorker_WriteStart gives its steps.
        /// </summary>
        private static FlashAccess_CommonProp Prop(FLASH_RUN_MODE prepareMode, CPU_RESET_MODE prepareReset, FLASH_RUN_MODE finishMode, bool hotPlugAtExit)
        {
            return new FlashAccess_CommonProp()
            {
                PrepareOpt = { NextMode = prepareMode, RstType = prepareReset, Remap = RemapStatus.REMAP_FLASH, PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD },
                FinishOpt = { NextMode = finishMode, RstType = CPU_RESET_MODE.INACTIVE, Remap = RemapStatus.REMAP_FLASH, PropType = FLASH_ACCESS_PROP_TYPE.FW_DOWNLOAD, HotPlugAt_WorkExit = hotPlugAtExit },
            };
        }

        [Fact]
        public void Download_ParsedBinIsWrittenInTheBootloaderVerifiedAndTheDeviceBackInTheApplication()
        {
            var device = Device();
            var comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device));
            BinParsingStream parsed = new DownloadBin_Parsing().AppBinary_Parsing(AppBin(), false);
            Assert.Equal(BinParsingResult.ONLY_APPLICATION, parsed.isResult);

            // The chain the view queues: prepare, write (with prepare work), verify (with finish work).
            WorkerRouting.Run(new WorkerProcessPrepareWork(), comm, false, false);
            var write = new FlashWorkerWrite(parsed.infoValues, Prop(FLASH_RUN_MODE.BOOTLOADER, CPU_RESET_MODE.ACTIVE, FLASH_RUN_MODE.APPLICATION, false));
            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(write, comm, true, false).IsSuccess);
            var verify = new WorkerVerify(parsed.infoValues, Prop(FLASH_RUN_MODE.UNKNOWN_MODE, CPU_RESET_MODE.ACTIVE, FLASH_RUN_MODE.UNKNOWN_MODE, true));
            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(verify, comm, false, true).IsSuccess);

            Assert.Equal(Code, device.ReadMemory(0x0000, Code.Length));
            Assert.Equal(Param, device.ReadMemory(ParamDest, Param.Length));
            Assert.Equal(FLASH_RUN_MODE.APPLICATION, DeviceInformation.Parsing_DeviceInfo(device.ReadMemory(DeviceInformation.STATE_INFO_ADDRESS, 4)).Run_Mode);
        }

        [Fact]
        public void Download_ImageLengthNotAMultipleOfFour_IsWrittenWhole()
        {
            var device = Device();
            var comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device));
            byte[] code = Code.Take(198).ToArray();
            BinParsingStream parsed = new DownloadBin_Parsing().AppBinary_Parsing(AppBin((BinaryTableType.APP_PARAMETER, code, 0x0000), (BinaryTableType.APP_STORE_PARAM, Param, ParamDest)), false);

            WorkerRouting.Run(new WorkerProcessPrepareWork(), comm, false, false);
            var write = new FlashWorkerWrite(parsed.infoValues, Prop(FLASH_RUN_MODE.BOOTLOADER, CPU_RESET_MODE.ACTIVE, FLASH_RUN_MODE.APPLICATION, false));
            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(write, comm, true, false).IsSuccess);

            Assert.Equal(code, device.ReadMemory(0x0000, code.Length));
        }

        [Fact]
        public void Verify_OneByteDiffers_Fails()
        {
            var device = Device();
            var comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device));
            List<BinWrite_info> sections = new DownloadBin_Parsing().AppBinary_Parsing(AppBin(), false).infoValues;
            device.WriteMemory(0x0000, Code, 0, Code.Length);
            device.WriteMemory(ParamDest, Param, 0, Param.Length);
            device.WriteMemory(ParamDest + 10, new byte[] { (byte)(Param[10] ^ 0x01) }, 0, 1);

            var verify = new WorkerVerify(sections, Prop(FLASH_RUN_MODE.UNKNOWN_MODE, CPU_RESET_MODE.ACTIVE, FLASH_RUN_MODE.UNKNOWN_MODE, true));
            Assert.Equal(Touch_Comm_result.FAIL, WorkerRouting.Run(verify, comm, false, false).IsSuccess);
        }

        [Fact]
        public void Verify_StopDuringAnImagesLastRead_CompletesOnceWithFail()
        {
            var device = Device();
            var comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device));
            List<BinWrite_info> sections = new DownloadBin_Parsing().AppBinary_Parsing(AppBin(), false).infoValues;
            device.WriteMemory(0x0000, Code, 0, Code.Length);
            device.WriteMemory(ParamDest, Param, 0, Param.Length);

            var verify = new WorkerVerify(sections, Prop(FLASH_RUN_MODE.UNKNOWN_MODE, CPU_RESET_MODE.ACTIVE, FLASH_RUN_MODE.UNKNOWN_MODE, true));
            // The user presses Stop while the last page of the code image is read.
            verify.OnWorkerRequest += (s, e) => { var r = (RequestCommunicationItem)e; if (r.address < ParamDest && r.address + r.byteLength >= Code.Length) verify.RequestStop(); };
            int completions = 0;
            verify.OnWorkerComplete += (s, e) => completions++;

            Assert.Equal(Touch_Comm_result.FAIL, WorkerRouting.Run(verify, comm, false, false).IsSuccess);
            Assert.Equal(1, completions);
        }

        [Fact]
        public void EraseThenRead_GivesErasedFlash()
        {
            var device = Device();
            var comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device));
            device.WriteMemory(0x0000, Code, 0, Code.Length);
            device.WriteMemory(0x1FF00, Param, 0, Param.Length);
            var prop = new FlashAccess_CommonProp() { TargetDevCtrlProp = ConnDevPropMethod.GetDevProp(comm) };

            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(new WorkerErase(prop), comm, false, false).IsSuccess);
            WorkerResult read = WorkerRouting.Run(new WorkerRead(prop), comm, false, false);

            Assert.Equal(Touch_Comm_result.SUCCESS, read.IsSuccess);
            Assert.Equal(0x20000, read.resultData.Length);
            Assert.All(read.resultData, b => Assert.Equal(0xFF, b));
        }

        [Fact]
        public void MergeInfo_FindsTheStoreParameterAndChecksumTables()
        {
            byte[] checksum = new byte[AppDescIdx_CheckSum_Data.TOTAL_SIZE];
            byte[] bin = AppBin((BinaryTableType.APP_PARAMETER, Code, 0x0000), (BinaryTableType.APP_STORE_PARAM, Param, ParamDest), (BinaryTableType.APP_CHECKSUM_DATA, checksum, 0x1F000));

            StoreParamInsertInfo insert = new GeneratedBinInfos(bin).ParamInsertInfos;

            Assert.True(insert.StoreValidCheck);
            Assert.Equal(Param, bin.Skip(insert.BinIndex_StoreParam).Take(insert.BinSize_StoreParam).ToArray());
            Assert.Equal(bin.Length - checksum.Length, insert.BinIndex_CheckSum);
        }

        [Fact]
        public void Parser_TableDataPastTheFileEnd_IsRefused()
        {
            byte[] bin = AppBin();
            BinParsingStream parsed = new DownloadBin_Parsing().AppBinary_Parsing(bin.Take(bin.Length - 1).ToArray(), false);

            Assert.Equal(BinParsingResult.NULL_INPUT, parsed.isResult);
            Assert.Empty(parsed.infoValues);
        }

        [Fact]
        public void RamBackup_WritesAllRamToTheBackupFile()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));
            device.WriteMemory(0x20000000, Code, 0, Code.Length);
            device.WriteMemory(0x2001FFC0, Param, 0, Param.Length);

            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(new WorkerRamAllBackup(new DeviceMemory(MemoryType.RAM)), comm).IsSuccess);

            string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "backup_memories.bin");
            byte[] saved = System.IO.File.ReadAllBytes(path);
            System.IO.File.Delete(path);
            Assert.Equal(0x20000, saved.Length);
            Assert.Equal(Code, saved.Take(Code.Length));
            Assert.Equal(Param, saved.Skip(0x20000 - Param.Length));
        }
    }
}
