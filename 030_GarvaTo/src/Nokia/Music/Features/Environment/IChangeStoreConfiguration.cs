/*
 * Writable side of the store configuration. It extends the read-only view with the territory and
 * the full configuration object, an asynchronous configuration setter, a sign-in experience
 * setter, and a cache load that returns a bool.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Types.FTU;

namespace Nokia.Music.Features.Environment
{
    public interface IChangeStoreConfiguration
        : ICurrentStoreConfiguration
    {
        string Territory { get; }
        StoreConfiguration StoreConfiguration { get; }
        Task SetConfiguration(StoreConfiguration config);
        void SetSignInExperience(SigninExperienceEnum signinExperience);
        Task<bool> LoadFromCache();
    }
}
