using System;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music;
using Nokia.Music.Types;

namespace GarvaTo.Features.Sharing
{
    /// <summary>
    /// Gets the sharing link of a mix (its seeds) or a product from the music service.
    /// </summary>
    public sealed class SharingLinkModel : ISharingLinkModel, IApiResponseInfo
    {
        private readonly IMusicClient _musicClient;

        public SharingLinkModel(IMusicClient musicClient)
        {
            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            _musicClient = musicClient;
        }

        /// <summary>
        /// The answer of the last call, so callers can tell a failed call from one without a link.
        /// </summary>
        public Response LastApiResponse { get; private set; }

        /// <summary>
        /// The sharing link, or null when the service gave none.
        /// </summary>
        public async Task<Uri> GetSharingLinkUrlAsync(string userId, SeedCollection seeds, string productId, string customClientKey = null, string customClientValue = null)
        {
            var response = await _musicClient.GetSharingLinkAsync(seeds, productId, customClientKey, customClientValue);
            LastApiResponse = response;

            if (response.Succeeded && response.Result != null)
            {
                return response.Result.ShareUri;
            }

            if (!response.Succeeded)
            {
                Logger.Error(this, "GetSharingLinkUrlAsync failed {0}", response.StatusCode);
            }
            else
            {
                Logger.Error(this, "GetSharingLinkUrlAsync got no link");
            }

            return null;
        }
    }
}
