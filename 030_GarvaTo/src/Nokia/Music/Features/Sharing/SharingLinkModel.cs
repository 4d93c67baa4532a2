using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Sharing;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Sharing
{
    /// <summary>
    /// Provides the ability to retrieve a sharing link url for shareable seeds
    /// </summary>
    public sealed class SharingLinkModel : ISharingLinkModel, IApiResponseInfo
    {
        private readonly IMusicClient _musicClient;

        /// <summary>
        /// Gets the status info from the last API call invoked by this instance.
        /// </summary>
        public Response LastApiResponse { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharingLinkModel" /> class.
        /// </summary>
        /// <param name="musicClient">The music client.</param>
        /// <exception cref="System.ArgumentNullException">musicClient</exception>
        public SharingLinkModel(IMusicClient musicClient)
        {
            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            _musicClient = musicClient;
        }
        /// <summary>
        /// Gets a sharing link url for sharing seeds.
        /// </summary>
        /// <param name="userId">User Id.</param>
        /// <param name="seeds">The seeds.</param>
        /// <param name="productId">The product id.</param>
        /// <param name="customClientKey">The optional custom client key.</param>
        /// <param name="customClientValue">The optional custom client value.</param>
        /// <returns>The sharing link url, or null.</returns>
        public async Task<Uri> GetSharingLinkUrlAsync(string userId, SeedCollection seeds, string productId = null, string customClientKey = null, string customClientValue = null)
        {
            // LastApiResponse is set before any result check so callers can inspect the status
            // even when null is returned.
            var response = await _musicClient.GetSharingLinkAsync(seeds, productId, customClientKey, customClientValue);
            LastApiResponse = response;
                  
            if (response.Succeeded && response.Result != null)
            {
                return response.Result.ShareUri;
            }
  
            // Both checks below may log for one response: a failed call with no result logs twice.
            if (!response.Succeeded)
            {
                Logger.Error(this, "GetSharingLinkUrlAsync Failed {0}", response.StatusCode);
            }

            if (response.Result == null)
            {
                Logger.Error(this, "GetSharingLinkUrlAsync failed to pass url");
            }

            // Null covers both a failed call and a successful one with no result; callers tell
            // them apart through LastApiResponse.
            return null;
        }
    }
}
