using System.ComponentModel;
using System.Threading.Tasks;
using Nokia.Payments.Products;

namespace Nokia.Payments.States
{
    /// <summary>
    /// Runs the payment flow for a product; see <see cref="PaymentStateModel"/>.
    /// </summary>
    public interface IPaymentStateModel : INotifyPropertyChanged
    {
        IPaymentState CurrentState { get; }

        Task<IPurchasableProduct> ExecuteAsync(IPurchasableProduct purchase);

        void Abort();
    }
}
