/*
 * Sends debug log content to a log window that is created and shown on the first LogUpload call
 * and reused afterwards, but only when the read-only INNER_LOG_ENABLE flag is true.
 */
using System.ComponentModel;

namespace Main_App
{
    public static class DaemonDebuggingWindow
    {
        public static readonly bool INNER_LOG_ENABLE = false;
        public static UCM_DaemonManagerLogWindow InnerDaemonMonitorSyncLogWindow = null;

        //<-- Event proc
        private static void InnerDaemonMonitorSyncLogWindow_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the one window instance alive, so the static reference
            // never points at a closed window.
            e.Cancel = true;
        }
        //-->

        public static void LogUpload(object content)
        {
            if (!INNER_LOG_ENABLE)
                return;

            if (InnerDaemonMonitorSyncLogWindow == null)
            {
                InnerDaemonMonitorSyncLogWindow = new UCM_DaemonManagerLogWindow();
                InnerDaemonMonitorSyncLogWindow.Closing += InnerDaemonMonitorSyncLogWindow_Closing;
                InnerDaemonMonitorSyncLogWindow.Show();
            }

            InnerDaemonMonitorSyncLogWindow.SendLogging(content);
        }
    }
}
