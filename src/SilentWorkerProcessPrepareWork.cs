/*
 * Completes at once by raising OnWorkerComplete with a SUCCESS result and no data, when a handler
 * is attached.
 */
using System;

namespace Main_App
{
    public class SilentWorkerProcessPrepareWork : SilentFlashWriteBaseWorker
    {
        public override event EventHandler OnWorkerComplete;

        public override void Do()
        {
            if (OnWorkerComplete != null)
            {
                OnWorkerComplete.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
            }
        }
    }
}
