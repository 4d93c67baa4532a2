/*
 * Lazily creates a single radio data charges warning model and wires six services by property once
 * it is cached. Among them, ShouldShowStoreModel comes from Kernel_ShouldShowStoreModel and
 * Subscription from Kernel_SubscriptionTemp. Clear and Rebind change only this model's cache.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_RadioDataChargesWarningModel
	{
		private static global::Nokia.Media.MusicClient.Models.Radio.DataChargesWarning.IRadioDataChargesWarningModel _RadioDataChargesWarningModel;
		
		public static global::Nokia.Media.MusicClient.Models.Radio.DataChargesWarning.IRadioDataChargesWarningModel Get(
			int depth = 0
			)
		{
			if (_RadioDataChargesWarningModel != null) {
				return _RadioDataChargesWarningModel;
			}
			
			global::Nokia.Media.MusicClient.Models.Radio.DataChargesWarning.RadioDataChargesWarningModel result;
			// The lock object is the interface's Type, so builds of different bindings do not
			// block one another.
			lock (typeof(global::Nokia.Media.MusicClient.Models.Radio.DataChargesWarning.IRadioDataChargesWarningModel)) {
				if (_RadioDataChargesWarningModel != null) {
					return _RadioDataChargesWarningModel;
				}
				
        result = new global::Nokia.Media.MusicClient.Models.Radio.DataChargesWarning.RadioDataChargesWarningModel();
        
				_RadioDataChargesWarningModel = result;
			}
			
          // Set after the field is stored so a dependency that resolves this model during its own
          // build receives this instance.
          result . ApplicationDispatcher = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1); 
  result . ApplicationSettings = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationSettings.Get(depth + 1); 
  result . MessageBox = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MessageBox.Get(depth + 1); 
  result . Navigation = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_NavigationModel.Get(depth + 1); 
  // Kernel_ShouldShowStoreModel.Get builds its object on first use with store settings and device
  // entitlements, then sets its dispatcher from the same dispatcher binding as the first property
  // above.
  result . ShouldShowStoreModel = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ShouldShowStoreModel.Get(depth + 1); 
  result . Subscription = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_SubscriptionTemp.Get(depth + 1); 
			     
			return _RadioDataChargesWarningModel;
		}
		
		public static void Clear() {
		  _RadioDataChargesWarningModel = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Radio.DataChargesWarning.IRadioDataChargesWarningModel value) {
		  _RadioDataChargesWarningModel = value;
		}
	}
}
