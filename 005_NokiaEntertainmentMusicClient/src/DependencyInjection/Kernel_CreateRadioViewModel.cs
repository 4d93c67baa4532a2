namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.ViewModels.Radio;

	/// <summary>
	/// Provides a kernel singleton for the CreateRadioViewModel class. The class itself is not singleton, but a singleton Get is provided for convenience.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_CreateRadioViewModel
	{
		/// <summary>
		/// CreateRadioViewModel is not a singleton by itself; this field makes Get return the same
		/// instance until Clear or Rebind, so page state carries over between uses.
		/// </summary>
		private static CreateRadioViewModel _CreateRadioViewModel;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static CreateRadioViewModel Get()
		{
			if (_CreateRadioViewModel != null)
			{
				return _CreateRadioViewModel;
			}
			
			// The dispatcher and user entitlements are constructor arguments and are resolved
			// before this view model is cached.
			var result = new CreateRadioViewModel(Kernel_Dispatcher.Get(), Kernel_UserEntitlements.Get());
			
			// Cached before the seventeen properties are set, so if any dependency asks for this
			// view model during its own Get it receives this partly wired instance.
			_CreateRadioViewModel = result;
			_CreateRadioViewModel.RadioDataContext = Kernel_RadioDataContext.Get();
			_CreateRadioViewModel.ArtistSearchSuggestions = Kernel_ArtistSearchSuggestions.Get();
			_CreateRadioViewModel.ConcurrencyChecker = Kernel_ConcurrencyChecker.Get();
			// This takes Kernel_PlaylistProviderFactory, a different kernel from the
			// Kernel_TabletPlaylistProviderFactory that RadioPlayer receives.
			_CreateRadioViewModel.PlaylistProviderFactory = Kernel_PlaylistProviderFactory.Get();
			_CreateRadioViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
			_CreateRadioViewModel.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
			_CreateRadioViewModel.StationTileProvider = Kernel_StationTileProvider.Get();
			_CreateRadioViewModel.OfflineRadioStationProvider = Kernel_OfflineRadioStationProvider.Get();
			_CreateRadioViewModel.Player = Kernel_Player.Get();
			// Resolving RadioPlayer can build its ten dependencies, so the first Get here may
			// create many other singletons.
			_CreateRadioViewModel.RadioPlayer = Kernel_RadioPlayer.Get();
			_CreateRadioViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
			_CreateRadioViewModel.Navigation = Kernel_Navigation.Get();
			// All shared services below are taken from their own kernels, so a Rebind there
			// affects only view models built afterwards.
			_CreateRadioViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
			_CreateRadioViewModel.MessageDialog = Kernel_MessageDialog.Get();
			_CreateRadioViewModel.Sharing = Kernel_Sharing.Get();
			_CreateRadioViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
			_CreateRadioViewModel.Subscription = Kernel_Subscription.Get();
			return _CreateRadioViewModel;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _CreateRadioViewModel = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(CreateRadioViewModel value)
		{
			// Passing null makes the next Get build a new view model with freshly resolved
			// dependencies.
			_CreateRadioViewModel = value;
		}

	}
}
