using Nokia.Music.Features.Account;

namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// The account as the feature layer's platform user id (the account's current user id, read when asked).
    /// </summary>
    public static class AccountUserId
    {
        public static Nokia.Music.Features.Platform.IUserId ToUserId(this Nokia.Music.Features.Account.IUserId account)
        {
            return account == null ? null : new UserIdView(account);
        }

        private sealed class UserIdView : Nokia.Music.Features.Platform.IUserId
        {
            private readonly Nokia.Music.Features.Account.IUserId _account;

            public UserIdView(Nokia.Music.Features.Account.IUserId account)
            {
                _account = account;
            }

            public string Id
            {
                get { return _account.Id; }
            }
        }
    }
}
