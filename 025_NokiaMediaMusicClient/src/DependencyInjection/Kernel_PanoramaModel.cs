/*
 * Lazily creates a single panorama model from culture and device identifier services passed to its
 * constructor, then sets analytics and the music client factory as properties. The constructor
 * arguments are fetched under the lock before the field is stored; the properties are set
 * afterwards, so only a cycle through the properties finds the cached object.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_PanoramaModel
	{
		private static global::Nokia.Media.MusicClient.Models.Panorama.IPanoramaModel _PanoramaModel;
		
		public static global::Nokia.Media.MusicClient.Models.Panorama.IPanoramaModel Get(
			int depth = 0
			)
		{
			if (_PanoramaModel != null) {
				return _PanoramaModel;
			}
			
			global::Nokia.Media.MusicClient.Models.Panorama.PanoramaModel result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Panorama.IPanoramaModel)) {
				if (_PanoramaModel != null) {
					return _PanoramaModel;
				}
				
        // Culture is fetched before device identifiers, each with depth + 1, e.g. 1 when the
        // caller used the default.
        result = new global::Nokia.Media.MusicClient.Models.Panorama.PanoramaModel(global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationCulture.Get(depth + 1), global::Nokia.Media.MusicClient.DependencyInjection.Kernel_DeviceIdentifiers.Get(depth + 1));
        
				_PanoramaModel = result;
			}
			
          result . MusicClientAnalytics = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientAnalytics.Get(depth + 1); 
  result . MusicClientFactory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientFactory.Get(depth + 1); 
			     
			return _PanoramaModel;
		}
		
		public static void Clear() {
		  _PanoramaModel = null;
		}
		
		/// <summary>
		/// Any object passed here is what Get returns next, with no properties set.
		/// </summary>
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Panorama.IPanoramaModel value) {
		  _PanoramaModel = value;
		}
	}
}
