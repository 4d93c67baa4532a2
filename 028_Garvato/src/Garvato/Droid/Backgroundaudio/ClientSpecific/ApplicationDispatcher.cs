namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Threading.Tasks;
	using Cirrious.CrossCore;
	using Cirrious.CrossCore.Core;
	using GarvaTo.Features;
	using GarvaTo.Features.Errors;
	using GarvaTo.Features.Utilities.Logging;

	public sealed class ApplicationDispatcher : MvxMainThreadDispatchingObject, IDispatcher
	{
		// This dispatcher should only be used to call work that is intensive to be carried
		// out on the main thread. Work that can run on the UI thread should be run using
		// the dispatcher that comes from CrossCore (MvxMainThreadDispatchingObject) as this
		// runs all work on the main thread (some work may not require this though!)
        public async void ToBackground(System.Action task)
        {
            try
            {
	            // ConfigureAwait(false) lets the catch run on a pool thread.
	            await Task.Run(task).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                this.Log(ex);
            }
        }

		/// <summary>
		/// The task is already running. Task.Run only moves the await and logging off the calling
		/// thread.
		/// </summary>
		public async void ToBackground(Task task)
		{
		    await Task.Run(async () => {
			    try
			    {
				    await task.ConfigureAwait(false);
			    }
			    catch (Exception ex)
			    {
			        this.Log(ex);
			    }
			    return;
            }).ConfigureAwait(false);
		}

		public async void ToBackground(Func<Task> task)
		{
            await Task.Run(async () =>
            {
                try
                {
                    await task.Invoke();
                }
                catch (Exception ex)
                {
                    this.Log(ex);
                }
                return;
            });
		}

        public async void ToUi(System.Action action)
        {
            // Returns to the caller without waiting for the action.
            await ToUiAsync (action).ConfigureAwait (false);
        }

		public void ToUi(Func<Task> task)
		{
			this.InvokeOnMainThread(async () =>
			{
	            try
	            {
		            await task.Invoke();
				}
				catch (Exception ex)
				{
					this.Log(ex);
				}
			});
		}

		/// <summary>
		/// Used to make sure the synchronous section within a block is run on the UI
		/// thread to avoid UI freeze
		/// </summary>
		public async Task ToUiAsync(System.Action action)
		{
			// Completes with true when the action ran and false when it threw, so awaiting it
			// never throws from the action.
			var taskCompletionSource = new TaskCompletionSource<bool>();

			this.InvokeOnMainThread(() => {
				try
				{
					action();
					taskCompletionSource.SetResult(true);
				}
                catch (Exception ex)
                {
                    this.Log(ex);
					taskCompletionSource.SetResult(false);
                }
			});

			await taskCompletionSource.Task;
		}

        public async void ToUiLazy(System.Action action)
        {
            await ToUiAsync(action).ConfigureAwait(false);
        }

		public async Task ToUiLazyAsync(System.Action action)
		{
            await ToUiAsync(action).ConfigureAwait(false);
        }

		/// <summary>
		/// Unlike ToUi(Func&lt;Task&gt;), exceptions from the action are not caught here.
		/// </summary>
		public void ToUiLazy(Func<Task> action)
		{
			this.InvokeOnMainThread(async () =>
			{
				await action();
			});
		}

		public Task ToUiLazyAsync(Func<Task> action)
		{
			this.InvokeOnMainThread(async () =>
			{
                await action();
            });

            // Returns an already-completed task; it does not wait for the action to start or
            // finish.
            return Task.Delay(0);
		}

        /// <summary>
        /// task() runs on the caller, so anything it throws before its first await reaches the
        /// caller.
        /// </summary>
        public void Wrap(Func<Task> task) { Wrap(task()); }

        public async void Wrap(Task task)
        {
            try
            {
                await task;
            }
            catch(Exception ex)
            {
                Log(ex);
            }
        }

        private void Log(Exception ex, [CallerMemberName] string caller = null)
        {
            Logger.Debug(this, "Exception caught during ApplicationDispatcher (mode {0}): {1}", caller, ex.Message);

            // Tags the entry with the calling member name under the key "mode".
            Mvx.Resolve<IErrorLogStore>().LogAsync(ex, ErrorCategory.Ios, false, new System.Collections.Generic.KeyValuePair<string, string>("mode", caller));
        }
    }
}
