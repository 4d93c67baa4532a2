namespace Nokia.Service.Media.Types.Radio
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines a <see cref="RadioStation"/>
    /// </summary>
    public abstract class RadioStation : IRadioStation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadioStation"/> class.
        /// </summary>
        protected RadioStation()
        {
            // The list starts empty so the factory can add tracks without a null check.
            this.RadioTracks = new List<RadioTrack>();
        }

        /// <summary>
        /// Gets or sets the artwork50 x50.
        /// </summary>
        /// <value>The artwork50 x50.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string Artwork100x100 { get; set; }

        /// <summary>
        /// Gets or sets the artwork200 x200.
        /// </summary>
        /// <value>The artwork200 x200.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string Artwork200x200 { get; set; }

        /// <summary>
        /// Gets or sets the artwork50 x50.
        /// </summary>
        /// <value>The artwork50 x50.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string Artwork50x50 { get; set; }

        /// <summary>
        /// Gets or sets the description fetched from server. This is used in Create Radios.
        /// </summary>
        /// <value>The description of a create radio or null.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Id for this radio station.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public virtual string Id { get; set; }

        /// <summary>
        /// Gets or sets the URL that provides advanced information regarding the restriction.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public Uri InfoUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is offline.
        /// </summary>
        /// <value><c>true</c> if this instance is offline; otherwise, <c>false</c>.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public bool IsOffline { get; set; }

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        /// <value>The message text.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string MessageText { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether profanity is present.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public bool ParentalAdvisory { get; set; }

        /// <summary>
        /// Gets or sets the radio tracks.
        /// </summary>
        [SuppressMessage("Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "This is required for matching with Json response.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public IList<RadioTrack> RadioTracks { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether streaming is restricted on this radio station.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public bool StreamingRestricted { get; set; }

        /// <summary>
        /// Gets or sets the track count for this radio station.
        /// </summary>
        /// <value>The track count.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        public int TrackCount { get; set; }

        /// <summary>
        /// Gets the type of this radio station.
        /// </summary>
        public abstract MusicSourceType Type { get; }
    }
}
