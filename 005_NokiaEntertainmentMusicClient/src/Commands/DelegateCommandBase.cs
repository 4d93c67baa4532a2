using System;
using System.Windows.Input;

namespace Nokia.Entertainment.Music.Client.Commands
{
    /// <summary>
    /// ICommand over an execute delegate and a can-execute predicate, both taking the command
    /// parameter. Subclasses offer typed Execute/CanExecute and may wrap Execute (entitlement
    /// checks); bindings call the ICommand members, which go through the same virtual Execute.
    /// </summary>
    internal abstract class DelegateCommandBase : ICommand
    {
        private readonly Action<object> _executeMethod;
        private readonly Func<object, bool> _canExecuteMethod;

        protected DelegateCommandBase(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            if (canExecuteMethod == null)
            {
                throw new ArgumentNullException("canExecuteMethod");
            }

            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Tells bindings to query CanExecute again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected bool CanExecute(object parameter)
        {
            return _canExecuteMethod(parameter);
        }

        protected virtual void Execute(object parameter)
        {
            _executeMethod(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute(parameter);
        }
    }
}
