/*
 * Lazily builds one GigFinderViewModel and shares it across calls, with gig finder and shared
 * application services injected as properties. Get checks the static field, takes a lock on the
 * view model's Type to construct and store the instance, and then assigns dependencies outside the
 * lock. Clear and Rebind set the field directly.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_GigFinderViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderViewModel _GigFinderViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderViewModel Get ( int depth = 0 )
		{
			object _lock;
			// Reads the field without locking; a non-null value means construction has already
			// happened.
			if(_GigFinderViewModel != null)
			{
				return _GigFinderViewModel;
			}
			
			Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderViewModel __o0;
			lock(_lock = typeof(Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderViewModel))
			{
				if(_GigFinderViewModel != null)
				{
					return _GigFinderViewModel;
				}
				
				// The field and the local are set together so that injection can go on through
				// __o0 after the lock is released.
				__o0 = _GigFinderViewModel = new Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderViewModel ();
			}
			
			__o0.GeoProvider = Kernel_GeoProvider.Get ( depth + 1 );
			__o0.GigSearchNavigation = Kernel_GigFinderSearchNavigation.Get ( depth + 1 );
			__o0.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get ( depth + 1 );
			__o0.SharedUserLocationPermission = Kernel_SharedUserLocationPermission.Get ( depth + 1 );
			__o0.TermsOfService = Kernel_TermsOfService.Get ( depth + 1 );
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
			
			return _GigFinderViewModel;
		}
		
		/// <summary>
		/// After Clear, the next Get runs the full create-and-inject path again.
		/// </summary>
		public static void Clear ()
		{
			_GigFinderViewModel = null;
		}
		
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderViewModel value )
		{
			_GigFinderViewModel = value;
		}
	}
}
