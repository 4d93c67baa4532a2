namespace Nokia.Entertainment.Music.Client.Models.Radio.Data
{
    #region Using directives

    using System;
    using System.Diagnostics;
    using global::SQLite;

    #endregion

    /// <summary>
    /// Model object for each track played in a radio station.
    /// </summary>
    [DebuggerDisplay("{StationId}: '{ArtistName}' - '{Name}'")]
    internal class RadioTrack
    {
        /// <summary>
        /// Gets or sets the id of the radio track row.
        /// </summary>
        [Indexed, AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the radio station that this track is within.
        /// </summary>
        [Indexed]
        public int StationId { get; set; }

        /// <summary>
        /// Gets or sets the radio station track index. This dictates ordering.
        /// </summary>
        [Indexed]
        public int StationIndex { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [MaxLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the artist id.
        /// </summary>
        public string ArtistId { get; set; }

        /// <summary>
        /// Gets or sets the artist name.
        /// </summary>
        [MaxLength(50)]
        public string ArtistName { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Gets or sets the explicit flag.
        /// </summary>
        public bool ParentalAdvisory { get; set; }

        /// <summary>
        /// Gets or sets the source URL.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the album name.
        /// </summary>
        [MaxLength(50)]
        public string AlbumName { get; set; }

        /// <summary>
        /// Gets or sets the album id.
        /// </summary>
        [MaxLength(50)]
        public string AlbumId { get; set; }

        /// <summary>
        /// Gets or sets the artwork URL.
        /// </summary>
        public string Artwork { get; set; }

        /// <summary>
        /// Gets or sets the genre name.
        /// </summary>
        public string Genre { get; set; }

        /// <summary>
        /// Gets or sets the track id of the server.
        /// </summary>
        public string TrackId { get; set; }

        /// <summary>
        /// Gets or sets the date this track was created locally.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets the hash code of the row.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Hashing on Id alone keeps GetHashCode consistent with Equals. Every unsaved track
            // has Id 0, so unsaved tracks all hash alike.
            return this.Id.GetHashCode();
        }

        /// <summary>
        /// Gets whether or not this item is the same as the other.
        /// Only the Id of the model is used for the comparison.
        /// </summary>
        /// <param name="obj">The other item.</param>
        /// <returns>Whether or not this and the other item are equal.</returns>
        public override bool Equals(object obj)
        {
            // A null or non-RadioTrack argument gives null here; both are handled below.
            var other = obj as RadioTrack;

            if (object.ReferenceEquals(obj, null))
            {
                return false;
            }

            // Only the row Id is compared, so two unsaved tracks (both Id 0) count as equal even
            // when their content differs, and a saved track equals any other instance loaded from
            // the same row.
            return other != null && this.Id == other.Id;
        }
    }
}
