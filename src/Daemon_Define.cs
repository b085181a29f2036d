namespace Main_App
{
    /// <summary>
    /// How the daemon reports touches (TouchSettings.ReportType); MouseSettingMethod labels each
    /// for the selection list.
    /// </summary>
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
