/*
 * Lazily creates a single artist radio seed model and caches it in a static field. Get checks the
 * field, locks on the interface's Type, checks again, stores the new object, then wires three
 * dependencies by property. Clear drops the cache so the next Get builds afresh, and Rebind
 * substitutes any object.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_ArtistRadioSeedModel
	{
		private static global::Nokia.Media.MusicClient.Models.Radio.Artist.IArtistRadioSeedModel _ArtistRadioSeedModel;
		
		public static global::Nokia.Media.MusicClient.Models.Radio.Artist.IArtistRadioSeedModel Get(
			int depth = 0
			)
		{
			if (_ArtistRadioSeedModel != null) {
				return _ArtistRadioSeedModel;
			}
			
			global::Nokia.Media.MusicClient.Models.Radio.Artist.ArtistRadioSeedModel result;
			lock (typeof(global::Nokia.Media.MusicClient.Models.Radio.Artist.IArtistRadioSeedModel)) {
				if (_ArtistRadioSeedModel != null) {
					return _ArtistRadioSeedModel;
				}
				
        result = new global::Nokia.Media.MusicClient.Models.Radio.Artist.ArtistRadioSeedModel();
        
				_ArtistRadioSeedModel = result;
			}
			
          // Each Get here may build its target on first use, so these three bindings are built in
          // this order, each given the caller's depth plus one.
          result . FeatureInjection = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_FeatureInjection.Get(depth + 1); 
  result . InitiatePlaybackModel = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_InitiatePlaybackModel.Get(depth + 1); 
  result . NmuUserOperationFactory = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_NmuUserOperationFactory.Get(depth + 1); 
			     
			return _ArtistRadioSeedModel;
		}
		
		public static void Clear() {
		  _ArtistRadioSeedModel = null;
		}
		
		/// <summary>
		/// A rebound object is returned by Get as is, with no properties set.
		/// </summary>
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Radio.Artist.IArtistRadioSeedModel value) {
		  _ArtistRadioSeedModel = value;
		}
	}
}
