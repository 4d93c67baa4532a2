namespace Nokia.Media.MusicClient.Pages
{
    using DependencyInjection;
    using Models.Environment;

    /// <summary>
    /// Provides store settings for pinned tiles, whose IoC container is unavailable
    /// </summary>
    [CoverageExclude]
    public sealed class StoreSettingsProvider
    {
        /// <summary>
        /// Gets the store settings.
        /// </summary>
        public IStoreSettings StoreSettings
        {
            get
            {
                // Pinned tiles cannot reach the container, so each read goes straight to
                // Kernel_StoreSettings.Get() and nothing is cached here.
                return Kernel_StoreSettings.Get();
            }
        }
    }
}
