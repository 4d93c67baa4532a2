/*
 * Caches one media control proxy built with no arguments and no injected properties, so Get simply
 * creates it once and then reuses it.
 */
using Nokia.Entertainment.Music.Client.Proxy;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_MediaControlProxy
	{
		static IMediaControlProxy _MediaControlProxy;
		internal static IMediaControlProxy Get( )
		{
			if ( _MediaControlProxy != null )
			{
				return _MediaControlProxy;
			}
			var Kernel_MediaControlProxy_MediaControlProxy = new global::Nokia.Entertainment.Music.Client.Proxy.MediaControlProxy( );
			_MediaControlProxy = Kernel_MediaControlProxy_MediaControlProxy;
			return _MediaControlProxy;
		}
		internal static void Clear( )
		{
			_MediaControlProxy = null;
		}
		/// <summary>
		/// Passing null makes the next Get construct a fresh proxy; any other value is returned as
		/// is.
		/// </summary>
		internal static void Rebind( IMediaControlProxy value )
		{
			_MediaControlProxy = value;
		}
	}
}
