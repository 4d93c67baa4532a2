/*
 * Lazily builds the MusicClientFactory from the CommonFeatures models and exposes it as the
 * IMusicClientFactory of the Private namespace. It is given service API settings, an auth header
 * data provider, culture, account settings and the visibility model.
 */
namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_MusicClientFactory
	{
		static global::Nokia.Music.Private.IMusicClientFactory _MusicClientFactory;
		internal static global::Nokia.Music.Private.IMusicClientFactory Get( )
		{
			if ( _MusicClientFactory != null )
			{
				return _MusicClientFactory;
			}
			// Clearing or rebinding this factory leaves a music client already cached by
			// Kernel_MusicClient untouched; Get there only calls MusicClientProvider.
			var Kernel_MusicClientFactory_MusicClientFactory = new global::Nokia.Entertainment.Music.Client.Models.CommonFeatures.MusicClientFactory( );
			_MusicClientFactory = Kernel_MusicClientFactory_MusicClientFactory;
			Kernel_MusicClientFactory_MusicClientFactory.EntertainmentServiceApiSettings = Kernel_EntertainmentServiceApiSettings.Get( );
			Kernel_MusicClientFactory_MusicClientFactory.AuthHeaderDataProvider = Kernel_AuthHeaderDataProvider.Get( );
			Kernel_MusicClientFactory_MusicClientFactory.Culture = Kernel_Culture.Get( );
			Kernel_MusicClientFactory_MusicClientFactory.NokiaAccountSettings = Kernel_NokiaAccountSettings.Get( );
			Kernel_MusicClientFactory_MusicClientFactory.VisibilityModel = Kernel_VisibilityModel.Get( );
			return _MusicClientFactory;
		}
		internal static void Clear( )
		{
			_MusicClientFactory = null;
		}
		internal static void Rebind( global::Nokia.Music.Private.IMusicClientFactory value )
		{
			_MusicClientFactory = value;
		}
	}
}
