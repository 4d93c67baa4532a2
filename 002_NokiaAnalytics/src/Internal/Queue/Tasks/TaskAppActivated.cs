using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task records that the application came back to the foreground (an "appActivated"
  /// event in an active session).
  /// </summary>
  internal class TaskAppActivated : TaskAnalyticsSynchronous
  {
    private readonly string screenName;

    public TaskAppActivated(AnalyticsHandle analytics, string screenName)
      : base(analytics, TaskType.AppActivated)
    {
      this.screenName = screenName;
    }

    protected override void PerformTask()
    {
      this.Analytics.HandleActivate(this.screenName);
    }
  }
}
