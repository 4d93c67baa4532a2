/*
 * Maps a service response to an error state by testing, in order: success, no network, a timeout
 * or limited network, and a send failure while ServerTime is 25 or more hours from the device
 * clock. Anything else is ServiceIssue.
 */
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music;

namespace GarvaTo.Features.Extensions;

public static class ResponseExtensions
{
    public static ErrorState AsGarvaToError(this Response response)
    {
        if (response.Succeeded)
        {
            return ErrorState.None;
        }

        if (response.Error is NetworkUnavailableException)
        {
            return ErrorState.NotConnected;
        }

        if (response.RequestTimedOut || response.Error is NetworkLimitedException)
        {
            return ErrorState.LimitedConnectivity;
        }

        if (response.Error is SendFailureException && ServerTime.UtcNow.IsCurrentDateIncorrect())
        {
            return ErrorState.SslError;
        }

        return ErrorState.ServiceIssue;
    }
}
