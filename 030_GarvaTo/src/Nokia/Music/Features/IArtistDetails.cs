/*
 * Looks up an artist's details by id and name, asynchronously.
 */
using Nokia.Music.Types;
using System.Threading.Tasks;

namespace Nokia.Music.Features
{
    public interface IArtistDetails
    {
        Task<Artist> GetArtistDetails(string artistId, string artistName);
    }
}
