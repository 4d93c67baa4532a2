/*
 * Provides one cached SearchResultsViewModel, constructed with a recent-search factory and a
 * gigs-enabled model and then given store search, radio, playback, gig finder and shared
 * application services as properties. Get resolves the constructor arguments and creates the
 * instance inside a lock on the view model's Type, stores it, and sets the properties after the
 * lock is released. Clear forces a rebuild on the next Get, and Rebind replaces the cached
 * instance.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_SearchResultsViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.Store.SearchResultsViewModel _SearchResultsViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.Store.SearchResultsViewModel Get ( int depth = 0 )
		{
			object _lock;
			if(_SearchResultsViewModel != null)
			{
				return _SearchResultsViewModel;
			}
			
			Nokia.Media.MusicClient.ViewModels.Store.SearchResultsViewModel __o0;
			// Two threads that miss the cache can both reach this lock, but only the first to
			// enter constructs the instance; the second leaves at the recheck.
			lock(_lock = typeof(Nokia.Media.MusicClient.ViewModels.Store.SearchResultsViewModel))
			{
				if(_SearchResultsViewModel != null)
				{
					return _SearchResultsViewModel;
				}
				
				// Both constructor dependencies are fetched with depth + 1 before the constructor
				// runs, while the field is still null.
				__o0 = _SearchResultsViewModel = new Nokia.Media.MusicClient.ViewModels.Store.SearchResultsViewModel ( Kernel_RecentSearchFactory.Get ( depth + 1 ), Kernel_GigsEnabledModel.Get ( depth + 1 ) );
			}
			
			// Property dependencies are resolved in this order, after the instance is already
			// visible through the field.
			__o0.MusicClientAnalytics = Kernel_MusicClientAnalytics.Get ( depth + 1 );
			__o0.SearchNavigation = Kernel_SearchNavigation.Get ( depth + 1 );
			__o0.SearchSuggestions = Kernel_StoreSearchSuggestions.Get ( depth + 1 );
			__o0.RadioTileModel = Kernel_RadioTileModel.Get ( depth + 1 );
			__o0.OfflineRadio = Kernel_OfflineRadio.Get ( depth + 1 );
			__o0.UserHistoryNavigating = Kernel_UserHistoryNavigating.Get ( depth + 1 );
			__o0.InitiatePlaybackModel = Kernel_InitiatePlaybackModel.Get ( depth + 1 );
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
			
			return _SearchResultsViewModel;
		}
		
		public static void Clear ()
		{
			_SearchResultsViewModel = null;
		}
		
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.Store.SearchResultsViewModel value )
		{
			_SearchResultsViewModel = value;
		}
	}
}
