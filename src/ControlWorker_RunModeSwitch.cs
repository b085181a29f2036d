/*
 * Runs a flash run-mode switch as a worker: the command is cloned on construction, Do hands it to
 * the base class's RunningModeSwitch_Work, and the outcome is reported through OnWorkerComplete as
 * a WorkerResult carrying SUCCESS or FAIL.
 */
using System;
using System.Windows;


namespace Main_App
{
    public class RunModeSwitchCommand : ICloneable
    {
        public FLASH_RUN_MODE DestMode { get; set; }
        public bool AutoReconnect { get; set; }
        public bool NewDeviceAttachFlag { get; set; }

        public RunModeSwitchCommand(FLASH_RUN_MODE dest_mode, bool auto_reconn)
        {
            DestMode = dest_mode;
            AutoReconnect = auto_reconn;
            NewDeviceAttachFlag = false;
        }

        /// <summary>
        /// The copy goes through the constructor, so NewDeviceAttachFlag is reset to false rather
        /// than copied.
        /// </summary>
        public object Clone()
        {
            return new RunModeSwitchCommand(DestMode, AutoReconnect);
        }
    }

    public class ControlWorker_RunModeSwitch : BaseDownloader
    {
        public RunModeSwitchCommand InnerCommand { get; set; }
        private ProgressCountBuild PbBuild = new ProgressCountBuild(0);

        public override event EventHandler OnWorkerComplete;
        public ControlWorker_RunModeSwitch(RunModeSwitchCommand command)
        {
            // Cloning means changes the caller makes to its command after this point do not affect
            // the switch.
            InnerCommand = command.Clone() as RunModeSwitchCommand;
            PbBuild = new ProgressCountBuild(0);
        }

        public override void Do()
        {
            isStop = false;
            string legacyMsg = "";
            Console.WriteLine("=============================================================");
            Console.WriteLine(" ");

            // Subscribers get only the result code and a null second argument; the text in
            // legacyMsg does not reach them, and with no subscribers nothing is raised.
            if (base.RunningModeSwitch_Work(InnerCommand, ref legacyMsg))
            {
                if (OnWorkerComplete != null)
                {
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.SUCCESS, null));
                }
            }
            else
            {
                if (OnWorkerComplete != null)
                {
                    OnWorkerComplete(this, new WorkerResult(Touch_Comm_result.FAIL, null));
                }
            }

            Console.WriteLine(" ");
            Console.WriteLine("=============================================================");
        }
    }
}
