namespace Nokia.Analytics.Internal.Privacy.Framework
{
    /// <summary>
    /// Communicates what the SDK should do with a log message coming into it
    /// </summary>
    internal class LoggingDecision
    {
        /// <summary>
        /// Represents the actions that the handle should take to the log message
        /// </summary>
        public enum BusinessLoggingDecision
        {
            /// <summary>
            /// Handle the message as if the user was allowed to log at this time. For example, we are already in a session, but have not met any caps. 
            /// If the user has just changed consent to opted in mode from opted out - see <see cref="AllowedPrimaryDataSessionStart"/>.
            /// </summary>
            Allowed,

            /// <summary>
            /// Handle the message as if the user was allowed to log the message, but we are in a special situation, where we have logged a primary data message already with an expired session for the current session.
            /// Use this for <see cref="Events.LogEvent(AnalyticsEventID)"/>.
            /// </summary>
            AllowedPrimaryDataEvent,

            /// <summary>
            /// Handle the message as if the user was allowed to log the message, but we are in a special situation, where we have logged a primary data message already with an expired session for the current session.
            /// Use this when the session needs to be started (e.g. <see cref="Events.CreateView(AnalyticsViewID)"/>, <see cref="Events.StartEvent(AnalyticsEventID)"/>).
            /// </summary>
            AllowedPrimaryDataSessionStart,

            /// <summary>
            /// Handle the message as if the user was allowed to log the message, but we are in a special situation, where we have logged a primary data message already with an expired session for the current session.
            /// Use this when the session needs to be stopped (e.g. <see cref="Events.DestroyView(AnalyticsViewID)"/>, <see cref="Events.StopEvent(AnalyticsEventID)"/>).
            /// </summary>
            AllowedPrimaryDataSessionStop,

            /// <summary>
            /// Handle the message as if the user was allowed to log the message, but we are in a special situation, where we need to periodically restart a session.
            /// Use this when the session needs to be stopped if a timed session has expired (e.g. <see cref="Events.DestroyView(AnalyticsViewID)"/>, <see cref="Events.StopEvent(AnalyticsEventID)"/>).
            /// </summary>
            AllowedSessionRestartSessionStop,

            /// <summary>
            /// Do not perform any action to this log message. 
            /// </summary>
            Disallowed,

            /// <summary>
            /// Do not perform any action to this log message. You have disallowed the user to perform a opt-in operation during an active session.
            /// </summary>
            DisallowedOptInDuringActiveSession,

            /// <summary>
            /// Do not perform any action to this log message. You have session caps enabled on this handle, for this session we are over that cap limit, therefor no further events or sessions are allowed.
            /// </summary>
            DisallowedCappedSession,

            /// <summary>
            /// Do not perform any action to this log message. There is not enough cache space to store this log message.
            /// </summary>
            DisallowedCacheFull,

            /// <summary>
            /// Do not perform any action to this log message. No session has been started or is applied, but we are trying to add an event, or stop a session.
            /// </summary>
            DisallowedSessionNotStarted,

            /// <summary>
            /// Do not perform any action to this log message. No primary data consent given by the user. 
            /// </summary>
            DisallowedNoPrimaryConsent,
        }

        /// <summary>
        /// Represents the actions that the handle should take to the log message
        /// </summary>
        public enum PrivacyLoggingDecision
        {
            /// <summary>
            /// Handle the message as if the user was allowed to log, this means that the user has given the privacy consent for the current consent algorithm being used. 
            /// </summary>
            Allowed,

            /// <summary>
            /// Do not perform any action to this log message. 
            /// The user has not given us consent to log this message.
            /// </summary>
            Disallowed,

            /// <summary>
            /// The user has not given us primary data consent yet - this is used to allow only primary data events through 
            /// </summary>
            DisallowedNoPrimaryConsent,
        }

        /// <summary>
        /// Both decisions start as Disallowed, so a check that does not set a field blocks logging
        /// instead of allowing it.
        /// </summary>
        public LoggingDecision()
        {
            this.PrivacyDecision = PrivacyLoggingDecision.Disallowed;
            this.BusinessDecision = BusinessLoggingDecision.Disallowed;
        }

        /// <summary>
        /// Decides whether consent lets the message be logged.
        /// </summary>
        public PrivacyLoggingDecision PrivacyDecision { get; set; }

        /// <summary>
        /// Applied alongside the privacy decision. It covers session, cap and cache rules, and can
        /// also pick which of the allowed variants to use.
        /// </summary>
        public BusinessLoggingDecision BusinessDecision { get; set; }
    }
}
