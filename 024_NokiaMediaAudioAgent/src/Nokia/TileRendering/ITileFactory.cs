namespace Nokia.TileRendering
{
    /// <summary>
    /// Creates tile images from templates.
    /// </summary>
    public interface ITileFactory
    {
        /// <summary>
        /// A tile image named <paramref name="fileName"/> in the shell's shared tile folder, drawn
        /// from the template at the given size when CreateImage is called.
        /// </summary>
        TileInstance CreateTileInstance(string fileName, TileTemplate template, TileSizes size);
    }
}
