namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Radio;

	/// <summary>
	/// Provides a kernel singleton for the IRadioPlayer interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_RadioPlayer
	{
		private static IRadioPlayer _RadioPlayer;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IRadioPlayer Get()
		{
			if (_RadioPlayer != null)
			{
				return _RadioPlayer;
			}
			
			var result = new RadioPlayer();
			
			// Stored first: RadioPlayer pulls in ten dependencies, and if any of them asks for
			// RadioPlayer while being built, it gets this partly wired instance instead of
			// looping.
			_RadioPlayer = result;
			result.Analytics = Kernel_MusicAnalytics.Get();
			result.FirstTimeUse = Kernel_FirstTimeUse.Get();
			result.PlaylistProviderFactory = Kernel_TabletPlaylistProviderFactory.Get();
			result.ApplicationProgress = Kernel_ApplicationProgress.Get();
			result.MessageDialog = Kernel_MessageDialog.Get();
			result.Dispatch = Kernel_Dispatcher.Get();
			result.Navigation = Kernel_Navigation.Get();
			result.Player = Kernel_Player.Get();
			result.Account = Kernel_Account.Get();
			// Until this line returns, the instance may be seen by others with some properties
			// still null.
			result.ToastNotification = Kernel_ToastNotification.Get();
			return _RadioPlayer;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _RadioPlayer = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IRadioPlayer value)
		{
			_RadioPlayer = value;
		}

	}
}
