namespace Nokia.TileRendering
{
    /// <summary>
    /// The tile images the app renders: medium (square) and large (wide) tiles at the two screen
    /// resolution classes.
    /// </summary>
    public enum TileSizes
    {
        MediumWvga,
        MediumWxga,
        LargeWvga,
        LargeWxga
    }
}
