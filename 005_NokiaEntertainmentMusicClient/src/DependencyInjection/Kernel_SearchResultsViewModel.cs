namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.ViewModels.Store;

	/// <summary>
	/// Provides a kernel singleton for the SearchResultsViewModel class. The class itself is not singleton, but a singleton Get is provided for convenience.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_SearchResultsViewModel
	{
		/// <summary>
		/// SearchResultsViewModel is not a singleton by itself; this field makes Get return one
		/// shared instance until Clear or Rebind, so its state carries over between uses.
		/// </summary>
		private static SearchResultsViewModel _SearchResultsViewModel;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static SearchResultsViewModel Get()
		{
			if (_SearchResultsViewModel != null)
			{
				return _SearchResultsViewModel;
			}
			
			// Only the dispatcher is a constructor argument; it is resolved before the instance is
			// cached.
			var result = new SearchResultsViewModel(Kernel_Dispatcher.Get());
			
			// Cached before the sixteen properties are set, so re-entry during any dependency's
			// Get returns this partly wired instance.
			_SearchResultsViewModel = result;
			_SearchResultsViewModel.SearchProvider = Kernel_StoreItemSearchProvider.Get();
			_SearchResultsViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
			_SearchResultsViewModel.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
			_SearchResultsViewModel.Player = Kernel_Player.Get();
			// This takes Kernel_PlaylistProviderFactory, a different kernel from the
			// Kernel_TabletPlaylistProviderFactory that RadioPlayer receives.
			_SearchResultsViewModel.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
			_SearchResultsViewModel.StationTileProvider = Kernel_StationTileProvider.Get();
			_SearchResultsViewModel.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
			// Shares the one aggregator from Kernel_EventAggregator with the player view model and
			// the protocol redirector.
			_SearchResultsViewModel.EventAggregator = Kernel_EventAggregator.Get();
			_SearchResultsViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
			_SearchResultsViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
			_SearchResultsViewModel.Navigation = Kernel_Navigation.Get();
			// Dependencies are resolved in this order, so one created lower down may still be
			// missing while one created higher up is being built.
			_SearchResultsViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
			_SearchResultsViewModel.MessageDialog = Kernel_MessageDialog.Get();
			_SearchResultsViewModel.Sharing = Kernel_Sharing.Get();
			_SearchResultsViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
			_SearchResultsViewModel.Subscription = Kernel_Subscription.Get();
			return _SearchResultsViewModel;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _SearchResultsViewModel = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(SearchResultsViewModel value)
		{
			// Passing null makes the next Get build a new view model with freshly resolved
			// dependencies.
			_SearchResultsViewModel = value;
		}

	}
}
