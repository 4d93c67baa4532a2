namespace Nokia.Music.Commands
{
    using System;
    using Cirrious.CrossCore;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Features;

    /// <summary>
    /// Generic command.
    /// </summary>
    /// <typeparam name="T">The paramater type</typeparam>
    public class Command<T> : MvxCommandBase, IMusicCommand<T>, System.Windows.Input.ICommand
    {
        private readonly Func<T, bool> _canExecute;

        private readonly Action<T> _task;

        /// <summary>
        /// Initializes a new instance of the Command class.
        /// </summary>
        public Command(Action<T> task, Func<T, bool> canExecute = null)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this._task = task;
            this._canExecute = canExecute;
        }

        #region Implementation of IMusicCommand<in T>

        public bool CanExecute(T parameter)
        {
            // A null predicate allows every parameter.
            return this._canExecute == null || this._canExecute(parameter);
        }

        #endregion

        #region Implementation of IMvxCommand

        public bool CanExecute(object parameter)
        {
            // The cast throws for a wrong type; null gives default(T).
            return this.CanExecute(parameter == null ? default(T) : (T)parameter);
        }

        public void Execute(T parameter)
        {
            // Runs synchronously on the calling thread, bypassing the dispatcher.
            this._task(parameter);
        }

        public void Execute(object parameter)
        {
            // Binding calls are queued to the UI thread. The cast sits inside the lambda, so a bad
            // parameter throws on the UI thread, not in this method.
            Mvx.Resolve<IDispatcher>().ToUi(() => this.Execute((T)parameter));
        }

        #endregion
    }

    /// <summary>
    /// Every overload ends in the same check. Commands that don't implement IRaiseCanExecuteChanged
    /// are ignored without error.
    /// </summary>
    internal static class CommandExtensions
    {
        public static void RaiseCanExecuteChanged(this IMusicCommand command)
        {
            RaiseCanExecuteChangedCore(command);
        }

        public static void RaiseCanExecuteChanged(this IAsyncMusicCommand command)
        {
            RaiseCanExecuteChangedCore(command);
        }

        public static void RaiseCanExecuteChanged<T>(this IAsyncMusicCommand<T> command)
        {
            RaiseCanExecuteChangedCore(command);
        }

        public static void RaiseCanExecuteChanged<T>(this IMusicCommand<T> command)
        {
            RaiseCanExecuteChangedCore(command);
        }

        public static void RaiseCanExecuteChangedCore(object command)
        {
            // A null command, or one without IRaiseCanExecuteChanged, is skipped.
            var raise = command as IRaiseCanExecuteChanged;
            if (raise != null)
            {
                raise.RaiseCanExecuteChanged();
            }
        }
    }
}
