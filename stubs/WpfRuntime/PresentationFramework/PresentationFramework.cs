// Run-time stand-in for WPF's PresentationFramework under Mono (no WPF there), with what the tested
// program paths touch: the workers' ProgressBar field, the Excel builders' MessageBox calls and the
// window state every layout item (WindowSizeRegister) holds, and the resource lookup of the device
// icon colours (Application). Nothing is drawn; a message box writes its text to the console and
// answers OK; there is no running Application.
namespace System.Windows.Controls
{
    public class ProgressBar : System.Windows.Threading.DispatcherObject
    {
    }
}

namespace System.Windows
{
    public enum WindowState
    {
        Normal = 0,
        Maximized = 2,
    }

    public class Application
    {
        public static Application Current => null;

        public object TryFindResource(object resourceKey)
        {
            return null;
        }
    }

    public enum MessageBoxButton
    {
        OK = 0,
    }

    public enum MessageBoxImage
    {
        Hand = 16,
        Error = 16,
    }

    public enum MessageBoxResult
    {
        OK = 1,
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine("[MessageBox] " + messageBoxText);
            return MessageBoxResult.OK;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Console.WriteLine("[MessageBox] " + caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
