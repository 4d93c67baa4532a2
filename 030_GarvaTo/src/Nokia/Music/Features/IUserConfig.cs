/*
 * User configuration contract: it loads the config, reports an error state or a missing store,
 * raises an event on updates, and changes the territory.
 */
using Nokia.Music.Features.Player;
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features
{
    public interface IUserConfig
    {
        ErrorState ErrorState { get; }

        bool StoreNotFound { get; }

        Task<bool> LoadConfigAsync();

        event EventHandler ConfigurationUpdated;

        Task ChangeTerritoryAsync(string territory);
    }
}
