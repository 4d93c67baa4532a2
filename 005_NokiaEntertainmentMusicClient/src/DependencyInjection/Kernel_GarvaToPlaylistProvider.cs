/*
 * Builds a playlist provider around the dispatcher and sets eleven properties from other holders,
 * among them the shared offline station provider, configuration and music client. Unlike the
 * cached holders, Get has no null check. Each call constructs a new provider, stores it in the
 * field and returns it, so separate callers never share one provider.
 */
using Nokia.Entertainment.Music.Client.Models.Radio.Mix;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	/// <summary>
	/// Builds a garvato playlist provider from the dispatcher and ten injected services.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_GarvaToPlaylistProvider
	{
		/// <summary>
		/// Holds the provider most recently built by Get or set by Clear or Rebind; Get itself
		/// never reads it before building.
		/// </summary>
		static IGarvaToPlaylistProvider _GarvaToPlaylistProvider;
		internal static IGarvaToPlaylistProvider Get( )
		{
			var Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider = new global::Nokia.Entertainment.Music.Client.Models.Radio.Mix.GarvaToPlaylistProvider( Kernel_Dispatcher.Get( ) );
			_GarvaToPlaylistProvider = Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider;
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.AudioQualityManager = Kernel_AudioQualityManager.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.MusicAnalytics = Kernel_MusicAnalytics.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.MusicClient = Kernel_MusicClient.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.RadioDataContext = Kernel_RadioDataContext.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.SettingsService = Kernel_SettingsService.Get( );
			// Kernel_OfflineRadioStationProvider caches its instance, so every provider built here
			// shares the same station provider even though the playlist provider itself is new
			// each time.
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.ApplicationConfiguration = Kernel_ApplicationConfiguration.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.ExceptionLog = Kernel_ExceptionLogger.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.UserEntitlements = Kernel_UserEntitlements.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.OfflineFileStore = Kernel_OfflineFileStore.Get( );
			Kernel_GarvaToPlaylistProvider_GarvaToPlaylistProvider.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get( );
			return _GarvaToPlaylistProvider;
		}
		internal static void Clear( )
		{
			_GarvaToPlaylistProvider = null;
		}
		internal static void Rebind( IGarvaToPlaylistProvider value )
		{
			_GarvaToPlaylistProvider = value;
		}
	}
}
