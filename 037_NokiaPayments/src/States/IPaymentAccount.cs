using System.Threading.Tasks;

namespace Nokia.Payments.States
{
    /// <summary>
    /// The user's account as the application signs it in; the payment flow asks it for a signed-in
    /// user before buying.
    /// </summary>
    public interface IPaymentAccount
    {
        bool IsSignedIn { get; }

        /// <summary>
        /// Signs the user in; Status is false when the user did not sign in.
        /// </summary>
        Task<PaymentAccountResponse> SignIn();

        /// <summary>
        /// Asks a signed-in user to confirm the password; Status is false when it was not confirmed.
        /// </summary>
        Task<PaymentAccountResponse> ShowConfirmPassword();
    }
}
