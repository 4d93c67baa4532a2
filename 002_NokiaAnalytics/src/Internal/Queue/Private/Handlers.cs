/*
 * Declares the callback through which a work-queue operation reports its state to the queue.
 */
using Nokia.Analytics.Internal.Queue.Private;
using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Private
{
    internal delegate void WorkerToQueueNotificationHandler(WorkQueueOperation worker, WorkQueueOperationState state);
}
