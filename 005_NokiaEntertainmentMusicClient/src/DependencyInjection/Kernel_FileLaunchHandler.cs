/*
 * Lazily assembles the file launch handler from the my-music queue, the player and the
 * first-time-use model, each taken from its own holder, and caches it.
 */
using Nokia.Entertainment.Music.Client.Models.MyMusic.Local;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_FileLaunchHandler
	{
		static IFileLaunchHandler _FileLaunchHandler;
		internal static IFileLaunchHandler Get( )
		{
			if ( _FileLaunchHandler != null )
			{
				return _FileLaunchHandler;
			}
			var Kernel_FileLaunchHandler_FileLaunchHandler = new global::Nokia.Entertainment.Music.Client.Models.MyMusic.Local.FileLaunchHandler( );
			_FileLaunchHandler = Kernel_FileLaunchHandler_FileLaunchHandler;
			Kernel_FileLaunchHandler_FileLaunchHandler.MyMusicQueue = Kernel_MyMusicQueue.Get( );
			Kernel_FileLaunchHandler_FileLaunchHandler.Player = Kernel_Player.Get( );
			// This is the same first-time-use instance that Kernel_FirstTimeUse caches, so state
			// set on it elsewhere is visible to this handler.
			Kernel_FileLaunchHandler_FileLaunchHandler.FirstTimeUse = Kernel_FirstTimeUse.Get( );
			return _FileLaunchHandler;
		}
		internal static void Clear( )
		{
			_FileLaunchHandler = null;
		}
		internal static void Rebind( IFileLaunchHandler value )
		{
			_FileLaunchHandler = value;
		}
	}
}
