/*
 * Generates a tile image from ThumbnailSet images into a named file and resolves tile paths;
 * IsSupported reports whether tile generation is available.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace GarvaTo.Features.ClientSpecific
{
    public interface ITileGeneratorFactory
    {
        bool IsSupported { get; }

        /// <summary>
        /// The aspect ratio defaults to 2 wide by 1 high.
        /// </summary>
        Task<string> GenerateTile( TileGeneratorStyle style, List<ThumbnailSet> images, string fileName, int widthAspectRatio = 2, int heightAspectRatio = 1 );

        string GetTilePath( string fileName, bool fullPath = false );
    }
}
