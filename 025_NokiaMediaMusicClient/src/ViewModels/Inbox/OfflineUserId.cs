/*
 * Wraps a given id string as an IUserId value.
 */
namespace Nokia.Media.MusicClient.ViewModels.Inbox
{
    using Nokia.Music.Features.Platform;

    public class OfflineUserId : IUserId
    {
        public OfflineUserId(string userIdString)
        {
            // Stored unchanged, so null or empty input is kept as is.
            Id = userIdString;
        }

        public string Id { get; private set; }
    }
}
