/*
 * Lazily creates and caches the application configuration. The dispatcher goes to its constructor,
 * and then seven services are assigned from their holders, among them the music client, crypto
 * provider and network information. Get returns the cached object once it exists; Clear forces a
 * rebuild on the next call and Rebind substitutes an instance.
 */
using Nokia.Entertainment.Music.Client.Models.Configuration;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_ApplicationConfiguration
	{
		static IApplicationConfiguration _ApplicationConfiguration;
		internal static IApplicationConfiguration Get( )
		{
			if ( _ApplicationConfiguration != null )
			{
				return _ApplicationConfiguration;
			}
			// A dependency resolved as a constructor argument runs before the field is set. If it
			// led back to this Get, it would find null and start a second build.
			var Kernel_ApplicationConfiguration_ApplicationConfiguration = new global::Nokia.Entertainment.Music.Client.Models.Configuration.ApplicationConfiguration( Kernel_Dispatcher.Get( ) );
			_ApplicationConfiguration = Kernel_ApplicationConfiguration_ApplicationConfiguration;
			Kernel_ApplicationConfiguration_ApplicationConfiguration.MusicClient = Kernel_MusicClient.Get( );
			Kernel_ApplicationConfiguration_ApplicationConfiguration.UserEntitlements = Kernel_SetUserEntitlements.Get( );
			Kernel_ApplicationConfiguration_ApplicationConfiguration.CryptoProvider = Kernel_CryptoProvider.Get( );
			Kernel_ApplicationConfiguration_ApplicationConfiguration.FileIo = Kernel_FileHandler.Get( );
			Kernel_ApplicationConfiguration_ApplicationConfiguration.DeviceIdentifier = Kernel_DeviceIdentifier.Get( );
			Kernel_ApplicationConfiguration_ApplicationConfiguration.Culture = Kernel_Culture.Get( );
			Kernel_ApplicationConfiguration_ApplicationConfiguration.NetworkInformation = Kernel_DeviceNetworkInformation.Get( );
			return _ApplicationConfiguration;
		}
		internal static void Clear( )
		{
			_ApplicationConfiguration = null;
		}
		internal static void Rebind( IApplicationConfiguration value )
		{
			_ApplicationConfiguration = value;
		}
	}
}
