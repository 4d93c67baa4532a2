/*
 * In-app purchase model. It buys a product by id, sets up persistence and initialises, and reports
 * results through events for success, failure, user cancel, processing errors and a missing
 * internet connection.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Nokia.Music.Types;
using System;

namespace GarvaTo.Features.Purchase
{
    public interface IInAppPurchaseModel
    {
        event Action<InAppPurchaseResponse> InAppProductPurchased;
        event Action<InAppPurchaseResponse> InAppProductPurchaseFailed;
        event Action<InAppPurchaseResponse> InAppProductPurchaseUserCanceled;
        event Action<string> InAppPurchaseProcessingError;
        event Action NoInternetConnectionAvailable;

        Task<InAppPurchaseResponse> PurchaseProduct(string productId);

        Task SetupPersistence();

        Task Initialise();
    }
}
