/*
 * Read-only view of the store configuration: the sign-in experience and whether a store exists. It
 * also covers feature switches for GarvaTo, high-quality audio, track thumbs and mix sharing, plus
 * the track download mechanism and skip and advertising settings. Finally it gives the offline
 * station limit, a parental advisory flag and an exclusivity list.
 */
using Nokia.Music.Features.RadioData;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Types.FTU;

namespace Nokia.Music.Features.Environment
{
    public interface ICurrentStoreConfiguration
    {
        SigninExperienceEnum SignInExperience { get; }

        bool StoreExists { get; }

        bool IsGarvaToEnabled { get; }

        bool IsHighQualityAudioEnabled { get; }

        bool IsTrackThumbsEnabled { get; }

        bool IsShareMixesEnabled { get; }

        TrackDownloadMechanism TrackDownloadMechanism { get; }

        SkipSettings SkipSettings { get; }

        int OfflineStationLimit { get; }

        bool ParentalAdvisory { get; }
        AdvertisingSettings AdConfig { get; }
        string[] Exclusivity { get; }
    }
}
