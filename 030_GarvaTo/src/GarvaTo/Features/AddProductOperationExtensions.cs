/*
 * Translates failed service responses and library error states into AddProductOperationState
 * values, so add-product callers report a single status type. Both extension methods are stateless
 * mappings.
 */
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Types;
using Nokia.Music;

namespace GarvaTo.Features
{
    public static class AddProductOperationExtensions
    {
        public static AddProductOperationState AsAddProductOperationState(this Response response)
        {
            // The checks run in order and the first match wins. A missing network takes priority
            // over a timeout, and a send failure only counts as an SSL error when
            // IsCurrentDateIncorrect reports the server time as wrong.
            if (response.Error is NetworkUnavailableException)
            {
                return AddProductOperationState.NotConnected;
            }
            
            if (response.RequestTimedOut || response.Error is NetworkLimitedException)
            {
                return AddProductOperationState.LimitedConnectivity;
            }
            
            if (response.Error is SendFailureException && ServerTime.UtcNow.IsCurrentDateIncorrect())
            {
                return AddProductOperationState.SslError;
            }

            // Any other case falls through to ServiceIssue, including a null Error without a
            // timeout.
            return AddProductOperationState.ServiceIssue;
        }

        public static AddProductOperationState AsAddProductOperationState(this ErrorState errorState)
        {
            switch (errorState)
            {
                case ErrorState.AccessDenied:
                    return AddProductOperationState.AccessDenied;

                case ErrorState.AgeRestricted:
                    return AddProductOperationState.AgeRestricted;

                case ErrorState.DiskFullError:
                    return AddProductOperationState.DiskFullError;

                case ErrorState.LimitedConnectivity:
                    return AddProductOperationState.LimitedConnectivity;

                // ErrorState values with no matching case map to Unspecified instead of throwing.
                default:
                    return AddProductOperationState.Unspecified;
            }
        }
    }
}
