using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task propagates a change of the signed-in account: the session under the old account is
  /// closed and a new one started under the new identifier.
  /// </summary>
  internal class TaskNokiaAccountIdPropagator : TaskAnalyticsSynchronous
  {
    private readonly string nokiaAccountId;

    public TaskNokiaAccountIdPropagator(AnalyticsHandle analytics, string nokiaAccountId)
      : base(analytics, TaskType.NokiaAccountIdPropagator)
    {
      this.nokiaAccountId = nokiaAccountId;
    }

    protected override void PerformTask()
    {
      this.Analytics.HandleNokiaAccountChanged(this.nokiaAccountId);
    }
  }
}
