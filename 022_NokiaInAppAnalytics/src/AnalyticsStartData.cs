using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Validation;

namespace Nokia.InAppAnalytics
{
    /// <summary>
    /// Container class for data to start an analytics session
    /// </summary>
    public class AnalyticsStartData
    {
        // Private member variables
        private string screenName;

        /// <summary>
        /// Constructor for AnalyticsStartData
        /// </summary>
        /// <param name="screenName">The name of the screen where the session is started</param>
        /// <param name="parameters">Optional custom parameters</param>
        public AnalyticsStartData(string screenName, AnalyticsCustomParameters parameters = null)
        {
            // Screen name validation runs in the setter, so an invalid name makes the constructor
            // throw.
            ScreenName = screenName;
            // Defaults to sending the session start; only internal code can turn it off.
            SendSessionStart = true;
            Parameters = new AnalyticsCustomParameters();

            // Only the client parameters are copied, and they are revalidated; internal parameters
            // are never carried over.
            if (parameters != null)
            {
                // Append all custom parameters of client type.
                Parameters.AppendData(parameters.ClientCustomParameterData, CustomParameterType.Client);
            }
        }

        /// <summary>
        /// Gets or sets the name of the screen (or other logical entity corresponding to it) where the session is started.
        /// </summary>
        public string ScreenName
        {
            get
            {
                return this.screenName;
            }
            set
            {
                // Check value
                ApiStringValidation.Validate(ref value, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);

                // Store given value
                this.screenName = value;
            }
        }

        /// <summary>
        /// Custom parameters for the analytics session
        /// </summary>
        public AnalyticsCustomParameters Parameters { get; set; }

        /// <summary>
        /// If true, session start event(s) will be sent to the server side. If false, the call is
        /// only used to do screen name association for apps that do not count as new sessions otherwise.
        /// </summary>
        internal bool SendSessionStart { get; set; }

        /// <summary>
        /// Configures the way AA SDK collects and verifies diagnostics data prior to upload.
        /// </summary>
        public class AnalyticsDiagnostics
        {
            // Private member variables with default values
            private bool tracingEnabled;

            /// <summary>
            /// The internal constructor means only library code can create instances.
            /// </summary>
            internal AnalyticsDiagnostics()
            {
                TracingEnabled = false;
            }

            /// <summary>
            /// Configures if parser statistics and traces are collected during analytics session and uploaded to AA backend.
            /// </summary>
            public bool TracingEnabled
            {
                get { return this.tracingEnabled; }
                set { this.tracingEnabled = value; }
            }
        }
    }

    /// <summary>
    /// Internal class for asynchronous session start that is handled within AA web thread
    /// </summary>
    internal partial class AnalyticsAsyncStartData : AnalyticsStartData
    {
        // Private member variables
        private string eventName;

        /// <summary>
        /// Constructor for AnalyticsAsyncStartData
        /// </summary>
        /// <param name="screenName">The name of the screen where the session is started.</param>
        /// <param name="eventName">The name of the event.</param>
        /// <param name="parameters">Optional custom parameters.</param>
        public AnalyticsAsyncStartData(string screenName, string eventName, AnalyticsCustomParameters parameters = null)
            :base(screenName, parameters)
        {
            // An invalid event name throws after the base constructor has already validated the
            // screen name and copied the parameters.
            EventName = eventName;
        }

        /// <summary>
        /// Constructor for AnalyticsAsyncStartData
        /// </summary>
        /// <param name="eventName">The event name.</param>
        /// <param name="startData">The start data.</param>
        public AnalyticsAsyncStartData(string eventName, AnalyticsStartData startData)
            : base(startData.ScreenName, startData.Parameters)
        {
            // The parameters are copied again through the base constructor, so later changes to
            // startData.Parameters are not seen here.
            EventName = eventName;
            // Carried over explicitly because the base constructor always resets it to true.
            SendSessionStart = startData.SendSessionStart;
        }

        /// <summary>
        /// Gets or sets the name of the event.
        /// </summary>
        public string EventName
        {
            get
            {
                return this.eventName;
            }
            set
            {
                // Check value
                ApiStringValidation.Validate(ref value, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);

                // Store given value
                this.eventName = value;
            }
        }
    }
}
