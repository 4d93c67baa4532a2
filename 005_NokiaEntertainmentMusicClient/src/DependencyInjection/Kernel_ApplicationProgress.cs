/*
 * Caches a single application-progress object built with the dispatcher. It has no property
 * dependencies, so Get just constructs, stores and returns it.
 */
using Nokia.Entertainment.Music.Client.Models.Application;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_ApplicationProgress
	{
		static IApplicationProgress _ApplicationProgress;
		internal static IApplicationProgress Get( )
		{
			if ( _ApplicationProgress != null )
			{
				return _ApplicationProgress;
			}
			var Kernel_ApplicationProgress_ApplicationProgress = new global::Nokia.Entertainment.Music.Client.Models.Application.ApplicationProgress( Kernel_Dispatcher.Get( ) );
			_ApplicationProgress = Kernel_ApplicationProgress_ApplicationProgress;
			return _ApplicationProgress;
		}
		/// <summary>
		/// Clear only drops the cached reference. Objects that already received the old instance
		/// keep it, and the next Get builds a fresh one.
		/// </summary>
		internal static void Clear( )
		{
			_ApplicationProgress = null;
		}
		internal static void Rebind( IApplicationProgress value )
		{
			_ApplicationProgress = value;
		}
	}
}
