namespace GarvaTo.Commands
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Cirrious.CrossCore;
    using Cirrious.MvvmCross.Plugins.Messenger;
    using Cirrious.MvvmCross.ViewModels;

    using GarvaTo.Features;
    using GarvaTo.Features.Account.Concurrency;
    using GarvaTo.Features.Errors;
    using GarvaTo.Features.Utilities.Logging;

    /// <summary>
    /// Command that handles asynchronous tasks without parameters.
    /// </summary>
    public class AsyncCommand : MvxCommandBase, IAsyncMusicCommand
    {
        /// <summary>
        /// Null means the command is always enabled.
        /// </summary>
        private readonly Func<bool> _canExecute;
        private readonly bool _executeOnMainThread;

        private Func<Task> Task
        {
            get;
            set;
        }

        /// <summary>
        /// Create a command that has no arguments.
        /// </summary>
        /// <param name="task">Task to run on execution of command.</param>
        /// <param name="canExecute">Can be used to indicate state of command. Null means command is always enabled.</param>
        public AsyncCommand(Func<Task> task, Func<bool> canExecute = null)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this.Task = task;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Check to see if the command can currently be invoked.
        /// </summary>
        /// <returns>True is the command is currently invokable.</returns>
        public bool CanExecute()
        {
            return this._canExecute == null || this._canExecute();
        }

        /// <summary>
        /// Check to see if the command can currently be invoked.
        /// </summary>
        /// <param name="parameter">Argument is ignored.</param>
        /// <returns>True is the command is currently invokable.</returns>
        public bool CanExecute(object parameter)
        {
            return this.CanExecute();
        }

        /// <summary>
        /// Invoke the command with no parameter.
        /// </summary>
        /// <param name="parameter">Argument is ignored.</param>
        public void Execute(object parameter)
        {
            // The returned task is not awaited; failures are handled inside ExecuteAsync.
            this.ExecuteAsync();
        }

        /// <summary>
        /// Execute the command asynchronously.
        /// This has to be public so it can be called from a view.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        public virtual Task ExecuteAsync()
        {
            // The task always runs on a thread-pool thread. Failures are logged and swallowed, so
            // the returned task always completes successfully.
            return System.Threading.Tasks.Task.Run(
                async () =>
                {
                    try
                    {
                        await this.Task().ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        this.Log(ex);
                    }
                });
        }

        /// <summary>
        /// The caller name comes from the compiler, so it is always the method that catches, which
        /// is ExecuteAsync.
        /// </summary>
        private void Log(Exception ex, [CallerMemberName] string caller = null)
        {
            // Noise reduction: ignore "window being closed" exceptions
            if (ex.Message.Contains(@"window is being closed"))
            {
                return;
            }

            Logger.Debug(this, "Exception caught during AsyncCommand (mode {0}): {1}", caller, ex.Message);
            // Stored as a warning with the catching method under the "mode" key. The returned task
            // is not awaited.
            Mvx.Resolve<IErrorLogStore>().LogAsync(ex, ErrorCategory.Warning, false, new System.Collections.Generic.KeyValuePair<string, string>("mode", caller));
        }
    }

    /// <summary>
    /// Command that handles asynchronous tasks with a parameter.
    /// </summary>
    /// <typeparam name="T">Parameter type.</typeparam>
    public class AsyncCommand<T> : MvxCommandBase, IAsyncMusicCommand<T>
    {
        private readonly Func<T, bool> _canExecute;
        private readonly Func<T, Task> _task;
        private readonly bool _executeOnMainThread;

        /// <summary>
        /// Create a command that has a single argument of particular type.
        /// </summary>
        /// <param name="task">Task to run on execution of command.</param>
        /// <param name="canExecute">Can be used to indicate state of command. Null means command is always enabled.</param>
        public AsyncCommand(Func<T, Task> task, Func<T, bool> canExecute = null)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this._task = task;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Check to see if the command can currently be invoked.
        /// </summary>
        /// <param name="parameter">Argument indicates whether the command can execute.</param>
        /// <returns>True is the command is currently invokable.</returns>
        public bool CanExecute(T parameter)
        {
            return this._canExecute == null || this._canExecute(parameter);
        }

        /// <summary>
        /// Check to see if the command can currently be invoked.
        /// </summary>
        /// <param name="parameter">Argument must be of type T.</param>
        /// <returns>True is the command is currently invokable.</returns>
        public bool CanExecute(object parameter)
        {
            // A null parameter gives default(T); a parameter of the wrong type throws
            // InvalidCastException.
            return this.CanExecute(parameter == null ? default(T) : (T)parameter);
        }

        /// <summary>
        /// Invoke the command with the specified parameter.
        /// </summary>
        /// <param name="parameter">Argument must be of type T.</param>
        public void Execute(object parameter)
        {
            // The task delegate is called on the calling thread to create the task, so its
            // synchronous part runs before the hand-off to the dispatcher. Exceptions are not
            // logged here as they are in ExecuteAsync.
            Mvx.Resolve<IDispatcher>().ToBackground(this._task((T)parameter));
        }

        /// <summary>
        /// Execute the command asynchronously.
        /// This has to be public so it can be called from a view. Don't call it manually.
        /// </summary>
        /// <param name="parameter">Argument must be of type T.</param>
        /// <returns>Awaitable task.</returns>
        public virtual Task ExecuteAsync(T parameter)
        {
            // Failures are logged and swallowed, so the returned task always completes
            // successfully.
            return Task.Run(
                async () =>
                {
                    try
                    {
                        await this._task(parameter).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        this.Log(ex);
                    }
                });
        }


        private void Log(Exception ex, [CallerMemberName] string caller = null)
        {
            // Noise reduction: ignore "window being closed" exceptions
            if (ex.Message.Contains(@"window is being closed"))
            {
                return;
            }

            Logger.Debug(this, "Exception caught during AsyncCommand<T> (mode {0}): {1}", caller, ex.Message);
            Mvx.Resolve<IErrorLogStore>().LogAsync(ex, ErrorCategory.Warning, false, new System.Collections.Generic.KeyValuePair<string, string>("mode", caller));
        }
    }

    /// <summary>
    /// Command that handles tasks with a parameter.
    /// </summary>
    /// <typeparam name="T">Parameter type.</typeparam>
    public class Command<T> : MvxCommandBase, IMusicCommand<T>, ITestingCommand<T>, System.Windows.Input.ICommand
    {
        private readonly Func<T, bool> _canExecute;
        private readonly Action<T> _task;

        /// <summary>
        /// Create a command that has a single argument of particular type.
        /// </summary>
        /// <param name="task">Task to run on execution of command.</param>
        /// <param name="canExecute">Can be used to indicate state of command. Null means command is always enabled.</param>
        public Command(Action<T> task, Func<T, bool> canExecute = null)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this._task = task;
            this._canExecute = canExecute;
        }


        /// <summary>
        /// Check to see if the command can currently be invoked.
        /// </summary>
        /// <param name="parameter">Argument indicates whether the command can execute.</param>
        /// <returns>True is the command is currently invokable.</returns>
        public bool CanExecute(T parameter)
        {
            return this._canExecute == null || this._canExecute(parameter);
        }

        /// <summary>
        /// Check to see if the command can currently be invoked.
        /// </summary>
        /// <param name="parameter">Argument must be of type T.</param>
        /// <returns>True is the command is currently invokable.</returns>
        public bool CanExecute(object parameter)
        {
            return this.CanExecute(parameter == null ? default(T) : (T)parameter);
        }

        /// <summary>
        /// Invoke the command with the specified parameter.
        /// This has to be public so it can be called from a view. Don't call it synchronously.
        /// </summary>
        /// <param name="parameter">Argument must be of type T.</param>
        public virtual void Execute(T parameter)
        {
            // The action runs through the dispatcher's background path, so it doesn't finish
            // before Execute returns.
            Mvx.Resolve<IDispatcher>().ToBackground(() => this._task(parameter));
        }

        /// <summary>
        /// Invoke the command with the specified parameter.
        /// This is implemented to satisfy the old style public ICommand interface.
        /// </summary>
        /// <param name="parameter">Argument must be of type T.</param>
        public virtual void Execute(object parameter)
        {
            this.Execute((T)parameter);
        }

        /// <summary>
        /// For testing use only. Not part of a public interface - not for real use.
        /// </summary>
        /// <param name="parameter">Argument passed to the task.</param>
        public void ExecuteInTesting(T parameter)
        {
            // Runs the action right away on the calling thread, without the dispatcher, so tests
            // can check its effects straight after.
            this._task(parameter);
        }
    }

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

        /// <summary>
        /// Commands that don't implement IRaiseCanExecuteChanged are ignored without error.
        /// </summary>
        public static void RaiseCanExecuteChangedCore(object command)
        {
            if (command is IRaiseCanExecuteChanged)
            {
                ((IRaiseCanExecuteChanged) command).RaiseCanExecuteChanged();
            }
        }

    }

    /// <summary>
    /// Command that handles tasks without parameters.
    /// </summary>
    public class Command : MvxCommandBase, IMusicCommand, ITestingCommand, System.Windows.Input.ICommand
    {
        private readonly Func<bool> _canExecute;
        private readonly Action _task;

        /// <summary>
        /// Create a command that has no arguments.
        /// </summary>
        /// <param name="task">Task to run on execution of command.</param>
        /// <param name="canExecute">Can be used to indicate state of command. Null means command is always enabled.</param>
        public Command(Action task, Func<bool> canExecute = null)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this._task = task;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Check to see if the command can currently be invoked.
        /// </summary>
        /// <returns>True is the command is currently invokable.</returns>
        public bool CanExecute()
        {
            return this._canExecute == null || this._canExecute();
        }

        /// <summary>
        /// Check to see if the command can currently be invoked.
        /// </summary>
        /// <param name="parameter">Argument is ignored.</param>
        /// <returns>True is the command is currently invokable.</returns>
        public bool CanExecute(object parameter)
        {
            return this.CanExecute();
        }

        /// <summary>
        /// Invoke the command with no parameter.
        /// </summary>
        public void Execute()
        {
            Mvx.Resolve<IDispatcher>().ToBackground(_task);
        }

        /// <summary>
        /// Invoke the command with no parameter.
        /// </summary>
        /// <param name="parameter">Argument is ignored.</param>
        public void Execute(object parameter)
        {
            this.Execute();
        }

        /// <summary>
        /// For testing use only. Not part of a public interface - not for real use.
        /// </summary>
        public void ExecuteInTesting()
        {
            this._task();
        }
    }

    public sealed class PremiumAsyncCommand : AsyncCommand
    {
        public PremiumAsyncCommand(Func<Task> task, Func<bool> canExecute = null) : base(task, canExecute)
        {
            
        }

        public override Task ExecuteAsync()
        {
            return System.Threading.Tasks.Task.Run(
                async () =>
                {
                    // The user's session is checked before each run. When the check fails the task
                    // is skipped and nothing is logged here; an exception from the check faults
                    // the returned task.
                    var premiumStatus =
                        await Cirrious.CrossCore.Mvx.Resolve<IUserConcurrency>().ValidateUserConcurrency().ConfigureAwait(false);
                    if (premiumStatus)
                    {
                        // The base class starts its own thread-pool task and logs failures from
                        // the task itself.
                        await base.ExecuteAsync().ConfigureAwait(false);
                    }
                });
        }
    }

    public class PremiumAsyncCommand<T> : AsyncCommand<T>
    {
        public PremiumAsyncCommand(Func<T, Task> task, Func<T, bool> canExecute = null) : base(task, canExecute)
        {
        }

        /// <summary>
        /// Overrides only ExecuteAsync; Execute(object) in the base class calls the task directly,
        /// so it skips this check.
        /// </summary>
        public override Task ExecuteAsync(T parameter)
        {
            return Task.Run(
                async () =>
                {
                    // The user's session is checked before each run. When the check fails the task
                    // is skipped; an exception from the check faults the returned task.
                    var premiumStatus =
                        await
                        Cirrious.CrossCore.Mvx.Resolve<IUserConcurrency>().ValidateUserConcurrency().ConfigureAwait(false);
                    if (premiumStatus)
                    {
                        await base.ExecuteAsync(parameter).ConfigureAwait(false);
                    }
                });
        }
    }
}
