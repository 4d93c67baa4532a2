/*
 * Lazily creates a single user entitlements object from four constructor arguments, with no
 * property injection, and caches it. Kernel_AudioQualityManager passes this object to its own
 * constructor.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_UserEntitlements
	{
		private static global::Nokia.Media.MusicClient.Models.Account.IUserEntitlements _UserEntitlements;
		
		public static global::Nokia.Media.MusicClient.Models.Account.IUserEntitlements Get(
			int depth = 0
			)
		{
			if (_UserEntitlements != null) {
				return _UserEntitlements;
			}
			
			lock (typeof(global::Nokia.Media.MusicClient.Models.Account.IUserEntitlements)) {
				if (_UserEntitlements != null) {
					return _UserEntitlements;
				}
				
        // Culture, radio data repository, store settings and application settings are fetched in
        // that order inside the lock, each with depth + 1, before the field is set.
        var result = new global::Nokia.Media.MusicClient.Models.Account.UserEntitlements(global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationCulture.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_RadioDataRepository.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_StoreSettings.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationSettings.Get(depth + 1));
        
				_UserEntitlements = result;
						      

				return _UserEntitlements;
			}
		}
		
		/// <summary>
		/// An audio quality manager already built keeps the entitlements it was given when this
		/// cache is cleared.
		/// </summary>
		public static void Clear() {
		  _UserEntitlements = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Account.IUserEntitlements value) {
		  _UserEntitlements = value;
		}
	}
}
