/*
 * Caches the station tile provider, built with the dispatcher and then given the secondary tile
 * provider and the station tile player. The same instance also goes to the global selection
 * manager.
 */
using Nokia.Entertainment.Music.Client.Models.Tiles;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_StationTileProvider
	{
		static IStationTileProvider _StationTileProvider;
		internal static IStationTileProvider Get( )
		{
			if ( _StationTileProvider != null )
			{
				return _StationTileProvider;
			}
			var Kernel_StationTileProvider_StationTileProvider = new global::Nokia.Entertainment.Music.Client.Models.Tiles.StationTileProvider( Kernel_Dispatcher.Get( ) );
			// This must precede the StationTilePlayer assignment. The player's build asks this
			// holder for the provider and would otherwise construct a second one.
			_StationTileProvider = Kernel_StationTileProvider_StationTileProvider;
			Kernel_StationTileProvider_StationTileProvider.SecondaryTileProvider = Kernel_SecondaryTileProvider.Get( );
			Kernel_StationTileProvider_StationTileProvider.StationTilePlayer = Kernel_StationTilePlayer.Get( );
			return _StationTileProvider;
		}
		internal static void Clear( )
		{
			_StationTileProvider = null;
		}
		internal static void Rebind( IStationTileProvider value )
		{
			_StationTileProvider = value;
		}
	}
}
