/*
 * Lazily creates a single favourite alerter and returns it as IFavouriteAlerter from another
 * namespace. The concrete object is constructed with no arguments, cached, and then given five
 * services by property, among them the toaster from Kernel_Toaster.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_FavouriteAlerter
	{
		private static global::Nokia.Music.Features.Favourites.IFavouriteAlerter _FavouriteAlerter;
		
		public static global::Nokia.Music.Features.Favourites.IFavouriteAlerter Get(
			int depth = 0
			)
		{
			if (_FavouriteAlerter != null) {
				return _FavouriteAlerter;
			}
			
			// Declared as the concrete FavouriteAlerter so its properties can be assigned once the
			// lock is released.
			global::Nokia.Media.MusicClient.Models.Favourites.FavouriteAlerter result;
			lock (typeof(global::Nokia.Music.Features.Favourites.IFavouriteAlerter)) {
				if (_FavouriteAlerter != null) {
					return _FavouriteAlerter;
				}
				
        result = new global::Nokia.Media.MusicClient.Models.Favourites.FavouriteAlerter();
        
				_FavouriteAlerter = result;
			}
			
          result . ApplicationDispatcher = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ApplicationDispatcherService.Get(depth + 1); 
  result . LiveTileNotificationPromptSettings = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_LiveTileNotificationPromptSettings.Get(depth + 1); 
  result . MessageBox = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_MessageBox.Get(depth + 1); 
  // Kernel_Toaster.Get builds the toaster on first call and sets its dispatcher from the same
  // dispatcher binding assigned above.
  result . Toast = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_Toaster.Get(depth + 1); 
  result . ErrorAlerter = global::Nokia.Media.MusicClient.DependencyInjection.Kernel_ErrorAlerter.Get(depth + 1); 
			     
			return _FavouriteAlerter;
		}
		
		public static void Clear() {
		  _FavouriteAlerter = null;
		}
		
		/// <summary>
		/// A rebound alerter is returned by Get unchanged, without these five properties.
		/// </summary>
		public static void Rebind (global::Nokia.Music.Features.Favourites.IFavouriteAlerter value) {
		  _FavouriteAlerter = value;
		}
	}
}
