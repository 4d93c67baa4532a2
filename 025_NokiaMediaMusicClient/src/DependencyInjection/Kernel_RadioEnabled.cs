using Nokia.Media.MusicClient.Models.Radio.Enabled;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Designed to hold an instance of the kernel-level singleton for
    /// <see cref="IRadioEnabled"/>
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_RadioEnabled
    {
        /// <summary>
        /// Holds the member that will hold the instance of IRadioEnabled
        /// </summary>
        private static IRadioEnabled _RadioEnabled;

        /// <summary>
        /// Nested getter for IRadioEnabled.
        /// </summary>
        /// <param name="depth">Depth of nesting injections</param>
        /// <returns>Returns an instance of type IRadioEnabled</returns>
        public static IRadioEnabled Get(int depth = 0)
        {
            if (_RadioEnabled != null) return _RadioEnabled;
            RadioEnabledModel t;
            lock (typeof(IRadioEnabled))
            {
                // The field is typed as the interface while the builder works with the concrete
                // RadioEnabledModel, so the concrete properties below can be set.
                if (_RadioEnabled != null) return _RadioEnabled;
                t = new RadioEnabledModel();
                
                _RadioEnabled = t;
            }
            // These properties are assigned after the instance is published. Until then, a caller
            // may see DeviceEntitlements and the other properties unset.
            t.DeviceEntitlements = Kernel_DeviceEntitlements.Get(depth + 1);
            t.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            t.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);

            return _RadioEnabled;
        }

        public static void Clear()
        {
            // After clearing, the next Get creates and wires a new model.
            _RadioEnabled = null;
        }
        
        /// <summary>
        /// Sets the underlying IRadioEnabled member. This disables further automatic detection of the type.
        /// </summary>
        /// <param name="value">Value of he new type</param>
        public static void Rebind(IRadioEnabled value)
        {
            _RadioEnabled = value;
		}
	}
}
