namespace Nokia.Music.Features.Account
{
    /// <summary>
    ///     An account sign in result
    /// </summary>
    public sealed class AuthResult
    {
        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="status">An enum of status' to indicate success / critical failure / non critical failure i.e, Cancelled</param>
        /// <param name="errorCode"> An optional error code to dictate a failure was recieved from the server</param>
        public AuthResult(AuthStatus status, string errorCode = null)
        {
            Status = status;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// The status of the login result
        /// </summary>
        public AuthStatus Status { get; set; }

        /// <summary>
        /// An optional error code that may describe the type of failure from the server
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        ///     Whether the login was a critical failure.
        /// </summary>
        public bool IsFailure
        {
            // Ok, External and Cancelled are not failures; every other status, including any added
            // to AuthStatus later, counts as one.
            get { return this.Status != AuthStatus.Ok && this.Status != AuthStatus.External && this.Status != AuthStatus.Cancelled; }
        }

        /// <summary>
        /// Lets callers that only ask whether the state was reached (the tablet app) test the
        /// result as a condition: true when it is no failure.
        /// </summary>
        public static implicit operator bool(AuthResult result)
        {
            return result != null && !result.IsFailure;
        }
    }
}
