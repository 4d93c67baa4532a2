namespace Nokia.Music.Features.Sharing
{
    /// <summary>
    /// Model holding sharing flags for Artist Mixes and Mix Collections
    /// </summary>
    public interface IShareEnabledModel
    {
        /// <summary>
        /// Gets a value indicating whether mix share is enabled
        /// </summary>
        bool MixShareEnabled { get; }
    }
}
