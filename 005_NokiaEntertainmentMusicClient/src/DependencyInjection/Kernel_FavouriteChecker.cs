/*
 * Keeps one favourite checker, created without arguments and then given network information, the
 * shared music client and the account from their holders.
 */
using Nokia.Entertainment.Music.Client.Models.Favourites;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_FavouriteChecker
	{
		static IFavouriteChecker _FavouriteChecker;
		internal static IFavouriteChecker Get( )
		{
			if ( _FavouriteChecker != null )
			{
				return _FavouriteChecker;
			}
			var Kernel_FavouriteChecker_FavouriteChecker = new global::Nokia.Entertainment.Music.Client.Models.Favourites.FavouriteChecker( );
			// Caching here, before the three assignments below, lets any of those holders resolve
			// the checker during their own build without starting a second construction.
			_FavouriteChecker = Kernel_FavouriteChecker_FavouriteChecker;
			Kernel_FavouriteChecker_FavouriteChecker.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get( );
			Kernel_FavouriteChecker_FavouriteChecker.MusicClient = Kernel_MusicClient.Get( );
			Kernel_FavouriteChecker_FavouriteChecker.Account = Kernel_Account.Get( );
			return _FavouriteChecker;
		}
		internal static void Clear( )
		{
			_FavouriteChecker = null;
		}
		internal static void Rebind( IFavouriteChecker value )
		{
			_FavouriteChecker = value;
		}
	}
}
