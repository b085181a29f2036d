/*
 * Enforces a single running instance of this WPF app. It records a startup timestamp, then looks
 * for other processes with the same name. If one exists, it shows a notice and ends this process;
 * otherwise it opens the main window. Any exception is shown with its stack trace, and then the
 * process exits.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace Main_App
{
    
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Runs before the duplicate check, so a rejected second launch is also recorded.
            CusTimeStamp.TimeStampInfoInsert(TimeStampType.ON_START_UP, "ProgramOnStartUp", true, null);

            Process currentProcess = Process.GetCurrentProcess();
            var runningProcess = currentProcess.ProcessName;

            try
            {

                // The count includes this process, so more than one means another instance is
                // running.
                if (Process.GetProcessesByName(currentProcess.ProcessName).Length > 1)
                {
                    MessageBox.Show("TouchStudio is already running", "Notification", MessageBoxButton.OK, MessageBoxImage.Information);
                    Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                    Application.Current.Shutdown();
                    // Kill ends the process at once instead of waiting for the requested shutdown
                    // to finish.
                    currentProcess.Kill();
                }
                else
                {
                    // The base call raises the Startup event, so only the first instance does.
                    base.OnStartup(e);
                    new WindowMain().Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace + "\n\nApplication Existing...", "Exception thrown");
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                Application.Current.Shutdown();
                currentProcess.Kill();
            }
        }
    }
}
