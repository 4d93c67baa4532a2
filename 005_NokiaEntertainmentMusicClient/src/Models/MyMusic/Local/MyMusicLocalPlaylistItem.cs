using System;
using System.Globalization;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Music.Private.Commands;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Local
{
    /// <summary>
    /// A song of the local library (or a file the app was opened with) as the player plays it:
    /// played from its file, seekable, not for sale. Its store id is the song's id, so queue
    /// entries can be matched to songs.
    /// </summary>
    internal sealed class MyMusicLocalPlaylistItem
    {
        public MyMusicLocalPlaylistItem(IMyMusicSong song)
        {
            if (song == null)
            {
                throw new ArgumentNullException("song");
            }

            Song = song;
        }

        public IMyMusicSong Song { get; private set; }

        public string Name
        {
            get { return Song.Name; }
        }

        public string StoreId
        {
            get { return Song.Id.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Local songs are not matched to the catalogue: no artist id.
        /// </summary>
        public string ArtistId
        {
            get { return null; }
        }

        public string ArtistName
        {
            get { return Song.Artist; }
        }

        public string AlbumId
        {
            get { return null; }
        }

        public string GenreName
        {
            get { return Song.Genre; }
        }

        public string AlbumName
        {
            get { return Song.Album; }
        }

        public TimeSpan Duration
        {
            get { return TimeSpan.FromMilliseconds(Song.Duration); }
        }

        public bool ParentalAdvisory
        {
            get { return false; }
        }

        public bool CanSeek
        {
            get { return true; }
        }

        public bool CanPurchase
        {
            get { return false; }
        }

        /// <summary>
        /// The album art is read from the file by the thumbnail provider, not given as a URI.
        /// </summary>
        public Uri Artwork
        {
            get { return null; }
        }

        public Uri Source
        {
            get { return string.IsNullOrEmpty(Song.Path) ? null : new Uri(Song.Path, UriKind.Absolute); }
        }

        public bool IsValid
        {
            get { return Source != null && !Song.IsDrm; }
        }

        /// <summary>
        /// A file plays in the quality it has.
        /// </summary>
        public SoundQuality Quality
        {
            get { return SoundQuality.High; }
        }
    }
}
