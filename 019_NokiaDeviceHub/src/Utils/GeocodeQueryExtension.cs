/*
 * Wraps the event-based map service query in a Task so callers can await it: a one-shot handler
 * completes a TaskCompletionSource with the query's result, error or cancellation.
 */
using Microsoft.Phone.Maps.Services;
using System;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Utils
{
    public static class GeocodeQueryExtension
    {
        public static Task<T> ExecuteAsync<T>(this Query<T> query)
        {
            var taskSource = new TaskCompletionSource<T>();

            // Declared as null first so the lambda can refer to itself and unsubscribe on its
            // first call.
            EventHandler<QueryCompletedEventArgs<T>> handler = null;
            handler = (s, e) =>
            {
                query.QueryCompleted -= handler;

                if (e.Cancelled)
                {
                    taskSource.SetCanceled();
                    return;
                }
                if (e.Error != null)
                {
                    taskSource.SetException(e.Error);
                    return;
                }
                taskSource.SetResult(e.Result);
            };

            // Subscribed before QueryAsync starts so the completion cannot be raised before a
            // handler is attached.
            query.QueryCompleted += handler;
            query.QueryAsync();

            return taskSource.Task;
        }
    }
}
