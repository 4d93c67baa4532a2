namespace Nokia.TileRendering.Templates.NowPlaying
{
    /// <summary>
    /// The medium now playing tile for WVGA screens.
    /// </summary>
    public sealed class NowPlayingMediumTemplateWVGA : NowPlayingTemplate
    {
    }
}
