using System;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace GarvaTo.Features.Mixes
{
    /// <summary>
    /// The artwork of a created artist mix: one tile merged from its seed artists' pictures, saved
    /// under the hash of the mix's service id (where the offline mixes look for it), and removed
    /// again when the mix is deleted and no offline copy uses it.
    /// </summary>
    public sealed class ArtistMixImageManager : IArtistMixImageManager
    {
        private readonly ITileGeneratorFactory _tileGeneratorFactory;
        private readonly IFileOperations _fileOperations;
        private readonly IHasher _hasher;
        private readonly IOfflineMixesModel _offlineMixesModel;
        private readonly IDispatcher _dispatcher;

        public ArtistMixImageManager(ITileGeneratorFactory tileGeneratorFactory, IFileOperations fileOperations, IHasher hasher, IOfflineMixesModel offlineMixesModel, IDispatcher dispatcher)
        {
            _tileGeneratorFactory = tileGeneratorFactory;
            _fileOperations = fileOperations;
            _hasher = hasher;
            _offlineMixesModel = offlineMixesModel;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Builds the merged tile in the background from the artists that have pictures (none
        /// gives the generator's empty tile); nothing is done where tiles are not supported.
        /// </summary>
        public void GenerateMergedImageAndSave(Mix mix, params Artist[] artists)
        {
            if (mix == null || !_tileGeneratorFactory.IsSupported)
            {
                return;
            }

            string serviceId = mix.GetServiceId();
            if (string.IsNullOrEmpty(serviceId))
            {
                return;
            }

            var images = (artists ?? new Artist[0])
                .Where(a => a != null)
                .Select(a => a.ThumbnailSet ?? new ThumbnailSet { Thumb100Uri = a.Thumb100Uri, Thumb200Uri = a.Thumb200Uri, Thumb320Uri = a.Thumb320Uri })
                .Where(t => t.Thumb100Uri != null || t.Thumb200Uri != null || t.Thumb320Uri != null || t.Thumb640Uri != null)
                .ToList();

            _dispatcher.ToBackground(async () =>
            {
                string tilePath = await _tileGeneratorFactory.GenerateTile(TileGeneratorStyle.ArtistMix, images, _hasher.HashForPath(serviceId), 1, 1);
                Logger.Debug(this, "Artist mix artwork for {0}: {1}", mix.Name, tilePath);
            });
        }

        /// <summary>
        /// Deletes the tile of the mix unless an offline copy of the mix still shows it.
        /// </summary>
        public async Task RemoveUnusedMixArtworkFiles(string serviceId)
        {
            if (string.IsNullOrEmpty(serviceId))
            {
                return;
            }

            if (_offlineMixesModel != null && _offlineMixesModel.OfflineMixes != null
                && _offlineMixesModel.OfflineMixes.Any(o => o.Mix != null && o.Mix.GetServiceId() == serviceId))
            {
                return;
            }

            string tilePath = _tileGeneratorFactory.GetTilePath(_hasher.HashForPath(serviceId), true);
            try
            {
                if (await _fileOperations.ExistsAsync(tilePath))
                {
                    await _fileOperations.DeleteAsync(tilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "Could not remove artwork {0}: {1}", tilePath, ex.Message);
            }
        }
    }
}
