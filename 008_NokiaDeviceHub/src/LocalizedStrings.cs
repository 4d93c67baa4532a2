namespace Nokia.DeviceHub
{
    using Nokia.DeviceHub.L10n.Resx;

    /// <summary>
    /// Contains references to the localized resource strings. Additionally, each string is given a more developer-friendly name.
    /// </summary>
    public class LocalizedStrings
    {
        /// <summary>
        /// Static instance of localized resources strings.
        /// </summary>
        private static AppResources localizedResources = new AppResources();

        /// <summary>
        /// Gets an instance of the AppResources class.
        /// </summary>
        public AppResources LocalizedResources
        {
            get
            {
                return localizedResources;
            }
        }
    }
}
