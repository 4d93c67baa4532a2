/*
 * Lazily creates a single radio tile model and, once it is cached, sets its live tile manager,
 * tile renderer factory and analytics service from their bindings. Get returns the cached field
 * without locking once it is set.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_RadioTileModel
	{
		private static global::Nokia.Media.MusicClient.Models.Radio.LiveTile.IRadioTileModel _RadioTileModel;
		
		public static global::Nokia.Media.MusicClient.Models.Radio.LiveTile.IRadioTileModel Get(
			int depth = 0
			)
		{
			if (_RadioTileModel != null) {
				return _RadioTileModel;
			}
			
			global::Nokia.Media.MusicClient.Models.Radio.LiveTile.RadioTileModel result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Radio.LiveTile.IRadioTileModel)) {
				if (_RadioTileModel != null) {
					return _RadioTileModel;
				}
				
        result = new global::Nokia.Media.MusicClient.Models.Radio.LiveTile.RadioTileModel();
        
				_RadioTileModel = result;
			}
			
          result . LiveTileManager = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_LiveTileManager.Get(depth + 1); 
  // Kernel_TileRendererFactory.Get returns its cached renderer factory or builds one with no
  // dependencies, entirely under its own lock.
  result . TileRendererFactory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_TileRendererFactory.Get(depth + 1); 
  result . MusicClientAnalytics = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientAnalytics.Get(depth + 1); 
			     
			return _RadioTileModel;
		}
		
		public static void Clear() {
		  _RadioTileModel = null;
		}
		
		/// <summary>
		/// A rebound model is returned by Get as given, with none of these three properties
		/// assigned.
		/// </summary>
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Radio.LiveTile.IRadioTileModel value) {
		  _RadioTileModel = value;
		}
	}
}
