/*
 * Counts skips against a limit, reports whether skipping is allowed, and shows or suppresses the
 * limit message.
 */
namespace Nokia.Entertainment.Music.Client.Models.Player
{
    internal interface ISkipManager
    {
        bool IsSkipLimitReached { get; }

        bool CanSkip { get; }

        void RegisterSkip();

        void RegisterPlaylistChanged();

        void ShowMessage();

        bool SupressSkipLimitMessage { get; set; }
    }
}
