/*
 * Caches the IMusicClient produced by MusicClientProvider.Create on the first Get. A null result
 * leaves the field empty, so the next Get calls Create again.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_MusicClient
	{
		static global::Nokia.Music.IMusicClient _MusicClient;
		internal static global::Nokia.Music.IMusicClient Get( )
		{
			if ( _MusicClient != null )
			{
				return _MusicClient;
			}
			_MusicClient = new MusicClientProvider( ).Create( );
			return _MusicClient;
		}
		internal static void Clear( )
		{
			_MusicClient = null;
		}
		internal static void Rebind( global::Nokia.Music.IMusicClient value )
		{
			_MusicClient = value;
		}
	}
}
