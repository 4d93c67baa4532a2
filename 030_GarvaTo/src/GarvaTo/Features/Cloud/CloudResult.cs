namespace GarvaTo.Features.Cloud
{
    /// <summary>
    /// The outcome of a cloud collection or playlist operation.
    /// </summary>
    public sealed class CloudResult
    {
        public CloudResult(CloudStatus status)
        {
            Status = status;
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
