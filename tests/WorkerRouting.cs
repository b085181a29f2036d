using System;

namespace Main_App.Tests
{
    internal static class WorkerRouting
    {
        /// <summary>
        /// Runs one worker step as UC_SimpleDownloadView and the main window do: a request goes to
        /// the communicator wrapped as extendInfo of the item sent (worker_OnWorkerRequest), the
        /// completion comes back through SetResult (SetResultOfCommunication), and a hot-plug
        /// request is acknowledged with Set_AutoResetEvent (Additional_EvtHandler_HotPlugThreadControl).
        /// </summary>
        internal static WorkerResult Run(BaseDownloader worker, ITouch_Communicator comm, bool prepare = false, bool finish = false)
        {
            WorkerResult result = null;
            EventHandler reply = (s, e) => worker.SetResult(e);
            worker.SetProgressBar(null);
            worker.SetTouch_Interface(comm);
            worker.OnWorkerComplete += (s, e) => result = result ?? (WorkerResult)e;
            worker.OnWorkerRequest += (s, e) =>
            {
                var args = (RequestCommunicationItem)e;
                comm.CommWorker_AddRequest(new RequestCommunicationEventArgs(
                    new RequestCommunicationItem(null, args.address, args.rw, args.byteLength, args.writeData, args),
                    Communication_Priorty.HIGHEST));
            };
            worker.evt_MainCommandRequest += (s, e) => { if (e is RequestHotPlugThreadEnable) worker.Set_AutoResetEvent(true); };
            worker.PrepareWorkRun = prepare;
            worker.FinishWorkRun = finish;

            comm.HidCommRequest_CompleteEvt += reply;
            worker.Do();
            comm.HidCommRequest_CompleteEvt -= reply;
            return result;
        }

        /// <summary>
        /// Runs a worker of the main window's start-up sequence as DevicePrepareLoadProcess does:
        /// Do until it completes, each request sent with the worker's own item as extendInfo, and
        /// the completion handed back through SetResult.
        /// </summary>
        internal static WorkerResult Run(CustomWorker_Base worker, ITouch_Communicator comm)
        {
            WorkerResult result = null;
            EventHandler reply = (s, e) => worker.SetResult((ResultCommCompleteEventArgs)e);
            worker.OnWorkerComplete += (s, e) => result = (WorkerResult)e;
            worker.OnWorkerRequest += (s, e) =>
            {
                var args = (RequestCommunicationItem)e;
                comm.CommWorker_AddRequest(new RequestCommunicationEventArgs(
                    new RequestCommunicationItem(s, args.address, args.rw, args.byteLength, args.writeData, args),
                    Communication_Priorty.HIGHEST));
            };

            comm.HidCommRequest_CompleteEvt += reply;
            while (result == null)
                worker.Do();
            comm.HidCommRequest_CompleteEvt -= reply;
            return result;
        }
    }
}
