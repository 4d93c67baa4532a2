/*
 * Contract for error alerts: a titled generic error, network-unavailable, limited-network and
 * service variants, and unexpected errors identified by an error code.
 */
using System;
namespace Nokia.Media.MusicClient.ViewModels
{
    public interface IErrorAlerter
    {
        void GenericError(string errorTitle, string errorText, AsyncCallback callback = null);
        void GenericNetworkUnavailableError(AsyncCallback callback = null);
        void GenericLimitedNetworkError(AsyncCallback callback = null);
        void GenericServiceError(AsyncCallback callback = null, Action onAcknowledged = null);
        /// <summary>
        /// Unlike the generic variants, the callback argument here has no default and must be
        /// passed.
        /// </summary>
        void UnexpectedError(string errorCode, AsyncCallback callback, Action onAcknowledged = null);
        void UnexpectedErrorGoBack(string errorCode, AsyncCallback callback);
    }
}
