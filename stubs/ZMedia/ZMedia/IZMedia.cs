// Stand-in for the native component's ZMedia.IZMedia (the phone's music collection by id). Ids of songs, albums,
// artists, genres and playlists are distinct, so GetTitle and GetDuration take any of them.
namespace ZMedia
{
    public interface IZMedia
    {
        ulong[] GetSongs();

        ulong[] GetAlbums();

        ulong[] GetArtists();

        ulong[] GetGenres();

        ulong[] GetPlaylists();

        string GetTitle(ulong mediaId);

        /// <summary>Milliseconds; for an album or playlist the sum of its songs.</summary>
        long GetDuration(ulong mediaId);

        ulong GetAlbumArtist(ulong albumId);

        ulong[] GetAlbumSongs(ulong albumId);

        ulong GetAlbumGenre(ulong albumId);

        bool GetArtistHasMediaAvailable(ulong artistId);

        ulong[] GetArtistAlbums(ulong artistId);

        ulong[] GetArtistSongs(ulong artistId);

        ulong[] GetGenreAlbums(ulong genreId);

        ulong[] GetGenreSongs(ulong genreId);

        ulong[] GetPlaylistSongs(ulong playlistId);

        ulong GetSongAlbum(ulong songId);

        ulong GetSongArtist(ulong songId);

        ulong GetSongGenre(ulong songId);

        int GetTrackNumber(ulong songId);

        string GetFilePath(ulong songId);

        int GetTrackRating(ulong songId);

        int GetSongPlaycount(ulong songId);

        LocalMediaTrackData GetSongDetails(ulong songId);

        /// <summary>Adds a song file to the collection; returns its id.</summary>
        ulong AddSong(string filePath, int trackNumber, string title, int durationMs, string artistName, string genreName,
            string albumTitle, string albumArtistName, string albumArtPath);

        bool DeleteSong(ulong songId);
    }
}
