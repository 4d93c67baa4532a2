/*
 * Lazily builds the global selection manager with no constructor arguments and then sets sixteen
 * properties from other holders. These are the player, station tile provider, concurrency checker,
 * network information, dispatcher, navigation and ten view models. Because the manager is cached
 * before the first assignment, any of those holders that asks for it while being built gets this
 * same instance.
 */
using Nokia.Entertainment.Music.Client.ViewModels;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_GlobalSelectionManager
	{
		static IGlobalSelectionManager _GlobalSelectionManager;
		internal static IGlobalSelectionManager Get( )
		{
			if ( _GlobalSelectionManager != null )
			{
				return _GlobalSelectionManager;
			}
			var Kernel_GlobalSelectionManager_GlobalSelectionManager = new global::Nokia.Entertainment.Music.Client.ViewModels.GlobalSelectionManager( );
			// This must stay ahead of the assignments. With ten view models resolved below, a view
			// model whose build needs the manager would otherwise find the field null and start
			// another build.
			_GlobalSelectionManager = Kernel_GlobalSelectionManager_GlobalSelectionManager;
			Kernel_GlobalSelectionManager_GlobalSelectionManager.Player = Kernel_Player.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.StationTileProvider = Kernel_StationTileProvider.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.MyMusicViewModel = Kernel_MyMusicViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.RadioRelatedToCurrentlyPlayingViewModel = Kernel_RadioRelatedToCurrentlyPlayingViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.RadioStationsViewModel = Kernel_RadioStationsViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.RadioRecentMixesViewModel = Kernel_RadioRecentMixesViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.RadioTopStationsViewModel = Kernel_RadioTopStationsViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.MoreFromArtistViewModel = Kernel_MoreFromArtistViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.SearchResultsViewModel = Kernel_SearchResultsViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.RadioOfflineStationsViewModel = Kernel_RadioOfflineStationsViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.CreateRadioViewModel = Kernel_CreateRadioViewModel.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.FavouriteArtistsPanelViewModel = Kernel_FavouriteArtistsPanelViewModel.Get( );
			// Dispatcher and Navigation are assigned last, so code run during the earlier holders'
			// builds cannot rely on them being present on this manager yet.
			Kernel_GlobalSelectionManager_GlobalSelectionManager.Dispatcher = Kernel_Dispatcher.Get( );
			Kernel_GlobalSelectionManager_GlobalSelectionManager.Navigation = Kernel_Navigation.Get( );
			return _GlobalSelectionManager;
		}
		internal static void Clear( )
		{
			_GlobalSelectionManager = null;
		}
		internal static void Rebind( IGlobalSelectionManager value )
		{
			_GlobalSelectionManager = value;
		}
	}
}
