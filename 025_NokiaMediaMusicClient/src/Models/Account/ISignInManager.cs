using System;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Internal.Authorization;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// Handles the signing in and signing out of a user.  Normally this is a silent sign-in, i.e. credentials are shared between apps.  If this fails
    /// a sign-in (via the UI) is initiated.  Meanwhile the <see cref="INokiaAccountProxy"/> holds state about the current account for informational purposes (i.e. not for operations).
    /// Clients of this class use the call <see cref="PerformSecureOperation"/> which is a block which should contain some AudioService operation or other that requires authentication,
    /// there are also <see cref="EnsureValidAuthenticatedSession"/>.  There are pairs ot delegates: one gets invoked if this class gets credentials successfully, the other gets invoked
    /// if a failure was encountered.  There is also an event to signal when a sign-in has been attempted, this could mean successfully or not.  This event is used by e.g. the ViewModelLocator
    /// to choose wherein it should send users when starting up the app.
    /// </summary>
    public interface ISignInManager : IBackgroundAuthorisationProvider, IAuthHeaderDataProvider, IUserIdProvider
    {
        /// <summary>
        /// Fired when a sign-in has either been aborted or otherwise completed.
        /// </summary>
        event VoidDelegate SignInAttemptCompleted;

        /// <summary>
        /// Fired at the begining and end of a sign-in attempt
        /// </summary>
        event PerformSecureOperationDelegate SigninStateChanged;

        /// <summary>
        /// Notification of a user change or reset.
        /// </summary>
        event UserChangedDelegate UserChanged;

        /// <summary>
        /// For "on-the-fly" purchases - e.g. of single tracks where he payment UI will be presented if their are not enough call/sms credits available -
        /// it is necessary to know in anticipation how many credits are likely to be required, this should be set before the purchase is initiated.
        /// </summary>
        float CreditEstimate { get; set; }

        /// <summary>
        /// Holds temporary details about the current user, e.g. NMU state, subscription enhancements, etc., this is initialised once the user has signed-in.
        /// </summary>
        IAccount CurrentUser { get; }

        /// <summary>
        /// The current user's subscription type
        /// </summary>
        string CurrentUserSubscriptionType { get; }

        /// <summary>
        /// Provides details about NMU (Nokia Music Unlimited) account state.
        /// </summary>
        INmuSettings NmuSettings { get; }

        /// <summary>
        /// Resets the fast/background resume operation - especially middding and holding sign-in progress indicators
        /// </summary>
        void AbortSecureOperation();

        /// <summary>
        /// Executes an active (i.e. one to bring to the foreground) user operation and requests credentials if required in the process, i.e. via silent sign-in.  If there is no interest
        /// in the indicator that a sign-in attempt has taken place, e.g. from a view model, then use <see cref="EnsureValidAuthenticatedSession"/> instead.
        /// </summary>
        /// <param name="signInSuccessDelegate">Operational logic to be invoked on the sign-in being successful, including the cached authentication token (<see cref="INokiaAccountProxy"/>)</param>
        /// <param name="signInFailureDelegate">The action to perform if sign-in fails </param>
        /// <param name="activateNmuIfApplicableParam">Whether or not to activate an NMU purchase, if the device or account are orphaned from the NMU service; activation requires user consent</param>
        /// <param name="useSilentSignin">Whether or not to attempt a silent sign-in first, i.e. provision (or reuse) an existing session without requesting credentials by the user first</param>
        /// <param name="raiseSuccessWithUnhandledNotificationsParam">Whether or not to raise success if there is an unhandled notification that requires user driven processing, for example an account has been orphaned from NMU</param>
        /// <returns>A promise of the result of the sign-in procedure, with success when credentials were retrieved and authentication flow through,
        /// including whether or not sign-in was successful; and failure indicated by exception propagation.</returns>
        Task PerformSecureOperation(PerformSecureOperationDelegate signInSuccessDelegate = null, PerformSecureOperationDelegate signInFailureDelegate = null, bool activateNmuIfApplicableParam = false, bool useSilentSignin = false, bool raiseSuccessWithUnhandledNotificationsParam = true);

        /// <summary>
        /// Executes a passive (i.e. one that is anticipated to occur in the background) user operation.
        /// In the event sign-in fails the operation is silently aborted.
        /// </summary>
        /// <param name="action">An action to invoke if sign-in succeeds </param>
        /// <param name="actionFailure">An action to invoke if sign-in fails</param>
        /// <param name="activateNmuIfApplicableParam">Whether or not to activate NMU service offerings in the process, if the opportunity arises</param>
        void EnsureValidAuthenticatedSession(Action action = null, Action actionFailure = null, bool activateNmuIfApplicableParam = false);
    }
}
