/*
 * Returns a new TileRenderer8 for each Create call, exposed as ITileRenderer.
 */
namespace Nokia.Utilities.UI.TileRenderer
{
    using Nokia.Utilities.TileRenderer;

    [CoverageExclude]
    public sealed class TileRendererFactory : ITileRendererFactory
    {
        public ITileRenderer Create()
        {
            return new TileRenderer8();
        }
    }
}
