/*
 * Helpers that read the TagData attached to background-audio tracks, compare tracks, classify them
 * by track type and source type, and build usage-analytics and recently-played records from them.
 * The IAudioTrack helpers use the typed Tag directly, while AudioTrack.Data parses the string tag
 * through TagData.FromString. Most helpers treat a null track as false, null or "not equivalent".
 * ToLocalUsageData and ToRadioUsageData read the track without a null check, so callers must pass
 * a non-null track.
 */
using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Logging;

namespace Nokia.Media.AudioAgent.Core.Extensions
{
    public static class AudioTrackExtensions
    {
        public static TagData Data(this AudioTrack track)
        {
            // A null track is parsed as an empty string, so FromString is never handed null.
            return TagData.FromString(track != null ? track.Tag : string.Empty);
        }

        public static bool Equivalent(this IAudioTrack track1, IAudioTrack track2)
        {
            if (track1 == null || track2 == null)
            {
                // Two nulls count as equivalent; exactly one null does not.
                return track1 == null && track2 == null;
            }
            // Tags must be the same object: two tracks carrying equal but separate TagData
            // instances are not equivalent.
            return track1.Source == track2.Source && ReferenceEquals(track1.Tag, track2.Tag) && track1.PlayerControls == track2.PlayerControls;
        }

        public static bool Equivalent(this AudioTrack track1, AudioTrack track2)
        {
            if (track1 == null || track2 == null)
            {
                return track1 == null && track2 == null;
            }
            // Here Tag is a string, so == compares the text rather than the reference.
            return track1.Source == track2.Source && track1.Tag == track2.Tag && track1.PlayerControls == track2.PlayerControls;
        }


        public static TagData GetTagData(this IAudioTrack track)
        {
            return track != null ? track.Tag : null;
        }

        public static bool IsFirstInMix(this IAudioTrack track)
        {
            // Both initial track types mark the first track of a mix, whether it came from the
            // service or from the local database.
            return track != null && track.Tag != null && (track.Tag.TrackType == TrackType.InitialFromService ||
                   track.Tag.TrackType == TrackType.InitialInDatabase);
        }

        public static bool IsInitialFromService(this IAudioTrack track)
        {
            return track != null && track.Tag != null && track.Tag.TrackType == TrackType.InitialFromService;
        }

        public static bool IsRadioTrack(this IAudioTrack track)
        {
            // Every tagged track whose source type is anything other than On_Demand_Radio counts
            // as radio, including types this file never names.
            return track != null && track.Tag != null && (track.Tag.Type != MusicSourceType.On_Demand_Radio);
        }

        public static RadioUsageData ToLocalUsageData(this IAudioTrack track, string territory)
        {
            // Missing album, title or artist become empty strings. The album is reported as the
            // seed, and EntityId is always empty for local playback.
            var usageData = new RadioUsageData
            {
                ActionType = AnalyticsActionTypeEnum.LocalPlayback,
                EntityId = string.Empty,
                Seed = track.Album ?? string.Empty,
                Territory = territory,
                TrackName = track.Title ?? string.Empty,
                TrackArtist = track.Artist ?? string.Empty
            };

            return usageData;
        }

        public static RadioUsageData ToRadioUsageData(this IAudioTrack track, string territory, string seed)
        {
            // Needs a non-null track and Tag. Offline playback mode maps to OfflinePlayback and
            // every other mode to RadioPlayback. Title and artist are passed through and may be
            // null, unlike in the local record.
            var tagData = track.Tag;
            var actionType = tagData.PlaybackMode == RadioPlaybackMode.Offline
                                 ? AnalyticsActionTypeEnum.OfflinePlayback
                                 : AnalyticsActionTypeEnum.RadioPlayback;

            var usageData = new RadioUsageData
            {
                ActionType = actionType,
                EntityId = tagData.EntityId ?? string.Empty,
                HighQuality = tagData.HighQuality,
                RadioType = ToRadioProviderType(tagData.Type),
                Seed = seed,
                Territory = territory,
                TrackName = track.Title,
                TrackArtist = track.Artist
            };

            return usageData;
        }

        public static RecentlyPlayedTrackData ToRecentlyPlayedTrackData(this IAudioTrack track, IRadioStationData radioStationData)
        {
            RecentlyPlayedTrackData recentdlyPlayedTrack = null;

            if (track != null && radioStationData != null)
            {
                // When both inputs are present, track.Tag must be non-null. Preview stations
                // report their origin as "Store"; all other stations report the station name.
                recentdlyPlayedTrack = new RecentlyPlayedTrackData
                {
                    RadioInstanceId = radioStationData.RadioInstanceId,
                    PlayIndex = track.Tag.TrackIndex,
                    Name = track.Title,
                    Artwork = track.AlbumArt != null ? track.AlbumArt.ToString() : null,
                    ArtistName = track.Artist,
                    EntityId = track.Tag.EntityId,
                    Origin = radioStationData.PlaybackMode == RadioPlaybackMode.Preview ? "Store" : radioStationData.Name
                };
            }

            return recentdlyPlayedTrack;
        }

        private static RadioProviderType ToRadioProviderType(MusicSourceType sourceType)
        {
            // Only Dynamic_Playlist and Artist_Radio have their own provider type; every other
            // source, On_Demand_Radio included, is reported as Preview.
            switch (sourceType)
            {
                case MusicSourceType.Dynamic_Playlist:
                    return RadioProviderType.Mix;
                case MusicSourceType.Artist_Radio:
                    return RadioProviderType.Artist;
                default:
                    return RadioProviderType.Preview;
            }
        }


    }
}
