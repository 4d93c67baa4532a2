/*
 * Implements the purchase model without calling any store API. PurchaseProduct raises every
 * subscribed event once, in declaration order, passing null where the event takes a response or
 * message, and returns a null task. SetupPersistence and Initialise throw NotImplementedException.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Purchase;

namespace GarvaTo.Droid.ClientSpecific
{
    public class AndroidInAppPurchaseModel : IInAppPurchaseModel
    {
        public event Action<InAppPurchaseResponse> InAppProductPurchased;
        public event Action<InAppPurchaseResponse> InAppProductPurchaseFailed;
        public event Action<InAppPurchaseResponse> InAppProductPurchaseUserCanceled;
        public event Action<string> InAppPurchaseProcessingError;
        public event Action NoInternetConnectionAvailable;

        public Task<InAppPurchaseResponse> PurchaseProduct(string productId)
        {
            // No branch returns early, so a handler subscribed to several of these events runs
            // once for each during a single call.
            if (InAppProductPurchased != null)
            {
                InAppProductPurchased(null);
            }

            if (InAppProductPurchaseFailed != null)
            {
                InAppProductPurchaseFailed(null);
            }

            if (InAppProductPurchaseUserCanceled != null)
            {
                InAppProductPurchaseUserCanceled(null);
            }
            
            if (InAppPurchaseProcessingError != null)
            {
                InAppPurchaseProcessingError(null);
            }
            
            if (NoInternetConnectionAvailable != null)
            {
                NoInternetConnectionAvailable();
            }

            return null;
        }

        public Task SetupPersistence()
        {
            throw new NotImplementedException();
        }

        public Task Initialise()
        {
            throw new NotImplementedException();
        }
    }
}
