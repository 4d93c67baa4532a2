namespace Nokia.Service.Media.Types.Radio
{
    /// <summary>
    /// Represents a playme station
    /// </summary>
    public class PlayMeRadioStation : RadioStation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlayMeRadioStation"/> class.
        /// </summary>
        public PlayMeRadioStation()
        {
            // The display name is fixed here; the JSON factory never creates this type, so nothing
            // overwrites it.
            Name = "Play Me";
        }

        /// <summary>
        /// Gets or sets the share id.
        /// </summary>
        /// <value>The share id.</value>
        public string ShareId { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public override MusicSourceType Type
        {
            // PlayMe counts as both a dynamic and a radio type in MusicSourceTypeExtensions.
            get { return MusicSourceType.PlayMe; }
        }

        /// <summary>
        /// Unique Id for offline radio station.
        /// </summary>
        public const string OfflineId = "playMeOfflineStation";
    }
}
