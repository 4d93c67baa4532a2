namespace GarvaTo.Features.Player
{
    /// <summary>
    /// Information about an error that has occered playing media so the player can adjust itself
    /// </summary>
    public sealed class MediaPlayerError
    {
        /// <summary>
        /// Set by whoever reports the error, so the player can adjust itself to it.
        /// </summary>
        public ErrorState ErrorState { get; set; }
        public string Code { get; set; }
    }
}
