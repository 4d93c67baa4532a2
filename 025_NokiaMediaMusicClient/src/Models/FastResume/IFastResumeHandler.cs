using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.FastResume
{
    /// <summary>
    /// This instance is intended to handle app activation, specifically the fast resume scenario, which involves the reactivation of a running app instance, whether suspended
    /// or still in foreground
    /// </summary>
    public interface IFastResumeHandler
    {
        /// <summary>
        /// Called on fast resume so that a sign-in operation left over from before the suspension
        /// does not keep running.
        /// </summary>
        void OnFastResumeAbortSecureOperation();

        /// <summary>
        /// Performs background sign-in if the user has been signed-in on the current session - that is the cached 2011 sign-in exists (i.e. the user has performed a sign-in since launching the app this session for 2011 content).
        /// </summary>
        /// <returns>An asynchronous task handle, which may or may not involve initiating background sign-in and affiliated network activity in two possible cases:
        /// 
        /// 1. The user is session-signed-out; no network activity occurs, and no user UI is presented at all
        /// 2. The user is session signed-in or the non-authentic session is invalid (either due to expiry, being orphaned or otherwise unusable)
        /// a network activity may be triggered off in the background (silently), and the user will be apprised with up to date subscription
        /// and NMU state</returns>
        Task SignInIfSubscription();
    }
}
