/*
 * Holds one radio entry's display and playback details for a media queue. Every member is a
 * settable auto-property, with no validation or logic. Index, IsActive and IsPlaying are plain
 * values that nothing here keeps consistent.
 */
using Nokia.Media.MusicClient.Models.Playback;
using System;
using System.IO;

namespace Nokia.Media.MusicClient.Models.Radio.Player
{
    [CoverageExclude]
    public class RadioQueueEntry : IMediaQueueEntry
    {
        #region IMediaQueueEntry Members

        public Uri AlbumArt { get; set; }

        public string AlbumArtistName { get; set; }

        public string AlbumName { get; set; }

        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public TimeSpan Duration { get; set; }

        public string EntityId { get; set; }

        public int Index { get; set; }

        public bool IsActive { get; set; }

        public bool IsPlaying { get; set; }

        public string Name { get; set; }

        public string Origin { get; set; }

        public bool ParentalAdvisory { get; set; }

        public PlayQuality PlaybackQuality { get; set; }

        /// <summary>
        /// Always returns null, so album art for this entry is reachable only through the AlbumArt
        /// URI property.
        /// </summary>
        public Stream GetAlbumArt()
        {
            return null;
        }

        #endregion IMediaQueueEntry Members
    }
}
