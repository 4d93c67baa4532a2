namespace GarvaTo.Features.Cloud
{
    /// <summary>
    /// The outcome of a cloud collection or playlist operation.
    /// </summary>
    public sealed class CloudResult
    {
        public CloudResult(CloudStatus status, string errorCode = null)
        {
            Status = status;
            ErrorCode = errorCode ?? ((int)status).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The code shown with the error (the status number unless the caller names one).
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// The error to show for the status: network problems as such, anything else the service
        /// refused as a service issue; None when it went through.
        /// </summary>
        public Player.ErrorState ErrorState
        {
            get
            {
                switch (Status)
                {
                    case CloudStatus.Ok:
                        return Player.ErrorState.None;
                    case CloudStatus.NoNetwork:
                        return Player.ErrorState.NotConnected;
                    case CloudStatus.LimitedNetwork:
                        return Player.ErrorState.LimitedConnectivity;
                    case CloudStatus.SslError:
                        return Player.ErrorState.SslError;
                    default:
                        return Player.ErrorState.ServiceIssue;
                }
            }
        }

        public CloudStatus Status { get; private set; }

        /// <summary>
        /// Gets whether the operation did not complete (any status but <see cref="CloudStatus.Ok"/>).
        /// </summary>
        public bool IsFailure
        {
            get { return Status != CloudStatus.Ok; }
        }
    }
}
