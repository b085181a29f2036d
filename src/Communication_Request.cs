using System;
using System.Collections.Generic;

namespace Main_App
{
    /// <summary>
    /// A communicator's request queue. When CopyComplete is set, the first CopyNum items have been
    /// taken over and are dropped before the next request is queued.
    /// </summary>
    public class RequestList
    {
        public List<RequestCommunicationItem> list { get; set; } = new List<RequestCommunicationItem>();
        public bool CopyComplete { get; set; }
        public int CopyNum { get; set; }
    }

    /// <summary>
    /// A request handed to ITouch_Communicator.CommWorker_AddRequest.
    /// </summary>
    public class RequestCommunicationEventArgs : EventArgs
    {
        public RequestCommunicationItem item { get; set; }
        public Communication_Priorty priorty { get; set; }

        public RequestCommunicationEventArgs(RequestCommunicationItem item, Communication_Priorty priorty)
        {
            this.item = item;
            this.priorty = priorty;
        }
    }

    /// <summary>
    /// Raised through HidCommRequest_CompleteEvt when the worker has served a request. Value holds
    /// the bytes read, or null for writes, cancels and failed reads.
    /// </summary>
    public class ResultCommCompleteEventArgs : EventArgs
    {
        public Touch_Comm_result isSuccess { get; private set; }
        public List<byte> Value { get; private set; }
        public RequestCommunicationItem requestedItem { get; private set; }

        public ResultCommCompleteEventArgs(Touch_Comm_result isSuccess, List<byte> value, RequestCommunicationItem requestedItem)
        {
            this.isSuccess = isSuccess;
            this.Value = value;
            this.requestedItem = requestedItem;
        }
    }
}
