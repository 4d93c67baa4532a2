/*
 * Lazily creates one audio quality manager, taking five services through its constructor and two
 * more through properties. The constructor arguments are resolved inside the lock before the field
 * is set, while the properties are set after it is stored, outside the lock.
 * Kernel_RadioContextFactory asks this binding for its AudioQualityManager.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_AudioQualityManager
	{
		private static global::Nokia.Media.MusicClient.Models.Premium.IAudioQualityManager _AudioQualityManager;
		
		public static global::Nokia.Media.MusicClient.Models.Premium.IAudioQualityManager Get(
			int depth = 0
			)
		{
			if (_AudioQualityManager != null) {
				return _AudioQualityManager;
			}
			
			global::Nokia.Media.MusicClient.Models.Premium.AudioQualityManager result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Premium.IAudioQualityManager)) {
				if (_AudioQualityManager != null) {
					return _AudioQualityManager;
				}
				
        // Arguments are evaluated left to right, so settings, radio data repository, user
        // entitlements (Kernel_UserEntitlements, which builds its own object on first use),
        // network information and serialiser are fetched in that order, each with depth + 1.
        result = new global::Nokia.Media.MusicClient.Models.Premium.AudioQualityManager(global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationSettings.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_RadioDataRepository.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_UserEntitlements.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceNetworkInformation.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_Serialiser.Get(depth + 1));
        
				_AudioQualityManager = result;
			}
			
          // Set only after the field is stored, so a cycle back through these bindings returns
          // this instance.
          result . PremiumConcurrencyManager = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_PremiumConcurrencyManager.Get(depth + 1); 
  result . SignInManager = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_SignInManager.Get(depth + 1); 
			     
			return _AudioQualityManager;
		}
		
		public static void Clear() {
		  _AudioQualityManager = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Premium.IAudioQualityManager value) {
		  _AudioQualityManager = value;
		}
	}
}
