using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Library
{
    /// <summary>
    /// Represents a song; a specific performance or recording of a piece of music.
    /// </summary>
    [CoverageExcludeAttribute]
    public sealed class Song : ISong, IEquatable<ISong>
    {
        private readonly Lazy<IAlbum> album;
        private readonly Lazy<IArtist> artist;
        private readonly TimeSpan duration;
        private readonly Lazy<IGenre> genre;
        private readonly string name;
        private readonly Lazy<string> path;
        private readonly Lazy<int> playCount;
        private readonly Lazy<int> rating;
        private readonly int trackNumber;
        private string sortName;

        /// <summary>
        /// The lazy arguments are stored without being evaluated. Each value loads on the first
        /// read of its property.
        /// </summary>
        internal Song(UInt64 id, Lazy<IAlbum> album, Lazy<IArtist> artist, Lazy<IGenre> genre, string name, 
                      TimeSpan duration, int trackNumber, Lazy<string> path, Lazy<int> rating, Lazy<int> playCount)
        {
            this.Id = id;
            this.album = album;
            this.artist = artist;
            this.genre = genre;
            this.name = name;
            this.duration = duration;
            this.trackNumber = trackNumber;
            this.path = path;
            this.rating = rating;
            this.playCount = playCount;
        }

        /// <summary>
        /// The album to which the song belongs.
        /// </summary>
        public IAlbum Album
        {
            get { return this.album.Value; }
        }

        /// <summary>
        /// The artist/performer of the song.
        /// </summary>
        public IArtist Artist
        {
            get { return this.artist.Value; }
        }

        /// <summary>
        /// The duration/length of the song.
        /// </summary>
        public TimeSpan Duration
        {
            get { return this.duration; }
        }

        /// <summary>
        /// The (local) file path of the media file on the device.
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.path.Value;
            }
        }

        /// <summary>
        /// Song's genre.
        /// </summary>
        public IGenre Genre
        {
            get { return this.genre.Value; }
        }

        /// <summary>
        /// Platform provided ID for the song.
        /// This ID is not valid between different versions of the platform.
        /// </summary>
        public UInt64 Id { get; set; }

        /// <summary>
        /// True if the song has been rated, false otherwise.
        /// </summary>
        public bool IsRated
        {
            // A Rating of zero means no rating is set, so any positive value counts as rated.
            get
            {
                // If the song has rating, return true.
                return this.Rating > 0;
            }
        }

        /// <summary>
        /// Song's (track's) name.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Play count of the song.
        /// </summary>
        public int PlayCount
        {
            get { return this.playCount.Value; }
        }

        /// <summary>
        /// The rating of a song, between 1 and 5. 
        /// Zero is "no rating set".
        /// </summary>
        public int Rating
        {
            get { return this.rating.Value; }
        }

        /// <summary>
        /// Name which can be used to sort songs
        /// </summary>
        public string SortName
        {
            get
            {
                // Computed once and cached. Since name is readonly, the cached value never goes
                // stale. A leading "The " is dropped, so "The Wall" sorts as "Wall".
                return this.sortName ?? (this.sortName = this.Name.RemovePrefix("The ", true));
            }
        }

        /// <summary>
        /// Song's track number (order) in the album.
        /// </summary>
        public int TrackNumber
        {
            get { return this.trackNumber; }
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==(Song first, Song second)
        {
            // ReferenceEquals is used instead of == so the check does not call this operator again
            // and recurse.
            Boolean firstIsNull = ReferenceEquals(first, null);
            if (firstIsNull)
            {
                return ReferenceEquals(second, null);
            }

            // first is known to be non-null here. A null second is handled by Equals, which
            // returns false.
            return first.Equals(second);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=(Song first, Song second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Compare this song to another one. 
        /// This comparison is meant for comparing songs which are equal enough to be considered
        /// the same song, but are technically different. Comparing by raw path might be false,
        /// since the same song can have different paths in e.g. release version and debug version,
        /// or in old version and update version. 
        /// </summary>
        /// <param name="other">The other song to compare this one to.</param>
        /// <returns>True if the songs have the same data (without the path),
        /// false if their data differs.</returns>
        public bool Equals(ISong other)
        {
            // Reading IsRated, PlayCount and Rating forces their lazy loads on this song, so
            // equality can trigger up to two loads per song. Album, artist, genre, Id and FilePath
            // are not compared. Name comparison is ordinal, so it is case-sensitive. A null other
            // returns false.
            Boolean otherIsNull = ReferenceEquals(other, null);
            if (otherIsNull)
            {
                return false;
            }

            Boolean otherIsThis = ReferenceEquals(other, this);
            if (otherIsThis)
            {
                return true;
            }

            // Skipping album & artist (not playlists), genre, id, file path.
            return this.Duration.Equals(other.Duration)
                && this.IsRated.Equals(other.IsRated)
                && string.Equals(this.Name, other.Name, StringComparison.Ordinal)
                && this.PlayCount.Equals(other.PlayCount)
                && this.Rating.Equals(other.Rating)
                && this.TrackNumber.Equals(other.TrackNumber);
        }

        /// <summary>  
        /// Compare this song to another one. 
        /// This comparison is meant for comparing songs which are equal enough to be considered
        /// the same song, but are technically different. Comparing by raw path might be false,
        /// since the same song can have different paths in e.g. release version and debug version,
        /// or in old version and update version. 
        /// </summary>
        /// <param name="obj">The other song to comparet this one to.</param>
        /// <returns>True if the songs have the same data (without the path),
        /// false if their data differs.</returns>
        public override bool Equals(object obj)
        {
            // as gives null for any object that is not an ISong, and Equals(ISong) then returns
            // false.
            var track = obj as ISong;
            return this.Equals(track);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only the non-lazy fields that Equals compares, so it loads nothing and
            // songs that compare equal share a hash.
            unchecked
            {
                return (((this.name ?? string.Empty).GetHashCode() * 397) ^ this.duration.GetHashCode()) * 397 ^ this.trackNumber;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // An Id of zero gets the fixed text instead of the field listing.
            if (this.Id != 0)
            {
                // InvariantCulture keeps the Duration and number formatting the same on every
                // device culture. This still reads Rating and PlayCount, so it can trigger their
                // loads.
                return string.Format(
                        CultureInfo.InvariantCulture,
                        "Song - Name: {0}, Duration: {1}, TrackNumber: {2}, IsRated: {3}, Rating: {4}, PlayCount: {5}",
                        this.Name,
                        this.Duration,
                        this.TrackNumber,
                        this.IsRated,
                        this.Rating,
                        this.PlayCount);
            }
            else
            {
                return "Song == null";
            }
        }
    }
}
