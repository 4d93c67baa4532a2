/*
 * Works out the window of station tracks to ask for offline: it starts at the station's next track
 * to use and takes at most 50 tracks.
 */
using System.Diagnostics.CodeAnalysis;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Offline
{
    /// <summary>
    /// Helper class for offline track limits
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "YODA")]
    internal sealed class OfflineRequestLimits
    {
        /// <summary>
        /// Instances are built only through Create.
        /// </summary>
        private OfflineRequestLimits()
        {
        }

        public int StartIndex { get; private set; }

        public int Count { get; private set; }

        public static OfflineRequestLimits Create(RadioStation radioStation)
        {
            var limits = new OfflineRequestLimits
                {
                    StartIndex = radioStation.NextTrackIndexToUse, 
                    Count = 50
                };

            // With no known track count, the count stays at the default of 50. Otherwise it is the
            // number of tracks left: 120 tracks from index 100 gives 20, and 300 tracks from index
            // 100 gives 200.
            if (radioStation.TrackCount > 0)
            {
                limits.Count = radioStation.TrackCount - limits.StartIndex;

                // Should not happen due to checks in RadioStationOfflineChecker.DoGetNextBatch.
                if (limits.Count + limits.StartIndex > radioStation.TrackCount)
                {
                    limits.Count = radioStation.TrackCount - limits.StartIndex;
                }

                // The cap only lowers the count, so 200 becomes 50 and 20 stays 20.
                if (limits.Count > 50)
                {
                    limits.Count = 50;
                }
            }

            return limits;
        }
    }
}
