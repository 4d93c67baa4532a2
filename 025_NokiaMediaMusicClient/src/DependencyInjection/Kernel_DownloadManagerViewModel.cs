/*
 * Keeps one DownloadManagerViewModel in a static field. Get builds it on first use under a lock,
 * publishes it to the field, and then assigns its device, download and shared application services
 * from the matching Kernel_ classes. Clear empties the cache so the next Get builds a fresh
 * instance, and Rebind puts a given instance in the cache.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_DownloadManagerViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.DownloadManager.DownloadManagerViewModel _DownloadManagerViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.DownloadManager.DownloadManagerViewModel Get ( int depth = 0 )
		{
			object _lock;
			if(_DownloadManagerViewModel != null)
			{
				return _DownloadManagerViewModel;
			}
			
			Nokia.Media.MusicClient.ViewModels.DownloadManager.DownloadManagerViewModel __o0;
			// The lock object is the view model's Type and the lock covers construction only; the
			// property injection below runs after the lock is released.
			lock(_lock = typeof(Nokia.Media.MusicClient.ViewModels.DownloadManager.DownloadManagerViewModel))
			{
				if(_DownloadManagerViewModel != null)
				{
					return _DownloadManagerViewModel;
				}
				
				__o0 = _DownloadManagerViewModel = new Nokia.Media.MusicClient.ViewModels.DownloadManager.DownloadManagerViewModel ();
			}
			
			__o0.DeviceInfo = Kernel_DeviceInfo.Get ( depth + 1 );
			__o0.DownloadPipeline = Kernel_DownloadPipeline.Get ( depth + 1 );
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
			
			// Returns the field rather than __o0, so a Clear or Rebind made during the injection
			// calls decides what the caller receives.
			return _DownloadManagerViewModel;
		}
		
		public static void Clear ()
		{
			_DownloadManagerViewModel = null;
		}
		
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.DownloadManager.DownloadManagerViewModel value )
		{
			_DownloadManagerViewModel = value;
		}
	}
}
