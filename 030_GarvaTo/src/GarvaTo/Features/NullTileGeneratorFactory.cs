/*
 * Implements ITileGeneratorFactory without producing tiles, whatever arguments are passed.
 * IsSupported starts false, GenerateTile returns an already completed task holding an empty
 * string, and GetTilePath returns an empty string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    public class NullTileGeneratorFactory : ITileGeneratorFactory
    {
        #region Properties

        /// <summary>
        /// Settable, but setting it to true changes nothing, because both methods still return
        /// empty strings.
        /// </summary>
        public bool IsSupported { get; set; }

        #endregion

        #region ctor

        public NullTileGeneratorFactory()
        {
            IsSupported = false;
        }

        #endregion

        #region Public methods

        public Task<string> GenerateTile(TileGeneratorStyle style, List<ThumbnailSet> images, string fileName, int widthAspectRatio = 2, int heightAspectRatio = 1)
        {
            return Task.FromResult<string>(string.Empty);
        }

        public string GetTilePath(string fileName, bool fullPath = false)
        {
            return string.Empty;
        }

        #endregion

    }
}
