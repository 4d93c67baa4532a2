namespace Nokia.Music.Private.Types.Inbox
{
    /// <summary>
    /// Inbox message to raise a service error to the client
    /// </summary>
    public class ErrorInboxMessage : InboxMessage
    {
        /// <summary>
        /// Constructor to create an inbox message that shows an error the user
        /// </summary>
        /// <param name="message">Message to show the user</param>
        /// <param name="stackTrace">Stack trace for the error</param>
        public ErrorInboxMessage(string message, string stackTrace)
        {
            // Only the error fields are set. Id, Date and the other base fields keep their default
            // values.
            ErrorMessage = message;
            StackTrace = stackTrace;
        }

        /// <summary>
        /// Gets the error message to show the user
        /// </summary>
        public string ErrorMessage { get; internal set; }

        /// <summary>
        /// Gets the stack trace sent from the service
        /// </summary>
        public string StackTrace { get; internal set; }

        /// <summary>
        /// Gets the message type, ErrorMessage
        /// </summary>
        public override InboxMessageType Type { get { return InboxMessageType.Error; } }
    }
}
