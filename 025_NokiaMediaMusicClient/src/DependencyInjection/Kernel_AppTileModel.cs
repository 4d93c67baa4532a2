/*
 * Lazily creates a single app tile model and returns it from Get until Clear or Rebind changes the
 * cached field. Get checks the field, locks on the interface's Type, checks again, builds the
 * object, stores it, then sets its six dependencies from other kernel bindings.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_AppTileModel
	{
		private static global::Nokia.Media.MusicClient.Models.AppTile.IAppTileModel _AppTileModel;
		
		public static global::Nokia.Media.MusicClient.Models.AppTile.IAppTileModel Get(
			int depth = 0
			)
		{
			if (_AppTileModel != null) {
				return _AppTileModel;
			}
			
			global::Nokia.Media.MusicClient.Models.AppTile.AppTileModel result;
			// Checked again under the lock so a thread that waited returns the object another
			// thread just stored.
			lock (typeof(global::Nokia.Media.MusicClient.Models.AppTile.IAppTileModel)) {
				if (_AppTileModel != null) {
					return _AppTileModel;
				}
				
        result = new global::Nokia.Media.MusicClient.Models.AppTile.AppTileModel();
        
				_AppTileModel = result;
			}
			
          // Runs after the field is set, so a dependency that calls back into this Get receives
          // this same object rather than recursing; depth goes from 0 to 1 here for a default
          // call.
          result . ApplicationSettings = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationSettings.Get(depth + 1); 
  result . ClientLogger = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MusicClientLogger.Get(depth + 1); 
  result . ImageCachePipeline = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ImageCachePipeline.Get(depth + 1); 
  result . PlayHistory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_PlayHistoryModel.Get(depth + 1); 
  result . Serialiser = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_Serialiser.Get(depth + 1); 
  result . TileFactory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_TileFactory.Get(depth + 1); 
			     
			return _AppTileModel;
		}
		
		public static void Clear() {
		  _AppTileModel = null;
		}
		
		public static void Rebind (global::Nokia.Media.MusicClient.Models.AppTile.IAppTileModel value) {
		  _AppTileModel = value;
		}
	}
}
