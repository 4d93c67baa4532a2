// Stand-in for Microsoft.Devices.MediaHistory (the phone's Music + Videos hub: now playing, history and new items).
// It keeps the entries in memory and prints each write as "[hub] ...".
using System.Collections.Generic;

namespace Microsoft.Devices
{
    public sealed class MediaHistory
    {
        private static readonly MediaHistory Hub = new MediaHistory();
        private readonly List<MediaHistoryItem> _recentPlays = new List<MediaHistoryItem>();
        private readonly List<MediaHistoryItem> _acquiredItems = new List<MediaHistoryItem>();
        private MediaHistoryItem _nowPlaying;

        private MediaHistory()
        {
        }

        public static MediaHistory Instance
        {
            get { return Hub; }
        }

        public MediaHistoryItem NowPlaying
        {
            get { return _nowPlaying; }
            set
            {
                _nowPlaying = value;
                StandIn.WindowsPhone.PhoneHost.WriteEvent("hub", "now playing " + (value != null ? value.Title : "(none)"));
            }
        }

        /// <summary>The history entries written, newest first (host view of this stand-in).</summary>
        public IReadOnlyList<MediaHistoryItem> RecentPlays
        {
            get { return _recentPlays; }
        }

        /// <summary>The new items written, newest first (host view of this stand-in).</summary>
        public IReadOnlyList<MediaHistoryItem> AcquiredItems
        {
            get { return _acquiredItems; }
        }

        public void WriteRecentPlay(MediaHistoryItem item)
        {
            Check(item);
            _recentPlays.Insert(0, item);
            StandIn.WindowsPhone.PhoneHost.WriteEvent("hub", "history " + item.Title);
        }

        public void WriteAcquiredItem(MediaHistoryItem item)
        {
            Check(item);
            _acquiredItems.Insert(0, item);
            StandIn.WindowsPhone.PhoneHost.WriteEvent("hub", "new " + item.Title);
        }

        private static void Check(MediaHistoryItem item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item");
            }

            if (string.IsNullOrEmpty(item.Title) || item.ImageStream == null)
            {
                throw new System.ArgumentException("A media history item needs a title and an image.");
            }
        }
    }
}
