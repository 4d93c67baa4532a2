using Nokia.Music.Private.Commands;

namespace GarvaTo.Features.Environment
{
    /// <summary>
    /// Enables the client to select the correct sound quality for the current scenario
    /// </summary>
    public interface ISoundQualitySelector
    {
    #region Properties

        /// <summary>
        /// Quality used when nothing more specific applies.
        /// </summary>
        SoundQuality DefaultQuality { get; }

        SoundQuality LowQuality { get; }

    #endregion

        /// <summary>
        /// Picks the quality to use, starting from the given one.
        /// </summary>
        SoundQuality SelectQuality( SoundQuality initialQuality );

        /// <summary>
        /// Asks for a quality and returns the one granted, which may differ.
        /// </summary>
        SoundQuality RequestQuality( SoundQuality quality );
    }
}
