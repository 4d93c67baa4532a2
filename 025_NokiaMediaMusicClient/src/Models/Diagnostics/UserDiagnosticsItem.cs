namespace Nokia.Media.MusicClient.Models.Diagnostics
{
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.Environment;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Music.Features.Account;

    /// <summary>
    /// Diagnostics entry: whether a user is signed in, their account id and the store's territory.
    /// </summary>
    public sealed class UserDiagnosticsItem : DiagnosticsItemBase
    {
        private readonly ISignInManager _signInManager;
        private readonly IStoreSettings _storeSettings;

        public UserDiagnosticsItem(ISignInManager signInManager, IStoreSettings storeSettings)
        {
            _signInManager = signInManager;
            _storeSettings = storeSettings;
        }

        public override string Key
        {
            get { return Resource.DiagnosticsItemKeyUser; }
        }

        protected override void RefreshCore()
        {
            var user = _signInManager.CurrentUser;
            bool signedIn = user != null && user.AccountState == AccountState.FullAccount;
            AddValue(Resource.DiagnosticsItemKeyUser_SignedIn, signedIn);
            if (signedIn)
            {
                AddValue(Resource.DiagnosticsItemKeyUser_Username, user.Id);
            }

            var configuration = _storeSettings.Configuration;
            AddValue(Resource.DiagnosticsItemKeyUser_Territory, configuration != null ? configuration.Territory : null);
            Status = signedIn;
            Complete = true;
        }
    }
}
