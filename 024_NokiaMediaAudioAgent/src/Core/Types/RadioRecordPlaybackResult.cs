/*
 * Immutable pair of recently played track data and radio usage data; both are set only in the
 * constructor, and private setters keep them fixed.
 */
using Nokia.Media.AudioAgent.Core.Data.Types;

namespace Nokia.Media.AudioAgent.Core.Types
{
    public class RadioRecordPlaybackResult
    {
        public RadioRecordPlaybackResult(RecentlyPlayedTrackData recentlyPlayedTrackData, IRadioUsageData radioUsageData)
        {
            RecentlyPlayedTrackData = recentlyPlayedTrackData;
            RadioUsageData = radioUsageData;
        }

        public IRadioUsageData RadioUsageData { get; private set; }
        public RecentlyPlayedTrackData RecentlyPlayedTrackData { get; private set; }
    }
}
