/*
 * Exposes the payment state model and takes payment for a purchasable product asynchronously.
 */
using Nokia.Payments.Products;
using System.Threading.Tasks;
using Nokia.Payments.States;

namespace Nokia.Entertainment.Music.Client.Models.Payment
{
    internal interface IPaymentProcessor
    {
        IPaymentStateModel PaymentStateModel { get; }

        Task TakePaymentAsync(IPurchasableProduct product);
    }
}
