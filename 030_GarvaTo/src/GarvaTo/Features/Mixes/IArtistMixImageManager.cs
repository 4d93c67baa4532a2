/*
 * Builds a merged image for a mix from any number of artists, and removes unused mix artwork files
 * for a service id.
 */
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace GarvaTo.Features.Mixes
{
    public interface IArtistMixImageManager
    {
        void GenerateMergedImageAndSave(Mix mix, params Artist[] artists);

        Task RemoveUnusedMixArtworkFiles(string serviceId);
    }
}
