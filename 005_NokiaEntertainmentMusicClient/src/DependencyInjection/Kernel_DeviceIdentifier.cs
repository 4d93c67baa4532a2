namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Application;

	/// <summary>
	/// Provides a kernel singleton for the IDeviceIdentifier interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_DeviceIdentifier
	{
		private static IDeviceIdentifier _DeviceIdentifier;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IDeviceIdentifier Get()
		{
			if (_DeviceIdentifier != null)
			{
				return _DeviceIdentifier;
			}
			
			// Taken from Concrete_DeviceIdentifier rather than newly built, so this interface
			// shares its object with Kernel_Device.
			var result = Concrete_DeviceIdentifier.Get();
			
			// This cache is separate from the concrete one; clearing Concrete_DeviceIdentifier
			// later does not clear this.
			_DeviceIdentifier = result;
			return result;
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
		internal static void Rebind(IDeviceIdentifier value)
		{
			_DeviceIdentifier = value;
		}

	}
}
