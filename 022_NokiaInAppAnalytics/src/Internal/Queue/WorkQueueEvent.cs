namespace Nokia.InAppAnalytics.Internal.Queue
{
    /// <summary>
    /// Events raised by the work queue
    /// </summary>
    internal enum WorkQueueEvent
    {
        /// <summary>
        /// Values are implicit, 0 to 2 in declaration order, so reordering changes them.
        /// </summary>
        QueueEmpty,
        QueueNotEmpty,
        QueueStartedDataUploader
    }
}
