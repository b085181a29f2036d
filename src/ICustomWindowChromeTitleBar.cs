using System.Windows.Input;

namespace Main_App
{
    /// <summary>
    /// A window that draws its own title bar: the handlers behind the bar's Close, Maximize,
    /// Minimize and Restore commands.
    /// </summary>
    public interface ICustomWindowChromeTitleBar
    {
        void WindowCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e);
        void CustomWindowCommandHandler_Close(object sender, ExecutedRoutedEventArgs e);
        void CustomWindowCommandHandler_Maximize(object sender, ExecutedRoutedEventArgs e);
        void CustomWindowCommandHandler_Minimize(object sender, ExecutedRoutedEventArgs e);
        void CustomWindowCommandHandler_Restore(object sender, ExecutedRoutedEventArgs e);
    }
}
