using System;

namespace Nokia.Payments.Commands
{
    internal sealed partial class DelegateCommand
    {
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), o => canExecuteMethod())
        {
        }
    }

    internal sealed partial class DelegateCommand<T>
    {
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(o => executeMethod(o == null ? default(T) : (T)o), o => canExecuteMethod(o == null ? default(T) : (T)o))
        {
        }
    }
}
