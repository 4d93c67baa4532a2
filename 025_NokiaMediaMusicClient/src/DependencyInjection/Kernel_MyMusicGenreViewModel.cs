/*
 * Holds a single MyMusicGenreViewModel, created on the first Get, with library, playback,
 * navigation, history, player, restore and processor dependencies plus the shared application
 * services injected as properties. Creation is guarded by a check, a lock on the Type and a
 * recheck. Injection follows once the instance is in the field. Clear drops it and Rebind swaps in
 * another.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_MyMusicGenreViewModel
	{
		/// <summary>
		/// Null until the first Get or a Rebind, and null again after Clear.
		/// </summary>
		private static Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicGenreViewModel _MyMusicGenreViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicGenreViewModel Get ( int depth = 0 )
		{
			object _lock;
			if(_MyMusicGenreViewModel != null)
			{
				return _MyMusicGenreViewModel;
			}
			
			Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicGenreViewModel __o0;
			lock(_lock = typeof(Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicGenreViewModel))
			{
				if(_MyMusicGenreViewModel != null)
				{
					return _MyMusicGenreViewModel;
				}
				
				__o0 = _MyMusicGenreViewModel = new Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicGenreViewModel ();
			}
			
			// Properties are set in this order. Any dependency whose own Get reaches this class
			// sees the cached instance, even before all of its properties are set.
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
			
			return _MyMusicGenreViewModel;
		}
		
		public static void Clear ()
		{
			_MyMusicGenreViewModel = null;
		}
		
		/// <summary>
		/// An instance given here is returned by Get as is, with no properties set by this class.
		/// </summary>
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicGenreViewModel value )
		{
			_MyMusicGenreViewModel = value;
		}
	}
}
