/*
 * Reads data back from the target. WorkerRead copies the whole FLASH section in chunks between
 * optional prepare and finish steps. The two RAM parameter readers each make a single Read at an
 * address chosen by PARAM_AREA_SEL. All three report through OnWorkerComplete and pass the bytes
 * read wherever a read took place. VerifyResult holds only a success flag and an address range.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using static Main_App.Touch_Comm_result;
using System.Diagnostics;


namespace Main_App
{
    public class WorkerRead : BaseDownloader
    {
        /// <summary>
        /// The chunk size for each Read. The last chunk is shortened to the bytes left before
        /// EndAddress.
        /// </summary>
        const int BUF_LENGTH = 32;

        RemapStatus isRemap;

        /// <summary>
        /// This default is replaced in the constructor, so the prepare and finish steps in Do
        /// act on the caller's properties.
        /// </summary>
        protected FlashAccess_CommonProp FlashProp = new FlashAccess_CommonProp();

        const bool DEBUG_MSG_STREAM_RAWDATA = false;

        #region Private member

        string MyClassName = "N/A";

        /// <summary>
        /// Set in the constructor from DeepClone of commProp.TargetDevCtrlProp. Do takes the FLASH
        /// section from it, while the device type and the prepare and finish steps use
        /// FlashProp.TargetDevCtrlProp.
        /// </summary>
        ConnectedDevInterfaceProp DevProp = new ConnectedDevInterfaceProp();

        ProgressCountBuild PbBuild = new ProgressCountBuild(0);

        #endregion

        #region Public member

        public override event EventHandler OnWorkerComplete;

        #endregion

        public WorkerRead(FlashAccess_CommonProp commProp)
		{
			isRemap = RemapStatus.REMAP_NOTHING;
            MyClassName = GetType().Name;
            PbBuild = new ProgressCountBuild(0);
            FlashProp = commProp;
            DevProp = UtilityMethod.DeepClone<ConnectedDevInterfaceProp>(commProp.TargetDevCtrlProp);
        }

        /// <summary>
        /// If OnWorkerComplete has a subscriber, each return raises it once. A missing section, a
        /// stop or a read error passes the bytes gathered so far. Prepare and finish failures pass
        /// null data.
        /// </summary>
        public override void Do()
        {
            isStop = false;  //Progress, Abort Use
            List<Byte> resultData = new List<byte>();

            // Get target memory info
            MemSectionInfo targetMem = DevProp.Get_MemInfo(MemoryType.FLASH);

            // For progress value
            PbBuild = new ProgressCountBuild(targetMem == null ? 140d : (targetMem.EndAddress - targetMem.StartAddress) + 140d);
            string tmpFailMsg = "";

            Console.WriteLine(@"=============================================================");
            Console.WriteLine(@" ");
            Console.WriteLine(@"	[" + MyClassName + "] Do -> Address Parsing");

            SetProgressValue(PbBuild.getCurrVal(0), PbBuild.getCompleteVal(), "Read Prepare...", true);
            // A null section is handled here and reported as a failure. The message names RAM even
            // though the section read is FLASH.
            if (targetMem == null)
            {
                SetProgressValue(0, double.NaN, "Couldn't find any " + MemoryType.RAM.ToString() + " memories.", true);
                if (OnWorkerComplete != null)
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, resultData.ToArray()));
                return;
            }
            // The BELVEVEX_024 prepare result is discarded, so only the common path can fail here.
            if (PrepareWorkRun)
            {
                Console.WriteLine(@"	[" + MyClassName + "] Do -> Prepare Operation");
                switch (FlashProp.TargetDevCtrlProp.DeviceType)
                {
                    case TargetDevType.BELVEVEX_126:
                    default:
                        if (!FlashAccess_Common_Work(FlashProp.PrepareOpt, FlashProp.TargetDevCtrlProp, false, ref tmpFailMsg))
                        {
                            Console.WriteLine(@"		-----------------------------------------------");
                            Console.WriteLine(@"");
                            Console.WriteLine(@"		[" + MyClassName + "] F A I L -> from Prepare work");
                            Console.WriteLine(@"");
                            Console.WriteLine(@"		-----------------------------------------------");

                            SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, (MyClassName + "Fail:" + tmpFailMsg), false);
                            if (OnWorkerComplete != null)
                                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                            return;
                        }
                        break;
                    case TargetDevType.BELVEVEX_024:
                        FlashAccess_Prepare_Work_For024(FlashProp.PrepareOpt);
                        break;
                }
            }
            // The PbBuild total is the section span plus 140. getCurrVal gets 70 here and
            // BUF_LENGTH for each chunk below.
            SetProgressValue(PbBuild.getCurrVal(70), PbBuild.getCompleteVal(), "Read Work...", true);

            Console.WriteLine(@"	[" + MyClassName + "] Do -> Prepare OK / Working");
            long targetAddress = targetMem.StartAddress;
            // Trace with StartAddress 0 and EndAddress 80: the loop reads 32 bytes at 0, 32 at 32,
            // and 80 - 64 = 16 at 64. targetAddress then becomes 96 and the loop ends. The address
            // and the progress always advance by BUF_LENGTH, including after the short last chunk.
            while (targetAddress < targetMem.EndAddress)
            {
                // Checked before every chunk, so a stop ends the run at a chunk boundary and
                // returns the partial data.
                if (isStop)
                {
                    SetProgressValue(double.NaN, double.NaN, "Stopped by user.", true);
                    if (OnWorkerComplete != null)
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, resultData.ToArray()));
                    return;
                }

                WorkerResult wr = Read(targetAddress, targetAddress + BUF_LENGTH < targetMem.EndAddress ? BUF_LENGTH : targetMem.EndAddress - targetAddress);
                if (wr.IsSuccess == SUCCESS)
                {
                    foreach (Byte b in wr.resultData)
                    {
                        resultData.Add(b);
                    }
                    targetAddress += BUF_LENGTH;
                    SetProgressValue(PbBuild.getCurrVal(BUF_LENGTH), PbBuild.getCompleteVal(), "Read Work...", true);
                }
                else
                {
                    // The offset is relative to StartAddress and shown as eight hex digits. The
                    // finish step is skipped.
                    SetProgressValue(double.NaN, double.NaN, string.Format("Reading failed at 0x{0:X08}", targetAddress - targetMem.StartAddress), true);

                    if (OnWorkerComplete != null)
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, resultData.ToArray()));
                    return;
                }
            }

            if (FinishWorkRun)
            {
                Console.WriteLine(@"	[" + MyClassName + "] Do -> Working OK / Finish Work");
                bool runResult = false;

                // Unlike prepare, a BELVEVEX_024 finish failure is reported here.
                switch (FlashProp.TargetDevCtrlProp.DeviceType)
                {
                    case TargetDevType.BELVEVEX_126:
                    default:
                        runResult = FlashAccess_Common_Work(FlashProp.FinishOpt, FlashProp.TargetDevCtrlProp, true, ref tmpFailMsg);
                        break;
                    case TargetDevType.BELVEVEX_024:
                        runResult = FlashAccess_Finish_Work_For024(FlashProp.FinishOpt, true, ref tmpFailMsg);
                        break;
                }
                if (!runResult)
                {
                    Console.WriteLine(@"		-----------------------------------------------");
                    Console.WriteLine(@"");
                    Console.WriteLine(@"		[" + MyClassName + "] F A I L -> from Finish work");
                    Console.WriteLine(@"");
                    Console.WriteLine(@"		-----------------------------------------------");

                    SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, (MyClassName + "Fail:" + tmpFailMsg), false);
                    if (OnWorkerComplete != null)
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    return;
                }
            }
            Console.WriteLine(@"	[" + MyClassName + "] Do -> Working Complete");
            Console.WriteLine(@" ");
            Console.WriteLine(@"=============================================================");
            SetProgressValue(PbBuild.getCompleteVal(), PbBuild.getCompleteVal(), "Read Work Ending...", true);
            if (OnWorkerComplete != null)
                OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, resultData.ToArray()));



        }
    }

    /// <summary>
    /// Reads one parameter's bytes from the RAM, stored or default copy, with no prepare, finish,
    /// progress or stop handling.
    /// </summary>
    public class RamWorkerRead_SelectedParameter : BaseDownloader
    {
        public ParamStream ParameterStream;
        public PARAM_AREA_SEL AreaSelection;
        public UInt32 StartAddress;
        public Int32 ReadLength;

        public RamWorkerRead_SelectedParameter(PARAM_AREA_SEL areaSel, ParamStream paramInfo)
        {
            this.AreaSelection = areaSel;
            this.ParameterStream = paramInfo;

            this.ReadLength = this.ParameterStream.ByteSize;
            // An area value not listed here leaves StartAddress at 0, while ReadLength still comes
            // from ByteSize.
            switch (this.AreaSelection)
            {
                case PARAM_AREA_SEL.Ram:
                    StartAddress = this.ParameterStream.Addr.Apply;
                    break;
                case PARAM_AREA_SEL.Stored:
                    StartAddress = this.ParameterStream.Addr.Store;
                    break;
                case PARAM_AREA_SEL.Default:
                    StartAddress = this.ParameterStream.Addr.Default;
                    break;
            }
        }

        public override event EventHandler OnWorkerComplete;

        public override void Do()
        {
            Console.WriteLine(@":Worker Do :::>>> RamWorkerRead_SelectedParameter");

            this.isStop = false;

            // The read's success flag and data are passed on unchanged in a new WorkerResult.
            WorkerResult _wResult = this.Read(this.StartAddress, this.ReadLength);
            if (this.OnWorkerComplete != null)
                OnWorkerComplete(this, new WorkerResult(_wResult.IsSuccess, _wResult.resultData));

        }
    }

    /// <summary>
    /// Whether commProp is given selects one of two modes. With properties, Do runs only the common
    /// finish step, makes no Read, and reports SUCCESS with null data. Without them, it reads the
    /// whole parameter block in one call.
    /// </summary>
    public class RamWorkerRead_AllOfParameter : BaseDownloader
    {
        public PARAM_AREA_SEL AreaSelection;
        public UInt32 StartAddress;
        public Int32 ReadLength;
                
        #region Private member

        string MyClassName = "N/A";

        protected FlashAccess_CommonProp FlashProp = new FlashAccess_CommonProp();

        #endregion

        #region Public member

        public override event EventHandler OnWorkerComplete;

        #endregion

        public RamWorkerRead_AllOfParameter(PARAM_AREA_SEL areaSel, ParameterVariables paramInfos, FlashAccess_CommonProp commProp = null)
        {
            this.AreaSelection = areaSel;
            // This overwrites the field initializer, so the default null argument leaves FlashProp
            // null and selects the raw read in Do.
            this.FlashProp = commProp;

            // The length covers all variables, and the address comes from getStartAddress for the
            // chosen area. An area value not listed leaves StartAddress at 0.
            this.ReadLength = paramInfos.VariablesTotalByteSize;

            switch (this.AreaSelection)
            {
                case PARAM_AREA_SEL.Ram:
                    StartAddress = paramInfos.getStartAddress().Apply;
                    break;
                case PARAM_AREA_SEL.Stored:
                    StartAddress = paramInfos.getStartAddress().Store;
                    break;
                case PARAM_AREA_SEL.Default:
                    StartAddress = paramInfos.getStartAddress().Default;
                    break;
            }

            MyClassName = this.GetType().Name;
        }

        public override void Do()
        {
            Console.WriteLine(@":Worker Do :::>>> RamWorkerRead_AllOfParameter");

            this.isStop = false;
            WorkerResult result = null;
            string tmpFailMsg = "";

            if( this.FlashProp != null)         // CHUNK MODE
            {
                Console.WriteLine(@"	[" + MyClassName + "] Do -> Flash Write OK / RunMode Switch to Application");
                // This path calls FlashAccess_Common_Work for every device type, with no
                // BELVEVEX_024 branch. StartAddress and ReadLength are not used here.
                if (!FlashAccess_Common_Work(this.FlashProp.FinishOpt, this.FlashProp.TargetDevCtrlProp, true, ref tmpFailMsg))
                {
                    Console.WriteLine(@"		-----------------------------------------------");
                    Console.WriteLine(@"");
                    Console.WriteLine(@"		[" + MyClassName + "] F A I L -> from Finish work");
                    Console.WriteLine(@"");
                    Console.WriteLine(@"		-----------------------------------------------");

                    SetProgressValue(PROG_BAR.PREPARE_FAIL_VALUE, PROG_BAR.PREPARE_FAIL_MAXIMUM, (MyClassName + "Fail:" + tmpFailMsg), false);
                    if (OnWorkerComplete != null)
                        OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                    return;
                }

                if (this.OnWorkerComplete != null)
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
                return;



            }else                               // RAW MODE
            {
                // A single Read spans the whole block, and its result is passed on as is.
                result = this.Read(StartAddress, ReadLength);
                if (this.OnWorkerComplete != null)
                    OnWorkerComplete(this, new WorkerResult(result.IsSuccess, result.resultData));

            }




        }
    }

    /// <summary>
    /// The defaults describe a failed result over an empty range at address 0.
    /// </summary>
    public class VerifyResult
    {
        public Boolean IsSuccess { get; set; }
        public UInt32 StartAddress { get; set; }

        public UInt32 Length { get; set; }

        public VerifyResult()
        {
            IsSuccess = false;
            StartAddress = 0;
            Length = 0;
        }
    }
}
