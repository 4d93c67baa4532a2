/*
 * Lazily builds the music analytics object with the dispatcher and injects version model,
 * navigation, exception logger, culture and user entitlements. The settings tablet, first-time
 * use, skip manager and both offline radio playlist holders share the instance cached here.
 */
using Nokia.Entertainment.Music.Client.Models.Analytics;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_MusicAnalytics
	{
		static IMusicAnalytics _MusicAnalytics;
		internal static IMusicAnalytics Get( )
		{
			if ( _MusicAnalytics != null )
			{
				return _MusicAnalytics;
			}
			var Kernel_MusicAnalytics_MusicAnalytics = new global::Nokia.Entertainment.Music.Client.Models.Analytics.MusicAnalytics( Kernel_Dispatcher.Get( ) );
			// Cached before injection so that a holder reached from these five calls, which itself
			// needs analytics, gets this instance.
			_MusicAnalytics = Kernel_MusicAnalytics_MusicAnalytics;
			Kernel_MusicAnalytics_MusicAnalytics.VersionModel = Kernel_VersionModel.Get( );
			Kernel_MusicAnalytics_MusicAnalytics.Navigation = Kernel_Navigation.Get( );
			Kernel_MusicAnalytics_MusicAnalytics.Exception = Kernel_ExceptionLogger.Get( );
			Kernel_MusicAnalytics_MusicAnalytics.Culture = Kernel_Culture.Get( );
			Kernel_MusicAnalytics_MusicAnalytics.UserEntitlements = Kernel_UserEntitlements.Get( );
			return _MusicAnalytics;
		}
		internal static void Clear( )
		{
			_MusicAnalytics = null;
		}
		internal static void Rebind( IMusicAnalytics value )
		{
			_MusicAnalytics = value;
		}
	}
}
