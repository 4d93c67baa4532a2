/*
 * Keeps the running application's fixed identity and its current session id, and adds them as
 * custom parameters to outgoing envelopes and events. The handlers store values under the
 * controller lock inherited from DataSubordinate, and the Augment methods read them when the web
 * thread packs data. The fixed properties are taken once: the first valid ClientInfo passed in
 * stays until ClearForTestCode resets it.
 */
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics.Internal.Data.Global
{
    /// <summary>
    /// Global data to hold application info details.
    /// </summary>
    [DataContract]
    internal class GlobalDataApplicationInfo : DataSubordinate
    {
        #region Local variables

        // Store application fixed properties
        private ClientInfo appFixedProperties = new ClientInfo();

        // Store current application session id
        private string appSessionId = string.Empty; 
        
        #endregion

        #region Constructor
        public GlobalDataApplicationInfo(DataController controller) : base(controller) { }
        #endregion

        #region Public Methods 

        /// <summary>
        /// Replaces the stored info only while the current one is not valid; for example, after a
        /// call with key, name and version all set, later calls are ignored. The reference is
        /// stored as given, not copied.
        /// </summary>
        public void HandleParentAppInitialized(ClientInfo appClientInfo)
        {
            lock (this.ControllerLock)
            {
                // Update fixed app properties
                if (!appFixedProperties.IsValid)
                {
                    appFixedProperties = appClientInfo;
                }
            }
        }

        /// <summary>
        /// Overwrites without any check; passing an empty or null id stops
        /// AugmentWithAppSessionProperties from adding the session parameter.
        /// </summary>
        public void HandleParentAppSessionIdChanged(string sessionId)
        {
            LoggingManager.InfoEntry(LogCategory.GlobalData, "App sessionID: {0}, was: {1}", sessionId, appSessionId);
            lock (this.ControllerLock)
            {
                // Store new session id
                appSessionId = sessionId;
            }
            LoggingManager.InfoExit(LogCategory.GlobalData, "App sessionID: {0}", sessionId);
        }

        // Used by web thread for packing envelope properties
        public void AugmentWithAppFixedProperties(JSONAnalyticsEnvelope envelope)
        {
            // FixedProperties returns the shared instance, so a clone gives the static overload
            // its own copy of the four values.
            ClientInfo localCopy = this.FixedProperties.Clone();

            AugmentWithAppFixedProperties(envelope, localCopy);
        }

        /// <summary>
        /// Adds the three app parameters only when key, name and version are all present; otherwise
        /// the envelope is left unchanged and only a log line is written.
        /// </summary>
        public static void AugmentWithAppFixedProperties(JSONAnalyticsEnvelope envelope, ClientInfo appInfo)
        {
            LoggingManager.InfoEntry(LogCategory.GlobalData, "Trying to add app details to MW client ({0} / {1}) envelope - appKey: {2}, appVer: {3}, appName: {4}, props are valid: {5}",
                                     envelope.Header.ApplicationKey, envelope.CommonFields.ClientName, 
                                     appInfo.Key, appInfo.Version, appInfo.Name, appInfo.IsValid);

            // Add only if we have all the info
            if (appInfo.IsValid)
            {
                envelope.CustomParameters["aac.domain.app.key"] = appInfo.Key;
                envelope.CustomParameters["aac.domain.app.version"] = appInfo.Version;
                envelope.CustomParameters["aac.domain.app.name"] = appInfo.Name;
            }
            else
            {
                LoggingManager.Info(LogCategory.GlobalData, "Don't have any app info yet...");
            }
            LoggingManager.InfoExit(LogCategory.GlobalData, string.Empty);
        }

        // Used by web thread for packing event properties
        public void AugmentWithAppSessionProperties(AnalyticsEventData eventData)
        {
            // The session id is read under the same lock its writer takes, so it cannot change
            // between the empty check and the assignment.
            lock (this.ControllerLock)
            {
                if (!string.IsNullOrEmpty(appSessionId))
                {
                    // Add the parameter as an internal one
                    eventData.Parameters["aac.domain.app.session.id", CustomParameterType.Internal] = appSessionId;
                }
            }
        }

        #endregion

        #region Properties

        [IgnoreDataMember]
        public ClientInfo FixedProperties
        {
            get 
            {
                ClientInfo localCopy;
                // Returns the stored reference itself, not a copy; a caller that changes it
                // changes the shared state.
                lock (this.ControllerLock)
                {
                    localCopy = this.appFixedProperties;
                }

                return localCopy;
            }
        }

        #endregion

        #region For unit testing 

        public override void ClearForTestCode()
        {
            // Clear framework
            base.ClearForTestCode();

            // Clear classes own variables
            lock (this.ControllerLock)
            {
                // Resetting to an empty ClientInfo makes it invalid again, so the next
                // HandleParentAppInitialized call is accepted; the session id keeps its value.
                this.appFixedProperties = new ClientInfo();
            }
        }
        #endregion
    }
}
