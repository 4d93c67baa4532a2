/*
 * Asynchronously looks up an artist by both id and name.
 */
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
	public interface IArtistDetails
	{
		Task<Artist> GetArtistDetails(string artistId, string artistName);
	}
}
