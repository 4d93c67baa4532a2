/*
 * Queues a send status report: the arguments given at construction are passed unchanged to
 * Analytics.ReportSendingComplete when the task runs, after which the synchronous base reports the
 * work completed.
 */
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks
{
	// ================================= CLASS ======================================
	internal class TaskReportSendingComplete : TaskAnalyticsSynchronous
	{
		#region Data Members (1)

		private readonly AnalyticsSendStatusArgs sendStatusArgs;

		#endregion Data Members

		#region Constructors (1)

		public TaskReportSendingComplete(Analytics analytics, AnalyticsSendStatusArgs sendStatusArgs)
			: base(analytics, Framework.TaskType.ReportSendingComplete)
		{
			this.sendStatusArgs = sendStatusArgs;
		}

		#endregion Constructors

		#region Methods (1)

		protected override void PerformTask()
		{
			LoggingManager.InfoEntry(LogCategory.Tasks, "{0}, sendStatusArgs: {1}", ToString(), sendStatusArgs);

			// An exception here skips the synchronous completion report and falls through to the
			// catch in Run, which reports completion instead.
			Analytics.ReportSendingComplete(sendStatusArgs);

			LoggingManager.InfoExit(LogCategory.Tasks, "{0}, sendStatusArgs: {1}", ToString(), sendStatusArgs);
		}

		#endregion Methods
	}
}
