namespace Nokia.Music.Droid.Backgroundaudio.ClientSpecific
{
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using Cirrious.CrossCore;
    using Cirrious.CrossCore.Core;
    using Cirrious.CrossCore.Exceptions;
    using Features;
    using Features.Errors;
    using Features.Utilities.Logging;

    /// <summary>
    /// The application dispatcher.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Due to lots of dependencies.")]
    public sealed class ApplicationDispatcher : MvxMainThreadDispatchingObject, IDispatcher
    {
        /// <summary>
        /// Executes the <paramref name="task"/> on a background thread.
        /// </summary>
        /// <param name="task">
        /// The code to execute on background thread.
        /// </param>
        public async void ToBackground(System.Action task)
        {
            try
            {
                // Exceptions thrown by the action come back through this await and are logged; as
                // the method is async void, the caller cannot observe completion or failure.
                await Task.Run(task).ConfigureAwait(false);
            }
            catch (System.Exception caught)
            {
                this.Log(caught);
            }
        }

        /// <summary>
        /// Executes the <paramref name="task"/> on a background thread.
        /// </summary>
        /// <param name="task">
        /// The code to execute on background thread.
        /// </param>
        public async void ToBackground(Task task)
        {
            // The caller created the task, so its work has already started; Task.Run only decides
            // where the await and the logging take place.
            await Task.Run(async () =>
            {
                try
                {
                    await task.ConfigureAwait(false);
                }
                catch (System.Exception e)
                {
                    this.Log(e);
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Executes the <paramref name="task"/> on a background thread.
        /// </summary>
        /// <param name="task">
        /// The code to execute on background thread.
        /// </param>
        public async void ToBackground(System.Func<Task> task)
        {
            // ReSharper disable once ConsiderUsingConfigureAwait
            await Task.Run(async () =>
            {
                try
                {
                    // ReSharper disable once ConsiderUsingConfigureAwait
                    await task.Invoke();
                }
                catch (System.Exception e)
                {
                    this.Log(e);
                }
            });
        }

        /// <summary>
        /// Dispatches the <paramref name="action"/> to UI thread
        /// asynchronously.
        /// </summary>
        /// <param name="action">
        /// The action to execute on UI thread.
        /// </param>
        public async void ToUi(System.Action action)
        {
            // ToUiAsync logs failures itself, so this await does not throw for a failing action.
            await this.ToUiAsync(action).ConfigureAwait(false);
        }

        /// <summary>
        /// Dispatches the <paramref name="task"/> to UI thread as a fire and forget.
        /// </summary>
        /// <param name="task">
        /// The code to execute on UI thread.
        /// </param>
        public void ToUi(System.Func<Task> task)
        {
            // The try sits inside the lambda so that failures on the main thread are logged rather
            // than reaching its synchronization context.
            this.InvokeOnMainThread(async () =>
            {
                try
                {
                    // ReSharper disable once ConsiderUsingConfigureAwait
                    await task.Invoke();
                }
                catch (System.Exception caught)
                {
                    this.Log(caught);
                }
            });
        }

        /// <summary>
        /// Dispatches the <paramref name="action"/> to UI thread
        /// asynchronously.
        /// </summary>
        /// <param name="action">
        /// The action to execute on UI thread.
        /// </param>
        /// <returns>
        /// The task.
        /// </returns>
        public async Task ToUiAsync(System.Action action)
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();
            // The action runs later on the main thread, so the returned task finishes only once it
            // has run there.
            this.InvokeOnMainThread(() =>
            {
                try
                {
                    action();
                    // Both paths must complete the source; if neither did, the await below would
                    // never finish and the caller would hang.
                    taskCompletionSource.SetResult(true);
                }
                catch (System.Exception caught)
                {
                    this.Log(caught, "ToUiAsync");
                    // Completing the source with false, rather than setting an exception, keeps
                    // the await below from ever throwing, so callers of this method never see the
                    // action's failure, only the log entry.
                    taskCompletionSource.SetResult(false);
                }
            });
            // ReSharper disable once ConsiderUsingConfigureAwait
            await taskCompletionSource.Task;
        }

        /// <summary>
        /// Dispatches the <paramref name="action"/> to UI thread
        /// asynchronously.
        /// </summary>
        /// <param name="action">
        /// The action to execute on UI thread.
        /// </param>
        public async void ToUiLazy(System.Action action)
        {
            await this.ToUiAsync(action).ConfigureAwait(false);
        }

        /// <summary>
        /// Dispatches the <paramref name="action"/> to UI thread
        /// asynchronously.
        /// </summary>
        /// <param name="action">
        /// The action to execute on UI thread.
        /// </param>
        /// <returns>
        /// The task.
        /// </returns>
        public async Task ToUiLazyAsync(System.Action action)
        {
            await this.ToUiAsync(action).ConfigureAwait(false);
        }

        /// <summary>
        /// Dispatches the <paramref name="action"/> to UI thread as a fire and forget.
        /// The diffrerence with ToUi is it doesn't catch the exception thrown during the call.
        /// </summary>
        /// <param name="action">
        /// The code to execute on UI thread.
        /// </param>
        public void ToUiLazy(System.Func<Task> action)
        {
            // Nothing catches here, so a failure of the action escapes to the UI thread's
            // synchronization context.
            this.InvokeOnMainThread(async () =>
            {
                // ReSharper disable once ConsiderUsingConfigureAwait
                await action.Invoke();
            });
        }

        /// <summary>
        /// Dispatches the <paramref name="action"/> to UI thread as a fire and forget.
        /// The diffrerence with ToUiAsync is it doesn't catch the exception thrown during the call.
        /// </summary>
        /// <param name="action">
        /// The code to execute on UI thread.
        /// </param>
        /// <returns>
        /// The task.
        /// </returns>
        public Task ToUiLazyAsync(System.Func<Task> action)
        {
            // The async lambda becomes an async void delegate, so an exception from the action
            // escapes to the UI thread's synchronization context instead of reaching the caller.
            this.InvokeOnMainThread(async () =>
            {
                // ReSharper disable once ConsiderUsingConfigureAwait
                await action.Invoke();
            });
            // The returned task is already complete, so awaiting it does not wait for the action
            // to start or finish on the UI thread.
            return Task.Delay(0);
        }

        /// <summary>
        /// The wrap.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        public void Wrap(System.Func<Task> task)
        {
            // Invoking on the calling thread runs the delegate up to its first await there; a
            // delegate that throws before returning a task throws out of this method, not into the
            // log.
            this.Wrap(task.Invoke());
        }

        /// <summary>
        /// The wrap.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        public async void Wrap(Task task)
        {
            // Being async void, this method returns to the caller at the first incomplete await,
            // and failures are only logged.
            try
            {
                // ReSharper disable once ConsiderUsingConfigureAwait
                await task;
            }
            catch (System.Exception e)
            {
                this.Log(e, "Wrap");
            }
        }

        /// <summary>
        /// The log.
        /// </summary>
        /// <param name="ex">
        /// The ex.
        /// </param>
        /// <param name="caller">
        /// The caller.
        /// </param>
        private void Log(System.Exception ex, [System.Runtime.CompilerServices.CallerMemberName]string caller = null)
        {
            // When no name is passed, caller is filled with the calling member name, such as
            // "ToBackground", and is also sent as the "mode" value below.
            Logger.Debug(this, "Exception caught during ApplicationDispatcher (mode {0}): {1}", caller, ex.Message);
            var errorLogStore = Mvx.Resolve<IErrorLogStore>();
            // The returned task is not awaited, so logging runs on without this method waiting for
            // it.
            errorLogStore.LogAsync(ex, ErrorCategory.UnknownException, false, new[] { new System.Collections.Generic.KeyValuePair<string, string>("mode", caller) });
        }
    }
}
