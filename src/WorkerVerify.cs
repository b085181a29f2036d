/*
 * Reads back flash ranges that were written earlier and compares them byte by byte with the binary
 * data held for each range, reporting the outcome through OnWorkerComplete. Do runs three stages
 * in order: an optional prepare step, a verify pass with retries, and an optional finish step,
 * with the prepare and finish calls chosen by the target device type. Verification_Work checks one
 * binary by reading it in pages and stops at the first mismatch or failed read. Binaries that fail
 * are kept in VerifyFail_Infos and read again for up to five more rounds. Each exit path raises
 * OnWorkerComplete once (when it has handlers) and returns, and progress goes through
 * SetProgressValue with values built by PbBuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Timers;

namespace Main_App
{
    public class WorkerVerify : BaseDownloader
    {
        /// <summary>
        /// Binaries to check, each giving a start address (Dest_Addr) and the bytes expected there
        /// (wrData).
        /// </summary>
        protected System.Collections.Generic.List<BinWrite_info> write_info = new System.Collections.Generic.List<BinWrite_info>();
        protected FlashAccess_CommonProp FlashProp = new FlashAccess_CommonProp();

        /// <summary>
        /// Holds the wrData of the binary Verification_Work is checking now; the stop paths in Do
        /// hand this array back in their FAIL result.
        /// </summary>
        protected byte[] protectDataArray; //readOnly
        private string MyClassName = "N/A";
        private const bool DEBUG_MSG_STREAM_RAWDATA = false;

        /// <summary>
        /// Page size for each Read call in Verification_Work; a binary's last page may be shorter.
        /// </summary>
        private int PAGE_LENGTH = 32; //unit : Byte

        /// <summary>
        /// Extra rounds after the first pass, so each binary can be read at most six times in all.
        /// </summary>
        private const int RetryMaxCount = 5; //추가 검증 횟수

        /// <summary>
        /// Binaries that failed, keyed by their BinWrite_info; entries are removed as retries
        /// succeed, and an empty map means all passed.
        /// </summary>
        private Dictionary<BinWrite_info, VerifyResult> VerifyFail_Infos = new Dictionary<BinWrite_info, VerifyResult>();
        /// <summary>
        /// Counts the pass now running, starting at 1; Verification_Work turns it into dots on the
        /// progress text.
        /// </summary>
        private int RetryCnt;

        private ProgressCountBuild PbBuild = new ProgressCountBuild(0);

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so changes made to it before Do runs
        /// are seen by Do.
        /// </summary>
        public WorkerVerify(List<BinWrite_info> in_info, FlashAccess_CommonProp commProp)
        {
            write_info = in_info;
            FlashProp = commProp;
            MyClassName = this.GetType().Name;

            VerifyFail_Infos.Clear();
            RetryCnt = 0;

            PbBuild = new ProgressCountBuild(0);
            PbBuild.setMaxValueFromBin(write_info, 140);
        }

        /// <summary>
        /// Runs on one call from start to end; every path ends with a single OnWorkerComplete
        /// raise, FAIL or SUCCESS.
        /// </summary>
        public override void Do()
        {
            isStop = false;
            List<byte> ResultData = new List<byte>();
            string ErrMessage = "";


            Console.WriteLine("=============================================================");
            Console.WriteLine(" ");

            //1. Prepare
            SetProgressValue(PbBuild.getCurrVal(0), PbBuild.getCompleteVal(), "Verify Prepare...", true);
            if (true == PrepareWorkRun)
            {
                Console.WriteLine("\t[" + MyClassName + "] Do -> Prepare Operation");

                // The result of the BELVEVEX_024 prepare step is never checked, so verification runs
                // even if that step fails.
                if (TargetDevType.BELVEVEX_024 == FlashProp.TargetDevCtrlProp.DeviceType)
                {
                    // The bool this returns is discarded.
                    FlashAccess_Prepare_Work_For024(FlashProp.PrepareOpt);
                }
                else
                {
                    if (!FlashAccess_Common_Work(FlashProp.PrepareOpt, FlashProp.TargetDevCtrlProp, false, ref ErrMessage))
                    {
                        Console.WriteLine("\t\t-----------------------------------------------");
                        Console.WriteLine("");
                        Console.WriteLine("\t\t[" + MyClassName + "] F A I L -> from Prepare work");
                        Console.WriteLine("");
                        Console.WriteLine("\t\t-----------------------------------------------");

                        SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, MyClassName + "Fail:" + ErrMessage, false);
                        if (OnWorkerComplete != null)
                            OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL));

                        return;
                    }
                }
            }

            //2. Work Operation
            Console.WriteLine("\t[" + MyClassName + "] Do -> Prepare OK / Working");

            // Prepare has passed or was skipped, so the bar moves on before the first read.
            SetProgressValue(PbBuild.getCurrVal(70), PbBuild.getCompleteVal(), "Verify Work...", true);

            VerifyFail_Infos.Clear();
            // Set to 1 so the first pass shows no retry dots; each retry round raises it by one.
            RetryCnt = 1;
            foreach (BinWrite_info currData in write_info)
            {
                VerifyResult temp = new VerifyResult();
                temp.IsSuccess = Verification_Work(currData, PAGE_LENGTH);
                // Checked right after the call because a stop also makes Verification_Work return
                // false; without it, a stopped run would be filed as a verify failure and retried.
                if (true == isStop) { if (OnWorkerComplete != null) OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, protectDataArray)); return; }
                temp.StartAddress = currData.Dest_Addr;
                temp.Length = (uint)currData.wrData.Length;

                if (false == temp.IsSuccess)//바이너리 파일 단위로 체크한다
                {
                    // Add throws if write_info holds two equal entries that both fail, since the
                    // dictionary key must be unique.
                    VerifyFail_Infos.Add(currData, temp);
                    // Adds to PbBuild's completion value from this binary's info, once for each
                    // failed pass, including each failed retry below.
                    PbBuild.addCompleteVal_fromBinInfo(currData);
                }
            }
            if (VerifyFail_Infos.Count > 0)//재시도 객체
            {
                Console.WriteLine("\t\t-----------------------------------------------");
                Console.WriteLine("\t\t Verify Fail Infos");
                int dCnt = 0;

                foreach (var item in VerifyFail_Infos)
                {
                    dCnt++;
                    Console.WriteLine(string.Format("\t\t\t ({0})Addr : 0x{1:X08} / Length : {2}", dCnt, item.Value.StartAddress, item.Value.Length));
                }
                Console.WriteLine("\t\t-----------------------------------------------");

                int tCnt = 0;
                bool RetryWorkIsSuccess = false;

                for (tCnt = 0; tCnt < RetryMaxCount; tCnt++)
                {
                    // Loops over a copy because VerifyFail_Infos.Remove is called inside the loop,
                    // and changing a dictionary while enumerating it throws
                    // InvalidOperationException.
                    Dictionary<BinWrite_info, VerifyResult> newVerifyFail_Infos = new Dictionary<BinWrite_info, VerifyResult>(VerifyFail_Infos);

                    RetryCnt++;
                    Console.WriteLine(string.Format("\t\t\t\t--------Retry Count : {0}", tCnt + 1));
                    foreach (var item in newVerifyFail_Infos)
                    {
                        VerifyResult temp = new VerifyResult();
                        temp.IsSuccess = Verification_Work(item.Key, PAGE_LENGTH);
                        if (true == isStop) { if (OnWorkerComplete != null) OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, protectDataArray)); return; }
                        temp.StartAddress = item.Key.Dest_Addr;
                        temp.Length = (uint)item.Key.wrData.Length;

                        if (true == temp.IsSuccess)//바이너리 파일 단위로 체크한다
                        {
                            Console.WriteLine(string.Format("\t\t\t\t\t Retry Success >> Addr : 0x{0:X08} / Length : {1}", temp.StartAddress, temp.Length));
                            VerifyFail_Infos.Remove(item.Key);
                        }
                        else
                        {
                            PbBuild.addCompleteVal_fromBinInfo(item.Key);
                        }
                    }

                    // Leaves as soon as a round clears every entry, so later rounds are not run.
                    if (VerifyFail_Infos.Count <= 0)
                    {
                        Console.WriteLine("\t\t\t\t\t\t VerifyFail Item is NULL");
                        RetryWorkIsSuccess = true;
                        break;
                    }
                }

                // Reached only when entries remain after all five rounds.
                if (false == RetryWorkIsSuccess)//재시도 까지 실패시 진행한다
                {
                    Console.WriteLine("\t\t-----------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t[" + MyClassName + "] F A I L -> Verify work");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t-----------------------------------------------");

                    SetProgressValue(double.NaN, double.NaN, MyClassName + " :: Finish Fail", true);
                    if (OnWorkerComplete != null)
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL));

                    return;
                }
            }

            //3. Finish
            SetProgressValue(PbBuild.beforeFinishValSetting(), PbBuild.getCompleteVal(), "Finish work...", true);
            bool FinishIsSuccess = false;
            if (true == FinishWorkRun)
            {
                Console.WriteLine("\t[" + MyClassName + "] Do -> Working OK / Finish Work");

                bool IsSuccess = false;
                TargetDevType type = FlashProp.TargetDevCtrlProp.DeviceType;
                switch (type)
                {
                    // Takes the same call as the default case.
                    case TargetDevType.BELVEVEX_126:
                        IsSuccess = FlashAccess_Common_Work(FlashProp.FinishOpt, FlashProp.TargetDevCtrlProp, true, ref ErrMessage);
                        break;
                    case TargetDevType.BELVEVEX_024:
                        IsSuccess = FlashAccess_Finish_Work_For024(FlashProp.FinishOpt,
                            true/*isBlRun*/, ref ErrMessage);
                        break;
                    default:
                        IsSuccess = FlashAccess_Common_Work(FlashProp.FinishOpt, FlashProp.TargetDevCtrlProp, true, ref ErrMessage);
                        break;
                }

                if (IsSuccess != true)
                {
                    Console.WriteLine("\t\t-----------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t[" + MyClassName + "] F A I L -> from Finish work");
                    Console.WriteLine("");
                    Console.WriteLine("\t\t-----------------------------------------------");

                    SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, MyClassName + "Fail:" + ErrMessage, false);

                    if (OnWorkerComplete != null)
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL));

                    return;
                }
                else
                {
                    FinishIsSuccess = true;
                }
            }
            else
            {
                FinishIsSuccess = true;
            }

            // Always true here, since each finish failure has already returned.
            if (FinishIsSuccess)
            {
                Console.WriteLine("\t[" + MyClassName + "] Do -> Working Complete");
                Console.WriteLine(" ");
                Console.WriteLine("=============================================================");

                SetProgressValue(PbBuild.getCompleteVal(), PbBuild.getCompleteVal(), "Verify work Ending...", true);
                if (OnWorkerComplete != null)
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, ResultData.ToArray()));
            }
        }

        /// <summary>
        /// Returns true only when every byte read from flash equals wrData; a failed Read, the
        /// first unequal byte or a stop request returns false at once.
        /// </summary>
        private bool Verification_Work(BinWrite_info currData, int buff_length)
        {
            List<byte> ReadData = new List<byte>();

            UInt32 StartAddr = currData.Dest_Addr;
            // Held as Int64 so that CurrAddr + buff_length below does not wrap around the 32-bit
            // range near the top of the address space.
            Int64 CurrAddr = currData.Dest_Addr;
            // Exclusive end; for Dest_Addr 0x1000 and 70 bytes it is 0x1046. In the default
            // unchecked context a sum past the UInt32 maximum wraps, leaving EndAddr below
            // StartAddr, so the loop body never runs and true is returned.
            UInt32 EndAddr = currData.Dest_Addr + (UInt32)(currData.wrData.Length);

            protectDataArray = currData.wrData;

            while (CurrAddr < EndAddr)
            {
                if (true == isStop)  //중단 유무 체크
                {
                    SetProgressValue(double.NaN, double.NaN, "Stopped by user.", true);
                    // The stop path returns false; Do checks isStop after each call, raises
                    // OnWorkerComplete once and returns without going on.
                    return false;
                }

                // A full page while one fits, else only the rest: for 0x1000..0x1046 with 32-byte
                // pages the reads are 32 at 0x1000, 32 at 0x1020, then 6 at 0x1040.
                int LengthPerLoop = (int)((CurrAddr + buff_length) < EndAddr ? buff_length : (EndAddr - CurrAddr));
                WorkerResult result = Read(CurrAddr, LengthPerLoop);  // ㄷㅏ음에 바이너리 정보서 1페이지 읽어온다.

                if (Touch_Comm_result.SUCCESS == result.IsSuccess)
                {
                    byte[] EqualCheckBuffer = new byte[LengthPerLoop];
                    Buffer.BlockCopy(protectDataArray, (int)(CurrAddr - StartAddr), EqualCheckBuffer, 0, (int)LengthPerLoop);

                    // 하는 함수 : 읽어온 데이터와 protectDataArray 비교한다. ( Equal 측정하는 함수 )
                    for (int i = 0; i < result.resultData.Length; i++)
                    {
                        // The offset into wrData is the distance from the binary's start, so the
                        // page read at 0x1020 is compared with wrData[32..63].
                        if (result.resultData[i] != protectDataArray[(CurrAddr - StartAddr) + i])
                        {
                            return false;
                        }
                    }

                    // Moves by a full page even after a short last page; CurrAddr then passes
                    // EndAddr and the loop ends.
                    CurrAddr += buff_length;

                    string strRetry = "";
                    // Adds one dot per retry round: the first retry (RetryCnt 2) shows ", ." and
                    // the third shows ", ...".
                    if (RetryCnt > 1)
                    {
                        strRetry += ", ";
                        for (int i = 0; i < (RetryCnt - 1); i++)
                        {
                            strRetry += ".";
                        }
                    }
                    SetProgressValue(PbBuild.getCurrVal(buff_length), PbBuild.getCompleteVal(), "Verifying..." + strRetry, true);
                }
                else
                {
                    // A failed read counts the same as unequal data, so the binary goes into the
                    // retry set.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Raised by Do on each exit path, with the overall result.
        /// </summary>
        public override event EventHandler OnWorkerComplete;
    }
}
