using Nokia.Music.Types;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Nokia.Music.Private.Views;
using GarvaTo.Features.Utilities;
using Nokia.Music;

namespace GarvaTo.Features
{
    /// <summary>
    /// Provide helper methods for the artist details model.
    /// </summary>
    public class ArtistDetails : IArtistDetails
    {
        /// <summary>
        /// A reference to a music client instance.
        /// </summary>
        private IMusicClient _musicClient;

        /// <summary>
        /// Initializes a new instance of the ArtistDetails class.
        /// </summary>
        /// <param name="musicClient">A reference to a music client instance.</param>
        public ArtistDetails(IMusicClient musicClient)
        {
            // Store values for later use.
            this._musicClient = musicClient;
        }

        /// <summary>
        /// Retrieve the details for an artist with the specified artist id.
        /// </summary>
        /// <param name="artistId">The artist id.</param>
        /// <param name="artistName">The artist name.</param>
        /// <returns></returns>
        public async Task<Artist> GetArtistDetails(string artistId, string artistName)
        {
            int numId;
            // A non-numeric or null id leaves numId at 0, so the request falls back on the name
            // alone.
            int.TryParse(artistId, out numId);
            
            // Build view to request the artist details.
            var artistsView = new ArtistsView() { Id = numId, Name = artistName };

            // Call the service and wait to recieve our data.
            var response = await this._musicClient.GetViewAsync(artistsView);

            // A failed call or empty result is not an error here; callers always get an Artist, at
            // least carrying the name they passed in.
            if (response.Succeeded && response.Result != null && response.Result.ArtistDetails != null)
            {
                return response.Result.ArtistDetails;
            }

            // This fallback holds only the supplied name; every other field keeps its default.
            return new Artist() { Name = artistName };
        }

    }
}
