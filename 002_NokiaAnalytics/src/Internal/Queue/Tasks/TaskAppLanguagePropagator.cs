/*
 * Carries a language change through the work queue. The string is captured when the task is built
 * and handed unchanged to the analytics handle when the task runs. No checks are made here.
 */
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Data.Global;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task propagates a change of the application's language.
  /// </summary>
  internal class TaskAppLanguagePropagator : TaskAnalyticsSynchronous
  {
    #region Private Fields

    private readonly string   language;

    #endregion

    #region Constructor and Methods
    #region Constructor

    public TaskAppLanguagePropagator(AnalyticsHandle analytics, string language) 
	    : base(analytics, TaskType.AppLanguagePropagator)
    {
      this.language                   = language;
    }
    #endregion

    protected override void PerformTask()
    {
      this.Analytics.HandleLanguageChanged(this.language);
    }
    #endregion
  }
}
