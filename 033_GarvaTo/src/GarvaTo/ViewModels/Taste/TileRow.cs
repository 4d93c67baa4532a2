namespace GarvaTo.ViewModels.Taste
{
    /// <summary>
    /// Rows for the customized grid
    /// </summary>
    public enum TileRow
    {
        /// <summary>
        /// Undefined row.
        /// </summary>
        None = 0,

        /// <summary>
        /// Top row.
        /// </summary>
        Top = 0x02, // 00000010

        /// <summary>
        /// Bottom row.
        /// </summary>
        Bottom = 0x04, // 00000100
    }
}
