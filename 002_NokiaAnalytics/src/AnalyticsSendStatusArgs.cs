using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using Nokia.Analytics.Internal.Communication;

namespace Nokia.Analytics
{
    /// <summary>
    /// Arguments sent to the subscriptors of <see cref="Analytics.DataSendComplete"/> event.
    /// </summary>
    public class AnalyticsSendStatusArgs : System.EventArgs
    {
        /// <summary>
        /// Results of sending analytics to the server.
        /// </summary>
        public enum SendingStatus
        {
            Success = 0,
            FailedNoNetwork = 1,
            FailedTimeout = 2,
            FailedOther = 3,
        }

        /// <summary>
        /// Represents the status of a session uploading operation.
        /// </summary>
        public class SessionInfo
        {
            private SendingStatus sendingStatus;
            private bool wasTraced;
            /// <summary>
            /// Instantiates a new object of type <see cref="SessionInfo"/> with an empty session identifier.
            /// </summary>
            internal SessionInfo()
                : this(string.Empty)
            {
            }

            /// <summary>
            /// Instantiates and initializes a new object of type <see cref="SessionInfo"/>.
            /// </summary>
            /// <param name="sessionId"></param>
            internal SessionInfo(string sessionId)
            {
                this.Id = sessionId;
            }

            /// <summary>
            /// The session identifier for which the sendign status is described.
            /// </summary>
            public string Id { get; private set; }

            /// <summary>
            /// The status of the communication with regards to the this specific session.
            /// </summary>
            public SendingStatus Status
            {
                get { return this.sendingStatus; }
                internal set
                {
                    // Sticky failure: the status changes only from Success to a failure, so once a
                    // session fails, later results cannot overwrite it.
                    if ((this.sendingStatus == SendingStatus.Success) && (value != SendingStatus.Success))
                    {
                        this.sendingStatus = value;
                    }
                }
            }

            /// <summary>
            /// Specifies whether the overall session was traced or not.
            /// </summary>
            public bool WasTraced
            {
                get { return this.wasTraced; }
                internal set
                {
                    // One-way flag: once true, it stays true, and a later false is ignored.
                    if (!this.wasTraced)
                    {
                        if (value)
                        {
                            this.wasTraced = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keyed by session id, so the same session reported in several envelopes is recorded only
        /// once, with its first status.
        /// </summary>
        private readonly Dictionary<string, SessionInfo> uploadedSessionIdentifiers = new Dictionary<string, SessionInfo>();

        /// <summary>
        /// Used when no session has failed. It follows the same rule as SessionInfo.Status: the
        /// first failure sticks.
        /// </summary>
        private SendingStatus overallStatusWhenNoSessionIdentifiers;

        internal AnalyticsSendStatusArgs() : this(SendingStatus.Success)
        {
        }

        internal AnalyticsSendStatusArgs(SendingStatus overallSendingStatus)
        {
            // Goes through the sticky setter; the field starts as Success, so any initial failure
            // is stored.
            this.OverallStatus = overallSendingStatus;
        }

        /// <summary>
        /// Gets the overall sending status for the uploaded data.
        /// </summary>
        public SendingStatus OverallStatus
        {
            get
            {
                SendingStatus overallStatus = this.overallStatusWhenNoSessionIdentifiers;
                // Returns the first failing session found. Dictionary order is unspecified, so
                // with several different failures, which one is reported is not fixed.
                foreach (SessionInfo sessionInfo in this.uploadedSessionIdentifiers.Values)
                {
                    if (sessionInfo.Status != SendingStatus.Success)
                    {
                        overallStatus = sessionInfo.Status;
                        break;
                    }
                }
                return overallStatus;
            }
            private set
            {
                if (this.overallStatusWhenNoSessionIdentifiers != value)
                {
                    if (this.overallStatusWhenNoSessionIdentifiers == SendingStatus.Success)
                    {
                        this.overallStatusWhenNoSessionIdentifiers = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the array of session identifiers which are part of sending data to the server, as well as details about the upload status for each identifier.
        /// </summary>
        public ReadOnlyCollection<SessionInfo> UploadedSessionIdentifiers
        {
            get
            {
                // Returns a snapshot: sessions added later do not appear in a collection already
                // handed out.
                return new ReadOnlyCollection<SessionInfo>(new List<SessionInfo>(this.uploadedSessionIdentifiers.Values));
            }
        }

        internal void UpdateSendingStatuses(NetworkResult result)
        {
            //
            // Set success or error for analytics calculated parameters
            // (Only if nothing was sent related to sessions.
            //

            bool sessionSent = false;

            // The HTTP code is mapped once and applied to every new session in this envelope.
            SendingStatus status = MapToSendingStatus(result.StatusCode);
            if (result.JSONEnvelope != null)
            {
                if (result.JSONEnvelope.Events.Count > 0)
                {
                    // Sessions were reported, so they will bear information on the status of sending the operation to the server
                    // Ignore counters since they are always going to be reported, as long as sessions are reported as well.
                    SessionInfo sessionInfo;
                    foreach (JSONAnalyticsEvent analyticsEvent in result.JSONEnvelope.Events)
                    {
                        sessionInfo = null;
                        // Events with no session id are skipped, and sessions already recorded
                        // keep their first status.
                        if (!string.IsNullOrEmpty(analyticsEvent.SessionId) && !this.uploadedSessionIdentifiers.TryGetValue(analyticsEvent.SessionId, out sessionInfo))
                        {
                            sessionInfo = new SessionInfo(analyticsEvent.SessionId);
                            sessionInfo.Status = status;
                            sessionInfo.WasTraced = analyticsEvent.IsTraced;
                            this.uploadedSessionIdentifiers.Add(analyticsEvent.SessionId, sessionInfo);
                            sessionSent = true;
                        }
                    }
                }
                else if (result.JSONEnvelope.Counters.Count > 0)
                {
                    this.OverallStatus = status;
                    sessionSent = true;
                }
            }

            // Without anything session-related, only a failed request changes the overall status,
            // so a successful empty send leaves it untouched.
            if (!sessionSent && !result.WasSuccessful)
            {
                this.OverallStatus = status;
            }
        }

        /// <summary>
        /// Only 200 and 202 count as success, and 408 as a timeout. Every other code, including
        /// other 2xx codes, maps to FailedOther. FailedNoNetwork is never produced here.
        /// </summary>
        private static SendingStatus MapToSendingStatus(HttpStatusCode statusCode)
        {
            SendingStatus sendingStatus;
            switch (statusCode)
            {
                case HttpStatusCode.OK:
                case HttpStatusCode.Accepted:
                    sendingStatus = SendingStatus.Success;
                    break;

                case HttpStatusCode.RequestTimeout:
                    sendingStatus = SendingStatus.FailedTimeout;
                    break;

                default:
                    sendingStatus = SendingStatus.FailedOther;
                    break;

            }
            return sendingStatus;
        }
    }
}
