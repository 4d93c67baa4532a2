using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task accepts an event and processes it on the client side. Whether that involves client 
  /// or server side processing depends on the type of event in question.
  /// </summary>
  internal class TaskLogEvent : TaskAnalyticsSynchronous
  {
    #region Private Fields

    private readonly AnalyticsEventData eventData;
    #endregion
    
    #region Constructor and Methods
    #region Constructor

    /// <summary>
    /// The task timestamp comes from the event itself, not from when the task was queued.
    /// </summary>
    public TaskLogEvent(AnalyticsHandle analytics, AnalyticsEventData eventData) : 
      base(analytics, TaskType.LogEvent, eventData.Timestamp)
    {
      this.eventData    = eventData;
    }
    #endregion

    protected override void PerformTask()
    {
      this.Analytics.InternalLogEvent(eventData);
    }
    #endregion
  }
}
