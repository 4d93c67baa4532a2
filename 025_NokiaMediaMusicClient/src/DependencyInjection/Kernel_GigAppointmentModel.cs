/*
 * Lazily creates a single gig appointment model and injects eleven services by property after
 * caching it. Get returns the cached field whenever it is set; otherwise one thread constructs the
 * model under a lock on the interface's Type and stores it before the properties are filled, so a
 * service that asks for this model during wiring receives the same object.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_GigAppointmentModel
	{
		private static global::Nokia.Media.MusicClient.Models.Gigs.IGigAppointmentModel _GigAppointmentModel;
		
		public static global::Nokia.Media.MusicClient.Models.Gigs.IGigAppointmentModel Get(
			int depth = 0
			)
		{
			if (_GigAppointmentModel != null) {
				return _GigAppointmentModel;
			}
			
			// Declared outside the lock so the property assignments below can use it after the
			// lock is released.
			global::Nokia.Media.MusicClient.Models.Gigs.GigAppointmentModel result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Gigs.IGigAppointmentModel)) {
				if (_GigAppointmentModel != null) {
					return _GigAppointmentModel;
				}
				
        result = new global::Nokia.Media.MusicClient.Models.Gigs.GigAppointmentModel();
        
				_GigAppointmentModel = result;
			}
			
          result . ApplicationState = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationState.Get(depth + 1); 
  result . ApplicationCulture = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationCulture.Get(depth + 1); 
  result . ApplicationScopeProgressIndicator = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationScopeProgressIndicator.Get(depth + 1); 
  result . DeviceNetworkInformation = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceNetworkInformation.Get(depth + 1); 
  result . ExceptionLog = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ExceptionLog.Get(depth + 1); 
  result . MessageBox = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MessageBox.Get(depth + 1); 
  // The MusicApiFactory property is supplied from the music client factory binding, the same
  // binding that feeds MusicClientFactory in several other kernels here.
  result . MusicApiFactory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientFactory.Get(depth + 1); 
  result . Navigation = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_NavigationModel.Get(depth + 1); 
  result . ResponseErrorHandler = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ResponseErrorHandler.Get(depth + 1); 
  result . ErrorAlerter = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ErrorAlerter.Get(depth + 1); 
  result . ApplicationDispatcher = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1); 
			     
			return _GigAppointmentModel;
		}
		
		/// <summary>
		/// Clear nulls only this cache; the services assigned to a previous model stay cached in
		/// their own bindings.
		/// </summary>
		public static void Clear() {
		  _GigAppointmentModel = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Gigs.IGigAppointmentModel value) {
		  _GigAppointmentModel = value;
		}
	}
}
