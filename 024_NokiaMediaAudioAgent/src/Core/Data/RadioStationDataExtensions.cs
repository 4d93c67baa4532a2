using System;
using Nokia.Media.AudioAgent.Core.Data.Types;

namespace Nokia.Media.AudioAgent.Core.Data
{
    /// <summary>
    /// Extensions methods relating to RadioStationData.
    /// </summary>
    public static class RadioStationDataExtensions
    {
        /// <summary>
        /// Determine if a radio station has expired.
        /// </summary>
        /// <param name="stationData">The station to check.</param>
        /// <returns>True if the radio station has expired, false otherwise.</returns>
        public static bool IsExpired(this IRadioStationData stationData) 
        {
            // The chosen value is in minutes: offline stations last 43200 minutes (30 days),
            // streaming ones 400 minutes (6 hours 40 minutes).
            int offlineDurationHours = stationData.PlaybackMode == RadioPlaybackMode.Offline ? OfflineCacheExpiryMinutes : StreamingCacheExpiryMinutes;
            TimeSpan offlineDuration = TimeSpan.FromMinutes(offlineDurationHours);    
            // Expired only once the refresh time plus the duration is strictly before now, so a
            // station refreshed exactly 400 minutes ago still counts as live.
            return stationData.DateRefreshed.Add(offlineDuration) < DateTime.UtcNow;
        }

        /// <summary>
        /// 43200 = 30 * 24 * 60; keep the figure in minutes because IsExpired passes it to
        /// TimeSpan.FromMinutes.
        /// </summary>
        private const int OfflineCacheExpiryMinutes = 43200; // 30 days = 30 * 24 * 60
        private const int StreamingCacheExpiryMinutes = 400;
    }
}
