using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.DependencyInjection
{
#region Protected Class Kernel_HighQualityModel

	/// <summary>
	/// Binding for IHighQualityModel. Get builds a new model on every call.
	/// </summary>
	[CoverageExclude]
    public static class Kernel_HighQualityModel
    {
		private static IHighQualityModel _HighQualityModel;
		
		#region Protected Accessor Methods
		
        /// <summary>
        /// Gets the dependency injection binding instance for HighQualityModel.
        /// </summary>
        /// <param name="depth">Used internally for monitoring circular dependencies.</param>
        /// <returns>The single instance of HighQualityModel (IHighQualityModel).</returns>
        public static IHighQualityModel Get(int depth = 0)
        {
			// The stored field is overwritten without being read, so a value set by Rebind does
			// not survive the next Get.
			HighQualityModel value = new HighQualityModel();
			_HighQualityModel = value;
			// Properties are set after the field is stored. Each dependency gets depth + 1.
			value.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
			value.RadioDataRepository = Kernel_RadioDataRepository.Get(depth + 1);
			value.Serialiser = Kernel_Serialiser.Get(depth + 1);
			return _HighQualityModel;
		}
		
		/// <summary>
        /// Removes the single instance of IHighQualityModel from the dependency injection container.
        /// </summary>
        public static void Clear()
        {
            // Get never reads this field, so clearing it has no effect on Get.
            _HighQualityModel = null;
        }

        /// <summary>
        /// Explicitly sets the single instance of HighQualityModel (IHighQualityModel).
        /// </summary>
        /// <param name="value">The instance which will be returned from all future IHighQualityModel injections.</param>
        public static void Rebind(IHighQualityModel value)
        {
            _HighQualityModel = value;
        }
		#endregion
	}
#endregion
}
