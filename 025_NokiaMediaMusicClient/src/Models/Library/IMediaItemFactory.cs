/*
 * Declares how albums, artists, genres, playlists and songs are created from numeric ids, plus a
 * refresh and a song count.
 */
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Library
{
    public interface IMediaItemFactory
    {
        IAlbum CreateAlbum(ulong mediaId);
        IArtist CreateArtist(ulong artistId);
        IGenre CreateGenre(ulong genreId);
        IPlaylist CreatePlaylist(ulong playlistId);
        ISong CreateSong(ulong id);
        void Refresh();
        int SongCount();

    }
}
