namespace Nokia.TileRendering.Templates.NowPlaying
{
    /// <summary>
    /// The medium now playing tile for WXGA screens.
    /// </summary>
    public sealed class NowPlayingMediumTemplateWXGA : NowPlayingTemplate
    {
    }
}
