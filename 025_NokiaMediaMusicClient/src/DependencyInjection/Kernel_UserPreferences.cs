/*
 * Lazily creates a single user preferences object, caches it, and then sets its music client
 * factory, sign-in manager and feature injection from their bindings. Get returns the cached field
 * without taking the lock once it is non-null.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_UserPreferences
	{
		private static global::Nokia.Media.MusicClient.Models.Account.IUserPreferences _UserPreferences;
		
		public static global::Nokia.Media.MusicClient.Models.Account.IUserPreferences Get(
			int depth = 0
			)
		{
			if (_UserPreferences != null) {
				return _UserPreferences;
			}
			
			// Declared before the lock so the new object stays reachable for the property
			// assignments after the lock ends.
			global::Nokia.Media.MusicClient.Models.Account.UserPreferences result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Account.IUserPreferences)) {
				if (_UserPreferences != null) {
					return _UserPreferences;
				}
				
        result = new global::Nokia.Media.MusicClient.Models.Account.UserPreferences();
        
				_UserPreferences = result;
			}
			
          result . MusicClientFactory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientFactory.Get(depth + 1); 
  result . SignInManager = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_SignInManager.Get(depth + 1); 
  // FeatureInjection comes from the same binding that Kernel_ArtistRadioSeedModel uses for its own
  // FeatureInjection.
  result . FeatureInjection = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_FeatureInjection.Get(depth + 1); 
			     
			return _UserPreferences;
		}
		
		public static void Clear() {
		  _UserPreferences = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Account.IUserPreferences value) {
		  _UserPreferences = value;
		}
	}
}
