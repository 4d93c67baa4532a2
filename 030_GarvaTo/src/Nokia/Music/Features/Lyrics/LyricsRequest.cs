namespace Nokia.Music.Features.Lyrics
{
    using System;

    /// <summary>
    /// Represents a request for lyrics.
    /// </summary>
    public sealed class LyricsRequest
    {
        /// <summary>
        /// Gets empty lyrics request.
        /// </summary>
        public static readonly LyricsRequest Empty = new LyricsRequest();

        /// <summary>
        /// Gets or sets a value indicating whether the user has
        /// rights to view full lyrics.
        /// </summary>
        public bool HasLyricEntitlement { get; set; }

        /// <summary>
        /// Gets or sets name of the artist.
        /// </summary>
        public string ArtistName { get; set; }

        /// <summary>
        /// Gets or sets id of the song.
        /// </summary>
        public string EntityId { get; set; }

        /// <summary>
        /// Gets or sets the name of the song.
        /// </summary>
        public string TrackName { get; set; }

        /// <summary>
        /// Gets or sets duration of the song in seconds.
        /// </summary>
        public int? DurationInSeconds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the song is tagged explicit.
        /// </summary>
        public bool Explicit { get; set; }

        /// <summary>
        /// Gets a value indicating whether there's enough information in the track to perform a lookup
        /// for lyrics.
        /// </summary>
        /// <remarks>
        /// For 2.1, only artist + title is required, but the service will attempt to find lyrics for a request with
        /// only an album name
        /// </remarks>
        public bool IsValid
        {
            // Artist and track name are both needed; entity id, duration and explicit flag are
            // optional.
            get { return !String.IsNullOrEmpty(this.ArtistName) && !String.IsNullOrEmpty(this.TrackName); }
        }

        /// <summary>
        /// Test for equality.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        /// <returns>
        /// The <see cref="bool"></see>.
        /// </returns>
        private bool Equals(LyricsRequest other)
        {
            // Every property is compared, including entitlement, so two requests for the same
            // track with different entitlement are not equal.
            return this.HasLyricEntitlement == other.HasLyricEntitlement && string.Equals(this.ArtistName, other.ArtistName) && string.Equals(this.EntityId, other.EntityId) && string.Equals(this.TrackName, other.TrackName) && this.DurationInSeconds == other.DurationInSeconds && this.Explicit.Equals(other.Explicit);
        }

        /// <summary>
        /// Gets hash code.
        /// </summary>
        /// <returns>
        /// The <see cref="int"></see>.
        /// </returns>
        public override int GetHashCode()
        {
            // The multiply-and-xor may overflow, and unchecked lets it wrap instead of throwing.
            // The fields hashed are the same ones Equals compares, so equal requests always get
            // equal hash codes.
            unchecked
            {
                int hashCode = this.HasLyricEntitlement.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.ArtistName != null ? this.ArtistName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.EntityId != null ? this.EntityId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.TrackName != null ? this.TrackName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.DurationInSeconds.GetHashCode();
                hashCode = (hashCode * 397) ^ this.Explicit.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Test for equality.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The <see cref="bool"></see>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Only an exact LyricsRequest compares equal; this type is sealed, so there are no
            // subtypes.
            return obj is LyricsRequest && this.Equals((LyricsRequest)obj);
        }

        /// <summary>
        /// Operator ==.
        /// </summary>
        /// <param name="a">
        /// The a.
        /// </param>
        /// <param name="b">
        /// The b.
        /// </param>
        /// <returns>
        /// The <see cref="bool"></see>.
        /// </returns>
        public static bool operator ==(LyricsRequest a, LyricsRequest b)
        {
            // Null checks use ReferenceEquals because == here would call this operator again and
            // recurse.
            if (ReferenceEquals(null, a))
            {
                return ReferenceEquals(null, b);
            }

            if (ReferenceEquals(null, b))
            {
                return false;
            }

            if (ReferenceEquals(a, b))
            {
                return true;
            }

            return a.Equals(b);
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        /// <param name="a">
        /// The a.
        /// </param>
        /// <param name="b">
        /// The b.
        /// </param>
        /// <returns>
        /// The <see cref="bool"></see>.
        /// </returns>
        public static bool operator !=(LyricsRequest a, LyricsRequest b)
        {
            // Defined through == so the two operators always agree.
            return !(a == b);
        }
    }
}
