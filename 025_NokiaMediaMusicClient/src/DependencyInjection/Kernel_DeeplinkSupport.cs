/*
 * Lazily creates one deeplink support object with no dependencies and caches it; Clear forgets it
 * and Rebind replaces it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_DeeplinkSupport
	{
		private static global::Nokia.Media.MusicClient.Models.DeeplinkRedirect.IDeeplinkSupport _DeeplinkSupport;
		
		public static global::Nokia.Media.MusicClient.Models.DeeplinkRedirect.IDeeplinkSupport Get(
			int depth = 0
			)
		{
			if (_DeeplinkSupport != null) {
				return _DeeplinkSupport;
			}
			
			// Construction, storing and the return all happen inside the lock, as no dependencies
			// are set afterwards.
			lock (typeof(global::Nokia.Media.MusicClient.Models.DeeplinkRedirect.IDeeplinkSupport)) {
				if (_DeeplinkSupport != null) {
					return _DeeplinkSupport;
				}
				
        var result = new global::Nokia.Media.MusicClient.Models.DeeplinkRedirect.DeeplinkSupport();
        
				_DeeplinkSupport = result;
						      

				return _DeeplinkSupport;
			}
		}
		
		/// <summary>
		/// After Clear the next Get builds a new instance; objects already handed the old one keep
		/// it.
		/// </summary>
		public static void Clear() {
		  _DeeplinkSupport = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.DeeplinkRedirect.IDeeplinkSupport value) {
		  _DeeplinkSupport = value;
		}
	}
}
