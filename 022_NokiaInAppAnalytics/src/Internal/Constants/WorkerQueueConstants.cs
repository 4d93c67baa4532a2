namespace Nokia.InAppAnalytics.Internal.Constants
{
    internal class WorkerQueueConstants
    {
        /// <summary>
        /// The largest processing time, in milliseconds, allowed for queue cleanup.
        /// </summary>
        public const int MAXIMUM_QUEUE_CLEANUP_PROCESSING_TIME_IN_MS = 800;

        /// <summary>
        /// The time, in milliseconds, to wait on the WorkerQueue;
        /// the amount is kept purposefully small for background processing,
        /// but large enough to WorkerWhileWaiting calls are still frequent.
        /// </summary>
        public const int MAXIMUM_QUEUE_WAIT_TIME_IN_MS = 100;
    }
}
