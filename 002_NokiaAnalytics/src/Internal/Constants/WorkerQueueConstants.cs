using Nokia.Analytics.Internal.Logging;

namespace Nokia.Analytics.Internal.Constants
{
  /// <summary>
  /// Both limits are in milliseconds and are kept short to bound shutdown delay and idle polling.
  /// </summary>
  internal class WorkerQueueConstants
  {
    #region Constants

    /// <summary>
    /// This is the maximum amount of time allowed (in ms, not s) to clean up any leftover analytics
    /// queue statements at shut down time in the event that the user is closing the app.
    /// </summary>
    public const int MAXIMUM_QUEUE_CLEANUP_PROCESSING_TIME_IN_MS = 800;

    /// <summary>
    /// This is the maximum amount of time allowed (in ms, not s) to WAIT for the operation queue
    /// to no longer be empty if a thread has been signaled into action as a result of a queue event.
    /// </summary>
    public const int MAXIMUM_QUEUE_WAIT_TIME_IN_MS = 100;

    #endregion
  }
}
