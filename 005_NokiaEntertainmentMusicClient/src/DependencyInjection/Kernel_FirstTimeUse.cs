/*
 * Caches the first-time-use model, constructed with the dispatcher and settings service and then
 * given the shared music analytics.
 */
using Nokia.Entertainment.Music.Client.Models.FTU;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_FirstTimeUse
	{
		static IFirstTimeUse _FirstTimeUse;
		internal static IFirstTimeUse Get( )
		{
			if ( _FirstTimeUse != null )
			{
				return _FirstTimeUse;
			}
			// Both constructor dependencies are resolved before this field is set, so a path from
			// them back to this Get would build a second model.
			var Kernel_FirstTimeUse_FirstTimeUse = new global::Nokia.Entertainment.Music.Client.Models.FTU.FirstTimeUse( Kernel_Dispatcher.Get( ), Kernel_SettingsService.Get( ) );
			_FirstTimeUse = Kernel_FirstTimeUse_FirstTimeUse;
			Kernel_FirstTimeUse_FirstTimeUse.MusicAnalytics = Kernel_MusicAnalytics.Get( );
			return _FirstTimeUse;
		}
		internal static void Clear( )
		{
			_FirstTimeUse = null;
		}
		internal static void Rebind( IFirstTimeUse value )
		{
			_FirstTimeUse = value;
		}
	}
}
