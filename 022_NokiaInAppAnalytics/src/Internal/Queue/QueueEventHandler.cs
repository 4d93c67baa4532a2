/*
 * Delegate signatures for per-client queue events, for the work a queued task runs, and for
 * notices that a sender task is executing.
 */
using Nokia.InAppAnalytics.Internal.Data.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue
{
    internal delegate void QueueEventHandler(ClientInfo client, WorkQueueEvent queueEvent, object metaData);
    internal delegate void QueueWorkerFunction(WorkQueueOperationArgs args, object taskState);
    internal delegate void SenderTaskExecutingNotificationHandler(string clientId, ClientType clientType);
}
