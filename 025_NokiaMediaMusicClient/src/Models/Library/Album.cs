using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Media;
using Nokia.Utilities;
using MediaAlbum = Microsoft.Xna.Framework.Media.Album;

namespace Nokia.Media.MusicClient.Models.Library
{
    /// <summary>
    /// A music album.
    /// </summary>
    [CoverageExcludeAttribute]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public class Album : IAlbum, IEquatable<IAlbum>
    {
        private readonly Lazy<IArtist> artist;
        private readonly Lazy<TimeSpan> duration;
        private readonly Lazy<IGenre> genre;
        private readonly Lazy<MediaAlbum> innerAlbum;
        private readonly string name;
        private readonly Lazy<IList<ISong>> songCollection;
        private bool? hasMultipleArtists;
        private string sortName;

        /// <summary>
        /// Initializes a new instance of the <see cref="Album" /> class.
        /// </summary>
        /// <param name="id">The album id.</param>
        /// <param name="duration">The album duration.</param>
        /// <param name="artist">The artist.</param>
        /// <param name="songs">The album's songs.</param>
        /// <param name="genre">The album genre.</param>
        /// <param name="title">The name of the album.</param>
        public Album(ulong id, Lazy<TimeSpan> duration, Lazy<IArtist> artist, Lazy<IList<ISong>> songs, Lazy<IGenre> genre, string title)
        {
            Id = id;
            this.artist = artist;
            this.genre = genre;
            this.duration = duration;
            name = title;
            songCollection = songs;
            // Looked up on first use of HasArt, GetAlbumArt or GetThumbnail by matching both album
            // name and artist name, which also forces the lazy Artist. The value is null when no
            // library album matches.
            innerAlbum = new Lazy<MediaAlbum>(() =>
            {
                using (var mediaLibrary = new Microsoft.Xna.Framework.Media.MediaLibrary())
                {
                    return mediaLibrary.Albums.FirstOrDefault(a => a.Name == Name && a.Artist != null && a.Artist.Name == Artist.Name);
                }
            });
        }

        /// <summary>
        /// Gets the artist.
        /// </summary>
        /// <value>The artist.</value>
        public IArtist Artist
        {
            get
            {
                return artist.Value;
            }
        }

        /// <summary>
        /// Gets the album duration.
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan Duration
        {
            get
            {
                return duration.Value;
            }
        }

        /// <summary>
        /// Gets the album genre.
        /// </summary>
        /// <value>The genre.</value>
        public IGenre Genre
        {
            get
            {
                return genre.Value;
            }
        }

        /// <summary>
        /// Gets if an album has album art.
        /// </summary>
        /// <value>True if album has art, false if not.</value>
        public bool HasArt
        {
            get { return innerAlbum.Value != null && innerAlbum.Value.HasArt; }
        }

        /// <summary>
        /// Gets a value indicating whether album contains multiple artists
        /// </summary>
        public bool HasMultipleArtists
        {
            get
            {
                // Computed once and cached, so later changes to the song list are not reflected.
                if (!hasMultipleArtists.HasValue)
                {
                    // Songs with no artist count as one null name. Two songs by "A" and one with
                    // no artist give 2 distinct names, so the result is true. An empty song list
                    // gives 0, so the result is false.
                    var distinctArtists = from s in Songs
                                          select s.Artist == null ? null : s.Artist.Name;
                    hasMultipleArtists = distinctArtists.Distinct().Count() > 1;
                }

                return hasMultipleArtists.Value;
            }
        }

        /// <summary>
        /// Gets the album id.
        /// </summary>
        /// <value>The album id.</value>
        public ulong Id { get; private set; }

        /// <summary>
        /// Gets the album name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Gets the songs.
        /// </summary>
        /// <value>The songs.</value>
        public IList<ISong> Songs
        {
            get
            {
                return songCollection.Value;
            }
        }

        /// <summary>
        /// Gets the name with "the " removed from beginning
        /// </summary>
        public string SortName
        {
            // Name is readonly, so the cached value never goes stale.
            get { return sortName ?? (sortName = Name.RemovePrefix("The ", true)); }
        }

        /// <summary>
        /// == overload
        /// </summary>
        /// <param name="first">First album</param>
        /// <param name="second">SEcond album</param>
        /// <returns>Are the same album</returns>
        public static bool operator ==(Album first, Album second)
        {
            if (ReferenceEquals(first, null) && ReferenceEquals(second, null))
            {
                return true;
            }

            // Only Id is compared here, so == can be false where Equals is true.
            return !ReferenceEquals(first, null) && !ReferenceEquals(second, null) && first.Id == second.Id;
        }

        /// <summary>
        /// != overload
        /// </summary>
        /// <param name="first">First album</param>
        /// <param name="second">SEcond album</param>
        /// <returns>Are not the same album</returns>
        public static bool operator !=(Album first, Album second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Are the two albums equal?
        /// </summary>
        /// <param name="other">The other album to compare with.</param>
        /// <returns>True if both albums are equal</returns>
        /// <remarks>
        /// Only album duration, presence of art, name and multiple artists are taken into account.
        /// </remarks>
        public bool Equals(IAlbum other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            // Albums with the same Id end here without loading duration, songs or art.
            var otherAlbum = other as Album;
            if (otherAlbum != null && otherAlbum.Id == Id)
            {
                return true;
            }

            // With different Ids, albums still count as equal when duration, art presence, name
            // and the multiple-artist flag all match. This comparison forces the lazy duration,
            // songs and library lookup on both sides.
            return Duration.Equals(other.Duration) && HasArt.Equals(other.HasArt) && string.Equals(Name, other.Name, StringComparison.Ordinal) && HasMultipleArtists.Equals(other.HasMultipleArtists);
        }

        /// <summary>
        /// Are the two albums equal?
        /// </summary>
        /// <param name="obj">The other album to compare with.</param>
        /// <returns>True if both albums are equal.</returns>
        /// <remarks>
        /// Only album duration, presence of art, name and multiple artists are taken into account.
        /// </remarks>
        public override bool Equals(object obj)
        {
            var album = obj as IAlbum;
            // A non-IAlbum argument becomes null, and Equals(IAlbum) then returns false.
            return obj != null && Equals(album);
        }

        /// <summary>
        /// Gets album art.
        /// </summary>
        /// <returns>Album art as a stream</returns>
        public Stream GetAlbumArt()
        {
            try
            {
                // Any failure reading the art gives null, the same result as when no library album
                // matches. Callers must handle null.
                return innerAlbum.Value != null ? innerAlbum.Value.GetAlbumArt() : null;
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the hash code of the album.
        /// </summary>
        /// <returns>The hash code of the album.</returns>
        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        /// <summary>
        /// Gets the thumbnail of the album.
        /// </summary>
        /// <returns>Returns the album thumbnail as a stream, otherwise null.</returns>
        public Stream GetThumbnail()
        {
            try
            {
                return innerAlbum.Value != null ? innerAlbum.Value.GetThumbnail() : null;
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // An Id of 0 shows placeholder text instead of the name.
            return Id != 0 ? Name : "_xnaAlbum == null";
        }
    }
}
