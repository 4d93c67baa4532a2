using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Account.SignInStates
{
    /// <summary>
    /// State with no account; it can only serve operations that require the user to be signed out.
    /// </summary>
    internal sealed class NullSignInState : BaseSignInState
    {
        public override AccountState AccountState
        {
            get { return AccountState.None; }
        }

        protected override bool CanCurrentStateFulfill(AccountStateRequirement requirement)
        {
            return requirement == AccountStateRequirement.SignedOut;
        }

        /// <summary>
        /// Falling back to anonymous is only tried when the store's sign-in experience is SSO;
        /// otherwise the SSO failure is returned unchanged.
        /// </summary>
        protected override async Task<AuthResult> HandleSsoSignInFailure(AuthResult result, AccountStateRequirement requirement)
        {
            if (StoreConfiguration.SignInExperience != Private.Types.FTU.SigninExperienceEnum.Sso)
            {
                Logger.Warning(this, "SSO sign-in failed with '{0}'. Fallback to anonymous is disallowed.", result.Status);
                return result;
            }

            Logger.Warning(this, "SSO sign-in failed with '{0}'. Trying to fall back to anonymous account.", result.Status);
            bool success = await SignInAnonAsync();

            // Ok only when the anonymous sign-in worked and anonymous access was all that was
            // needed; any other requirement keeps the original SSO failure, even after a
            // successful anonymous sign-in.
            return success && requirement == AccountStateRequirement.Anonymous ?
                new AuthResult(AuthStatus.Ok, null) :
                new AuthResult(result.Status, result.ErrorCode);
        }

        protected override async Task<AuthResult> MoveToState(AccountStateRequirement requirement)
        {
            // if anonymous not allowed, then there is nothing we can do to move state
            // so SSO sign in (silently or non-silently) is our only option.
            if (StoreConfiguration.SignInExperience != Private.Types.FTU.SigninExperienceEnum.Sso)
            {
                Logger.Info(this, "Anonymous usage is disabled - attempting silent sign-in");
                // A silent attempt comes first so an existing sign-in can be reused without
                // prompting.
                AuthResult result = await SignInSsoAsync(AccountStateRequirement.SilentSignIn);

                if (result.Status == AuthStatus.Ok)
                {
                    return new AuthResult(AuthStatus.Ok, null);
                }

                // An anonymous request cannot fall through to a non-silent sign-in here; other
                // requirements continue below.
                if (requirement == AccountStateRequirement.Anonymous)
                {
                    Logger.Warning(this, "Cannot move state as anonymous usage disabled and no account signed in");
                    return new AuthResult(AuthStatus.Fail, "disallowed");
                }
            }

            // try a promote to SSO (Anon would anyway fail as we should have already determined 
            // that current state does not support anon sign in)
            Logger.Debug(this, "Attempting to execute op so try upgrade to SSO");
            return await SignInSsoAsync(requirement);
        }
    }
}
