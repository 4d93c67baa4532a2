/*
 * Lazily creates one AboutViewModel, caches it in a static field, and sets its dependencies from
 * the other Kernel_ classes. Get stores the new instance before it injects properties, so later
 * calls, including ones reached during injection, get that same object. Clear and Rebind overwrite
 * the cache that Get reads.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_AboutViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.AboutViewModel _AboutViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.AboutViewModel Get ( int depth = 0 )
		{
			object _lock;
			// Once an instance is cached, it is returned as is, with no locking and no second
			// round of injection.
			if(_AboutViewModel != null)
			{
				return _AboutViewModel;
			}
			
			Nokia.Media.MusicClient.ViewModels.AboutViewModel __o0;
			lock(_lock = typeof(Nokia.Media.MusicClient.ViewModels.AboutViewModel))
			{
				// Checked again under the lock so that two threads which both saw null build only
				// one instance.
				if(_AboutViewModel != null)
				{
					return _AboutViewModel;
				}
				
				__o0 = _AboutViewModel = new Nokia.Media.MusicClient.ViewModels.AboutViewModel ();
			}
			
			// Each dependency gets depth plus one, so a top-level Get() passes 1 down.
			__o0.NokiaAccountSettings = Kernel_NokiaAccountSettings.Get ( depth + 1 );
			__o0.PhoneTasks = Kernel_PhoneTasks.Get ( depth + 1 );
			__o0.TermsOfService = Kernel_TermsOfService.Get ( depth + 1 );
			__o0.VersionModel = Kernel_VersionModel.Get ( depth + 1 );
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
			
			return _AboutViewModel;
		}
		
		public static void Clear ()
		{
			_AboutViewModel = null;
		}
		
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.AboutViewModel value )
		{
			_AboutViewModel = value;
		}
	}
}
