namespace Nokia.TileRendering.Templates.NowPlaying
{
    /// <summary>
    /// The wide now playing tile for WVGA screens.
    /// </summary>
    public sealed class NowPlayingLargeTemplateWVGA : NowPlayingLargeTemplate
    {
    }
}
