namespace Nokia.Music.Commands
{
    using System;
    using System.Threading.Tasks;
    using Cirrious.CrossCore;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Features;

    /// <summary>
    /// This class is a wrapper on a async method and corroboration with IMvxCommand,
    /// so we can use it in the xaml interfaces
    /// </summary>
    public sealed class AsyncCommand : MvxCommandBase, IAsyncMusicCommand, System.Windows.Input.ICommand
    {
        private readonly Func<bool> _canExecute;

        private readonly Func<Task> _task;

        private readonly bool _executeOnMainThread;

        /// <summary>
        /// Create an instance of AsyncCommand
        /// </summary>
        /// <param name="task">The method to execute</param>
        /// <param name="canExecute">The method to determine if it's execution is possible, if null it will be set true</param>
        /// <param name="executeOnMainThread">If run the task on main UI thread.</param>
        public AsyncCommand(Func<Task> task, Func<bool> canExecute = null, bool executeOnMainThread = true)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this._task = task;
            this._canExecute = canExecute;
            this._executeOnMainThread = executeOnMainThread;
        }

        public bool CanExecute()
        {
            // A null predicate means the command can always execute.
            return this._canExecute == null || this._canExecute();
        }

        public bool CanExecute(object parameter)
        {
            // The binding parameter is ignored; this command takes no argument.
            return this.CanExecute();
        }

        public void Execute(object parameter)
        {
            // This passes the method itself, not a started task, so when the task starts is up to
            // the dispatcher's Wrap.
            Mvx.Resolve<IDispatcher>().Wrap(this.ExecuteAsync);
        }

        public Task ExecuteAsync()
        {
            // On the main-thread path the delegate runs on the calling thread until its first
            // await. Otherwise Task.Run starts it on the thread pool and returns a task that
            // completes when the inner task does.
            return this._executeOnMainThread
                ? this._task.Invoke()
                : Task.Run(this._task);
        }
    }

    /// <summary>
    /// This class is a wrapper on a async method and corroboration with IMvxCommand,
    /// so we can use it in the xaml interfaces
    /// </summary>
    public sealed class AsyncCommand<T> : MvxCommandBase, IAsyncMusicCommand<T>, System.Windows.Input.ICommand
    {
        private readonly Func<T, bool> _canExecute;

        private readonly Func<T, Task> _task;

        private readonly bool _executeOnMainThread;

        /// <summary>
        /// Create an instance of AsyncCommand
        /// </summary>
        /// <param name="task">The method to execute</param>
        /// <param name="canExecute">The method to determine if it's execution is possible, if null it will be set true</param>
        /// <param name="executeOnMainThread">If run the task on main UI thread.</param>
        public AsyncCommand(Func<T, Task> task, Func<T, bool> canExecute = null, bool executeOnMainThread = true)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this._task = task;
            this._canExecute = canExecute;
            this._executeOnMainThread = executeOnMainThread;
        }

        public bool CanExecute(T parameter)
        {
            return this._canExecute == null || this._canExecute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            // The cast throws InvalidCastException for a parameter of the wrong type; null gives
            // default(T).
            return this.CanExecute(parameter == null ? default(T) : (T)parameter);
        }

        public void Execute(object parameter)
        {
            // Unlike the parameterless command, ExecuteAsync is called here, so the task has
            // already started when it reaches Wrap. A bad parameter throws in this method.
            Mvx.Resolve<IDispatcher>().Wrap(this.ExecuteAsync((T)parameter));
        }

        public Task ExecuteAsync(T parameter)
        {
            // The background path runs the delegate on the thread pool; the returned task
            // completes when the inner task does.
            return this._executeOnMainThread
                ? this._task(parameter)
                : Task.Run(async () => await this._task(parameter));
        }
    }
}
