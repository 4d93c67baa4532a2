using System;

namespace GarvaTo.Features.Taste
{
    /// <summary>
    /// Each corner is a row bit ORed with a column bit. TopLeft = 2|8 = 10, TopRight = 18,
    /// BottomLeft = 12, BottomRight = 20. Full is a bit of its own.
    /// </summary>
    [Flags]
    public enum TileSection
    {
        Undefined,
        Full = 1,
        TopLeft = (int)TileRow.Top | (int)TileColumn.Left,
        TopRight = (int)TileRow.Top | (int)TileColumn.Right,
        BottomLeft = (int)TileRow.Bottom | (int)TileColumn.Left,
        BottomRight = (int)TileRow.Bottom | (int)TileColumn.Right,
        // Members the callers name that this enum lacked, added after the existing ones.
        Landscape = 32,
        QuadTopRight = 64,
        QuadBottomLeft = 128,
        QuadBottomRight = 256
    }
}
