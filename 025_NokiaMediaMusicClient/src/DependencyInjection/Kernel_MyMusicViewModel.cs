/*
 * Caches one MyMusicViewModel and fills its eighteen dependency properties from the other Kernel_
 * classes, covering playback, library, navigation, history and restore services along with the
 * shared ones. Get double-checks the static field around a lock on the view model's Type,
 * constructs inside the lock, and injects after leaving it. Clear and Rebind write the field
 * directly.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_MyMusicViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicViewModel _MyMusicViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicViewModel Get ( int depth = 0 )
		{
			object _lock;
			// Cached path: a non-null field is returned without locking.
			if(_MyMusicViewModel != null)
			{
				return _MyMusicViewModel;
			}
			
			Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicViewModel __o0;
			lock(_lock = typeof(Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicViewModel))
			{
				if(_MyMusicViewModel != null)
				{
					return _MyMusicViewModel;
				}
				
				// Only construction and storing run under the lock; the dependency resolution
				// below runs after the lock is released.
				__o0 = _MyMusicViewModel = new Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicViewModel ();
			}
			
			__o0.ApplicationSettings = Kernel_ApplicationSettings.Get ( depth + 1 );
			__o0.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get ( depth + 1 );
			__o0.MediaLibrary = Kernel_MediaLibrary.Get ( depth + 1 );
			__o0.MediaNavigation = Kernel_MediaNavigation.Get ( depth + 1 );
			__o0.PlayHistory = Kernel_PlayHistoryModel.Get ( depth + 1 );
			__o0.PlayerModel = Kernel_PlayerModel.Get ( depth + 1 );
			__o0.RestoreModel = Kernel_RestoreModel.Get ( depth + 1 );
			__o0.ZuneProcessor = Kernel_Processor.Get ( depth + 1 );
			__o0.ApplicationCulture = Kernel_ApplicationCulture.Get ( depth + 1 );
			__o0.ApplicationScopeProgressIndicator = Kernel_ApplicationScopeProgressIndicator.Get ( depth + 1 );
			__o0.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get ( depth + 1 );
			__o0.ExceptionLog = Kernel_ExceptionLog.Get ( depth + 1 );
			__o0.MessageBox = Kernel_MessageBox.Get ( depth + 1 );
			__o0.MusicApiFactory = Kernel_MusicClientFactory.Get ( depth + 1 );
			__o0.Navigation = Kernel_NavigationModel.Get ( depth + 1 );
			__o0.ResponseErrorHandler = Kernel_ResponseErrorHandler.Get ( depth + 1 );
			__o0.ErrorAlerter = Kernel_ErrorAlerter.Get ( depth + 1 );
			__o0.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get ( depth + 1 );
			
			// depth is only forwarded, one higher, to each dependency kernel; Get itself does not
			// branch on it.
			return _MyMusicViewModel;
		}
		
		public static void Clear ()
		{
			_MyMusicViewModel = null;
		}
		
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicViewModel value )
		{
			_MyMusicViewModel = value;
		}
	}
}
