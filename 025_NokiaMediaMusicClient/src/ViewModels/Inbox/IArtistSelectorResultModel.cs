/*
 * Holds the artist chosen in a selector, both readable and settable.
 */
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.ViewModels.Inbox
{
    public interface IArtistSelectorResultModel
    {
        Artist SelectedArtist { get; set; }
    }
}
