/*
 * Lets callers raise a can-execute change on any ICommand; it acts only when the command derives
 * from DelegateCommandBase and otherwise does nothing.
 */
using System.Windows.Input;

namespace Nokia.Payments.Commands
{
    internal static class CommandExtensions
    {
        public static void RaiseCanExecuteChanged(this ICommand command)
        {
            var delegateCommandBase = command as DelegateCommandBase;
            if (delegateCommandBase != null)
            {
                delegateCommandBase.RaiseCanExecuteChanged();
            }
        }
    }
}
