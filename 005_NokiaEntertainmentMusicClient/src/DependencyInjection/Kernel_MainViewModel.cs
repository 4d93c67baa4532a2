namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.ViewModels;

	/// <summary>
	/// Provides a kernel singleton for the MainViewModel class. The class itself is not singleton, but a singleton Get is provided for convenience.
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_MainViewModel
	{
		/// <summary>
		/// MainViewModel is not a singleton by itself; this field only makes Get return the same
		/// instance until Clear or Rebind.
		/// </summary>
		private static MainViewModel _MainViewModel;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static MainViewModel Get()
		{
			if (_MainViewModel != null)
			{
				return _MainViewModel;
			}
			
			// The dispatcher is a constructor argument, so it is resolved before the view model
			// exists.
			var result = new MainViewModel(Kernel_Dispatcher.Get());
			
			// Cached before the ten properties are set, so any of them that asks for MainViewModel
			// during its own Get gets this partly wired instance.
			_MainViewModel = result;
			_MainViewModel.FirstTimeUse = Kernel_FirstTimeUse.Get();
			_MainViewModel.Inbox = Kernel_Inbox.Get();
			_MainViewModel.ToastNotification = Kernel_ToastNotification.Get();
			_MainViewModel.ApplicationProgress = Kernel_ApplicationProgress.Get();
			_MainViewModel.Navigation = Kernel_Navigation.Get();
			// Each Get below returns its kernel's cached instance, so this view model shares them
			// with every other consumer.
			_MainViewModel.UserEntitlementFailureHandler = Kernel_UserEntitlementFailureHandler.Get();
			_MainViewModel.MessageDialog = Kernel_MessageDialog.Get();
			_MainViewModel.Sharing = Kernel_Sharing.Get();
			_MainViewModel.NetworkInformation = Kernel_DeviceNetworkInformation.Get();
			_MainViewModel.Subscription = Kernel_Subscription.Get();
			return _MainViewModel;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _MainViewModel = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(MainViewModel value)
		{
			// Passing null makes the next Get build a new view model.
			_MainViewModel = value;
		}

	}
}
