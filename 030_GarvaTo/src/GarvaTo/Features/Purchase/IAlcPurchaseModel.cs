/*
 * Reports whether Alc purchase is available and fetches store links for a product id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Acquire;

namespace GarvaTo.Features.Purchase
{
    public interface IAlcPurchaseModel
    {
        bool AlcPurchaseAvailable { get; }

        Task<List<ProductStoreLink>> GetTrackLinkAsync(string productId);
    }
}
