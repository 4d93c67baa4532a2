using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Payments.States;

namespace Nokia.Entertainment.Music.Client.Models.Payment
{
    /// <summary>
    /// The user's account as payments need it: a purchase needs a signed-in user, so signing in
    /// (or confirming the password, which signs in again) goes through the app's account.
    /// </summary>
    internal sealed class PaymentAccount : IPaymentAccount
    {
        private readonly IAccount _account;

        public PaymentAccount(IAccount account)
        {
            _account = account;
        }

        public bool IsSignedIn
        {
            get { return _account.AccountState == AccountState.FullAccount; }
        }

        public async Task<PaymentAccountResponse> SignIn()
        {
            bool signedIn = await _account.ToStateAsync(AccountStateRequirement.MustBeNokiaUser);
            var token = _account.Token;
            return new PaymentAccountResponse(signedIn, token != null ? token.BearerToken : null, _account.Id);
        }

        public Task<PaymentAccountResponse> ShowConfirmPassword()
        {
            return SignIn();
        }
    }
}
