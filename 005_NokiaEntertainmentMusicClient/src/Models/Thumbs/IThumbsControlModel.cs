/*
 * Contract for liking or disliking the current mix and undoing either, tracking which prompts were
 * acknowledged, and raising events that listeners use to reset state or close the flyout.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Models.Thumbs
{
    internal interface IThumbsControlModel
    {
        bool HasAcknowledgedPlayMe { get; }

        bool HasAcknowledgedThumbsUp { get; }

        bool HasAcknowledgedThumbsDown { get; }

        bool IsThummableMix { get; }

        bool LastPlayWasPlayMeFirstTime { get; set; }

        void AcknowledgedPlayMe();

        void AcknowledgedThumbsUp();

        void AcknowledgedThumbsDown();

        void Like();

        void Unlike();

        void Dislike();

        void Undislike();

        event Action ResetState;

        event Action CloseFlyout;

        event Action FirePlayMeFtu;
    }
}
