namespace Nokia.Music.Features.HomeView
{
    using System;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Music.Private.Types.Config;

    /// <summary>
    /// When accessing properties on configuration, safe access methods to avoid n level checking
    /// of descendant properties out side of this library
    /// </summary>
    public static class ClientConfigurationManagerExtensions
    {
        /// <summary>
        /// Returns the value of on a <see cref="IClientConfigurationManager"/> safley
        /// </summary>
        /// <param name="clientConfigurationManager"><see cref="IClientConfigurationManager"/></param>
        /// <param name="func">Func to be executed on a successful hit to the value in the full configuration</param>
        /// <typeparam name="T">Type returned by calling the func</typeparam>
        /// <returns>Null if part of the configuration is not setup, otherwise the value from the config</returns>
        public static T GetClientConfigValueSafe<T>(this IClientConfigurationManager clientConfigurationManager, Func<MusicClientConfiguration, T> func)
        {
            // The manager itself is not null-checked, so calling this on a null manager throws
            // rather than returning the default.
            var storeConfig = clientConfigurationManager.StoreConfiguration;
            if (storeConfig == null)
            {
                // For reference types this is null, but for value types it is the type's zero
                // value, so callers cannot tell a missing section from a stored zero or false.
                return default(T);
            }

            var musicClientConfig = storeConfig.MusicClientConfiguration;
            if (musicClientConfig == null)
            {
                return default(T);
            }

            // Only the two levels checked above are guarded; anything the func reaches deeper in
            // the configuration must handle its own nulls.
            return func(musicClientConfig);
        }

        /// <summary>
        /// Returns the value of on a <see cref="IClientConfigurationManager"/> safley
        /// </summary>
        /// <param name="clientConfigurationManager"><see cref="IClientConfigurationManager"/></param>
        /// <param name="func">Func to be executed on a successful hit to the value in the full configuration</param>
        /// <typeparam name="T">Type returned by calling the func</typeparam>
        /// <returns>Null if part of the configuration is not setup, otherwise the value from the config</returns>
        public static T GetFeatureConfigValueSafe<T>(this IClientConfigurationManager clientConfigurationManager, Func<FeatureConfiguration, T> func)
        {
            var storeConfig = clientConfigurationManager.StoreConfiguration;
            if (storeConfig == null)
            {
                return default(T);
            }

            // Same two-level guard as for the music client configuration, applied to the feature
            // section.
            var featureConfig = storeConfig.FeatureConfiguration;
            if (featureConfig == null)
            {
                return default(T);
            }

            // The func runs only when both the store and the feature configuration exist, so it
            // may dereference its argument directly.
            return func(featureConfig);
        }

        /// <summary>
        /// Returns the value of on a <see cref="IClientConfigurationManager"/> safley
        /// </summary>
        /// <param name="clientConfigurationManager"><see cref="IClientConfigurationManager"/></param>
        /// <param name="func">Func to be executed on a successful hit to the value in the full configuration</param>
        /// <typeparam name="T">Type returned by calling the func</typeparam>
        /// <returns>Null if part of the configuration is not setup, otherwise the value from the config</returns>
        public static T GetOfferingsConfigValueSafe<T>(this IClientConfigurationManager clientConfigurationManager, Func<PremiumOfferings, T> func)
        {
            var storeConfig = clientConfigurationManager.StoreConfiguration;
            if (storeConfig == null)
            {
                return default(T);
            }

            // Offerings live under ClientOfferings on the store configuration and are typed as
            // PremiumOfferings.
            var clientOfferings = storeConfig.ClientOfferings;
            if (clientOfferings == null)
            {
                return default(T);
            }

            // A null result here means either a missing section or a null value returned by the
            // func itself.
            return func(clientOfferings);
        }
    }
}
