/*
 * Groups the background events the player raises: anonymous token refreshes, errors, reset
 * requests, radio startup completion, and track ready and track set notifications.
 */
namespace Nokia.Media.AudioAgent.Core.Player
{
    using Nokia.Music.Features.Platform;

    public interface IPlayerEventsManager
    {
        IBackgroundEvent<Nokia.Music.Features.Account.OAuthToken> OnAnonTokenRefresh { get; }

        IBackgroundEvent<RadioErrorEventArgs> OnError { get; }

        IBackgroundEvent<object> OnResetRequired { get; }

        IBackgroundEvent<RadioStartupEvent> OnRadioStartupComplete { get; }

        IBackgroundEvent<TrackSetEvent> OnTrackReady { get; }

        IBackgroundEvent<TrackSetEvent> OnTrackSet { get; }
    }
}
