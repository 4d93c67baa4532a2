/*
 * Starts an analytics session for the client when its session is inactive, all under the client
 * data lock. It builds a session-start event from the start data, hands it to the session, saves
 * client data and logs the event, then logs a one-off upgrade event if migration left one pending.
 * Afterwards a JSONAnalytics built from the event container's JSON is queued for a cache write
 * before the container's events are cleared. A send to all clients is queued when the start data
 * asks for it.
 */
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;
using Nokia.InAppAnalytics.Internal.Settings.Migration;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks
{
    /// <summary>
    /// This class handles the SessionStart event
    /// </summary>
    internal class TaskSessionStart : TaskAnalyticsSynchronous
    {
        #region Member Variables

        /// <summary>
        /// Represents the event that has triggered this task
        /// </summary>
        private readonly AnalyticsAsyncStartData startData;

        #endregion

        /// <summary>
        /// Creates a new TaskSessionStart object.
        /// </summary>
        /// <param name="analytics">Class instance that owns this task.</param>
        /// <param name="startData">AnalyticsAsyncStartData object with event parameters</param>
        public TaskSessionStart(Analytics analytics, AnalyticsAsyncStartData startData)
            : base(analytics, TaskType.SessionStart)
        {
            this.startData = startData;
        }

        #region Protected Methods

        /// <summary>
        /// Start a session
        /// </summary>
        protected override void PerformTask()
        {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());

            // Access the client information object
            ClientData clientData = Analytics.Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                AnalyticsAsyncStartData data = startData;

                LoggingManager.Info(LogCategory.Tasks, "session for key: {0} is in state: {1}", clientData.Info.ClientKey, clientData.Session.State);

                // Any state other than Inactive counts as started, so a repeated start request
                // only logs a warning and creates no event.
                if (clientData.Session.State != ClientDataSession.SessionState.Inactive)
                {
                    LoggingManager.Warn("Session is already started -> nothing to do");
                }
                else
                {
                    // Built without parameters, so it gets an empty container and the current
                    // time. Client and internal data from the start data are then appended, each
                    // under its own type.
                    AnalyticsEventData sessionEvent = new AnalyticsEventData(InternalEventType.SessionStartEvent, data.ScreenName, data.EventName);
                    sessionEvent.Parameters.AppendData(data.Parameters.ClientCustomParameterData, CustomParameterType.Client);
                    sessionEvent.Parameters.AppendData(data.Parameters.InternalCustomParameterData, CustomParameterType.Internal);

                    // With logging disabled, the caller's names are replaced and the session is
                    // recorded as "primaryUsage" for both screen and event. These setters run the
                    // same name validation as the constructor.
                    if (!Analytics.LoggingEnabled)
                    {
                        LoggingManager.Info(LogCategory.Tasks, "starting primary data session for key: {0}", clientData.Info.ClientKey);
                        sessionEvent.ScreenName = "primaryUsage";
                        sessionEvent.EventName = "primaryUsage";
                    }
                    else
                    {
                        LoggingManager.Info(LogCategory.Tasks, "session is normal session - screen: {0}, event: {1}", sessionEvent.ScreenName, sessionEvent.EventName);
                    }

                    clientData.OverTheAirConfig.HasOTAConfigBeenRequestedInThisSession = false;

                    // Logs the START EVENT and update the new state
                    clientData.Session.HandleSessionBeginning(sessionEvent);

                    // Saved after the session state changes and before the start event is logged.
                    clientData.Save();

                    Analytics.LogEventSync(sessionEvent);

                    // Data migration
                    if (MigrationManager.HasUpgradeEventPending)
                    {
                        string message = MigrationManager.UpgradeEventMessage;

                        LoggingManager.Info(LogCategory.Tasks, "Capturing upgrade mesage: " + message);

                        AnalyticsEventData upgradeEvent = new AnalyticsEventData(InternalEventType.ActivityEvent, "apiUpgraded", message);
                        Analytics.LogEventSync(upgradeEvent);

                        // Cleared only after the upgrade event was logged, so the message is
                        // captured once.
                        MigrationManager.HasUpgradeEventPending = false;
                    }

                    // Make sure the event json is getting written to the database before
                    // the events are cleared.
                    Analytics.WorkQueue.QueueWorkerCacheWrite(new JSONAnalytics(clientData.EventContainer.Json));
                    clientData.EventContainer.ClearAllEvents();

                    // Checked only on this path; an already started session never triggers a send
                    // here.
                    if (startData.SendSessionStart)
                    {
                        Analytics.QueueDataSend(Analytics.SendType.BroadcastSendToAllClients);
                    }
                }
            }

            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }

        #endregion
    }
}
