namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Music.Features.Platform;

	/// <summary>
	/// Provides a kernel singleton for the IDevice interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_Device
	{
		private static IDevice _Device;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IDevice Get()
		{
			if (_Device != null)
			{
				return _Device;
			}
			
			// IDevice is served by the same DeviceIdentifier object as IDeviceIdentifier, taken
			// from Concrete_DeviceIdentifier.
			var result = Concrete_DeviceIdentifier.Get();
			
			_Device = result;
			return result;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _Device = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IDevice value)
		{
			// Rebinding here does not change what Kernel_DeviceIdentifier returns.
			_Device = value;
		}

	}
}
