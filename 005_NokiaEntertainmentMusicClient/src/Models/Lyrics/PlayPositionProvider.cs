/*
 * Adapts the media element proxy to the lyrics play-position interface, reading its position and
 * forwarding seek-ended subscriptions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Entertainment.Music.Client.Proxy;
using Nokia.Music.Features.Lyrics;

namespace Nokia.Entertainment.Music.Client.Models.Lyrics
{
    internal sealed class PlayPositionProvider : IPlayPosition
    {
        public IMediaElementProxy MediaElement { private get; set; }

        public TimeSpan PlayPosition
        {
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "It's actually just a get to check null reference. It's fine")]
            get { return MediaElement.Position; }
        }

        /// <summary>
        /// Handlers attach to whichever proxy is set at that moment, so MediaElement must be
        /// assigned first.
        /// </summary>
        public event Action<TimeSpan> SeekEnded
        {
            add { MediaElement.SeekEnded += value; }
            remove { MediaElement.SeekEnded -= value; }
        }
    }
}
