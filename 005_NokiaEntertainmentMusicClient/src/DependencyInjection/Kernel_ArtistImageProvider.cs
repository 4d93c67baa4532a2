/*
 * Holds one artist image provider whose MusicClient comes from Kernel_MusicClient, the same cached
 * client used by the configuration, error log processor and other holders.
 */
using Nokia.Entertainment.Music.Client.Models.Image;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_ArtistImageProvider
	{
		static IArtistImageProvider _ArtistImageProvider;
		internal static IArtistImageProvider Get( )
		{
			if ( _ArtistImageProvider != null )
			{
				return _ArtistImageProvider;
			}
			var Kernel_ArtistImageProvider_ArtistImageProvider = new global::Nokia.Entertainment.Music.Client.Models.Image.ArtistImageProvider( );
			_ArtistImageProvider = Kernel_ArtistImageProvider_ArtistImageProvider;
			Kernel_ArtistImageProvider_ArtistImageProvider.MusicClient = Kernel_MusicClient.Get( );
			return _ArtistImageProvider;
		}
		internal static void Clear( )
		{
			_ArtistImageProvider = null;
		}
		/// <summary>
		/// Any value passed here, including null, replaces the cache. With null, the next Get
		/// constructs a new provider.
		/// </summary>
		internal static void Rebind( IArtistImageProvider value )
		{
			_ArtistImageProvider = value;
		}
	}
}
