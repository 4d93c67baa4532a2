/*
 * Wraps a synchronous action as a bindable command with an optional guard. Without a guard the
 * command can always execute. Execute(object) ignores its parameter and passes the parameterless
 * Execute to IDispatcher.ToUi, resolved from Mvx; calling Execute() directly runs the action on
 * the caller's thread.
 */
namespace Nokia.Music.Commands
{
    using System;
    using Cirrious.CrossCore;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Features;

    /// <summary>
    /// Basic Command
    /// </summary>
    public class Command : MvxCommandBase, IMusicCommand, System.Windows.Input.ICommand
    {
        private readonly Func<bool> _canExecute;

        private readonly Action _task;

        /// <summary>
        /// Initializes a new instance of the Command class.
        /// </summary>
        public Command(Action task, Func<bool> canExecute = null)
        {
            // A null action is rejected here, so neither Execute overload has to check it later.
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this._task = task;
            this._canExecute = canExecute;
        }

        #region Implementation of IMusicCommand

        public bool CanExecute()
        {
            return this._canExecute == null || this._canExecute();
        }

        #endregion

        #region Implementation of IMvxCommand

        public bool CanExecute(object parameter)
        {
            return this.CanExecute();
        }

        public void Execute()
        {
            this._task();
        }

        public void Execute(object parameter)
        {
            Mvx.Resolve<IDispatcher>().ToUi(this.Execute);
        }

        #endregion
    }
}
