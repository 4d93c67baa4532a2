/*
 * Lazily builds the shared tablet settings object and fills in its analytics, settings service and
 * version model. The favourites model and the notification manager both take it from this Get, so
 * they share one instance while the field holds it.
 */
using Nokia.Entertainment.Music.Client.Models.Settings;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_ApplicationSettingsTablet
	{
		static IApplicationSettingsTablet _ApplicationSettingsTablet;
		internal static IApplicationSettingsTablet Get( )
		{
			if ( _ApplicationSettingsTablet != null )
			{
				return _ApplicationSettingsTablet;
			}
			var Kernel_ApplicationSettingsTablet_ApplicationSettingsTablet = new global::Nokia.Entertainment.Music.Client.Models.Settings.ApplicationSettingsTablet( );
			_ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet_ApplicationSettingsTablet;
			// Kernel_MusicAnalytics.Get runs after the field is set, so anything it builds that
			// asks for these settings receives this instance.
			Kernel_ApplicationSettingsTablet_ApplicationSettingsTablet.MusicAnalytics = Kernel_MusicAnalytics.Get( );
			Kernel_ApplicationSettingsTablet_ApplicationSettingsTablet.SettingsService = Kernel_SettingsService.Get( );
			Kernel_ApplicationSettingsTablet_ApplicationSettingsTablet.Version = Kernel_VersionModel.Get( );
			return _ApplicationSettingsTablet;
		}
		internal static void Clear( )
		{
			_ApplicationSettingsTablet = null;
		}
		internal static void Rebind( IApplicationSettingsTablet value )
		{
			_ApplicationSettingsTablet = value;
		}
	}
}
