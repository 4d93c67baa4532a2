namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Application;

	/// <summary>
	/// Provides a kernel singleton for the DeviceIdentifier class
	/// </summary>
	[CoverageExclude]
	internal static class Concrete_DeviceIdentifier
	{
		/// <summary>
		/// One concrete object that Kernel_DeviceIdentifier and Kernel_Device both use as their
		/// default, so both interfaces share the same instance unless one of them is rebound.
		/// </summary>
		private static DeviceIdentifier _DeviceIdentifier;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static DeviceIdentifier Get()
		{
			if (_DeviceIdentifier != null)
			{
				return _DeviceIdentifier;
			}
			
			var result = new DeviceIdentifier(Kernel_Dispatcher.Get());
			
			// Cached before SettingsService is set, so re-entry during that Get returns this
			// instance.
			_DeviceIdentifier = result;
			_DeviceIdentifier.SettingsService = Kernel_SettingsService.Get();
			return _DeviceIdentifier;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _DeviceIdentifier = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(DeviceIdentifier value)
		{
			// Only Gets of the interface kernels that have not yet cached a value see a rebound
			// object.
			_DeviceIdentifier = value;
		}

	}
}
