using Nokia.Entertainment.Music.Client.Commands;
using System.Windows.Input;

namespace System.Windows.Input
{
    internal static class CommandExtensions
    {
        /// <summary>
        /// this function does not really exist in WP platform.
        /// but in order to reuse existing code..
        /// </summary>
        public static void RaiseCanExecuteChanged(this ICommand command)
        {
            // Only DelegateCommandBase instances raise the notification. Any other ICommand is
            // left untouched without error.
            DelegateCommandBase d = command as DelegateCommandBase;
            if (d != null)
            {
                d.RaiseCanExecuteChanged();
            }
        }
    }

}
