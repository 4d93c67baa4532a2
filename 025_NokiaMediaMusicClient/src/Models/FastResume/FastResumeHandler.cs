using Nokia.Media.MusicClient.Models.Account;

namespace Nokia.Media.MusicClient.Models.FastResume
{
    public class FastResumeHandler : IFastResumeHandler
    {
        [Inject]
        public ISignInManager SignInManager
        {
            private get;
            set;
        }

        /// <summary>
        /// Drops any sign-in in progress when the app resumes quickly.
        /// </summary>
        public void OnFastResumeAbortSecureOperation()
        {
            this.SignInManager.AbortSecureOperation();
        }

        /// <summary>
        /// Re-fetches the subscription with no loading indicator and no callbacks, restoring
        /// purchases when none is found; faults from the sign-in task surface to the caller through
        /// the await.
        /// </summary>
        public async System.Threading.Tasks.Task SignInIfSubscription()
        {
            var signInTask = this.SignInManager.PerformSecureOperation(signedInCallback: null,
                canceledCallback: null,
                showLoadingIndicator: false,
                reFetchSubscription: true,
                restorePurchasesIfNoSubscription: true);

            await signInTask;
        }
    }
}
