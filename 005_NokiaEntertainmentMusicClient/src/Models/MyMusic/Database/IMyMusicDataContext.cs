/*
 * Declares the asynchronous storage contract for the local music library: songs, albums, groups,
 * thumbnails, a population status value and recent albums. Every member returns a Task, so each
 * database call is awaited. The album and group members are generic over MyMusicAlbumBase and
 * MyMusicGroupBase subtypes that have a public parameterless constructor, so one method serves
 * every album or group type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    internal interface IMyMusicDataContext
    {
        // Configuration

        Task<int> DeleteAllLocalMusicDataAsync();

        // Status

        Task<MyMusicDatabaseStatus> GetMyMusicPopulationStatus();

        Task<bool> SetMyMusicPopulationStatus(MyMusicDatabaseStatus status);

        // Thumbnails
        Task<string> GetThumbnailPath(string artist, string album);

        Task<int> SetThumbnailUnavailable(string thumbnailPath);

        Task<int> UpdateLastPlayedAsync(long id);

        // Songs

        Task<HashSet<long>> ReadSongFileHashesAsync();

        Task<int> CreateMyMusicSongsAsync(IEnumerable<MyMusicSong> songs);

        Task<int> ReadSongCountAsync();

        Task<List<MyMusicSong>> ReadFullSongsAsync();

        Task<int> DeleteSongs(IList<long> ids);

        Task<MyMusicSong> ReadSongByIdAsync(long id);

        Task<MyMusicSong> ReadSongByPathAsync(string path);

        Task<MyMusicSongMinimal> ReadMinimalSongAtAsync(int index);

        /// <summary>
        /// Returns a bare Task, so any songs it reads can reach the caller only through the passed
        /// album; the flag controls whether a cached song count is updated as well.
        /// </summary>
        Task ReadAlbumSongsAsync(MyMusicAlbumBase item, bool updateCachedSongCount);

        // Albums 
        Task<int> CreateAlbumsAsync<TAlbum>(IEnumerable<TAlbum> albums) where TAlbum : MyMusicAlbumBase, new();

        /// <summary>
        /// Reads one album by position; ReadAlbumsCountAsync gives the range a caller can page
        /// through.
        /// </summary>
        Task<TAlbum> ReadAlbumAtAsync<TAlbum>(int index) where TAlbum : MyMusicAlbumBase, new();

        Task<int> ReadAlbumsCountAsync<TAlbum>() where TAlbum : MyMusicAlbumBase, new();

        // Groups
        Task<int> CreateGroupsAsync<TGroup>(IEnumerable<TGroup> albumGroups) where TGroup : MyMusicGroupBase, new();

        Task<int> ReadGroupCountAsync<TGroup>() where TGroup : MyMusicGroupBase, new();

        /// <summary>
        /// Works like the album reads: ReadGroupCountAsync gives the range that positional reads
        /// cover.
        /// </summary>
        Task<TGroup> ReadGroupAtAsync<TGroup>(int index) where TGroup : MyMusicGroupBase, new();

        Task<List<MyMusicRecentAlbum>> ReadRecentAlbumsAsync(int maxAlbums);
    }
}
