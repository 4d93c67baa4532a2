/*
 * Lazily builds the skip manager and injects eight services: device identifier, message dialog,
 * settings service, player, entitlements, subscription, setting flyouts and analytics. Each comes
 * from its holder's Get, so the skip manager shares, for example, the cached analytics with the
 * other consumers.
 */
using Nokia.Entertainment.Music.Client.Models.Player;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_SkipManager
	{
		static ISkipManager _SkipManager;
		internal static ISkipManager Get( )
		{
			if ( _SkipManager != null )
			{
				return _SkipManager;
			}
			var Kernel_SkipManager_SkipManager = new global::Nokia.Entertainment.Music.Client.Models.Player.SkipManager( );
			// Caching before the eight assignments means any holder among them that requests the
			// skip manager while building receives this instance.
			_SkipManager = Kernel_SkipManager_SkipManager;
			Kernel_SkipManager_SkipManager.DeviceIdentifier = Kernel_DeviceIdentifier.Get( );
			Kernel_SkipManager_SkipManager.MessageDialog = Kernel_MessageDialog.Get( );
			Kernel_SkipManager_SkipManager.SettingsService = Kernel_SettingsService.Get( );
			Kernel_SkipManager_SkipManager.Player = Kernel_Player.Get( );
			Kernel_SkipManager_SkipManager.UserEntitlements = Kernel_UserEntitlements.Get( );
			Kernel_SkipManager_SkipManager.Subscription = Kernel_Subscription.Get( );
			Kernel_SkipManager_SkipManager.SettingFlyouts = Kernel_SettingFlyouts.Get( );
			Kernel_SkipManager_SkipManager.MusicAnalytics = Kernel_MusicAnalytics.Get( );
			return _SkipManager;
		}
		internal static void Clear( )
		{
			_SkipManager = null;
		}
		internal static void Rebind( ISkipManager value )
		{
			_SkipManager = value;
		}
	}
}
