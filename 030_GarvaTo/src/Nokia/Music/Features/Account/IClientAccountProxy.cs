using System.Threading.Tasks;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Types.AnonAccount;

namespace Nokia.Music.Features.Account
{
    public interface IClientAccountProxy : IAccountInfo, IUserId, ICulture
    {
        /// <summary>
        /// Builds the request parameters for an anonymous account.
        /// </summary>
        AnonUserRequestParameters GetAnonAccountParams();

        /// <summary>
        /// The main method to start logging in, it will try looking for 
        /// or auto create a user.  It optionally will attempt to sign in too
        /// 
        /// </summary>
        /// <param name="silentSignIn">
        /// Do a silent sign in, if this is enabled and we have details in cache 
        /// then we will do a full sign in
        /// </param>
        /// <returns>
        /// Returns true if create/auto login is successful.  This doesn't
        ///  mean we are signed by online by the way.
        /// </returns>
        Task<SignInStates.SignInResult> SignInAsync(bool silentSignIn = false);

        /// <summary>
        /// Returns whether sign-out succeeded.
        /// </summary>
        Task<bool> SignOutAsync();
        Task<AccountInfo> FetchCachedAccountInfo();
        /// <summary>
        /// NotSet is the default value of the result enum before any check has run.
        /// </summary>
        Task<TokenRefreshResult> CheckTokenRefresh();

        /// <summary>
        /// Tries to activate your current music account if possible.
        /// This is going to get invoked a lot, frequently passing in
        /// all the user subscriptions.
        /// </summary>
        /// <returns></returns>
        Task<bool> TryActivateNmuIfApplicable(IUserSubscriptions subscriptions, bool silentSignIn);

        /// <summary>
        /// Indicates whether it is believed that signing out is now safe, if for example
        /// there is a pending NMU launch then this will return false untill a device has
        /// been registered
        /// </summary>
        /// <returns></returns>
        Task<bool> CanStartNmuActivationFlowIfNeeded();
    }
}
