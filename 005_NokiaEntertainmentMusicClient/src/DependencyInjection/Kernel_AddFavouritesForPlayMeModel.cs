/*
 * Lazily builds one favourites model, caches it in a static field and returns that instance from
 * every Get until Clear or Rebind changes the field. Its Favouriter and ApplicationSettingsTablet
 * come from their own holders.
 */
using Nokia.Entertainment.Music.Client.Models.Favourites;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_AddFavouritesForPlayMeModel
	{
		static IAddFavouritesForPlayMeModel _AddFavouritesForPlayMeModel;
		internal static IAddFavouritesForPlayMeModel Get( )
		{
			if ( _AddFavouritesForPlayMeModel != null )
			{
				return _AddFavouritesForPlayMeModel;
			}
			var Kernel_AddFavouritesForPlayMeModel_AddFavouritesForPlayMeModel = new global::Nokia.Entertainment.Music.Client.Models.Favourites.AddFavouritesForPlayMeModel( );
			// The model is stored before its properties are set, so a dependency that calls back
			// here during its own build gets this instance rather than a new one.
			_AddFavouritesForPlayMeModel = Kernel_AddFavouritesForPlayMeModel_AddFavouritesForPlayMeModel;
			Kernel_AddFavouritesForPlayMeModel_AddFavouritesForPlayMeModel.Favouriter = Kernel_Favouriter.Get( );
			Kernel_AddFavouritesForPlayMeModel_AddFavouritesForPlayMeModel.ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet.Get( );
			return _AddFavouritesForPlayMeModel;
		}
		internal static void Clear( )
		{
			_AddFavouritesForPlayMeModel = null;
		}
		internal static void Rebind( IAddFavouritesForPlayMeModel value )
		{
			_AddFavouritesForPlayMeModel = value;
		}
	}
}
