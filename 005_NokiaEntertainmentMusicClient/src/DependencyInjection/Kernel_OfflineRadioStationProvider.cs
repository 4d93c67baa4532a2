/*
 * Lazily builds the cached offline radio station provider from eight constructor arguments, among
 * them the radio data context, background transfer agent, music client and offline file store. It
 * then injects toast notification, player, analytics, message dialog, entitlements, artist image
 * provider, subscription and account. Both playlist-provider holders fetch it through this Get, so
 * the new playlist providers they build share one station provider.
 */
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_OfflineRadioStationProvider
	{
		static IOfflineRadioStationProvider _OfflineRadioStationProvider;
		internal static IOfflineRadioStationProvider Get( )
		{
			if ( _OfflineRadioStationProvider != null )
			{
				return _OfflineRadioStationProvider;
			}
			// The eight arguments are resolved left to right, before the provider exists and
			// before the field is set. A build among them that led back here would find the field
			// null and construct again.
			var Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider = new global::Nokia.Entertainment.Music.Client.Models.Radio.Offline.OfflineRadioStationProvider( Kernel_Dispatcher.Get( ), Kernel_RadioDataContext.Get( ), Kernel_BackgroundTransferAgent.Get( ), Kernel_MusicClient.Get( ), Kernel_DeviceNetworkInformation.Get( ), Kernel_AudioQualityManager.Get( ), Kernel_SettingFlyouts.Get( ), Kernel_OfflineFileStore.Get( ) );
			_OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider;
			Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider.ToastNotification = Kernel_ToastNotification.Get( );
			Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider.Player = Kernel_Player.Get( );
			Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider.MusicAnalytics = Kernel_MusicAnalytics.Get( );
			Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider.MessageDialog = Kernel_MessageDialog.Get( );
			Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider.UserEntitlements = Kernel_UserEntitlements.Get( );
			Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider.ArtistImageProvider = Kernel_ArtistImageProvider.Get( );
			Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider.Subscription = Kernel_Subscription.Get( );
			Kernel_OfflineRadioStationProvider_OfflineRadioStationProvider.Account = Kernel_Account.Get( );
			return _OfflineRadioStationProvider;
		}
		internal static void Clear( )
		{
			_OfflineRadioStationProvider = null;
		}
		internal static void Rebind( IOfflineRadioStationProvider value )
		{
			_OfflineRadioStationProvider = value;
		}
	}
}
