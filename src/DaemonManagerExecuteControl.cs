/*
 * Starts, checks and stops the DaemonManager executable found in the primary start folder.
 * DaemonManagerRun drives the start: it returns early if the process is already running, requires
 * the executable and its helper DLLs through DaemonManagerExeFileFind, then prefers a Windows Task
 * Scheduler launch using arguments from BuildExecuteArgument, registering a per-user task when the
 * base task is missing. Whenever the scheduler route fails or throws, it falls back to
 * DaemonManagerDirectExecute with the same arguments. DaemonManagerClose kills all processes with
 * the manager's name.
 */
namespace Main_App
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    public static class DaemonManagerExecuteControl
    {
        /// <summary>
        /// Arguments are built as this prefix plus a type code, then a space plus an option.
        /// </summary>
        public const string COMMAND_TYPE_PREFIX = "-";
        public const string COMMAND_OPTION_PREFIX = " ";
        public const string COMMAND_TYPE_IS_WITHOUT_OP = "wo";
        public const string COMMAND_TYPE_IS_TARGET_HOST_NAME_SET = "thns";

        public const string COMMNAD_OPTION_WITHOUT_SELECTOR = "exe";
        public const string DAEMON_MANAGER_PROCESS_NAME = "DaemonManager";

        /// <summary>
        /// Folder and file name are joined with a backslash to form the executable path used for
        /// direct starts and task registration.
        /// </summary>
        public static readonly string				DAEMON_MANAGER_FOLDER = StudioFolderDef_Common.PRIMARY_EXECUTE_FILE_START_FOLDER;
		public static readonly string				DAEMON_MANAGER_FILENAME = "DaemonManager.exe";

		//	Common Ext Prerequisites
		public static readonly List<string>			DaemonManagerExtLibFiles = new List<string>
														{
															"HidIntface.dll",
														};

		//	Build Task Schedule Argument
		public static string BuildExecuteArgument(DaemonManCmdType type)
		{
			// For WithOut_DaemonSelector the result is "-wo exe"; any other value leaves the
			// argument empty.
			string arg = "";

			switch(type)
			{
				case DaemonManCmdType.WithOut_DaemonSelector :
					arg += COMMAND_TYPE_PREFIX+COMMAND_TYPE_IS_WITHOUT_OP;

					arg += COMMAND_OPTION_PREFIX+COMMNAD_OPTION_WITHOUT_SELECTOR;
					break;
			}

			return arg;
		}

		//	Application Execute
        public static void Execute_Program(string path, string argument = null)
		{
			// If the file is missing nothing is started and no result or error is reported.
			FileInfo	check_info = new FileInfo(path);

			if (check_info.Exists)
			{
				// The running check uses the file name without extension, so "DaemonManager.exe"
				// is matched against processes named "DaemonManager"; a match means nothing is
				// started.
				string	name = Path.GetFileNameWithoutExtension(path);

				Process[] pMan = Process.GetProcessesByName(name);

				if (pMan.Length < 1)
				{
					// The one-argument overload is used when no argument is given, so a null is
					// never passed as arguments.
					if (argument != null) { Process.Start(path, argument); }
					else { Process.Start(path); }
				}
			}
		}

		//	Get Exe File Exist
		public static bool DaemonManagerExeFileFind()
		{
			bool	ret = false;

			DirectoryInfo			info = new DirectoryInfo(DAEMON_MANAGER_FOLDER);

			// A missing folder returns false without printing the failure banner.
			if (info.Exists)
			{
				// Each file adds at most one to this count because of the break, and success needs
				// the executable plus a count reaching the list size; with the single listed DLL,
				// both DaemonManager.exe and HidIntface.dll must be present, matched
				// case-sensitively.
				int		extLibFindCount = 0;
				
				bool	legacyFind = false;

				FileInfo[]	filesInfo = info.GetFiles();

				foreach (FileInfo file in filesInfo)
				{
					foreach (string extLib in DaemonManagerExtLibFiles)
					{
						if (file.Name.Equals(extLib))
						{
							extLibFindCount ++;
							break;
						}
					}

					if (file.Name.Equals(DAEMON_MANAGER_FILENAME))
					{
						legacyFind = true;
					}
				}

				if (legacyFind && (extLibFindCount >= DaemonManagerExtLibFiles.Count()))
				{
					ret = true;
				}
				else
				{
					Console.WriteLine("----------------------------------------------");
					Console.WriteLine(" ");
					Console.WriteLine("Daemon Manager Running Fail (Reason : ExecuteFile or LibFile not exist)");
					Console.WriteLine(" ");
					Console.WriteLine("----------------------------------------------");
				}
			}

			return ret;
		}

		//	Daemon Manager Running State
		public static bool GetDaemonManagerProcessRunningState()
		{
			return ProcessCheckMethod.IsRunning(DAEMON_MANAGER_PROCESS_NAME);
		}

		//	Daemon Manager Run
		public static bool DaemonManagerRun()
		{
			bool ret = false;

			// The same "-wo exe" arguments go to the task copy and to every direct fallback.
			string		args = BuildExecuteArgument(DaemonManCmdType.WithOut_DaemonSelector);

			if (!ProcessCheckMethod.IsRunning(DAEMON_MANAGER_PROCESS_NAME))
			{
				if (DaemonManagerExeFileFind())
				{
					// The shared base task is tried first; the per-user path runs only if that
					// task is missing or its copy cannot be registered.
					if (!DaemonManagerTaskOpenProcess(DaemonTaskDefines.TouchStudioDaemonManagerTaskName, args))
					{
						try
						{
							//	TouchStudioAppOpenTaskRegiAndRun
							UserAccountInfo userInfo = UserAccountManager.GetCurrentUserInfo();
							
							// A task name is derived from the base name and the current user, and
							// the task is registered under the user's FullPath.
							String taskName = UserAccountManager.GetTaskNames(DaemonTaskDefines.TouchStudioDaemonManagerTaskName, userInfo);

							String path = DAEMON_MANAGER_FOLDER + @"\" + DAEMON_MANAGER_FILENAME;
							
							String title = "Touch Studio Daemon Task Install, Because Touch Studio Run as Administrator";
							title += "\r\n****** For Specification User ["+userInfo.UserName+"]";

							if (!TaskSchedulerManager.SearchTask(taskName, ""))
							{
								TaskSchedulerItem daemonTaskItem = TaskSchedulerManager.GetDaemonTaskInfo(taskName, path, userInfo.FullPath, title);

								Microsoft.Win32.TaskScheduler.TaskDefinition taskDef = TaskSchedulerManager.TaskItemBuild(daemonTaskItem, userInfo.FullPath, false);

								// A failed registration falls back to a direct start but still
								// returns false, so the result reports whether the scheduler route
								// worked, not whether the manager started.
								if (!TaskSchedulerManager.TaskItemRegister(daemonTaskItem.Name, taskDef, userInfo.FullPath))
								{
									DaemonManagerDirectExecute(args);
									return false;
								}
							}

							// Opening by the per-user name makes DaemonManagerTaskOpenProcess
							// create and run that task's "_WithOutSelector" copy.
							if (!DaemonManagerTaskOpenProcess(taskName, args))
							{
								DaemonManagerDirectExecute(args);
								return false;
							}
						}
						catch
						{
							// Any exception from the user lookup or scheduler calls ends in the
							// direct start and false.
							DaemonManagerDirectExecute(args);
							return false;
						}

						return true;
					}
					
					// Reached when the base task's copy was run.
					ret = true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				Console.WriteLine("----------------------------------------------");
				Console.WriteLine("[DaemonManagerRun-Proc] Daemon Manager Already Running State");
				Console.WriteLine("----------------------------------------------");

				return true;
			}

			return ret;
		}

		//	Daemon Manager Task Scheduler Open
		public static bool DaemonManagerTaskOpenProcess(string taskName, string wo_sel_args)
		{
			if (TaskSchedulerManager.SearchTask(taskName, ""))
			{
				Console.WriteLine("----------------------------------------------");
				Console.WriteLine("[DaemonManagerRun-Proc] Daemon Manager TaskScheduler Run Process");
				
				// For example "TouchStudioDaemonManager" becomes
				// "TouchStudioDaemonManager_WithOutSelector".
				String daemonWithoutSelectorTask = taskName + DaemonTaskDefines.DaemonManagerWithOutSelectorTaskNameSuffix;

				// An existing copy is run as it stands, so wo_sel_args does not replace its stored
				// arguments.
				if (!TaskSchedulerManager.SearchTask(daemonWithoutSelectorTask, ""))
				{
					Console.WriteLine("New Task Schedule Register, without Daemon Selector Process");

					// The copy is registered under the author recorded on the base task; if that
					// registration fails, false is returned so the caller can fall back.
					Microsoft.Win32.TaskScheduler.TaskDefinition copyTaskDef = TaskSchedulerManager.CopyTaskDef(taskName, daemonWithoutSelectorTask, wo_sel_args);
					if (!TaskSchedulerManager.TaskItemRegister(daemonWithoutSelectorTask, copyTaskDef, copyTaskDef.RegistrationInfo.Author))
					{
						return false;
					}
				}

				TaskSchedulerManager.RunTask(daemonWithoutSelectorTask);

				Console.WriteLine("TaskScheduler Run Complete (TaskName : [" + daemonWithoutSelectorTask + "])");
				Console.WriteLine(" ");
				Console.WriteLine("----------------------------------------------");

				return true;
			}

			// The base task is not registered, so nothing is started here.
			return false;
		}

		//	Daemon Manager Direct Execute
		public static bool DaemonManagerDirectExecute(string argument)
		{
			bool ret = false;

			try
			{
				String path = DAEMON_MANAGER_FOLDER + @"\" + DAEMON_MANAGER_FILENAME;

				// Exceptions from Process.Start, such as for a missing file, land in the catch,
				// which prints the argument and returns false.
				Process.Start(DAEMON_MANAGER_FOLDER+@"\"+DAEMON_MANAGER_FILENAME, argument);

				Console.WriteLine("----------------------------------------------");
				Console.WriteLine("Daemon Manager Direct Start !! Path : "+path+" / Args : "+argument);
				Console.WriteLine("----------------------------------------------");

				ret = true;
			}
			catch
			{
				Console.WriteLine("----------------------------------------------");
				Console.WriteLine("[ E R R O R ] Daemon Manager Direct Start Fail : " + argument);
				Console.WriteLine("----------------------------------------------");

				ret = false;
			}

			return ret;
		}

		//	Daemon Manager Program Close
		public static void DaemonManagerClose()
		{
			Process[] pMan = Process.GetProcessesByName(DAEMON_MANAGER_PROCESS_NAME);

            // Every process with the manager's name is killed, not only one started by this class.
            if (pMan.Length >= 1)
            {
				for (int i = 0, j = pMan.Length; i < j; i++)
				{
					pMan[i].Kill();
				}
            }
		}
    }

    /// <summary>
    /// The ways BuildExecuteArgument can start the daemon manager.
    /// </summary>
    public enum DaemonManCmdType
    {
        WithOut_DaemonSelector,
    }

    /// <summary>
    /// Task Scheduler names: the daemon manager task, and the suffix of the copy of it that starts
    /// the manager without its daemon selector.
    /// </summary>
    public static class DaemonTaskDefines
    {
        public const string TouchStudioDaemonManagerTaskName = "TouchStudioDaemonManager";
        public const string DaemonManagerWithOutSelectorTaskNameSuffix = "_WithOutSelector";
    }
}
