using System;

using Nokia.Analytics.Internal.Logging;

namespace Nokia.Analytics.Internal.Queue.Framework
{
    /// <summary>
    /// One unit of work on a client's work queue. The queue's WorkQueueOperation calls Begin on a
    /// background worker and Cancel when the queue is stopped; a task tells the queue that it has
    /// started and ended through the operation arguments it is given in Begin.
    /// </summary>
    internal abstract class Task
    {
        private readonly TaskType type;
        private readonly DateTime timestamp;
        private readonly object locker = new object();
        private bool isCancelled;

        protected Task(TaskType type)
            : this(type, DateTime.Now)
        {
        }

        protected Task(TaskType type, DateTime timestamp)
        {
            this.type = type;
            this.timestamp = timestamp;
        }

        public TaskType Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// When the work was asked for (when the task was made, unless its creator gave a time, as a
        /// logged event does); work such as a session start or stop is dated by it, not by when
        /// the queue got round to it.
        /// </summary>
        public DateTime Timestamp
        {
            get { return this.timestamp; }
        }

        /// <summary>
        /// A singleton type may stand only once in a queue; other work is placed relative to it.
        /// </summary>
        public bool IsSingleton
        {
            get { return SingletonCheck(this.type); }
        }

        protected bool IsCancelled
        {
            get { lock (this.locker) { return this.isCancelled; } }
        }

        protected WorkQueueOperationArgs OperationArguments { get; private set; }

        public static bool SingletonCheck(TaskType type)
        {
            switch (type)
            {
                case TaskType.Initialize:
                case TaskType.SessionStart:
                case TaskType.DataSender:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs the task. An exception from the work is logged and ends the task, so the queue
        /// always learns that it is over and goes on with the next one.
        /// </summary>
        public void Begin(WorkQueueOperationArgs args)
        {
            this.OperationArguments = args;
            this.ReportWorkStarted();

            try
            {
                if (this.IsCancelled || args.IsCancellationPending)
                {
                    args.Cancel = true;
                    this.ReportWorkCompleted();
                }
                else
                {
                    this.BeginWork();
                }
            }
            catch (Exception e)
            {
                LoggingManager.Exception("Task.Begin", e, "{0}", this);
                this.ReportWorkCompleted();
            }
        }

        /// <summary>
        /// Marks the task cancelled; one that has not begun will do no work. Tasks that wait on
        /// outside work stop it here.
        /// </summary>
        public virtual void Cancel()
        {
            lock (this.locker)
            {
                this.isCancelled = true;
            }

            WorkQueueOperationArgs args = this.OperationArguments;
            if (args != null)
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Does the work; a task that ends later (on a network answer) reports completion itself.
        /// </summary>
        protected abstract void BeginWork();

        protected void ReportWorkStarted()
        {
            if (this.OperationArguments != null)
            {
                this.OperationArguments.ReportWorkStarted();
            }
        }

        protected void ReportWorkCompleted()
        {
            if (this.OperationArguments != null)
            {
                this.OperationArguments.ReportWorkCompleted();
            }
        }

        public override string ToString()
        {
            return string.Format("{0} 0x{1:x8} ({2:yyyy-MM-dd HH:mm:ss.fff})", this.type, this.GetHashCode(), this.timestamp);
        }
    }

    /// <summary>
    /// A task that works on one client's analytics handle.
    /// </summary>
    internal abstract class TaskAnalytics : Task
    {
        private readonly AnalyticsHandle analytics;

        protected TaskAnalytics(AnalyticsHandle analytics, TaskType type)
            : base(type)
        {
            this.analytics = analytics;
        }

        protected TaskAnalytics(AnalyticsHandle analytics, TaskType type, DateTime timestamp)
            : base(type, timestamp)
        {
            this.analytics = analytics;
        }

        protected AnalyticsHandle Analytics
        {
            get { return this.analytics; }
        }
    }

    /// <summary>
    /// A task whose work is done when PerformTask returns.
    /// </summary>
    internal abstract class TaskAnalyticsSynchronous : TaskAnalytics
    {
        protected TaskAnalyticsSynchronous(AnalyticsHandle analytics, TaskType type)
            : base(analytics, type)
        {
        }

        protected TaskAnalyticsSynchronous(AnalyticsHandle analytics, TaskType type, DateTime timestamp)
            : base(analytics, type, timestamp)
        {
        }

        protected override void BeginWork()
        {
            this.PerformTask();

            this.ReportWorkCompleted();
        }

        protected abstract void PerformTask();
    }
}
