namespace Nokia.TileRendering.Templates.NowPlaying
{
    /// <summary>
    /// The wide now playing tile: title and artist.
    /// </summary>
    public abstract class NowPlayingLargeTemplate : NowPlayingTemplate
    {
        public string TextLine2 { get; set; }

        protected override string[] Lines()
        {
            return new[] { TextLine1, TextLine2 };
        }
    }
}
