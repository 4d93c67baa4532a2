/*
 * Lazily creates one tile renderer factory with no dependencies and returns it from each Get until
 * Clear or Rebind; Kernel_RadioTileModel takes its TileRendererFactory from here.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_TileRendererFactory
	{
		private static global::Nokia.Utilities.UI.TileRenderer.ITileRendererFactory _TileRendererFactory;
		
		public static global::Nokia.Utilities.UI.TileRenderer.ITileRendererFactory Get(
			int depth = 0
			)
		{
			if (_TileRendererFactory != null) {
				return _TileRendererFactory;
			}
			
			// All work is done under the lock on the interface's Type, as there are no properties
			// to set afterwards.
			lock (typeof(global::Nokia.Utilities.UI.TileRenderer.ITileRendererFactory)) {
				if (_TileRendererFactory != null) {
					return _TileRendererFactory;
				}
				
        var result = new global::Nokia.Utilities.UI.TileRenderer.TileRendererFactory();
        
				_TileRendererFactory = result;
						      

				return _TileRendererFactory;
			}
		}
		
		/// <summary>
		/// Objects that already hold the old factory keep it after Clear.
		/// </summary>
		public static void Clear() {
		  _TileRendererFactory = null;
		}
		
		public static void Rebind (global::Nokia.Utilities.UI.TileRenderer.ITileRendererFactory value) {
		  _TileRendererFactory = value;
		}
	}
}
