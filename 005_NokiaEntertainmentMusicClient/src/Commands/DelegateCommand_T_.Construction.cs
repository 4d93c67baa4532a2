using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    /// <summary>
    /// Constructor of <see cref="DelegateCommand{T}"/> taking a can-execute predicate. A parameter
    /// of another type (or null for a value type) reaches the delegates as default(T).
    /// </summary>
    internal sealed partial class DelegateCommand<T>
    {
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(o => executeMethod(Cast(o)), o => canExecuteMethod(Cast(o)))
        {
            if (executeMethod == null || canExecuteMethod == null)
            {
                throw new ArgumentNullException(executeMethod == null ? "executeMethod" : "canExecuteMethod");
            }
        }

        private static T Cast(object parameter)
        {
            return parameter is T ? (T)parameter : default(T);
        }
    }
}
