/*
 * Routes work between the UI thread and the thread pool, and raises a Tick event about once a
 * second. ToUi and ToUiLazy put actions onto the window's CoreDispatcher, which is held in a
 * static field shared by all instances. ToBackground runs async work on the Windows thread pool
 * without waiting for it. ToUi, ToUiLazy and ToBackground each catch exceptions, write them to the
 * logger and the injected exception logger, and do not rethrow them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.System.Threading;
using ThreadPool = Windows.System.Threading.ThreadPool;
using Windows.UI.Core;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Errors;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
	internal sealed class ApplicationDispatcher : IDispatcher
	{
		public ApplicationDispatcher()
		{
			// StartTimer is async void, so it returns at its first await and the constructor
			// continues while the loop keeps running.
			this.StartTimer();

			// The field is static, so every instance shares whichever dispatcher was read last.
			_dispatcher = Windows.UI.Xaml.Window.Current.Dispatcher;
		}

		public event DispatchTick Tick;
		
		[Inject]
		public IExceptionLogger ErrorLoggingService { private get; set; }

		private static CoreDispatcher Dispatcher
		{
			get
			{
				// Reads the current window's dispatcher if the static field is still null.
				return _dispatcher ?? (_dispatcher = Windows.UI.Xaml.Window.Current.Dispatcher);
			}
		}

		public async Task ToUi(Action action)
		{
			try
			{
				// Check for UI-Synchronization of our thread
				if (Dispatcher.HasThreadAccess)
				{
					// If the action was invoked from the GUI-Thread - immediately invoke it
					action();
				}
				else
				{
					// RunAsync will always (re)queue an operation
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(action));
				}
			}
			catch (Exception exception)
			{
				Logger.Error(this, "Exception caught during IDispatcher.ToUi(): {0}", exception.Message);
				ErrorLoggingService.LogException(exception);
			}
		}

        public async Task ToUiLazy(Action action)
        {
            // Always queues at Low priority, even when called on the UI thread, so the action
            // waits behind pending Normal-priority work.
            await Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Low, new DispatchedHandler(action));
                    }
                    catch (Exception exception)
                    {
                        Logger.Error(this, "Exception caught during Iawait Dispatcher.ToUiLazy(): {0}", exception.Message);
                        ErrorLoggingService.LogException(exception);
                    }
                });
        }
		public void ToBackground(Func<Task> func)
		{
			ToBackground(func, false);
		}

		public void ToBackground(Func<Task> func, bool highPriority)
		{
			// This ensures an operation will be queued for execution even when the thread pool is under load
			WorkItemPriority priority = highPriority ? WorkItemPriority.High : WorkItemPriority.Normal;

			// The IAsyncAction returned by RunAsync is not awaited, so the caller returns at once
			// and never sees how func ends.
			ThreadPool.RunAsync(async x =>
			{
				try
				{
					// Exceptions from func, whether thrown synchronously or through its task,
					// reach the catch below.
					await func().ConfigureAwait(false);
				}
				catch (Exception exception)
				{
					Logger.Error(this, "Exception caught during IDispatcher.ToBackground(): {0}", exception.Message);
					ErrorLoggingService.LogException(exception);
				}
			}, priority);
		}

		public void Stop()
		{
			// Only ends the loop at its next check, so a tick already waiting on its delay still
			// fires once.
			_timerIsRunning = false;
		}

		private async void StartTimer()
		{
			while (_timerIsRunning)
			{
				// ConfigureAwait(false) lets Tick handlers run on a thread-pool thread, so
				// handlers that touch the UI need ToUi.
				await Task.Delay(TimeSpan.FromSeconds(1)).ConfigureAwait(false);
				if (this.Tick != null)
				{
					this.Tick();
				}
			}
		}

		private static Windows.UI.Core.CoreDispatcher _dispatcher = null;

		private bool _timerIsRunning = true;
	}
}
