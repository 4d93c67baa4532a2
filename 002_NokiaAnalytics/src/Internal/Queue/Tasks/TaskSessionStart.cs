using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task controls the start of the analytics session. Keep in mind that 
  /// the scope of the analytics session start operation is larger than the 
  /// scope of just the session... configuration of OTA settings also falls 
  /// under this category.
  /// </summary>
  internal class TaskSessionStart : TaskAnalyticsSynchronous
  {
    #region Private Fields

    private readonly AnalyticsAsyncStartData startData;
    #endregion
    
    #region Constructor and Methods
    #region Constructor
    public TaskSessionStart(AnalyticsHandle analytics, AnalyticsAsyncStartData startData) : 
      base(analytics, TaskType.SessionStart)
    {
      this.startData = startData;
    }
    #endregion

    protected override void PerformTask()
    {
      // The task's own timestamp is passed on, so the session start reflects when it was
      // requested.
      this.Analytics.InternalApplySessionStart(this.Timestamp, this.startData);
    }
    #endregion
  }
}
