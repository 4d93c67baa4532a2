/*
 * User configuration: error state, a store-not-found flag and the profile. It can be loaded or
 * force-refreshed asynchronously, its cache cleared and its territory changed, and an event fires
 * when it updates.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features
{
    public interface IUserConfig : IInitialisable
    {
        ErrorState ErrorState { get; }
        bool StoreNotFound { get; }
        Profile Profile { get; }
        Task<bool> LoadConfigAsync(bool forceRefresh = false);
        Task ClearCache();
        event EventHandler ConfigurationUpdated;
        Task ChangeTerritoryAsync(string territory);
    }
}
