namespace Nokia.Music.Features.HomeView
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Private.Types.Config;

    /// <summary>
    /// Client Config Interface
    /// </summary>
    public interface IClientConfigurationManager : IInitialisable
    {
        /// <summary>
        /// Event raised after a successfull update has been setup requiring the states to update
        /// </summary>
        event EventHandler ConfigurationUpdated;

        /// <summary>
        /// Event raised after a failed attempt to update the configuration
        /// </summary>
        event EventHandler ConfigurationFailed;

        /// <summary>
        /// Gets a value indicating whether gets the updated offerings flag.
        /// </summary>
        bool ConfigLoaded { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the client configuration needs to identify the current territory
        /// </summary>
        bool IdentifyTerritory { get; set; }

        /// <summary>
        /// Gets the storeConfiguration
        /// </summary>
        StoreConfiguration StoreConfiguration { get; }

        /// <summary>
        /// Gets a value indicating whether a store is supported denoted by the not found response
        /// </summary>
        bool StoreNotFound { get;  }

        /// <summary>
        /// Gets the last error on calling the configuration service
        /// </summary>
        ErrorState ErrorState { get;  }

        /// <summary>
        /// Changes the territory of the market place
        /// </summary>
        /// <param name="territory">Territory to request the config from</param>
        /// <returns>Awaiting task</returns>
        Task ChangeTerritoryAsync(string territory);
    }
}
