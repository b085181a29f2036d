using System;

namespace Main_App
{
    /// <summary>
    /// How the daemon reports touches to the system (TouchSettings.ReportType); the labels are in
    /// MouseSettingMethod.
    /// </summary>
    [Serializable]
    public enum DaemonReportType
    {
        None = 0,
        WindowTouch,
        Emulation,
        GenerateMouse,
        Descriptor,
        Auto,
    }
}
