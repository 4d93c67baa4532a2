/*
 * Handles an error Response through three caller-supplied actions, one for each failure kind.
 */
using Nokia.Music;
using System;

namespace Nokia.Media.MusicClient.ViewModels.ErrorHandler
{
    public interface IResponseErrorHandler
    {
        void HandleError(Response response, Action networkUnavailableAction, Action limitedNetworkAction, Action serviceErrorAction);
    }
}
