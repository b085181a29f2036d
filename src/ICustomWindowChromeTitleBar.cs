namespace Main_App
{
    /// <summary>
    /// A window that draws its own title bar (its Close, Maximize, Minimize and Restore commands
    /// are bound by the window itself).
    /// </summary>
    public interface ICustomWindowChromeTitleBar
    {
    }
}
