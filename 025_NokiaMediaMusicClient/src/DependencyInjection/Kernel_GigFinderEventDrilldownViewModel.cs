/*
 * Supplies one cached GigFinderEventDrilldownViewModel with its event-related dependencies
 * (location, appointment, tile, app launching, phone tasks, sharing) and the shared application
 * services, all set as properties. Get uses a check, a lock and a recheck to create the instance
 * once, stores it, and injects after it releases the lock. Clear forces a rebuild on the next Get.
 * Rebind substitutes an instance, which Get then returns without injecting anything into it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_GigFinderEventDrilldownViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderEventDrilldownViewModel _GigFinderEventDrilldownViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderEventDrilldownViewModel Get ( int depth = 0 )
		{
			// Holds only the Type object that is used as the monitor.
			object _lock;
			if(_GigFinderEventDrilldownViewModel != null)
			{
				return _GigFinderEventDrilldownViewModel;
			}
			
			Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderEventDrilldownViewModel __o0;
			lock(_lock = typeof(Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderEventDrilldownViewModel))
			{
				// A thread that waited on the lock while another thread created the instance
				// returns that instance here instead of constructing a second one.
				if(_GigFinderEventDrilldownViewModel != null)
				{
					return _GigFinderEventDrilldownViewModel;
				}
				
				__o0 = _GigFinderEventDrilldownViewModel = new Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderEventDrilldownViewModel ();
			}
			
			// Seventeen properties are set in sequence, each from its kernel's Get with depth + 1.
			__o0.GeoProvider = Kernel_GeoProvider.Get ( depth + 1 );
			__o0.GigAppointmentModel = Kernel_GigAppointmentModel.Get ( depth + 1 );
			__o0.GigFinderSearchNavigation = Kernel_GigFinderSearchNavigation.Get ( depth + 1 );
			__o0.GigTileModel = Kernel_GigTileModel.Get ( depth + 1 );
			__o0.NokiaAppLauncher = Kernel_NokiaAppLauncher.Get ( depth + 1 );
			__o0.PhoneTasks = Kernel_PhoneTasks.Get ( depth + 1 );
			__o0.SharableNavigation = Kernel_SharableNavigation.Get ( depth + 1 );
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
			
			return _GigFinderEventDrilldownViewModel;
		}
		
		public static void Clear ()
		{
			_GigFinderEventDrilldownViewModel = null;
		}
		
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderEventDrilldownViewModel value )
		{
			_GigFinderEventDrilldownViewModel = value;
		}
	}
}
