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
        /// Signs in again silently (no prompt, no callbacks), which fetches the subscription anew;
        /// faults from the sign-in task surface to the caller through the await.
        /// </summary>
        public async System.Threading.Tasks.Task SignInIfSubscription()
        {
            var signInTask = this.SignInManager.PerformSecureOperation(signInSuccessDelegate: null,
                signInFailureDelegate: null,
                useSilentSignin: true);

            await signInTask;
        }
    }
}
