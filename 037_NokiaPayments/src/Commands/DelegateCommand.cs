/*
 * Adds parameterless and typed shortcuts over DelegateCommandBase. The non-generic command passes
 * null as its parameter and the generic one forwards a T. The single-action constructors supply a
 * can-execute check that always returns true.
 */
using System;

namespace Nokia.Payments.Commands
{
    internal sealed partial class DelegateCommand : DelegateCommandBase
    {
        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true)
        {

        }

        public void Execute()
        {
            Execute(null);
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }
    }

    internal sealed partial class DelegateCommand<T> : DelegateCommandBase
    {
        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, o => true)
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
