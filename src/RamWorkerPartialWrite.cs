/*
 * Copies each BinWrite_info image unchanged to its Dest_Addr with one Write call per entry, with
 * no paging, padding or bounds check. It raises OnWorkerComplete once when it finishes or stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    public class RamWorkerPartialWrite : BaseDownloader
    {
        protected List<BinWrite_info> write_info = new List<BinWrite_info>();

        public override event EventHandler OnWorkerComplete;

        public RamWorkerPartialWrite(List<BinWrite_info> in_info)
        {
            this.write_info = in_info;
        }

        public override void Do()
        {
            Console.WriteLine(":Worker Do :::>>> RamWorkerPartialWrite");
            this.isStop = false;

            // Entries are written in list order. A stop request or a failed write ends the run
            // before the next entry, reporting FAIL with that entry's data, and earlier entries
            // stay written.
            foreach (BinWrite_info wr in write_info)
            {
                if (this.isStop)
                {
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, wr.wrData));
                    }
                    return;
                }

                if (this.Write(wr.Dest_Addr, wr.wrData.ToList<byte>()).IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    if (OnWorkerComplete != null)
                    {
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, wr.wrData));
                    }
                    return;
                }
            }

            if (OnWorkerComplete != null)
            {
                // On success the result carries the first entry's data.
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, write_info.ToArray()[0].wrData));
            }
        }
    }
}
