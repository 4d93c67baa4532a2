/*
 * Typed command whose CanExecute and Execute take a T and pass it on to DelegateCommandBase as an
 * object.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    internal sealed partial class DelegateCommand<T> : DelegateCommandBase
    {
        /// <summary>
        /// With no predicate given, the command can always execute.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, o => true)
        {
        }

        public bool CanExecute(T parameter)
        {
            return base.CanExecute(parameter);
        }

        public void Execute(T parameter)
        {
            base.Execute(parameter);
        }
    }
}
