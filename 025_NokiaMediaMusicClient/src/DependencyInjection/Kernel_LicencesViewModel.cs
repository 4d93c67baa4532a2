/*
 * Creates a LicencesViewModel that carries only the ten shared application services, taken from
 * their Kernel_ classes. Get has no cache check, so each call yields a fresh, fully injected
 * instance and overwrites the static field.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
	[CoverageExcludeAttribute]
	public static class Kernel_LicencesViewModel
	{
		private static Nokia.Media.MusicClient.ViewModels.Settings.LicencesViewModel _LicencesViewModel;
		
		public static Nokia.Media.MusicClient.ViewModels.Settings.LicencesViewModel Get ( int depth = 0 )
		{
			// There is no lock here, so concurrent calls each build their own instance and the
			// field ends with whichever was stored last.
			var __o0 = _LicencesViewModel = new Nokia.Media.MusicClient.ViewModels.Settings.LicencesViewModel ();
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
			
			return _LicencesViewModel;
		}
		
		public static void Clear ()
		{
			_LicencesViewModel = null;
		}
		
		/// <summary>
		/// Rebind only sets the field; Get never reads its current value.
		/// </summary>
		public static void Rebind ( Nokia.Media.MusicClient.ViewModels.Settings.LicencesViewModel value )
		{
			_LicencesViewModel = value;
		}
	}
}
