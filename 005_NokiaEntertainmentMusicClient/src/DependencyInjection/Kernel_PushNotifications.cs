namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Notification;

	/// <summary>
	/// Provides a kernel singleton for the IPushNotifications interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_PushNotifications
	{
		private static IPushNotifications _PushNotifications;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IPushNotifications Get()
		{
			if (_PushNotifications != null)
			{
				return _PushNotifications;
			}
			
			var result = new PushNotifications();
			
			// Cached before wiring so re-entry during the four dependency Gets returns this
			// instance.
			_PushNotifications = result;
			result.MusicClient = Kernel_MusicClient.Get();
			result.VersionModel = Kernel_VersionModel.Get();
			// The device comes through Kernel_Device, which by default hands out the same object
			// as Concrete_DeviceIdentifier.
			result.Device = Kernel_Device.Get();
			result.Account = Kernel_Account.Get();
			return _PushNotifications;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _PushNotifications = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IPushNotifications value)
		{
			// Passing null makes the next Get build a new instance.
			_PushNotifications = value;
		}

	}
}
