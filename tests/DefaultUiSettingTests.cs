using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stubs.TouchController;
using Xunit;

namespace Main_App.Tests
{
    public class DefaultUiSettingTests
    {
        /// <summary>
        /// A 29-byte content pack as FixedContentPack reads it.
        /// </summary>
        private static byte[] Pack(byte header, byte tail, byte option, string title, byte op, uint address, ushort length,
                                   byte unit, byte numBase, byte sign, byte row, byte col, ushort min, ushort max)
        {
            byte[] pack = new byte[OfficialFixedInfos.CONTENT_PACK_SIZE];
            pack[0] = header;
            pack[1] = option;
            Encoding.ASCII.GetBytes(title).CopyTo(pack, 2);
            pack[12] = op;
            BitConverter.GetBytes(address).CopyTo(pack, 13);
            BitConverter.GetBytes(length).CopyTo(pack, 17);
            pack[19] = unit;
            pack[20] = numBase;
            pack[21] = sign;
            pack[22] = row;
            pack[23] = col;
            BitConverter.GetBytes(min).CopyTo(pack, 24);
            BitConverter.GetBytes(max).CopyTo(pack, 26);
            pack[28] = tail;
            return pack;
        }

        private static UiContentItemV6 Saved(string name, DevOprMode op, ContentType type)
        {
            return new UiContentItemV6() { Name = name, Op = op, fcType = type, Update_Interval = 2 };
        }

        [Fact]
        public void DeviceTable_GivesTheCurrentAccountsDefaultViews()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));

            // 20 driving and 12 sensing channels, two packs of 29 bytes, sheet version "T101".
            byte[] channels = new uint[] { 20, 12, 0, 0 }.SelectMany(BitConverter.GetBytes).ToArray();
            device.WriteMemory(OfficialFixedInfos.ADDR_CHANNEL_INFO_BUFFER, channels, 0, channels.Length);
            byte[] table = { 0x5A, 2, 29, 0, 0, 0, 0, 0xA5, 0, 0, 0, 0, (byte)'T', (byte)'1', (byte)'0', (byte)'1' };
            byte[] admin = Pack(0x5B, 0xB5, 0x01, "RAWDATA", 1, 0x20002000, 8, 4, 1, 2, 1, 1, 0, 0);
            // Rows and columns with the top bit set count from the channel counts: 20 + 3, 12 + 2.
            byte[] customer = Pack(0x5C, 0xC5, 0x03, "DELTA", 2, 0x20001000, 23 * 14 * 2, 2, 2, 1, 0x83, 0x82, 10, 300);
            byte[] memory = table.Concat(admin).Concat(customer).ToArray();
            device.WriteMemory(OfficialFixedInfos.TABLE_INFO_ADDRESS, memory, 0, memory.Length);

            var defaultUi = new DefaultUiSettingRead(new List<UiContentItemV6>
            {
                Saved("RAWDATA", DevOprMode.SIMPLE, ContentType.IS_FIXED_CONTENT_SPEC),
                Saved("DELTA", DevOprMode.NODE, ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER),
                Saved("MyView", DevOprMode.GRAPH, ContentType.IS_DEFAULT),
            });
            var sheetVersion = new TuningParamSheetVersion();

            WorkerRouting.Run(new WorkerProcessPrepareWorkWithDelay(), comm);
            WorkerResult state = WorkerRouting.Run(new WorkerMainFlashRunModeState(), comm);
            Assert.Equal(Touch_Comm_result.SUCCESS, state.IsSuccess);
            Assert.Equal(FLASH_RUN_MODE.APPLICATION, DeviceInformation.Parsing_DeviceInfo(state.resultData).Run_Mode);
            WorkerResult read = WorkerRouting.Run(new WorkerDefaultUiSettingRead(defaultUi, sheetVersion, UserAccountDef.getCurrAccount()), comm);
            comm.Communicator_Close();

            Assert.Equal(Touch_Comm_result.SUCCESS, read.IsSuccess);
            Assert.Equal("T101", sheetVersion.TuningParamVer);
            // The current account is a customer one: the admin pack is not offered, so its saved view
            // goes, the customer pack renews its saved view, and a view of the user's own stays.
            Assert.Equal(new[] { "DELTA" }, defaultUi.ContentPacks.Keys);
            Assert.Equal(FixedContentActionType.REMOVE, defaultUi.ReinitContentInfo["RAWDATA"]);
            Assert.Equal(FixedContentActionType.UPDATE, defaultUi.ReinitContentInfo["DELTA"]);
            Assert.Equal(FixedContentActionType.NEW_GEN, defaultUi.ReinitContentInfo["MyView"]);

            FixedContentPack pack = defaultUi.UpdateContentList["DELTA"];
            UiContentItemV6 item = pack.UploadPack(defaultUi.SourceContentList[1]);
            Assert.Equal(DevOprMode.NODE, item.Op);
            Assert.Equal(0x20001000u, item.Address);
            Assert.Equal(23, item.Node_Row);
            Assert.Equal(14, item.Node_Column);
            Assert.Equal(NumberOfBytes.HWORD, item.Unit);
            Assert.Equal(23 * 14, item.Length);
            Assert.Equal(Sign.Signed, item.Node_sign);
            Assert.Equal(300, item.Node_ColorRange.Max);
            Assert.True(item.AutoRunning);
            Assert.Equal(ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER, item.fcType);
            Assert.Equal(2, item.Update_Interval);
        }

        [Fact]
        public void DeviceTable_AdminAccount_GetsTheAdminAndCustomerPacks()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));
            byte[] channels = new uint[] { 20, 12, 0, 0 }.SelectMany(BitConverter.GetBytes).ToArray();
            device.WriteMemory(OfficialFixedInfos.ADDR_CHANNEL_INFO_BUFFER, channels, 0, channels.Length);
            byte[] table = { 0x5A, 2, 29, 0, 0, 0, 0, 0xA5, 0, 0, 0, 0, (byte)'T', (byte)'1', (byte)'0', (byte)'1' };
            byte[] memory = table.Concat(Pack(0x5B, 0xB5, 0x01, "RAWDATA", 1, 0x20002000, 8, 4, 1, 2, 1, 1, 0, 0))
                                 .Concat(Pack(0x5C, 0xC5, 0x03, "DELTA", 2, 0x20001000, 23 * 14 * 2, 2, 2, 1, 0x83, 0x82, 10, 300)).ToArray();
            device.WriteMemory(OfficialFixedInfos.TABLE_INFO_ADDRESS, memory, 0, memory.Length);

            var defaultUi = new DefaultUiSettingRead(new List<UiContentItemV6>());
            WorkerResult read = WorkerRouting.Run(new WorkerDefaultUiSettingRead(defaultUi, new TuningParamSheetVersion(), UserAccount.ADMIN), comm);
            comm.Communicator_Close();

            Assert.Equal(Touch_Comm_result.SUCCESS, read.IsSuccess);
            Assert.Equal(new[] { "DELTA", "RAWDATA" }, defaultUi.ContentPacks.Keys.OrderBy(k => k));
        }

        [Fact]
        public void ErasedTable_ReadsNoPacks_SoNoSavedViewIsTouched()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));
            byte[] channels = new uint[] { 20, 12, 0, 0 }.SelectMany(BitConverter.GetBytes).ToArray();
            device.WriteMemory(OfficialFixedInfos.ADDR_CHANNEL_INFO_BUFFER, channels, 0, channels.Length);

            var defaultUi = new DefaultUiSettingRead(new List<UiContentItemV6> { Saved("DELTA", DevOprMode.NODE, ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER) });
            WorkerResult read = WorkerRouting.Run(new WorkerDefaultUiSettingRead(defaultUi, new TuningParamSheetVersion(), UserAccountDef.getCurrAccount()), comm);
            comm.Communicator_Close();

            Assert.Equal(Touch_Comm_result.FAIL, read.IsSuccess);
            Assert.Empty(defaultUi.ContentPacks);
            Assert.Empty(defaultUi.ReinitContentInfo);
        }
    }
}
