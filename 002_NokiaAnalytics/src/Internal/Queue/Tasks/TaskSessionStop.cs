using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task ends the analytics session: it logs the stop event and writes the session's events
  /// to the cache.
  /// </summary>
  internal class TaskSessionStop : TaskAnalyticsSynchronous
  {
    private readonly string screenName;

    private readonly string stopReason;

    public TaskSessionStop(AnalyticsHandle analytics, string screenName, string stopReason)
      : base(analytics, TaskType.SessionStop)
    {
      this.screenName = screenName;
      this.stopReason = stopReason;
    }

    protected override void PerformTask()
    {
      // Dated by the request, like the session start.
      this.Analytics.InternalApplySessionStop(this.Timestamp, this.screenName, this.stopReason);
    }
  }
}
