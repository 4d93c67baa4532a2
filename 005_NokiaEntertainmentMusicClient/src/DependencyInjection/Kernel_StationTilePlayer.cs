/*
 * Lazily builds the station tile player, injecting the playlist provider factory, radio data
 * context, radio player and the station tile provider, which in turn holds this player.
 */
using Nokia.Entertainment.Music.Client.Models.Tiles;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_StationTilePlayer
	{
		static IStationTilePlayer _StationTilePlayer;
		internal static IStationTilePlayer Get( )
		{
			if ( _StationTilePlayer != null )
			{
				return _StationTilePlayer;
			}
			var Kernel_StationTilePlayer_StationTilePlayer = new global::Nokia.Entertainment.Music.Client.Models.Tiles.StationTilePlayer( );
			_StationTilePlayer = Kernel_StationTilePlayer_StationTilePlayer;
			Kernel_StationTilePlayer_StationTilePlayer.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get( );
			Kernel_StationTilePlayer_StationTilePlayer.RadioDataContext = Kernel_RadioDataContext.Get( );
			Kernel_StationTilePlayer_StationTilePlayer.RadioPlayer = Kernel_RadioPlayer.Get( );
			// Example: with both fields null, this Get caches player Q. The calls above may not
			// touch the tile provider; on this line Kernel_StationTileProvider.Get builds provider
			// P, caches it, and asks for the player, receiving the cached Q. P.StationTilePlayer
			// is therefore Q, and this line sets Q.StationTileProvider to P.
			Kernel_StationTilePlayer_StationTilePlayer.StationTileProvider = Kernel_StationTileProvider.Get( );
			return _StationTilePlayer;
		}
		internal static void Clear( )
		{
			_StationTilePlayer = null;
		}
		internal static void Rebind( IStationTilePlayer value )
		{
			_StationTilePlayer = value;
		}
	}
}
