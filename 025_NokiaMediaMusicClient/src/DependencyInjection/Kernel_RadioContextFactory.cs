/*
 * Lazily creates a single radio context factory and fills seven dependency properties after
 * caching it. The audio quality manager is taken from Kernel_AudioQualityManager, which on first
 * use builds its own object with user entitlements from Kernel_UserEntitlements, so one call here
 * can build a chain of shared objects.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_RadioContextFactory
	{
		private static global::Nokia.Media.MusicClient.Models.Radio.Data.IRadioContextFactory _RadioContextFactory;
		
		public static global::Nokia.Media.MusicClient.Models.Radio.Data.IRadioContextFactory Get(
			int depth = 0
			)
		{
			if (_RadioContextFactory != null) {
				return _RadioContextFactory;
			}
			
			global::Nokia.Media.MusicClient.Models.Radio.Data.RadioContextFactory result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Radio.Data.IRadioContextFactory)) {
				if (_RadioContextFactory != null) {
					return _RadioContextFactory;
				}
				
        result = new global::Nokia.Media.MusicClient.Models.Radio.Data.RadioContextFactory();
        
				_RadioContextFactory = result;
			}
			
          // Order decides which bindings build first; each Get returns a cached object if one
          // exists, passing depth + 1 downwards, e.g. 0 here becomes 1.
          result . ApplicationCulture = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationCulture.Get(depth + 1); 
  result . AudioQualityManager = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_AudioQualityManager.Get(depth + 1); 
  result . DataRepository = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_RadioDataRepository.Get(depth + 1); 
  result . DeviceEntitlements = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceEntitlements.Get(depth + 1); 
  result . MusicClientFactory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientFactory.Get(depth + 1); 
  result . PreviewRadioImageProvider = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_PreviewRadioImageProvider.Get(depth + 1); 
  // SignInManager is set last; Kernel_AudioQualityManager also assigns a sign-in manager from the
  // same binding.
  result . SignInManager = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_SignInManager.Get(depth + 1); 
			     
			return _RadioContextFactory;
		}
		
		/// <summary>
		/// Clear leaves the seven dependency bindings cached; only this factory is rebuilt on the
		/// next Get.
		/// </summary>
		public static void Clear() {
		  _RadioContextFactory = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Radio.Data.IRadioContextFactory value) {
		  _RadioContextFactory = value;
		}
	}
}
