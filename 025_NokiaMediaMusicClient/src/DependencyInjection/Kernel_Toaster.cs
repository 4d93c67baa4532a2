/*
 * Lazily creates a single toaster, caches it, then sets its application dispatcher;
 * Kernel_FavouriteAlerter supplies this instance as its Toast property.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_Toaster
	{
		private static global::Nokia.Media.MusicClient.UIControls.Toast.IToaster _Toaster;
		
		public static global::Nokia.Media.MusicClient.UIControls.Toast.IToaster Get(
			int depth = 0
			)
		{
			if (_Toaster != null) {
				return _Toaster;
			}
			
			// Kept as the concrete Toaster so ApplicationDispatcher can be set after the lock is
			// released.
			global::Nokia.Media.MusicClient.UIControls.Toast.Toaster result;
			lock (typeof(global::Nokia.Media.MusicClient.UIControls.Toast.IToaster)) {
				if (_Toaster != null) {
					return _Toaster;
				}
				
        result = new global::Nokia.Media.MusicClient.UIControls.Toast.Toaster();
        
				_Toaster = result;
			}
			
          // Assigned after the field is stored, so a dispatcher that asks for the toaster while
          // being built receives this object.
          result . ApplicationDispatcher = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1); 
			     
			return _Toaster;
		}
		
		public static void Clear() {
		  _Toaster = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.UIControls.Toast.IToaster value) {
		  _Toaster = value;
		}
	}
}
