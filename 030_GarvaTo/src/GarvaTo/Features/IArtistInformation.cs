/*
 * Load takes an artist id and name and reports success; the properties expose artist details,
 * albums and tracks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    public interface IArtistInformation
    {
        Artist ArtistDetails { get; }
        List<ProductWrapper> Albums { get; }
        List<ProductWrapper> Tracks { get; }
        Task<bool> Load(string artistId, string artistName);
    }
}
