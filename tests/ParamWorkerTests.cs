using System;
using System.Collections.Generic;
using System.Threading;
using Stubs.TouchController;
using Xunit;

namespace Main_App.Tests
{
    public class ParamWorkerTests
    {
        [Fact]
        public void ParameterWrittenToRamReadsBack()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));
            var gain = new ParamStream(ParamValueType.dec)
            {
                ByteSize = 2,
                Addr = new AddressInfo { Default = 0x20001000, Store = 0x20002000, Apply = 0x20003000 },
                objVal = -12,
            };

            var write = new RamWorkerPartialWrite(new List<BinWrite_info>
            {
                new BinWrite_info { wrData = ParameterParser.getObjectValueToWriteValue(gain, PARAM_AREA_SEL.Ram), Dest_Addr = gain.Addr.Apply },
            });
            Assert.Equal(Touch_Comm_result.SUCCESS, WorkerRouting.Run(write, comm).IsSuccess);
            Assert.Equal(new byte[] { 0xF4, 0xFF }, device.ReadMemory(0x20003000, 2));

            WorkerResult read = WorkerRouting.Run(new RamWorkerRead_SelectedParameter(PARAM_AREA_SEL.Ram, gain), comm);
            Assert.Equal(Touch_Comm_result.SUCCESS, read.IsSuccess);
            Assert.Equal(-12, ParameterParser.ByteArrayToParamObjectValue(gain, read.resultData));
        }
    }
}
