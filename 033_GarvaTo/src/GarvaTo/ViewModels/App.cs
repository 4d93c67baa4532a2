/*
 * Sets up the MvvmCross application. Initialize gets a dependency register from the platform
 * subclass, runs its offline and common registrations, starts database initialisation, and
 * registers an AppStartup built from resolved services as the launch entry point. InitializeAsync
 * later starts error-log, account cleanup and play-queue prefetch work on background tasks. It
 * then replays analytics user events cached in application settings and clears them.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Startup;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using Nokia.Music.Types;
using MvvmCross = Cirrious.CrossCore.Mvx;

namespace GarvaTo.ViewModels
{
    #region App

    public abstract partial class App : MvxApplication
    {
        private readonly AutoResetEvent _initializationStarted = new AutoResetEvent(false);

        protected abstract IDependenciesRegister CreateDepenedenciesRegister();

        protected App()
        {
        }

        public override void Initialize()
        {
            // Both registration passes must complete before the first MvvmCross.Resolve below,
            // because those calls need the implementations to be registered.
            var dependenciesRegister = CreateDepenedenciesRegister();

            dependenciesRegister.RegisterForOffline();
            dependenciesRegister.RegisterCommon();
            
            // this is called here so we can ensure the database is initialised from a single place.
            MvvmCross.Resolve<IMusicDataContext>().InitialiseAsync();


            BuildAppStartupTask();
            // The services are resolved once here and handed to AppStartup, which MvvmCross uses
            // as the starting point when the app launches.
            RegisterAppStart(new AppStartup(MvvmCross.Resolve<IAppInitialisation>(),
                                            MvvmCross.Resolve<IDeepLinkNavigation>(),
                                            MvvmCross.Resolve<IPlayer>(),
                                            MvvmCross.Resolve<IApplicationSettings>(),
                                            MvvmCross.Resolve<IUrlDecoder>(),
                                            MvvmCross.Resolve<IClientDetails>()));
            Logger.Info(this, "Initialization finished.");
        }

        /// <summary>
        /// Loads the saved log level. For any value other than Disabled, it replaces the global
        /// Logger, so later messages go both to an in-memory logger at Debug and to a rolling
        /// logger at the saved level.
        /// </summary>
        private async Task CreatePostInitaliseTask()
        {
            var logLevel = await MvvmCross.Resolve<IEnhancedLoggingConfiguration>().LoadSavedLogLevelAsync().ConfigureAwait(false);
            if (logLevel != LogLevel.Disabled)
            {
                Logger.LoggerInstance = new MultiLogger(new MemoryLogger(LogLevel.Debug), new RollingLogger(logLevel, 500));
                Logger.Critical(this, "==================== Enhanced Logging Enabled ====================");
            }
            Logger.Info(this, "Checking configured logging level...");
        }

        /// <summary>
        /// Only the cached-event replay is awaited. The two Task.Run blocks are left running, so
        /// the caller does not wait for them and their exceptions do not reach it.
        /// </summary>
        public async Task InitializeAsync()
        {
            // don't await because we dont want to block the play queue initialisation
            Task.Run(async () =>
                {
                    MvvmCross.Resolve<IEnhancedLogging>();       // Need to resolve this otherwise it will hoover up the logs and presist them irrelevant of user settings
                    // Awaited so that account cleanup starts only after error-log processing has
                    // finished.
                    await MvvmCross.Resolve<IErrorLogProcessor>().InitialiseAsync().ConfigureAwait(false);
                    MvvmCross.Resolve<IAccountUpdatedCleanup>().Initialise();
                });

            // Pre-fetch MyMix play queue, this will not do anything if MyMix is already prefetched
            Task.Run(() => MvvmCross.Resolve<IInitiatePlayback>().PrefetchMyMix());

            // SendCachedUserHistoryEventsAsync contains no await, so it runs to completion
            // synchronously before this method returns.
            await SendCachedUserHistoryEventsAsync();
        }

        /// <summary>
        /// Copies each cached item into a UserEvent for the analytics engine; a throw is logged as
        /// a warning and the loop goes on. The setting is cleared afterwards whatever happened.
        /// With three events where the second throws, the first and third are sent, one warning is
        /// logged, and all three are removed.
        /// </summary>
        async private Task SendCachedUserHistoryEventsAsync()
        {
            var appSettings = MvvmCross.Resolve<IApplicationSettings>();
            // A null or empty list skips the block below, leaving the setting untouched and the
            // engine unresolved.
            var unsentUserHistoryEvent = appSettings.NotificationsUserHistoryEvents;

            /// Resolve the IAnalyticsEngine instance
            /// if there's any events in the list, process them
            /// Log a debug message for each item processed
            /// Log a warning message if an exception is thrown an item processed 

            if (unsentUserHistoryEvent != null && unsentUserHistoryEvent.Count > 0)
            {
                var analyticsEngine = MvvmCross.Resolve<IAnalyticsEngine>();
                foreach (var item in unsentUserHistoryEvent)
                {
                    try
                    {
                        analyticsEngine.Process(new UserEvent
                        {
                            Action = item.Action,
                            Target = item.Target,
                            JobRef = item.JobRef,
                            RunRef = item.RunRef,
                            DateTime = item.Timestamp
                        });
                        // The r specifier writes the timestamp in RFC1123 form; a null JobRef or
                        // RunRef is logged as the text null.
                        Logger.Debug(this, @"GCMNotifications - Sending user history event from preferences; Action: {0}, Target: {1}, JobRef: {2}, RunRef: {3}, DateTime: {4:r}",
                            item.Action.ToString(),
                            item.Target.ToString(),
                            item.JobRef ?? "null",
                            item.RunRef ?? "null",
                            item.Timestamp);
                    }
                    catch
                    {
                        Logger.Warning(this, @"Sending user history event (about GCM notification) failed; Action: {0}, Target: {1}, JobRef: {2}, RunRef: {3}, DateTime: {4:r}",
                            item.Action.ToString(),
                            item.Target.ToString(),
                            item.JobRef ?? "null",
                            item.RunRef ?? "null",
                            item.Timestamp);
                    }
                }
                // Clean up by removing processed items
                appSettings.NotificationsUserHistoryEvents = null;
            }
        }         
    }

    #endregion
}
