/*
 * Asks the music service whether the signed-in user already owns a product and stores the answer
 * in AlreadyDownloaded, then runs an optional callback. The user is read once from the sign-in
 * manager when the model is built. Users who are not signed in skip the service call, so the flag
 * stays false.
 */
using System;
using System.Net;
using Nokia.Music.Features.Account;
using Nokia.Music.Private.Types;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Music;
using Nokia.Music.Private;

namespace Nokia.Media.MusicClient.Models.Store
{
    public class ProductPurchaseModel : IProductPurchaseModel
    {
        /// <summary>
        /// This is a snapshot taken at construction, so a later sign-in or sign-out is not seen by
        /// the check.
        /// </summary>
        private readonly IAccount _user;

        public ProductPurchaseModel(ISignInManager signInManager)
        {
            _user = signInManager.CurrentUser;
        }

        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        public bool AlreadyDownloaded { get; private set; }

        /// <summary>
        /// The method is async void, so callers cannot await it; the optional action is the only
        /// signal that AlreadyDownloaded holds its final value.
        /// </summary>
        public async void PerformDownloadedCheck(string productId, Action action = null)
        {
            // The flag is reset before the await, so a reader during the call sees false.
            AlreadyDownloaded = false;           

            if (_user != null && _user.AccountState == AccountState.SignedIn)
            {
                IMusicClient musicClient = MusicClientFactory.Create();

                var response = await musicClient.GetUserProductAsync(productId);                                            

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // For example, ReDownloads of 2 gives true and 0 gives false; a non-OK status
                    // leaves the flag false.
                    AlreadyDownloaded = response.Result != null && response.Result.ReDownloads > 0;
                }

                // The callback runs whatever the status code was.
                if (action != null)
                {
                    action();
                }
            }
            else
            {
                if (action != null)
                {
                    action();
                }
            }
        }
    }
}
