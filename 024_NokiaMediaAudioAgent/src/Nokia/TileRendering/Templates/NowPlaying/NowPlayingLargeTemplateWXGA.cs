namespace Nokia.TileRendering.Templates.NowPlaying
{
    /// <summary>
    /// The wide now playing tile for WXGA screens.
    /// </summary>
    public sealed class NowPlayingLargeTemplateWXGA : NowPlayingLargeTemplate
    {
    }
}
