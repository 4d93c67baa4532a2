/*
 * Declares the queue's callback delegates and event kinds. Each queue event handler receives the
 * client, the event and untyped metadata.
 */
using Nokia.Analytics.Internal.Data.Framework;

namespace Nokia.Analytics.Internal.Queue
{
    internal delegate void QueueEventHandler(ClientInfo client, WorkQueueEvent queueEvent, object metaData);
    internal delegate void QueueWorkerFunction(WorkQueueOperationArgs args, object taskState);
    internal delegate void SenderTaskExecutingNotificationHandler(string clientId, ClientType clientType);

    /// <summary>
    /// QueueEmpty is first, so it is the default value.
    /// </summary>
    internal enum WorkQueueEvent
    {
        QueueEmpty,
        QueueNotEmpty,
        QueueStartedDataUploader,
    }
}
