/*
 * Creates an offline radio playlist provider around the dispatcher and assigns ten properties from
 * other holders, including the message dialog, analytics, radio data context, offline station
 * provider, configuration and offline file store. Get skips the cache check, so each call returns
 * a freshly built provider and overwrites the field. The station provider, analytics,
 * configuration and tablet-shared services it receives come from holders that, where shown, return
 * cached instances.
 */
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_OfflineRadioPlaylistProvider
	{
		static IOfflineRadioPlaylistProvider _OfflineRadioPlaylistProvider;
		internal static IOfflineRadioPlaylistProvider Get( )
		{
			var Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider = new global::Nokia.Entertainment.Music.Client.Models.Radio.Offline.OfflineRadioPlaylistProvider( Kernel_Dispatcher.Get( ) );
			// The field is assigned but not consulted by Get. After two calls it refers to the
			// second provider, while the first caller still holds its own.
			_OfflineRadioPlaylistProvider = Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider;
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.MessageDialog = Kernel_MessageDialog.Get( );
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.MusicAnalytics = Kernel_MusicAnalytics.Get( );
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.RadioDataContext = Kernel_RadioDataContext.Get( );
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.SettingsService = Kernel_SettingsService.Get( );
			// The first call here may construct the station provider and, through it, the
			// background transfer agent, artist image provider and toast notification model.
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get( );
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.ApplicationConfiguration = Kernel_ApplicationConfiguration.Get( );
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.ExceptionLog = Kernel_ExceptionLogger.Get( );
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.UserEntitlements = Kernel_UserEntitlements.Get( );
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.OfflineFileStore = Kernel_OfflineFileStore.Get( );
			Kernel_OfflineRadioPlaylistProvider_OfflineRadioPlaylistProvider.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get( );
			return _OfflineRadioPlaylistProvider;
		}
		internal static void Clear( )
		{
			_OfflineRadioPlaylistProvider = null;
		}
		internal static void Rebind( IOfflineRadioPlaylistProvider value )
		{
			_OfflineRadioPlaylistProvider = value;
		}
	}
}
