/*
 * Stores, restores and removes the current playable and, separately, the current track. Restoring
 * a track requires an IPlaylistProvider.
 */
using GarvaTo.Features.Playlists.PlaylistProviders;
using GarvaTo.Features.Playlists.Types;
using System.Threading.Tasks;

namespace GarvaTo.Features.Player
{
    public interface IPlayableRestore
    {
		Task RemoveAsync();
		Task<Features.Playables.IPlayable> RestoreAsync();
	    Task StoreAsync(Features.Playables.IPlayable playable);
	    Task RemoveTrackAsync();
	    Task<IPlaylistItem> RestoreTrackAsync(IPlaylistProvider playlistProvider);
	    Task StoreTrackAsync(IPlaylistItem playlistItem);
    }
}
