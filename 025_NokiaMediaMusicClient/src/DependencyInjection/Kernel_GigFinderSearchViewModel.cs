/*
 * Creates the GigFinderSearchViewModel once and caches it. A recent-search factory is passed to
 * its constructor, while location, gig search navigation, analytics, location permission, terms
 * and the shared services are set as properties. Get stores the instance under the lock and
 * injects the properties afterwards; Clear and Rebind reset or replace the cached instance.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_GigFinderSearchViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderSearchViewModel _GigFinderSearchViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderSearchViewModel Get ( int depth = 0 )
		{
			object _lock;
			if(_GigFinderSearchViewModel != null)
			{
				return _GigFinderSearchViewModel;
			}
			
			Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderSearchViewModel __o0;
			lock(_lock = typeof(Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderSearchViewModel))
			{
				if(_GigFinderSearchViewModel != null)
				{
					return _GigFinderSearchViewModel;
				}
				
				// The constructor argument is resolved inside the lock and before the field is
				// set, so it is ready before the object exists. The properties below are filled
				// only after the instance is published.
				__o0 = _GigFinderSearchViewModel = new Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderSearchViewModel ( Kernel_RecentSearchFactory.Get ( depth + 1 ) );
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
			
			// After the first call, Get returns this object on the fast path without touching its
			// properties again.
			return _GigFinderSearchViewModel;
		}
		
		public static void Clear ()
		{
			_GigFinderSearchViewModel = null;
		}
		
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderSearchViewModel value )
		{
			_GigFinderSearchViewModel = value;
		}
	}
}
