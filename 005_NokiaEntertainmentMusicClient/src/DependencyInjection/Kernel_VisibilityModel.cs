/*
 * Caches a single visibility model built around the dispatcher; the music client factory takes it
 * from here as a property.
 */
using Nokia.Entertainment.Music.Client.Models.Application;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_VisibilityModel
	{
		static IVisibilityModel _VisibilityModel;
		internal static IVisibilityModel Get( )
		{
			if ( _VisibilityModel != null )
			{
				return _VisibilityModel;
			}
			var Kernel_VisibilityModel_VisibilityModel = new global::Nokia.Entertainment.Music.Client.Models.Application.VisibilityModel( Kernel_Dispatcher.Get( ) );
			_VisibilityModel = Kernel_VisibilityModel_VisibilityModel;
			return _VisibilityModel;
		}
		internal static void Clear( )
		{
			// Clearing does not reach a factory already built, which keeps its own reference to
			// the old model.
			_VisibilityModel = null;
		}
		internal static void Rebind( IVisibilityModel value )
		{
			_VisibilityModel = value;
		}
	}
}
