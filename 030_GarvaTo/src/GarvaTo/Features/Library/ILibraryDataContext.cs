/*
 * The library's storage layer. It saves, fetches and deletes songs, albums, artists and library
 * info, updates thumbnails, and manages playlists, including pending-delete and synced marks,
 * artwork, next track index and acknowledged takedowns. Every member declared here is synchronous,
 * and the type inherits IInitialisable.
 */
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;

namespace GarvaTo.Features.Library
{
    public interface ILibraryDataContext : IInitialisable
    {
        ILibraryInfo FetchLibraryInfo();

        void SaveLibraryInfo( ILibraryInfo info );

        /// <summary>
        /// A song is saved together with its parent album and its artist in one call.
        /// </summary>
        void SaveSong( ISong song, IAlbum parent, IArtist artist );

        void SaveAlbum( IAlbum album );

        void SaveArtist( IArtist artist );

        void DeleteSong( ISong song );


        void DeleteAlbum( IAlbum song );

        int FetchSongCount();

        bool SongExists( string songId );

        string[] FetchSongIds();

        string[] FetchAlbumIds();

        ISong[] FetchAllSongs();


        ISong[] FetchSongs( string albumId, string artistId );

        IArtist FetchArtist( string artistId );

        IAlbum[] FetchAlbums( string artistId = null );

        IAlbum FetchAlbumDetails( string albumId );

        IArtist[] FetchArtists();

        ISong FetchSong( string songId );

        void Clear();

        void UpdateThumbnails( string remoteUri, string localUri );

        IPlaylist[] FetchPlaylists(bool includePendingDelete = false);

        IPlaylistSong[] FetchPlaylistItems( string playlistId );

        /// <summary>
        /// songs defaults to null, so the call can be made without any playlist items.
        /// </summary>
        void SavePlaylist( IPlaylist playlist, IPlaylistSong[] songs = null );

        void MarkPlaylistDeleted( IPlaylist playlist );

        void DeletePlaylist( IPlaylist playlist );

        void UpdatePlaylist( IPlaylist playlist, IPlaylistSong[] songs = null );

        void AddToPlaylist( string playlistId, IPlaylistSong song );

        void MarkPlaylistSynced( IPlaylist playlist );

        void UpdatePlaylistArtwork( string playlistId, string artworkUri );

        /// <summary>
        /// The next track index is stored per playlist id and read back through
        /// FetchPlaylistNextTrackIndex.
        /// </summary>
        void UpdatePlaylistNextTrackIndex( string playlistId, int index );

        void UpdatePlaylistAcknowledgedTakedowns( string playlistId, string acknowledgedTakedowns);

        int FetchPlaylistNextTrackIndex( string playlistId );
    }
}
