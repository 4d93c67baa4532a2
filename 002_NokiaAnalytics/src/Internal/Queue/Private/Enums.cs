namespace Nokia.Analytics.Internal.Queue.Private
{
    /// <summary>
    /// Used when a generic task is added, instead of a task with a specified relative position
    /// </summary>
    internal enum DefaultQueuePosition
    {
        /// <summary>
        /// Adds the task to the tail or head of the queue when no relative anchor is given.
        /// </summary>
        Last,

        First,
    }

    /// <summary>
    /// Position relative to another task. NotApplicable means there is no anchor.
    /// </summary>
    internal enum RelativeQueuePosition
    {
        NotApplicable,
        Before,

        After,
    }

    /// <summary>
    /// Lifecycle stages of a worker, which the worker reports to the queue.
    /// </summary>
    internal enum WorkQueueOperationState
    {
        Idle,

        WarmingUp,

        Started,

        Complete,
    }
}
