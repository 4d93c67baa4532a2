/*
 * Carries the artist chosen in an artist selector through a single settable property.
 */
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.ViewModels.Inbox
{
    public class ArtistSelectorResultModel : IArtistSelectorResultModel
    {
        public Artist SelectedArtist { get; set; }
    }
}
