/*
 * Maps a missing or failed Response onto one of three caller-supplied actions and invokes exactly
 * one of them.
 */
using Nokia.Utilities.Network;
using Nokia.Music;
using System;

namespace Nokia.Media.MusicClient.ViewModels.ErrorHandler
{
    public class ResponseErrorHandler : IResponseErrorHandler
    {
        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { private get; set; }

        /// <summary>
        /// The checks run in order, so lost connectivity wins over a timeout: a disconnected device
        /// whose request also timed out runs networkUnavailableAction, not limitedNetworkAction. A
        /// response with neither a network cause nor a timeout falls through to serviceErrorAction.
        /// </summary>
        public void HandleError(Response response, Action networkUnavailableAction, Action limitedNetworkAction, Action serviceErrorAction)
        {
            if (response == null)
            {
                // Service error occurred
                serviceErrorAction.Invoke();
            }
            else if (!DeviceNetworkInformation.IsNetworkAvailable || response.Error is NetworkUnavailableException)
            {
                // Device has been disconnected from network
                networkUnavailableAction.Invoke();
            }
            else if (response.RequestTimedOut || response.Error is NetworkLimitedException)
            {
                // Device is connected but the network connection failed for some reason
                limitedNetworkAction.Invoke();
            }
            else
            {
                serviceErrorAction.Invoke();
            }
        }
    }
}
