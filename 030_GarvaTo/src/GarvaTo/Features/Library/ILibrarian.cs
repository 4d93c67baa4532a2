/*
 * Manages the user's song library. It adds, retries and deletes songs and albums asynchronously,
 * fetches artists, albums, songs and ids, lists songs and albums still downloading, and raises
 * events for download status, download progress and library changes. Add and retry calls return an
 * AddProductResult. Most fetches return arrays synchronously, while FetchAlbumSongs and SongExists
 * are asynchronous.
 */
using System;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities.Collections;

namespace GarvaTo.Features.Library
{
    public interface ILibrarian : IInitialisable
    {
        event EventHandler<LibrarianStatusEventArgs<ISong>> DownloadSongStatusChangedEventHandler;

        event EventHandler<LibrarianProgressEventArgs<ISong>> DownloadSongProgressChangedEventHandler;

        event EventHandler<LibrarianStatusEventArgs<IAlbum>> DownloadAlbumStatusChangedEventHandler;

        event EventHandler<LibrarianProgressEventArgs<IAlbum>> DownloadAlbumProgressChangedEventHandler;

        event EventHandler LibraryChanged;

        bool IsBusy { get; }

        bool HasSongs { get; }

        DateTime LastUpdated { get; }

        Task<AddProductResult> AddSong( ISong song );

        /// <summary>
        /// An album is added as a Product, whereas a song is added as an ISong.
        /// </summary>
        Task<AddProductResult> AddAlbum( Product album );

        Task<AddProductResult> RetryAddSong( ISong song );

        Task<AddProductResult> RetryAddAlbum( Product album );

        Task DeleteSong( ISong song );

        Task DeleteAlbum( IAlbum song );

        IArtist[] FetchArtists();

        IAlbum[] FetchAlbums();

        IAlbum[] FetchArtistAlbums( string artistId );

        IAlbum FetchAlbumDetails( string albumId );

        /// <summary>
        /// Fetching an album's songs takes both the album id and the artist id.
        /// </summary>
        Task<ISong[]> FetchAlbumSongs( string albumId, string artistId );

        Task<bool> SongExists( string songId );

        string[] FetchSongIds();

        string[] FetchAlbumIds();

        // Downloading

        ISong[] GetDownloadingSongs();

        IAlbum[] GetDownloadingAlbums();
    }
}
