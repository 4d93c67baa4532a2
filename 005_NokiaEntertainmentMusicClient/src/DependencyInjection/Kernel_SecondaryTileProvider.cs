/*
 * Caches one secondary tile provider, built with no arguments or injected properties; the station
 * tile provider receives it from here.
 */
using Nokia.Entertainment.Music.Client.Models.Tiles;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_SecondaryTileProvider
	{
		static ISecondaryTileProvider _SecondaryTileProvider;
		internal static ISecondaryTileProvider Get( )
		{
			if ( _SecondaryTileProvider != null )
			{
				return _SecondaryTileProvider;
			}
			var Kernel_SecondaryTileProvider_SecondaryTileProvider = new global::Nokia.Entertainment.Music.Client.Models.Tiles.SecondaryTileProvider( );
			_SecondaryTileProvider = Kernel_SecondaryTileProvider_SecondaryTileProvider;
			return _SecondaryTileProvider;
		}
		/// <summary>
		/// After Clear the next Get creates a new provider, but a station tile provider built
		/// earlier keeps the old one.
		/// </summary>
		internal static void Clear( )
		{
			_SecondaryTileProvider = null;
		}
		internal static void Rebind( ISecondaryTileProvider value )
		{
			_SecondaryTileProvider = value;
		}
	}
}
