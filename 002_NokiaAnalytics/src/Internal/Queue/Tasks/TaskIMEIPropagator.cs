using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task propagates a change of the device's IMEI into the client's event envelope.
  /// </summary>
  internal class TaskIMEIPropagator : TaskAnalyticsSynchronous
  {
    private readonly string imei;

    public TaskIMEIPropagator(AnalyticsHandle analytics, string imei)
      : base(analytics, TaskType.IMEIPropagator)
    {
      this.imei = imei;
    }

    protected override void PerformTask()
    {
      this.Analytics.HandleIMEIChanged(this.imei);
    }
  }
}
