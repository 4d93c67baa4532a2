/*
 * Builds a playlist's display title and a summary line from its track count and duration, for
 * example "12 tracks - 1 hr 5 min".
 */
using System;

namespace GarvaTo.Features.Playlists
{
    public class PlaylistListItem
    {
        public string Title { get; private set; }
        public string Description { get; private set; }
        public string AutomationId { get; private set; }

        public PlaylistListItem(string title, int trackCount, TimeSpan duration, string automationId)
        {
            Title = title;
            AutomationId = automationId;
            PrepareItemDescription(trackCount, duration);
        }

        public static PlaylistListItem Create(string title, int trackCount, TimeSpan duration, string automationId)
        {
            return new PlaylistListItem(title, trackCount, duration, automationId);
        }

        private void PrepareItemDescription(int trackCount, TimeSpan duration)
        {
            // Zero tracks give a fixed text whatever the duration.
            if (trackCount == 0)
            {
                Description = "Empty playlist...";
                return;
            }

            var time = string.Empty;

            // Hours is the 0 to 23 hour component, so whole days are not shown, and seconds are
            // dropped. Example: 1:05:30 gives "1 hr 5 min", and 40 minutes gives "40 min".
            if (duration.Hours > 0)
            {
                time = string.Format("{0} hr ", duration.Hours);
            }

            time += string.Format("{0} min", duration.Minutes);

            string tracks;

            // One track uses the singular form, and any other count uses the plural.
            if (trackCount == 1)
            {
                tracks = "1 track";
            }
            else
            {
                tracks = string.Format("{0} tracks", trackCount);
            }

            Description = string.Format("{0} - {1}", tracks, time);
        }
    }
}
