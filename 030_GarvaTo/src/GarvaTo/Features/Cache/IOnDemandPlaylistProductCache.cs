/*
 * Asynchronously saves a Product list and later loads a Product list back.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace GarvaTo.Features.Cache
{
    public interface IOnDemandPlaylistProductCache
    {
        Task Save( IList<Product> products );

        Task<IList<Product>> Load();
    }
}
