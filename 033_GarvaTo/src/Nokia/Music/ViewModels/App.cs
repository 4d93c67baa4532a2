/*
 * Bootstraps the MvvmCross application. Initialize asks the concrete subclass for a dependency
 * register, registers offline and then common services, builds the start-up task, and registers
 * AppStartup as the launch step. The static helpers start error logging and analytics on
 * thread-pool threads. ApplyConfiguredLogLevelAsync replaces the global logger when a saved level
 * other than None is found.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Nokia.Music.Features;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.Diagnostics;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Cirrious.MvvmCross.Plugins.Visibility;
using Nokia.Music.Features.UserHistory;

namespace Nokia.Music.ViewModels
{
    public abstract partial class App : MvxApplication
    {
        /// <summary>
        /// Signalled when the start-up work begins (App.Startup.cs); it starts non-signalled.
        /// </summary>
        private readonly AutoResetEvent _initializationStarted = new AutoResetEvent(initialState: false);

        protected App()
        {
        }

        /// <summary>
        /// Each concrete subclass supplies its own register, and Initialize calls this before
        /// anything is registered.
        /// </summary>
        protected abstract IDependenciesRegister CreateDepenedenciesRegister();

        public override void Initialize()
        {
            Logger.Info(this, "Initializing the client");

            IDependenciesRegister dependenciesRegister = this.CreateDepenedenciesRegister();

            // Both sets of registrations finish before the start-up task is built and AppStartup
            // is registered below.
            dependenciesRegister.RegisterForOffline();
            dependenciesRegister.RegisterCommon();

            this.BuildAppStartupTask();
            this.RegisterAppStart(new AppStartup());

            Logger.Info(this, "Initialization finished.");
        }

        /// <summary>
        /// Starts the error log processor on a background thread.
        /// </summary>
        private static Task InitializeErrorLoggingAsync()
        {
            // Task.Run keeps both resolves off the caller's thread, and any failure surfaces only
            // through the returned task.
            return Task.Run(async () =>
            {
                // The resolved instance is discarded; only the resolution itself happens before
                // the processor initialises.
                Mvx.Resolve<IEnhancedLogging>();

                await Mvx.Resolve<IErrorLogProcessor>().InitialiseAsync().ConfigureAwait(false);
            });
        }

        /// <summary>
        /// Starts the analytics engine on a background thread and registers the analytic listeners.
        /// </summary>
        private static Task InitializeAnalyticsAsync()
        {
            return Task.Run(async () =>
            {
                await Mvx.Resolve<IAnalyticsEngine>().InitialiseAsync();

                // The direct cast throws InvalidCastException if IUserAnalytics resolves to
                // anything other than UserAnalytics, which provides RegisterEventGenerator.
                UserAnalytics userAnalytics = (UserAnalytics)Mvx.Resolve<IUserAnalytics>();

                // register analytic listeners
                if (Mvx.CanResolve<Nokia.Music.Features.Player.IPlayerAnalytics>())
                {
                    // Player analytics are optional and are registered as an event generator only
                    // when the container can resolve them.
                    userAnalytics.RegisterEventGenerator(Mvx.Resolve<Nokia.Music.Features.Player.IPlayerAnalytics>());
                }
            });
        }

        /// <summary>
        /// Loads the saved log level and enables enhanced logging when one is configured.
        /// </summary>
        private async Task ApplyConfiguredLogLevelAsync()
        {
            Logger.Info(this, "Checking configured logging level...");

            LogLevel logLevel = await Mvx.Resolve<IEnhancedLoggingConfiguration>().LoadSavedLogLevelAsync().ConfigureAwait(false);

            // With LogLevel.None, the existing logger stays in place.
            if (logLevel != LogLevel.None)
            {
                Logger.Info(this, "Log level is {0}", logLevel);
                // Replacing the static Logger.LoggerInstance redirects every later Logger call.
                // The memory logger gets Debug and the rolling logger gets the saved level, so the
                // two can filter differently.
                Logger.LoggerInstance = new MultiLogger(new ILogger[] { new MemoryLogger(LogLevel.Debug), new RollingLogger(logLevel, 500) });
                Logger.Critical(this, "==================== Enhanced Logging Enabled ====================");
            }
        }
    }
}
