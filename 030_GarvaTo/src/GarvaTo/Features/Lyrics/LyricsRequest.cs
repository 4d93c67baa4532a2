/*
 * Describes one lyrics lookup and gives it value equality, so requests with the same six field
 * values compare and hash as equal.
 */
namespace GarvaTo.Features.Lyrics
{
    using System;
    using GarvaTo.Features.Utilities.Logging;
    using Nokia.Music.Private;
    using Nokia.Music.Private.Types.Lyrics;
    using Newtonsoft.Json;

    public sealed class LyricsRequest
    {
        /// <summary>
        /// All properties are at their defaults, so IsValid is false and it equals any newly
        /// constructed request.
        /// </summary>
        public static readonly LyricsRequest Empty = new LyricsRequest();

        public bool HasLyricEntitlement { get; set; }

        public string ArtistName { get; set; }

        public string EntityId { get; set; }

        public string TrackName { get; set; }

        public int? DurationInSeconds { get; set; }

        public bool Explicit { get; set; }

        /// <summary>
        /// Only the artist and track names are required; EntityId and duration may be missing.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(ArtistName) && !string.IsNullOrEmpty(TrackName);
            }
        }

        /// <summary>
        /// Reached only after null checks in the public Equals and operator ==; string.Equals
        /// treats two null strings as equal.
        /// </summary>
        private bool Equals(LyricsRequest other)
        {
            return (HasLyricEntitlement == other.HasLyricEntitlement) &&
                string.Equals(ArtistName, other.ArtistName) && string.Equals(EntityId, other.EntityId) &&
                string.Equals(TrackName, other.TrackName) &&
                (DurationInSeconds == other.DurationInSeconds) && Explicit.Equals(other.Explicit);
        }

        /// <summary>
        /// Multiplies by 397 then XORs each field in turn, wrapping on overflow; null strings and a
        /// null duration add 0, so Empty hashes to 0 because false also hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = HasLyricEntitlement.GetHashCode();
                hashCode = (hashCode * 397) ^ (ArtistName != null ? ArtistName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (EntityId != null ? EntityId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (TrackName != null ? TrackName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ DurationInSeconds.GetHashCode();
                hashCode = (hashCode*397) ^ Explicit.GetHashCode();
                return hashCode;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj is LyricsRequest && Equals((LyricsRequest)obj);
        }

        /// <summary>
        /// Two nulls are equal and one null is not, so the field comparison never receives a null.
        /// </summary>
        public static bool operator ==(LyricsRequest a, LyricsRequest b)
        {
            if (ReferenceEquals(null, a))
                return ReferenceEquals(null, b);
            if (ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(a, b))
                return true;
            return a.Equals(b);
        }

        public static bool operator !=(LyricsRequest a, LyricsRequest b)
        {
            return !(a == b);
        }
    }
}
