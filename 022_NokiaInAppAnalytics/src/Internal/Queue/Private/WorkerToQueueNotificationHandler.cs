/*
 * Lets a queue operation tell the queue its new WorkQueueOperationState.
 */
using Nokia.InAppAnalytics.Internal.Queue.Private;

namespace Nokia.InAppAnalytics.Internal.Queue.Private
{
    internal delegate void WorkerToQueueNotificationHandler(WorkQueueOperation worker, WorkQueueOperationState state);
}
