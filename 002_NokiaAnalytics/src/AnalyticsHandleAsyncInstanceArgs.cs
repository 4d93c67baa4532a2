/*
 * Declares the callback signature for handlers receiving an AnalyticsHandleAsyncInstanceArgs
 * notification.
 */
using Nokia.Analytics.Internal.Exceptions;

namespace Nokia.Analytics
{
    public delegate void AsyncProxyNoficationHandler(AnalyticsHandleAsyncInstanceArgs e);
}
