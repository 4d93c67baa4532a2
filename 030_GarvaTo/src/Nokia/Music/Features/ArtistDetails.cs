/*
 * Fetches an artist's details from the music client by id and name, and falls back to an artist
 * object that carries only the given name when the lookup yields nothing usable.
 */
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using System.Threading.Tasks;

namespace Nokia.Music.Features
{
    public class ArtistDetails : IArtistDetails
    {
        private IMusicClient _musicClient;
        public ArtistDetails(IMusicClient musicClient)
        {
            _musicClient = musicClient;
        }

        public async Task<Artist> GetArtistDetails(string artistId, string artistName)
        {
            int artistIdInt;
            // A missing or non-numeric id leaves artistIdInt at 0, so the view is still sent with
            // Id 0 and the name.
            int.TryParse(artistId, out artistIdInt);

            var artistView = new ArtistsView()
            {
                Id = artistIdInt,
                Name = artistName
            };
            var artistResponse = await _musicClient.GetViewAsync(artistView);

            // The fallback covers a failed response, a null result and a result without
            // ArtistDetails alike, so callers always get a non-null Artist.
            if (artistResponse.Succeeded && artistResponse.Result != null && artistResponse.Result.ArtistDetails != null)
            {
                return artistResponse.Result.ArtistDetails;
            }
            else
            {
                //If there is no internet, we default to sending the person the ArtistName and all
                //other properties will be empty.
                return new Artist { Name = artistName };
            }
        }
    }
}
