/*
 * Gives the code doing a queued operation its id, type and cancel flag, and reports started and
 * completed states back to that operation. Cancel reads and writes the platform task's IsCanceled
 * flag. That flag decides the result code stored when the work completes.
 */
using Nokia.Analytics.Internal.Queue.Framework;
using Nokia.Analytics.Internal.Queue.Private;
using Nokia.Analytics.Internal.Platform;

namespace Nokia.Analytics.Internal.Queue
{
  internal class WorkQueueOperationArgs
  {
    #region Cst

    public const int OPERATION_CANCELLED  = -1;
    public const int OPERATION_SUCCESSFUL = +1;

    #endregion

    #region Fields

    /// <summary>
    /// Read and set only under locker, so completion is recorded at most once.
    /// </summary>
    private bool isComplete = false;

    private readonly PlatformTask task = null;
    private readonly WorkQueueOperation operation = null;

    // For atomic completion
    private object locker = new object();

    #endregion
    
    #region Methods

    public WorkQueueOperationArgs(PlatformTask workTask, WorkQueueOperation operation)
    {
      this.task = workTask;
      this.operation = operation;
    }

    public void ReportWorkStarted()
    {
      this.operation.ReportStateChanged(WorkQueueOperationState.Started);
    }

    /// <summary>
    /// Only the first call has an effect. For example, after Cancel is set to true, the first call
    /// stores -1 and reports Complete; a second call does nothing. Complete is reported after the
    /// lock is released.
    /// </summary>
    public void ReportWorkCompleted()
    {
      bool changed = false;  

      lock (this.locker)
      {
        if (false == this.isComplete)
        {
          // Update result code
          this.task.ResultCode = this.Cancel ? OPERATION_CANCELLED : OPERATION_SUCCESSFUL;

          this.isComplete = true;
          changed = true;
        }
      }

      if (changed)
      {
        this.operation.ReportStateChanged(WorkQueueOperationState.Complete);
      }
    }
    #endregion

    #region Props

    public string Id
    {
      get { return this.operation.Id; }
    }

    public TaskType Type
    {
      get { return this.operation.Type; }
    }

    public bool IsCancellationPending
    {
      get { return this.operation.IsCancellationPending; }
    }

    public bool Cancel
    {
      get { return this.task.IsCanceled; }
      set { this.task.IsCanceled = value; }
    }

    #endregion
  }
}
