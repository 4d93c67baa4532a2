/*
 * Produces a GigFinderVenueDrilldownViewModel with a logger, location, gig search, analytics,
 * permission, terms and shared application services injected from their Kernel_ classes. Get
 * reuses nothing: each call builds a new instance, stores it in the static field and sets all
 * sixteen properties.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_GigFinderVenueDrilldownViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderVenueDrilldownViewModel _GigFinderVenueDrilldownViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderVenueDrilldownViewModel Get ( int depth = 0 )
		{
			// Because the field is overwritten here, two calls return two different objects and
			// only the latest is kept.
			var __o0 = _GigFinderVenueDrilldownViewModel = new Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderVenueDrilldownViewModel ();
			__o0.ClientLogger = Kernel_MusicClientLogger.Get ( depth + 1 );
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
			
			// Returns the field, which at this point holds the instance just built unless Clear or
			// Rebind ran during injection.
			return _GigFinderVenueDrilldownViewModel;
		}
		
		public static void Clear ()
		{
			_GigFinderVenueDrilldownViewModel = null;
		}
		
		/// <summary>
		/// A value passed to Rebind stays in the field only until Get runs again.
		/// </summary>
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.GigFinder.GigFinderVenueDrilldownViewModel value )
		{
			_GigFinderVenueDrilldownViewModel = value;
		}
	}
}
