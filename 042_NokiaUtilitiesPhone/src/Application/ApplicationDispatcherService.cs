namespace Nokia.Utilities.Phone.Application
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using Microsoft.Phone.Shell;
    using Nokia.Utilities.Exceptions;
    using Nokia.Utilities.Logging;

    /// <summary>
    /// The application's dispatcher and life-cycle service. Registered as an application lifetime object, it
    /// forwards the phone's activation, deactivation and closing to IApplicationState listeners, writes
    /// exceptions nobody handled to the exception log, and moves work between the UI thread and the thread
    /// pool. Tick fires on the UI thread every TickInterval while anybody listens.
    /// </summary>
    public class ApplicationDispatcherService : ApplicationState, IApplicationDispatcherService, IApplicationService
    {
        public static readonly TimeSpan TickInterval = TimeSpan.FromMilliseconds(500);

        private readonly object tickLock = new object();
        private EventHandler tick;
        private DispatcherTimer timer;
        private PhoneApplicationService phoneService;

        /// <summary>Gets or sets the log that unhandled exceptions and failed background work are written to.</summary>
        public IExceptionLog ExceptionLog { get; set; }

        public event EventHandler Tick
        {
            add
            {
                lock (this.tickLock)
                {
                    this.tick += value;
                }

                this.UiDispatch(this.UpdateTimer);
            }

            remove
            {
                lock (this.tickLock)
                {
                    this.tick -= value;
                }

                this.UiDispatch(this.UpdateTimer);
            }
        }

        private static Dispatcher Dispatcher
        {
            get { return Deployment.Current.Dispatcher; }
        }

        public void StartService(ApplicationServiceContext context)
        {
            if (Application.Current != null)
            {
                Application.Current.UnhandledException += this.OnUnhandledException;
            }

            this.phoneService = PhoneApplicationService.Current;
            if (this.phoneService != null)
            {
                this.phoneService.Activated += this.OnActivated;
                this.phoneService.Deactivated += this.OnDeactivated;
                this.phoneService.Closing += this.OnClosing;
            }
        }

        public void StopService()
        {
            if (Application.Current != null)
            {
                Application.Current.UnhandledException -= this.OnUnhandledException;
            }

            if (this.phoneService != null)
            {
                this.phoneService.Activated -= this.OnActivated;
                this.phoneService.Deactivated -= this.OnDeactivated;
                this.phoneService.Closing -= this.OnClosing;
                this.phoneService = null;
            }

            if (this.timer != null)
            {
                this.timer.Stop();
            }
        }

        public void ThreadPoolDispatch(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            Task.Run(action).ContinueWith(t => this.LogFailure(t.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
        }

        public void UiDispatch(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            if (Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.BeginInvoke(action);
            }
        }

        public Task UiDispatchAsync(Func<Task> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            var done = new TaskCompletionSource<bool>();
            this.UiDispatch(async () =>
            {
                try
                {
                    await action();
                    done.TrySetResult(true);
                }
                catch (Exception e)
                {
                    done.TrySetException(e);
                }
            });

            return done.Task;
        }

        public void UiLazyDispatch(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            Dispatcher.BeginInvoke(action);
        }

        private void UpdateTimer()
        {
            bool listened;
            lock (this.tickLock)
            {
                listened = this.tick != null;
            }

            if (listened && this.timer == null)
            {
                this.timer = new DispatcherTimer { Interval = TickInterval };
                this.timer.Tick += this.OnTimerTick;
            }

            if (this.timer == null)
            {
                return;
            }

            if (listened && !this.timer.IsEnabled)
            {
                this.timer.Start();
            }
            else if (!listened && this.timer.IsEnabled)
            {
                this.timer.Stop();
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            EventHandler handler;
            lock (this.tickLock)
            {
                handler = this.tick;
            }

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnActivated(object sender, ActivatedEventArgs e)
        {
            this.TriggerActivated(new ApplicationStateActivateEventArgs(!e.IsApplicationInstancePreserved));
        }

        private void OnDeactivated(object sender, DeactivatedEventArgs e)
        {
            this.TriggerDeactivated();
        }

        private void OnClosing(object sender, ClosingEventArgs e)
        {
            this.TriggerClosing();
        }

        private void OnUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            this.LogFailure(e.ExceptionObject);
        }

        private void LogFailure(Exception exception)
        {
            Logger.Error(this, "Unhandled exception: {0}", exception);
            var log = this.ExceptionLog;
            if (log != null)
            {
                log.LogException(exception);
            }
        }
    }
}
