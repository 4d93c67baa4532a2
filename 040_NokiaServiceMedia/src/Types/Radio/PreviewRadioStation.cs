namespace Nokia.Service.Media.Types.Radio
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Nokia.Service.Media.Types.Nmu;

    /// <summary>
    /// Preview Radio Station.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "Class was not a generic collection at time of writing.")]
    public sealed class PreviewRadioStation : RadioStation, IPreviewRadioStation
    {
        /// <summary>
        /// The id is fixed at construction; Id has only a getter here, so the base setter cannot
        /// change what this station reports.
        /// </summary>
        private readonly string _id;
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewRadioStation"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "This is a known issue in the framework for simple constructors.")]
        public PreviewRadioStation()
            : this(string.Empty)
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewRadioStation"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        public PreviewRadioStation(string id)
        {
            // The parameterless constructor passes an empty string, so the id is never null unless
            // a caller passes null.
            _id = id;
            // StreamingTracks has a private setter, so callers fill this list instead of replacing
            // it.
            this.StreamingTracks = new List<FullLengthPreviewTrack>();
        }

        /// <summary>
        /// Gets the stream track index to start playback at.
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// Gets or sets the streaming services.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Set is required by the Json conversion.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "Does not refer to the formal long type.")]
        public IList<FullLengthPreviewTrack> StreamingTracks { get; private set; }

        /// <summary>
        /// Gets the Id for this radio station.
        /// </summary>
        public override string Id
        {
            // Overrides the base Id and ignores the inherited property's stored value.
            get { return _id; }
        }

        /// <summary>
        /// Gets the type of this radio station.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "Does not refer to the formal long type.")]
        public override MusicSourceType Type
        {
            get { return MusicSourceType.Preview; }
        }
    }
}
