/*
 * Declares navigation to a library album, artist, playlist or genre, and exposes the current name
 * of each.
 */
using Nokia.Media.MusicClient.Models.Library;

namespace Nokia.Media.MusicClient.Models.Navigation
{
    public interface IMediaNavigation
    {
        string AlbumName { get; }

        string ArtistName { get; }

        string GenreName { get; }

        string PlaylistName { get; }

        void NavigateTo(IAlbum album);
       
        void NavigateTo(IArtist album);
       
        void NavigateTo(IPlaylist album);
      
        void NavigateTo(IGenre album);
    }
}
