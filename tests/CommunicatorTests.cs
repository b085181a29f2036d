using System;
using System.Collections.Generic;
using System.Threading;
using Stubs.TouchController;
using Xunit;

namespace Main_App.Tests
{
    public class CommunicatorTests
    {
        internal static ResultCommCompleteEventArgs Serve(ITouch_Communicator comm, uint address, ReqType rw, int length, List<byte> write = null)
        {
            var item = new RequestCommunicationItem(null, address, rw, length, write, null);
            var done = new ManualResetEvent(false);
            ResultCommCompleteEventArgs result = null;
            EventHandler handler = (s, e) =>
            {
                var r = (ResultCommCompleteEventArgs)e;
                if (r.requestedItem == item) { result = r; done.Set(); }
            };
            comm.HidCommRequest_CompleteEvt += handler;
            comm.CommWorker_AddRequest(new RequestCommunicationEventArgs(item, Communication_Priorty.NORMAL));
            Assert.True(done.WaitOne(20000), "no completion event");
            comm.HidCommRequest_CompleteEvt -= handler;
            return result;
        }

        private static void WriteThenReadBack(ITouch_Communicator comm, StandInTouchController device)
        {
            // An unaligned address and a length over one 60-byte packet.
            byte[] block = new byte[130];
            for (int i = 0; i < block.Length; i++) block[i] = (byte)(i * 7 + 3);

            Assert.Equal(Touch_Comm_result.SUCCESS, Serve(comm, 0x20001002, ReqType.WRITE, block.Length, new List<byte>(block)).isSuccess);
            Assert.Equal(block, device.ReadMemory(0x20001002, block.Length));

            var read = Serve(comm, 0x20001002, ReqType.READ, block.Length);
            Assert.Equal(Touch_Comm_result.SUCCESS, read.isSuccess);
            Assert.Equal(block, read.Value.ToArray());
        }

        [Fact]
        public void HidToI2c_RegisterWriteThenReadBack()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.HidToI2cBridge, 0x7777, 0xB030, "standin-ft260");
            var comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device));

            WriteThenReadBack(comm, device);
        }

        [Fact]
        public void DirectHid_RegisterWriteThenReadBack()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.DirectHid, 0x32D7, 0x0001, "standin-hid");
            var comm = new Communicator_HID_BELVEVEX126(new Management_HID.USBDeviceInfo(device));

            WriteThenReadBack(comm, device);
        }

        [Fact]
        public void HidToI2c_ControllerStopsAnswering_Fails()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.HidToI2cBridge, 0x7777, 0xB030, "standin-ft260");
            var comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device));
            device.Answering = false;
            Assert.Equal(Touch_Comm_result.FAIL, Serve(comm, 0x20000000, ReqType.READ, 10).isSuccess);
        }

        [Fact]
        public void HidToI2c_ClosedDuringALongTransfer_WorkerStopsAfterIt()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.HidToI2cBridge, 0x7777, 0xB030, "standin-ft260");
            var comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device));
            Thread worker = comm.commWorkerThread;
            var longRead = new RequestCommunicationItem(null, 0x20000000, ReqType.READ, 16 << 20, null, null);
            comm.CommWorker_AddRequest(new RequestCommunicationEventArgs(longRead, Communication_Priorty.NORMAL));
            Thread.Sleep(200);

            comm.Communicator_Close();
            Assert.True(worker.Join(20000), "the worker kept running after Close");
        }

        [Fact]
        public void HidToI2c_BusStaysBusy_DetectEndsAndTransfersFail()
        {
            var device = new StandInTouchController(StandInTouchController.Connection.HidToI2cBridge, 0x7777, 0xB030, "standin-ft260") { BusHeld = true };
            Communicator_HID_to_I2C comm = null;
            var opening = new Thread(() => comm = new Communicator_HID_to_I2C(new Management_HID.USBDeviceInfo(device))) { IsBackground = true };
            opening.Start();
            Assert.True(opening.Join(60000), "detect and recovery kept calling each other");
            Assert.Equal(USB_INTERFACE_READY_STATE.INITIALIZE_FAIL, comm.InitializeReadyState);
            Assert.Equal(Touch_Comm_result.FAIL, Serve(comm, 0x20000000, ReqType.READ, 10).isSuccess);
            Assert.Equal(Touch_Comm_result.FAIL, Serve(comm, 0x20000000, ReqType.WRITE, 4, new List<byte> { 1, 2, 3, 4 }).isSuccess);
        }
    }
}
