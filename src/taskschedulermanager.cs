/*
 * Wraps the Windows Task Scheduler library for tasks in the scheduler's root folder. It can build
 * a new task definition from a TaskSchedulerItem, or copy an existing task's settings and first
 * exec action into a new definition; either can then be passed to TaskItemRegister. Other methods
 * delete, look up, list, search and run tasks. Every method opens its own TaskService. Name
 * matching varies: exact case-sensitive in CopyTaskDef and SearchTask, case-insensitive equality
 * in GetTask and DeleteTask, and substring matching in SearchTaskWithNameContainCheck, GetTaskAll
 * and RunTask. Most failures are caught and turned into null or false, plus a console line.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Main_App
{
    public static class TaskSchedulerManager
    {
        /// <summary>
        /// Because this is false, DebuggingLogOut never shows a message box.
        /// </summary>
        public static readonly bool DebuggingLogEnable = false;
        public static void DebuggingLogOut(string messageBoxText, string caption)
        {
            if (DebuggingLogEnable)
            {
                MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        public static TaskSchedulerItem GetDaemonTaskInfo(string taskName, string exe_path, string author, string desc)
        {
            TaskSchedulerItem taskItem = new TaskSchedulerItem()
            {
                Name = taskName,
                ExecutePath = exe_path,
                Desc_Author = author,
                Desc_Note = desc,
            };

            // The "as" cast gives null if Clone returns an object of another type.
            return taskItem.Clone() as TaskSchedulerItem;
        }

        /* Fn.Task Scheduler Main Value Setting.. */
        public static TaskDefinition TaskItemBuild(TaskSchedulerItem task_source, string userId, bool runAsAdmin)
        {
            if (task_source == null)
            {
                return null;
            }

            TaskService ts = new TaskService();
            TaskDefinition td = ts.NewTask();
            TaskSchedulerItem taskItem = task_source.Clone() as TaskSchedulerItem;

            // Task Item (Method)
            {
                td.Principal.Id = "Author";
                // runAsAdmin true asks for the highest run level; otherwise the task runs at the
                // limited user level (LUA).
                td.Principal.RunLevel = runAsAdmin == true ? TaskRunLevel.Highest : TaskRunLevel.LUA;

                td.Settings.ExecutionTimeLimit = taskItem.ExeLimitTime;

                // Keep running on battery power
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;

                // Decs Value...
                var authorBuf = userId != null ? userId : taskItem.Desc_Author;
                td.RegistrationInfo.Author = authorBuf;
                td.RegistrationInfo.Description = taskItem.Desc_Note != null ? taskItem.Desc_Note : "N/A";

                // With an empty or null ExecutePath no action is added, so the definition is
                // returned with no actions.
                if (string.IsNullOrEmpty(taskItem.ExecutePath) != true)
                {
                    // Starts as this running assembly's path, and is only swapped for ExecutePath
                    // when that file exists. A path that is missing on disk therefore yields a
                    // task that launches this application.
                    ExecAction exeAction = new ExecAction(System.Reflection.Assembly.GetExecutingAssembly().Location, null, null);

                    if(taskItem.ExecutePath != string.Empty && File.Exists(taskItem.ExecutePath) == true)
                    {
                        exeAction = new ExecAction(taskItem.ExecutePath, null, null);
                    }

                    td.Actions.Add(exeAction);
                }
            }

            return td;
        }

        public static TaskDefinition CopyTaskDef(string orgTaskSourceName, string newTaskName, string executeArgument = null)
        {
            TaskService ts = new TaskService();
            TaskDefinition td = null;

            // Copy 
            try
            {
                // Target
                {
                    // Searches only the root folder and stops at the first task whose name matches
                    // exactly, case-sensitively.
                    foreach (var taskItem in ts.RootFolder.GetTasks().ToList())
                    {
                        if (taskItem.Name.Equals(orgTaskSourceName) == true)
                        {
                            td = ts.NewTask();

                            {
                                td.Principal.RunLevel = taskItem.Definition.Principal.RunLevel;
                                td.Settings.ExecutionTimeLimit = taskItem.Definition.Settings.ExecutionTimeLimit;
                                td.Settings.DisallowStartIfOnBatteries = taskItem.Definition.Settings.DisallowStartIfOnBatteries;
                                td.Settings.StopIfGoingOnBatteries = taskItem.Definition.Settings.StopIfGoingOnBatteries;
                                td.RegistrationInfo.Author = taskItem.Definition.RegistrationInfo.Author;
                                // The source task's description is copied with a suffix marking it
                                // as a copy.
                                td.RegistrationInfo.Description = taskItem.Definition.RegistrationInfo.Description + "(Copy, without selector process)";
                            }

                            // Only the first action is carried over, and only if it is an
                            // ExecAction. Its original arguments are not kept: arg is
                            // executeArgument or null, and the working directory stays null.
                            if (taskItem.Definition.Actions.Count > 0 && taskItem.Definition.Actions[0] is ExecAction)
                            {
                                ExecAction execAction = taskItem.Definition.Actions[0] as ExecAction;
                                string arg = null;
                                string curDir = null;
                                if (executeArgument != null)
                                {
                                    arg = executeArgument;
                                }

                                td.Actions.Add(new ExecAction(execAction.Path, arg, workingDirectory: curDir));
                            }

                            // If no task matches, td stays null and null is returned.
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Any exception while reading tasks discards the partial definition and returns
                // null.
                return null;
            }


            return td;
        }

        /* Task Scheduler Item Register..*/
        public static bool TaskItemRegister(string taskName, TaskDefinition TaskDef, string userId)
        {
            TaskService ts = new TaskService();

            try
            {
                // Both branches give InteractiveToken, so the run level does not change the logon
                // type.
                var logonType = TaskDef.Principal.RunLevel == TaskRunLevel.LUA ? TaskLogonType.InteractiveToken : TaskLogonType.InteractiveToken;
                // CreateOrUpdate replaces an existing task with the same name. No password is
                // passed; a null TaskDef throws above and also ends in false.
                ts.RootFolder.RegisterTaskDefinition(taskName, TaskDef, TaskCreation.CreateOrUpdate, userId, null, logonType);
                
            }
            catch
            {
                Console.WriteLine("Task Register Exception Occur << ID : [" + userId + "] >>");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Delete Task Item
        /// </summary>
        /// <param name="taskName"></param>
        public static void DeleteTask(string taskName)
        {
            try
            {
                TaskService ts = new TaskService();

                // The lookup ignores case, but the delete call uses taskName exactly as given.
                var buf = ts.RootFolder.GetTasks().Where(a => a.Name.ToLower() == taskName.ToLower()).FirstOrDefault();
                if (buf != null)
                {
                    ts.RootFolder.DeleteTask(taskName);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("DeleteTask Exception :: " + e.Message);
            }
        }

        /// <summary>
        /// Get Task
        /// </summary>
        /// <param name="taskName"></param>
        /// <returns></returns>
        public static Task GetTask(string taskName)
        {
            try
            {
                TaskService ts = new TaskService();
                // Returns null both when no task matches and when the lookup throws.
                return ts.RootFolder.GetTasks().Where(a => a.Name.ToLower() == taskName.ToLower()).FirstOrDefault();
            }
            catch (Exception e)
            {
                Console.WriteLine("GetTask Exception :: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Get All Task
        /// </summary>
        /// <param name="filterNames">include hashtag</param>
        /// <returns></returns>
        public static List<Task> GetTaskAll(List<string> filterNames = null)
        {
            TaskCollection ts = new TaskService().RootFolder.GetTasks();

            List<Task> filterTask = new List<Task>();
            filterTask.Clear();

            // A null filter returns every root task, while an empty list returns none.
            if (filterNames == null)
            {
                filterTask = new List<Task>(ts.ToList());
            }
            else
            {
                foreach (var taskItem in ts.ToList())
                {
                    foreach (var filtWord in filterNames)
                    {
                        // Case-insensitive substring match, so the filter "daemon" selects
                        // "MyDaemonTask". The break adds each task at most once, even when several
                        // filters match.
                        if (taskItem.Name.ToLower().Contains(filtWord.ToLower()) == true)
                        {
                            filterTask.Add(taskItem);
                            break;
                        }
                    }
                }
            }

            return new List<Task>(filterTask);
        }

        /// <summary>
        /// Task Search
        /// </summary>
        /// <param name="taskName"></param>
        /// <returns></returns>
        public static bool SearchTask(string taskName, string exePath = "")
        {
            var searchList = GetTaskAll();
            bool ret = false;
            foreach (var taskItem in searchList)
            {
                if (taskItem.Name.Equals(taskName) == true)
                {
                    // exePath is only checked for existence on disk, not compared with the task's
                    // action. If the file is missing, that name does not count and the result
                    // stays false.
                    if (!string.IsNullOrEmpty(exePath) == true)
                    {
                        if (File.Exists(exePath) == false)
                        {
                            continue;
                        }
                        else
                        {
                            ret = true;
                            break;
                        }
                    }

                    DebuggingLogOut("Task Name Search OK", "SearchTask");
                    ret = true;
                    break;
                }
            }

            if (ret == false)
            {
                DebuggingLogOut("SearchFail [" + taskName + "]", "SearchTask");
            }
            return ret;
        }

        public static bool SearchTaskWithNameContainCheck(string taskName, string exePath = "")
        {
            var searchList = GetTaskAll();
            bool ret = false;
            foreach (var taskItem in searchList)
            {
                // Unlike GetTaskAll, this substring check is case-sensitive.
                if (taskItem.Name.Contains(taskName))
                {
                    if (!string.IsNullOrEmpty(exePath))
                    {
                        if (!File.Exists(exePath))
                        {
                            continue;
                        }
                        else
                        {
                            ret = true;
                            break;
                        }
                    }

                    DebuggingLogOut("Task Name Search OK", "SearchTask");
                    ret = true;
                    break;
                }
            }

            if (ret == false)
            {
                DebuggingLogOut("SearchFail [" + taskName + "]", "SearchTask");
            }
            return ret;
        }

        public static bool RunTask(string task_name)
        {
            bool bRet = false;

            try
            {
                var taskSc = new TaskService();

                foreach (var item in taskSc.RootFolder.GetTasks().ToList())
                {
                    // Starts only the first task in collection order whose name contains
                    // task_name, ignoring case. For example, "sync" matches both "BackgroundSync"
                    // and "SyncAgent", but only one of them runs.
                    if (item.Name.ToLower().Contains(task_name.ToLower()) == true)
                    {
                        item.Run();
                        bRet = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure while listing or starting a task returns false, even though an earlier
                // step may already have run.
                bRet = false;
                Console.WriteLine("RunTask Exception :: " + e.Message);
            }

            return bRet;
        }
    }
}
