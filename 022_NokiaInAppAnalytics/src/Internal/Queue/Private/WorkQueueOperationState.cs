namespace Nokia.InAppAnalytics.Internal.Queue.Private
{
    /// <summary>
    /// Idle is 0, so a new or unset state reads as Idle.
    /// </summary>
    internal enum WorkQueueOperationState
    {
        /// <summary>
        /// The task has some job to wait until the first is ready to execute.
        /// </summary>
        Idle,

        WarmingUp,

        /// <summary>
        /// The thread allocated to perform work is currently active.
        /// </summary>
        Started,

        /// <summary>
        /// The task has completed but hasn't been released to the task manager.
        /// </summary>
        Complete,
    }
}
