namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    using Nokia.Media.AudioAgent.Core;

    /// <summary>
    /// A generic radio instance.
    /// </summary>
    public class RadioInstance : IRadioInstance
    {
        /// <summary>
        /// Gets or sets the radio instance artwork.
        /// </summary>
        public string Artwork200x200 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the radio instance is ready to play.
        /// </summary>
        public bool IsReadyToPlay { get; set; }

        /// <summary>
        /// Gets or sets the radio instance name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether this radio instance carries a parental advisory.
        /// </summary>
        public bool ParentalAdvisory { get; set; }

        /// <summary>
        /// Gets or sets the radio instance id which is the unique identifier of the radio entity.
        /// </summary>
        public string RadioInstanceId { get; set; }
    }
}
