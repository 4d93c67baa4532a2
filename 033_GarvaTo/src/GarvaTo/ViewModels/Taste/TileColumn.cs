namespace GarvaTo.ViewModels.Taste
{
    /// <summary>
    /// Columns for the customized grid
    /// </summary>
    public enum TileColumn
    {
        /// <summary>
        /// Undefined column.
        /// </summary>
        None = 0,

        /// <summary>
        /// Left column.
        /// </summary>
        Left = 0x08, // 1000

        /// <summary>
        /// Right column.
        /// </summary>
        Right = 0x10, // 00010000
    }
}
