/*
 * Runs a piece of work on a BackgroundWorker thread and passes it to the start event that fits:
 * StartWork when there is no argument, StartWorkWithArgument otherwise. Handlers must be attached
 * before Begin is called. Once the work begins, the worker's DoWorkEventArgs is kept, so
 * IsCanceled and ResultCode read and write the running task's cancel flag and result.
 */
using System.ComponentModel;

namespace Nokia.Analytics.Internal.Platform
{
    internal class PlatformTask
    {
        public delegate void StartWorkHandler();
        public delegate void StartWorkWithArgumentHandler(object argument);

        public event StartWorkHandler StartWork;
        public event StartWorkWithArgumentHandler StartWorkWithArgument;

        private readonly BackgroundWorker backgroundWorker;
        private DoWorkEventArgs eventArgs;
                
        public PlatformTask(bool supportCancel, bool reportProgress, object argument = null)
        {
            Argument = argument;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = supportCancel;
            backgroundWorker.WorkerReportsProgress = reportProgress;
            backgroundWorker.DoWork += HandleWorkerReadyToWork;
        }

        /// <summary>
        /// The user defined argument for the work.
        /// </summary>
        public object Argument { get; private set; }

        /// <summary>
        /// Prepares background task for execution asynchronously.
        /// </summary>
        public void Begin()
        {
            // The argument is passed only when an argument handler is attached; if an argument was
            // given but only StartWork is subscribed, RunWorkerAsync runs with no argument and
            // StartWork is called. Calling Begin while the worker is busy makes RunWorkerAsync
            // throw InvalidOperationException.
            if (Argument != null && 
                StartWorkWithArgument != null)
            {
                backgroundWorker.RunWorkerAsync(Argument);
            }
            else
            {
                backgroundWorker.RunWorkerAsync();
            }        
        }

        /// <summary>
        /// Cancels the task execution.
        /// </summary>
        public void Cancel()
        {
            bool support = backgroundWorker.WorkerSupportsCancellation;
            if (support)
            {
                // CancelAsync only sets the worker's CancellationPending flag; it does not end the
                // work or set IsCanceled.
                backgroundWorker.CancelAsync();
            }
        }

        public bool IsCanceled
        {
            get
            {
                bool cancel = false;
                // eventArgs is assigned when the work starts. Until then this stays false and the
                // setter does nothing.
                if (eventArgs != null)
                    cancel = eventArgs.Cancel;

                return cancel;
            }
            set
            {
                if (eventArgs != null)
                    eventArgs.Cancel = value;
            }            
        }

        public int ResultCode
        {
            get 
            {
                int result = 0;
                // Returns 0 before the work starts or while no result is set; a Result stored as
                // anything other than a boxed int makes this cast throw.
                if (eventArgs != null && eventArgs.Result != null)
                    result = (int)eventArgs.Result;

                return result;
            }
            set
            {
                if (eventArgs != null)
                    eventArgs.Result = value;
            }
        }

        private void HandleWorkerReadyToWork(object sender, DoWorkEventArgs e)
        {       
            // Stored before the handler runs so the work can set IsCanceled and ResultCode while
            // it executes.
            eventArgs = e;
            if (e.Argument == null)
            {
                // The delegate is copied to a local, so an unsubscribe on another thread between
                // the null check and the call cannot cause a NullReferenceException.
                StartWorkHandler startMethod = StartWork;
                if (startMethod != null)
                    startMethod();
            }                 
            else
            {
                StartWorkWithArgumentHandler startMethod = StartWorkWithArgument;
                if (startMethod != null)
                    startMethod(e.Argument);
            }                
        }
    }
}
