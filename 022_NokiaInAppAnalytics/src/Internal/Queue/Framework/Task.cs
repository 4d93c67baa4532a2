/*
 * Defines the base of every work-queue task: the queue calls Run with operation arguments, which
 * stores them, reports the start, then either marks an early cancel or calls the subclass's
 * BeginWork. Completion is reported on the subclass path, or by Run itself when BeginWork throws.
 * TaskAnalytics adds access to the shared Analytics instance, and TaskAnalyticsSynchronous turns
 * BeginWork into PerformTask followed by an immediate completion report.
 */
using System;

using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics.Internal.Queue.Framework
{
	// ================================= CLASS ======================================
	internal abstract class Task
	{
		#region Data Members (1)

		private readonly TaskType type;

		#endregion Data Members


		#region Properties (3)

		public TaskType Type
		{
			get { return type; }
		}

		public Boolean IsSingleton
		{
			get
			{
				return SingletonCheck(Type);
			}
		}

		protected WorkQueueOperationArgs OperationArguments
		{
			get;
			private set;
		}

		#endregion Properties


		#region Constructors (1)

		protected Task(TaskType type)
		{
			this.type = type;
		}

		#endregion Constructors


		#region Methods (6)

		public void Run(WorkQueueOperationArgs args)
		{
			LoggingManager.InfoEntry(LogCategory.Tasks, "args - {0}", args.ToString());

			// Stored before any report, because ReportWorkStarted and ReportWorkCompleted do
			// nothing while it is null.
			OperationArguments = args;
			ReportWorkStarted();

			try
			{
				if (OperationArguments.IsCancellationPending)
				{
					LoggingManager.Warn("performing early cancel - {0}", args.ToString());
					// BeginWork is skipped here, and this method reports no completion on this
					// path.
					OperationArguments.Cancel = true;
				}
				else
				{
					BeginWork();
				}
			}
			catch (Exception e)
			{
				LoggingManager.Exception(e);

				// Run reports completion itself only when an exception escapes; otherwise
				// reporting completion is up to BeginWork.
				ReportWorkCompleted();
			}

			LoggingManager.InfoExit(LogCategory.Tasks, "args - {0}", args.ToString());
		}

		public static Boolean SingletonCheck(TaskType type)
		{
			Boolean result = false;

			// Only Initialize, SessionStart and DataUploader count as singleton types; every other
			// type yields false.
			switch (type)
			{
				case TaskType.Initialize:
				case TaskType.SessionStart:
				case TaskType.DataUploader:
					result = true;
					break;
			}

			return result;
		}

		protected abstract void BeginWork();

		protected void ReportWorkStarted()
		{
			if (OperationArguments != null)
			{
				OperationArguments.ReportWorkStarted();
			}
		}

		protected void ReportWorkCompleted()
		{
			if (OperationArguments != null)
			{
				OperationArguments.ReportWorkCompleted();
			}
		}

		public override string ToString()
		{
			// The hash is printed as eight hex digits, so 255 gives 0x000000ff; before Run has set
			// the arguments, the base ToString text is shown instead.
			return String.Format("this: 0x{0:x8}, {1}", GetHashCode(), (OperationArguments != null ? OperationArguments.ToString() : base.ToString()));
		}

		#endregion Methods
	}

	// ================================= CLASS ======================================
	internal abstract class TaskAnalytics : Task
	{
		#region Properties (2)

		protected Analytics Analytics
		{
			get { return analytics; }
		}

		protected Data.Framework.ClientInfo ClientInfo
		{
			// Each read calls Clone on the client info held under Analytics.Data.
			get { return analytics.Data.ClientSpecificData.Info.Clone(); }
		}

		#endregion Properties


		#region Constructors (1)

		protected TaskAnalytics(Analytics analytics, TaskType type)
			: base(type)
		{
			this.analytics = analytics;
		}

		#endregion Constructors

		#region Data Members (1)

		private readonly Analytics analytics;

		#endregion Data Members
	}


	// ================================= CLASS ======================================
	internal abstract class TaskAnalyticsSynchronous : TaskAnalytics
	{
		#region Constructors (1)

		protected TaskAnalyticsSynchronous(Analytics analytics, TaskType type)
			: base(analytics, type)
		{
		}

		#endregion Constructors


		#region Methods (2)

		protected override void BeginWork()
		{
			// Completion is reported only after PerformTask returns; if PerformTask throws, the
			// catch in Run reports it instead.
			PerformTask();

			ReportWorkCompleted();
		}

		protected abstract void PerformTask();

		#endregion Methods
	}
}
