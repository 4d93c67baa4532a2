using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    /// <summary>
    /// Constructor of <see cref="DelegateCommand{T}"/> taking a can-execute predicate
    /// (null: always executable). A parameter
    /// of another type (or null for a value type) reaches the delegates as default(T).
    /// </summary>
    internal sealed partial class DelegateCommand<T>
    {
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(o => executeMethod(Cast(o)), o => canExecuteMethod == null || canExecuteMethod(Cast(o)))
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }
        }

        private static T Cast(object parameter)
        {
            return parameter is T ? (T)parameter : default(T);
        }
    }
}
