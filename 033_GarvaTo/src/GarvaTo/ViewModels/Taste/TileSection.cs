using System;

namespace GarvaTo.ViewModels.Taste
{
    /// <summary>
    /// Sections for grid
    /// </summary>
    [Flags]
    public enum TileSection
    {
        /// <summary>
        /// Undefined - normal cell.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Full cell.
        /// </summary>
        Full = 1,

        /// <summary>
        /// Top left cell.
        /// </summary>
        TopLeft = (int)TileColumn.Left | (int)TileRow.Top,

        /// <summary>
        /// Top right cell.
        /// </summary>
        TopRight = (int)TileColumn.Right | (int)TileRow.Top,

        /// <summary>
        /// Bottom left cell.
        /// </summary>
        BottomLeft = (int)TileColumn.Left | (int)TileRow.Bottom,

        /// <summary>
        /// Bottom right cell.
        /// </summary>
        BottomRight = (int)TileColumn.Right | (int)TileRow.Bottom,
        // Members the callers name that this enum lacked, added after the existing ones.
        Top = (int)TileRow.Top,
        Bottom = (int)TileRow.Bottom,
        Left = (int)TileColumn.Left,
        Right = (int)TileColumn.Right
    }
}
