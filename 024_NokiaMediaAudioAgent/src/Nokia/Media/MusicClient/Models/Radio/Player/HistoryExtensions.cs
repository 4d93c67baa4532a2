/*
 * Finds the station currently playing from history. It takes the first event for each of four
 * targets and returns the Mix of the one with the latest DateTime. With BackgroundHistory, the Mix
 * target falls to DefaultStrategy and contributes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Radio.Player
{
    public static class HistoryExtensions
    {
        public static Mix GetCurrentStation(this IHistory history)
        {
            // Taking the first event assumes each target's history is ordered newest first, as
            // MixStrategy orders it; PlayMe holds at most one event.
            var playHistoryEvent = history.Get(UserEventTarget.PlayerTrackStart).FirstOrDefault();
            var sourceHistoryEvent = history.Get(UserEventTarget.URL).FirstOrDefault();
            var playMeHistoryEvent = history.Get(UserEventTarget.PlayMe).FirstOrDefault();
            var mixHistoryEvent = history.Get(UserEventTarget.Mix).FirstOrDefault();

            var eventList = new List<UserEvent> { playHistoryEvent, sourceHistoryEvent, playMeHistoryEvent, mixHistoryEvent };

            // Targets with no events are dropped before ordering. For example, a track-start event
            // from 10:00 and a PlayMe event from 10:05 yield the PlayMe event's mix. When all four
            // are empty, the result is null.
            return eventList.Where(e => e != null).OrderByDescending(e => e.DateTime).Select(e => e.Mix).FirstOrDefault();
        }
    }
}
