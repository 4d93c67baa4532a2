using System;

using Nokia.Analytics.Internal.Communication;
using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task sends the client's cached data (and, when due, asks for the over-the-air
  /// configuration first). It ends when the network coordinator reports completion or abort, not
  /// when BeginWork returns.
  /// </summary>
  internal class TaskDataSender : TaskAnalytics
  {
    private readonly NetworkCoordinator networkCoordinator;

    public TaskDataSender(AnalyticsHandle analytics)
      : base(analytics, TaskType.DataSender)
    {
      this.networkCoordinator = new NetworkCoordinator(analytics);
      this.networkCoordinator.Completed += this.NetworkCoordinatorCompleted;
      this.networkCoordinator.Aborted += this.NetworkCoordinatorAborted;
    }

    protected override void BeginWork()
    {
      this.networkCoordinator.Begin();
    }

    /// <summary>
    /// A cancelled coordinator raises neither event, so the task ends here.
    /// </summary>
    public override void Cancel()
    {
      base.Cancel();

      this.Cleanup();
      this.networkCoordinator.Cancel();
      this.ReportWorkCompleted();
    }

    private void NetworkCoordinatorCompleted()
    {
      this.Cleanup();
      this.ReportWorkCompleted();
    }

    /// <summary>
    /// The coordinator has already queued the failure report for the client.
    /// </summary>
    private void NetworkCoordinatorAborted(Exception exception)
    {
      this.Cleanup();
      this.ReportWorkCompleted();
    }

    private void Cleanup()
    {
      this.networkCoordinator.Completed -= this.NetworkCoordinatorCompleted;
      this.networkCoordinator.Aborted -= this.NetworkCoordinatorAborted;
    }
  }
}
