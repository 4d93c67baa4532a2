/*
 * Lazily creates a single product purchase model, giving it the sign-in manager through its
 * constructor and the music client factory through a property. The first Get does the work under a
 * lock on the interface's Type; later calls return the cached field without locking.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_ProductPurchaseModel
	{
		private static global::Nokia.Media.MusicClient.Models.Store.IProductPurchaseModel _ProductPurchaseModel;
		
		public static global::Nokia.Media.MusicClient.Models.Store.IProductPurchaseModel Get(
			int depth = 0
			)
		{
			if (_ProductPurchaseModel != null) {
				return _ProductPurchaseModel;
			}
			
			global::Nokia.Media.MusicClient.Models.Store.ProductPurchaseModel result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Store.IProductPurchaseModel)) {
				if (_ProductPurchaseModel != null) {
					return _ProductPurchaseModel;
				}
				
        // The sign-in manager is resolved inside the lock, before the field is set.
        result = new global::Nokia.Media.MusicClient.Models.Store.ProductPurchaseModel(global::Nokia.Media.MusicClient.DependencyInjection.Kernel_SignInManager.Get(depth + 1));
        
				_ProductPurchaseModel = result;
			}
			
          // Assigned after the field is set and outside the lock.
          result . MusicClientFactory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientFactory.Get(depth + 1); 
			     
			return _ProductPurchaseModel;
		}
		
		public static void Clear() {
		  _ProductPurchaseModel = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Store.IProductPurchaseModel value) {
		  _ProductPurchaseModel = value;
		}
	}
}
