/*
 * Exposes on-demand playback permissions derived from the current store's on-demand settings. Each
 * property reads those settings through GetSettingOrDefault, which returns a fixed default when
 * the settings object is null.
 */
using System;
using GarvaTo.Features.Environment;

namespace GarvaTo.Features.Cloud
{
    public sealed class OnDemandConfiguration : IOnDemandConfiguration
    {
        private readonly ICurrentStoreConfiguration _config;

        public OnDemandConfiguration(ICurrentStoreConfiguration config)
        {
            _config = config;
        }

        public bool IsUnlimitedOnDemandAllowed
        {
            get { return GetSettingOrDefault(() => _config.OnDemandSettings.UnlimitedOnDemandAllowed, false); }
        }

        public bool IsOnDemandAllowed
        {
            get { return GetSettingOrDefault(() => _config.OnDemandSettings.UnlimitedOnDemandAllowed || _config.OnDemandSettings.MaxTracksAllowed > 0, false); }
        }

        public int OnDemandLimit
        {
            // Unlimited maps to int.MaxValue; otherwise the store's max track count is used, so a
            // count of 0 gives a limit of 0 and IsOnDemandAllowed false.
            get { return GetSettingOrDefault(() => _config.OnDemandSettings.UnlimitedOnDemandAllowed ? int.MaxValue : _config.OnDemandSettings.MaxTracksAllowed, 0); }
        }

        /// <summary>
        /// The lambda runs only after the null check, and settings are re-read on every property
        /// access.
        /// </summary>
        private T GetSettingOrDefault<T>(Func<T> config, T defaultValue)
        {
            if (_config.OnDemandSettings == null)
            {
                return defaultValue;
            }
            return config();
        }
    }
}
