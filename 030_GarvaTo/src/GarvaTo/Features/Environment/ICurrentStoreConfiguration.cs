using System;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Types.FTU;

namespace GarvaTo.Features.Environment
{
    /// <summary>
    /// Read-only view of the current store configuration.
    /// </summary>
    public interface ICurrentStoreConfiguration
    {
        /// <summary>
        /// The bool argument is passed along with each update.
        /// </summary>
        event EventHandler<bool> ConfigurationUpdated;

        SigninExperienceEnum SignInExperience { get; }

        bool StoreExists { get; }

        bool IsGarvaToEnabled { get; }

        bool IsHighQualityAudioEnabled { get; }

        /// <summary>
        /// No value indicates that the limit is not applied and the user is allowed to choose
        /// </summary>
        bool? HighQualityAudioOverWifiOn { get; }

        /// <summary>
        /// No value indicates that the limit is not applied and the user is allowed to choose
        /// </summary>
        bool? HighQualityAudioOverCellularOn { get; }

        /// <summary>
        /// Feature switches set by the store configuration.
        /// </summary>
        bool IsTrackThumbsEnabled { get; }

        bool IsShareMixesEnabled { get; }

        TrackDownloadMechanism TrackDownloadMechanism { get; }

        SkipSettings SkipSettings { get; }

        OnDemandSettings OnDemandSettings { get; }

        TrackSaveSettings TrackSaveSettings { get; }

        /// <summary>
        /// Maximum number of offline stations.
        /// </summary>
        int OfflineStationLimit { get; }

        bool ParentalAdvisory { get; }

        AdvertisingSettings AdConfig { get; }

        /// <summary>
        /// An array, which may hold several entries.
        /// </summary>
        string[] Exclusivity { get; }

        bool IsSeedOnlyArtistMixAllowed { get; }

        bool IsVouchersEnabled { get; }
    }
}
