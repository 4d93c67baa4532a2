/*
 * Holds one genre image provider, created without arguments and then given the cached VcdnSettings
 * and culture from their holders.
 */
using Nokia.Entertainment.Music.Client.Models.Image;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_GenreImageProvider
	{
		static IGenreImageProvider _GenreImageProvider;
		internal static IGenreImageProvider Get( )
		{
			if ( _GenreImageProvider != null )
			{
				return _GenreImageProvider;
			}
			var Kernel_GenreImageProvider_GenreImageProvider = new global::Nokia.Entertainment.Music.Client.Models.Image.GenreImageProvider( );
			_GenreImageProvider = Kernel_GenreImageProvider_GenreImageProvider;
			// Kernel_VcdnSettings builds its settings with no constructor arguments and no
			// injected properties, so this call cannot lead back into this holder.
			Kernel_GenreImageProvider_GenreImageProvider.VcdnSettings = Kernel_VcdnSettings.Get( );
			Kernel_GenreImageProvider_GenreImageProvider.Culture = Kernel_Culture.Get( );
			return _GenreImageProvider;
		}
		internal static void Clear( )
		{
			_GenreImageProvider = null;
		}
		internal static void Rebind( IGenreImageProvider value )
		{
			_GenreImageProvider = value;
		}
	}
}
