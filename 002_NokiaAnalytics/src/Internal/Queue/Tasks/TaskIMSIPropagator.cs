using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task propagates a change of the home and network operator codes (MCC, MNC) into the
  /// client's event envelope.
  /// </summary>
  internal class TaskIMSIPropagator : TaskAnalyticsSynchronous
  {
    private readonly string homeMCC;
    private readonly string homeMNC;
    private readonly string networkMCC;
    private readonly string networkMNC;

    public TaskIMSIPropagator(AnalyticsHandle analytics, string homeMCC, string homeMNC, string networkMCC, string networkMNC)
      : base(analytics, TaskType.IMSIPropagator)
    {
      this.homeMCC = homeMCC;
      this.homeMNC = homeMNC;
      this.networkMCC = networkMCC;
      this.networkMNC = networkMNC;
    }

    protected override void PerformTask()
    {
      this.Analytics.HandleIMSIChanged(this.homeMCC, this.homeMNC, this.networkMCC, this.networkMNC);
    }
  }
}
