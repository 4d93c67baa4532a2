namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// Defines the generally minimal set of features to include in a Dependency Injection kernel
    /// </summary>
    public enum KernelLoaderFeatureSet
    {
        /// <summary>
        /// The complete dependency injection feature
        /// </summary>
        Full,

        /// <summary>
        /// The minimum feature set to run <see cref="GigFinderDrilldownApp"/>
        /// </summary>
        GigFinderDrilldown,

        /// <summary>
        /// The minimum feature set to run <see cref="DiagnosticsApp"/>
        /// </summary>
        Diagnostics
    }
}
