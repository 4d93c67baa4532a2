/*
 * Lazily creates a single should-show-store model from store settings and device entitlements
 * given to its constructor, then sets its application dispatcher by property.
 * Kernel_RadioDataChargesWarningModel draws its ShouldShowStoreModel from this binding.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_ShouldShowStoreModel
	{
		private static global::Nokia.Media.MusicClient.Models.Store.IShouldShowStoreModel _ShouldShowStoreModel;
		
		public static global::Nokia.Media.MusicClient.Models.Store.IShouldShowStoreModel Get(
			int depth = 0
			)
		{
			if (_ShouldShowStoreModel != null) {
				return _ShouldShowStoreModel;
			}
			
			global::Nokia.Media.MusicClient.Models.Store.ShouldShowStoreModel result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Store.IShouldShowStoreModel)) {
				if (_ShouldShowStoreModel != null) {
					return _ShouldShowStoreModel;
				}
				
        // Both constructor arguments are fetched inside the lock, store settings first, before the
        // object exists to be cached.
        result = new global::Nokia.Media.MusicClient.Models.Store.ShouldShowStoreModel(global::Nokia.Media.MusicClient.DependencyInjection.Kernel_StoreSettings.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceEntitlements.Get(depth + 1));
        
				_ShouldShowStoreModel = result;
			}
			
          // Set after the field is stored, so a dispatcher build that asks for this model gets
          // this instance.
          result . ApplicationDispatcher = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1); 
			     
			return _ShouldShowStoreModel;
		}
		
		/// <summary>
		/// A model already wired into other objects stays referenced by them after Clear.
		/// </summary>
		public static void Clear() {
		  _ShouldShowStoreModel = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Store.IShouldShowStoreModel value) {
		  _ShouldShowStoreModel = value;
		}
	}
}
