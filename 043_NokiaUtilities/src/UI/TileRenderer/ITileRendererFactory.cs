namespace Nokia.Utilities.UI.TileRenderer
{
    /// <summary>
    /// Creates renderers, so callers can obtain ITileRenderer instances without naming a concrete
    /// class.
    /// </summary>
    public interface ITileRendererFactory
    {
        /// <summary>
        /// Created a new tile renderer.
        /// </summary>
        /// <returns>Returns a new instance of an ITileRenderer.</returns>
        ITileRenderer Create();
    }
}
