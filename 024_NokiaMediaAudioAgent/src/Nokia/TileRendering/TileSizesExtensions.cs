using System.Windows;

namespace Nokia.TileRendering
{
    public static class TileSizesExtensions
    {
        /// <summary>
        /// The pixel size of a tile image: 202 by 202 and 414 by 202 on WVGA screens, 336 by 336
        /// and 691 by 336 on WXGA screens.
        /// </summary>
        public static Size ToPixelSize(this TileSizes size)
        {
            switch (size)
            {
                case TileSizes.MediumWxga:
                    return new Size(336, 336);
                case TileSizes.LargeWvga:
                    return new Size(414, 202);
                case TileSizes.LargeWxga:
                    return new Size(691, 336);
                default:
                    return new Size(202, 202);
            }
        }
    }
}
