/*
 * An initialisable synchroniser that asynchronously syncs a playlist by id, where isServiceId
 * defaults to false, and raises events when playlists are synchronised and when a tile is
 * generated.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities;

namespace GarvaTo.Features.Library
{
    public interface IPlaylistSynchronizer : IInitialisable
    {
        event Action<bool> PlaylistsSynchronised;

        event Action<string, string> PlaylistTileGenerated;

        void Receive();

        Task Synchronise( string playlistId, bool isServiceId = false );
    }
}
