namespace Nokia.Service.Media.Types.Radio
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a track in <see cref="IRadioStation"/> object.
    /// </summary>
    public class RadioTrack
    {
        /// <summary>
        /// Gets or sets the album name.
        /// </summary>
        /// <value>The album name.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string AlbumName { get; set; }

        /// <summary>
        /// Gets or sets the artist id.
        /// </summary>
        /// <value>The artist id.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string ArtistId { get; set; }

        /// <summary>
        /// Gets or sets the name of the artist.
        /// </summary>
        /// <value>The name of the artist.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string ArtistName { get; set; }

        /// <summary>
        /// Gets or sets the artwork for track.
        /// </summary>
        /// <value>The artwork.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public Uri Artwork { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public int Duration { get; set; }

        /// <summary>
        /// Gets or sets the high quality source.
        /// </summary>
        /// <value>The high quality source.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public Uri HighQualitySource { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of this track.
        /// </summary>
        /// <value>The name.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether profanity is present.
        /// </summary>
        /// <value><c>true</c> if profanity is present; otherwise, <c>false</c>.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public bool ParentalAdvisory { get; set; }

        /// <summary>
        /// Gets or sets the session id.
        /// </summary>
        /// <value>The session id.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the share id.
        /// </summary>
        /// <value>The share id.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string ShareId { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public Uri StandardSource { get; set; }

        /// <summary>
        /// Gets or sets the index of the track in station.
        /// </summary>
        /// <value>The index of the track in station.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public int StationTrackIndex { get; set; }
    }
}
