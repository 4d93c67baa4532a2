/*
 * Reports whether this purchase route is available and asynchronously fetches a list of store
 * links for a product id.
 */
using Nokia.Music.Private.Types.Acquire;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Purchase
{
    public interface IAlcPurchaseModel
    {
        bool AlcPurchaseAvailable { get; }

        Task<List<ProductStoreLink>> GetTrackLinkAsync(string productId);
    }
}
