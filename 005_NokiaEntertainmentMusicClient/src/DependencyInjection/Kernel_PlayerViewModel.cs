namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.ViewModels;

	/// <summary>
	/// Provides a kernel singleton for the PlayerViewModel class. The class itself is not singleton, but a singleton Get is provided for convenience.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_PlayerViewModel
	{
		/// <summary>
		/// PlayerViewModel is not a singleton by itself; this field makes Get return one shared
		/// instance until Clear or Rebind.
		/// </summary>
		private static PlayerViewModel _PlayerViewModel;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static PlayerViewModel Get()
		{
			if (_PlayerViewModel != null)
			{
				return _PlayerViewModel;
			}
			
			// The dispatcher is a constructor argument, so it is resolved before the view model is
			// cached.
			var result = new PlayerViewModel(Kernel_Dispatcher.Get());
			
			// Cached before the thirteen properties are set, so re-entry during any dependency's
			// Get returns this instance rather than building another.
			_PlayerViewModel = result;
			_PlayerViewModel.EventAggregator = Kernel_EventAggregator.Get();
			_PlayerViewModel.MusicAnalytics = Kernel_MusicAnalytics.Get();
			_PlayerViewModel.Player = Kernel_Player.Get();
			_PlayerViewModel.MyMusicQueue = Kernel_MyMusicQueue.Get();
			// NotificationManager is the same cached instance the inbox receives.
			_PlayerViewModel.NotificationManager = Kernel_NotificationManager.Get();
			_PlayerViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
			_PlayerViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
			_PlayerViewModel.Navigation = Kernel_Navigation.Get();
			_PlayerViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
			_PlayerViewModel.MessageDialog = Kernel_MessageDialog.Get();
			_PlayerViewModel.Sharing = Kernel_Sharing.Get();
			_PlayerViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
			_PlayerViewModel.Subscription = Kernel_Subscription.Get();
			return _PlayerViewModel;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _PlayerViewModel = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(PlayerViewModel value)
		{
			// Passing null makes the next Get build a new view model.
			_PlayerViewModel = value;
		}

	}
}
