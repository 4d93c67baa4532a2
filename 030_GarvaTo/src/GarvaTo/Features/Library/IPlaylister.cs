/*
 * Keeps an observable collection of playlists and offers calls to refresh, create, fetch songs,
 * add a song, delete, update and acknowledge takedowns, plus EnsureExists, which returns a
 * playlist for a service id.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;

namespace GarvaTo.Features.Library
{
    public interface IPlaylister : IInitialisable
    {
        OptimisedObservableCollection<IPlaylist> Playlists { get; }

        void Refresh();

        /// <summary>
        /// Returns the new playlist's id as a string; the songs are optional.
        /// </summary>
        string CreatePlaylist( IPlaylist playlist, IPlaylistSong[] songs = null );

        IPlaylistSong[] FetchPlaylistSongs( string playlistId );

        void AddSongToPlaylist( string id, IPlaylistSong song );

        void DeletePlaylist( IPlaylist playlist );

        /// <summary>
        /// requiresTileUpdate defaults to true, so a caller must pass false to turn it off.
        /// </summary>
        Task UpdatePlaylist( IPlaylist playlist, IPlaylistSong[] songs = null, bool requiresTileUpdate = true );

        void AcknowledgeTakedowns( string id, string[] takedowns );

        Task<IPlaylist> EnsureExists( string serviceId );
    }
}
