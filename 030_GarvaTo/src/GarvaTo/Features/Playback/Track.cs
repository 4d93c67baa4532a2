namespace GarvaTo.Features.Playback
{
    /// <summary>
    /// Representation of an item to be played back.
    /// </summary>
    public class Track
    {
        /// <summary>
        /// Gets or sets the location at which media for this item can be downloaded.
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// Gets or sets the length in seconds of this item.
        /// </summary>
        public double Length { get; set; }
    }
}
