using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    /// <summary>
    /// Constructor of <see cref="DelegateCommand"/> taking a can-execute predicate.
    /// </summary>
    internal sealed partial class DelegateCommand
    {
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), o => canExecuteMethod())
        {
            if (executeMethod == null || canExecuteMethod == null)
            {
                throw new ArgumentNullException(executeMethod == null ? "executeMethod" : "canExecuteMethod");
            }
        }
    }
}
