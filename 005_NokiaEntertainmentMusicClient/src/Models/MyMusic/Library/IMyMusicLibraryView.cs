/*
 * Exposes the library as bound collections: albums by name, artist and genre, songs, and a group
 * collection for each of those four views. ActivateAlbum and the song lookups by id or by path are
 * asynchronous.
 */
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    internal interface IMyMusicLibraryView : IInitialisable
    {
        /// <summary>
        /// The second type argument fixes the comparer at compile time, so the declared type of
        /// each album view sets its sort order.
        /// </summary>
        ObservableAlbumCollection<MyMusicAlbumByName, MyMusicComparerByAlbum> AlbumsByName { get; }

        ObservableAlbumCollection<MyMusicAlbumByArtist, MyMusicComparerByArtist> AlbumsByArtist { get; }

        ObservableAlbumCollection<MyMusicAlbumByGenre, MyMusicComparerByGenre> AlbumsByGenre { get; }

        ObservableSongCollection Songs { get; }

        ObservableGroupCollection<MyMusicAlbumByNameGroup> AlbumGroupsByName { get; }

        ObservableGroupCollection<MyMusicAlbumByArtistGroup> AlbumGroupsByArtist { get; }

        ObservableGroupCollection<MyMusicAlbumByGenreGroup> AlbumGroupsByGenre { get; }

        ObservableGroupCollection<MyMusicSongGroup> SongGroups { get; }

        Task ActivateAlbum(MyMusicAlbumBase album);

        Task<MyMusicSong> GetSongFromIdAsync(long id);

        Task<MyMusicSong> GetSongFromPathAsync(string path);
    }
}
