/*
 * Contract for the message box, with text only or with a caption and button choice.
 */
using System.Windows;

namespace Nokia.DeviceHub.Wrappers
{
    public interface IMessageBox
    {
        MessageBoxResult Show(string messageBoxText);
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button);
    }
}
