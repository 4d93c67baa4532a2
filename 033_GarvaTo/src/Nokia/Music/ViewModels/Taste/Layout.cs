using System;

namespace Nokia.Music.ViewModels.Taste
{
    /// <summary>
    ///  All tile placements that we can create. An enum we can take 'and' operations of.
    /// </summary>
    [Flags]
    public enum TileSection
    {
        /// <summary>
        /// Undefined is zero, so a bitwise 'and' with it never matches any section.
        /// </summary>
        Undefined = 0x00,
        /// <summary>
        ///  Full section
        /// </summary>
        Full = 0x01,
        /// <summary>
        ///  Top left in a quarter section
        /// </summary>
        TopLeft = 0x0A,
        /* 0000 1010 */
        /// <summary>
        ///  Top right in a quarter section
        /// </summary>
        TopRight = 0x12,
        /* 0001 0010 */
        /// <summary>
        ///  Bottom left in a quarter section
        /// </summary>
        BottomLeft = 0x0C,
        /* 0000 1100 */
        /// <summary>
        ///  Bottom right in a quarter section
        /// </summary>
        BottomRight = 0x14,

        // The single bits the quarters are made of: 0000 0010 top, 0000 0100 bottom, 0000 1000 left,
        // 0001 0000 right.
        Top = 0x02,
        Bottom = 0x04,
        Left = 0x08,
        Right = 0x10,
        /* 0001 0100 */
        // Members the callers name that this enum lacked, added after the existing ones.
        Center = 0x100,
        ArtistCenterRightTop = 0x200,
        ArtistBottomLeft = 0x400,
        ArtistTopRight = 0x800,
        ArtistCenter = 0x1000,
        ArtistCenterBottom = 0x2000,
        ArtistBottomRight = 0x4000,
    }

    /// <summary>
    /// Column values are the bits OR'd into the quarter sections, so TopRight (0x12) &amp; Right
    /// (16) is non-zero while TopLeft (0x0A) &amp; Right is zero.
    /// </summary>
    public enum TileColumn
    {
        None = 0x00,
        Left = 8, //0000 1000
        Right = 16, //0001 0000
    }

    /// <summary>
    /// Row values are the remaining quarter bits: TopLeft 0x0A is Top (2) | Left (8), BottomRight
    /// 0x14 is Bottom (4) | Right (16).
    /// </summary>
    public enum TileRow
    {
        None = 0x00,
        Top = 2, //0000 0010
        Bottom = 4, //0000 0100 
    }
}
