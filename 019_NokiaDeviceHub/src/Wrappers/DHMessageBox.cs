/*
 * Forwards both message box overloads to the platform MessageBox and returns the button the user
 * chose.
 */
using System.Windows;

namespace Nokia.DeviceHub.Wrappers
{
    public class DHMessageBox : IMessageBox
    {
        public MessageBoxResult Show(string messageBoxText)
        {
            return MessageBox.Show(messageBoxText);
        }

        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(messageBoxText, caption, button);
        }
    }
}
