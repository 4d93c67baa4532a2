/*
 * Shared base for the account sign-in states, each of which decides which AccountStateRequirement
 * it can meet by itself. ToStateAsync either stays in the current state and reports a token
 * refresh, or hands over to the subclass's MoveToState. The helpers sign in anonymously from
 * device details or through the authentication engine, then configure the account, load the user
 * config and switch the account's state. Dependencies arrive through properties after construction
 * and must be set before any call.
 */
using System;
using System.Threading.Tasks;

using GarvaTo.Features.Account.Anon;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Music;

namespace GarvaTo.Features.Account.SignInStates
{
    internal abstract class BaseSignInState : ISignInState
    {
        public abstract AccountState AccountState { get; }

        protected abstract bool CanCurrentStateFulfill(AccountStateRequirement requirement);

        protected abstract Task<AuthResult> MoveToState(AccountStateRequirement requirement);

        /// <summary>
        /// Filled in by the state builder; none are null-checked here.
        /// </summary>
        public ISetAccount Account { get; set; }
        /// <summary>
        /// Carries the outcome of a token refresh; the base raises Ok synchronously from
        /// RefreshTokenIfNecessary.
        /// </summary>
        public event EventHandler<AuthResult> TokenRefreshStatusChanged;
        public IAnonAccountModel AnonAccountModel { get; set; }
        public IAuthenticationEngine AuthenticationEngine { get; set; }
        public IDeviceDetails DeviceDetails { get; set; }
        public IMusicClient MusicClient { get; set; }
        public ICurrentStoreConfiguration StoreConfiguration { get; set; }
        public IUserConfig UserConfig { get; set; }
        public IClientSettings ClientSettings { get; set; }
        public IApplicationSettings ApplicationSettings { get; set; }

        public virtual Task OnSwitchedFromAsync(ISignInState nextState)
        {
            return TaskUtility.NoOperation();
        }

        public virtual Task OnSwitchedToAsync(ISignInState previousState)
        {
            return TaskUtility.NoOperation();
        }

        public async Task<AuthResult> ToStateAsync(AccountStateRequirement requirement)
        {
            // When the current state fits, the refresh result is returned without awaiting
            // anything; otherwise the subclass performs the transition.
            return CanCurrentStateFulfill(requirement) ? RefreshTokenIfNecessary(requirement) : await MoveToState(requirement);
        }

        /// <summary>
        /// The default handling only logs and passes the failure through, while subclasses may try
        /// another route.
        /// </summary>
        protected virtual Task<AuthResult> HandleSsoSignInFailure(AuthResult result, AccountStateRequirement requirement)
        {
            Logger.Warning(this, "Sign in failed");
            return Task.FromResult(result);
        }

        /// <summary>
        /// The base has no token to check, so it reports Ok both through the event and through the
        /// return value.
        /// </summary>
        protected virtual AuthResult RefreshTokenIfNecessary(AccountStateRequirement requirement)
        {
            OnTokenRefreshStatusChanged(new AuthResult(AuthStatus.Ok));
            return new AuthResult(AuthStatus.Ok);
        }

        protected void OnTokenRefreshStatusChanged(AuthResult result)
        {
            // Copied to a local so that the null check and the call use the same delegate.
            EventHandler<AuthResult> handler = TokenRefreshStatusChanged;
            if (handler != null) handler(this, result);
        }

        protected async Task<AuthStatus> SignInAnonAsync()
        {
            // Checked first so that a blocked device skips device initialisation and the account
            // request.
            if (AnonAccountModel.AnonymousUsageBlocked)
            {
                Logger.Debug(this, "Anonymous usage disabled, aborting SignInAnonAsync()");
                return AuthStatus.Disallowed;
            }

            // Initialised before ToAnonAccountParams builds the request from the details.
            await DeviceDetails.InitialiseAsync();

            AnonUserRequestParameters parameters = DeviceDetails.ToAnonAccountParams();
            IAccountInfo anonAccount = await AnonAccountModel.GetAnonUserDetailsAsync(parameters);
            if (anonAccount != null)
            {
                Logger.Info(this, "Anon account sign-in succeeded");
                // User and territory are set before the config load and the switch, and the change
                // event fires last.
                Account.ConfigureUser(anonAccount.Id, anonAccount.Token);
                Account.ConfigureTerritory(anonAccount.Territory);

                await UserConfig.LoadConfigAsync();
                await Account.SwitchToAnonAsync();
                Account.FireStateChangedEvent();

                return AuthStatus.Ok;
            }

            Logger.Warning(this, "Anon account sign-in failed");
            // The flag is read again after the request, so a null account reports Disallowed
            // rather than Fail when usage has become blocked.
            return AnonAccountModel.AnonymousUsageBlocked ? AuthStatus.Disallowed : AuthStatus.Fail;
        }

        protected async Task<AuthResult> SignInSsoAsync(AccountStateRequirement requirement)
        {
            // Only an explicit SignIn is non-silent; for example, SilentSignIn or SignedOut give
            // silentSignIn = true.
            bool silentSignIn = requirement != AccountStateRequirement.SignIn;
            Logger.Debug(this, "Signing in sso, isSilentSign = {0}", silentSignIn);

            AuthResult result = await AuthenticationEngine.AuthenticateAsync(silentSignIn);
            switch (result.Status)
            {
                case AuthStatus.Ok:
                    Logger.Info(this, "Sign in succeeded");
                    Account.ConfigureUser(result.Id, result.Token);

                    // A non-silent sign-in clears cached config before it is reloaded; a silent
                    // one reloads over the existing cache.
                    if (!silentSignIn)
                    {
                        await UserConfig.ClearCache();
                    }

                    await UserConfig.LoadConfigAsync();
                    await Account.SwitchToSignedInAsync();
                    return result;

                case AuthStatus.Fail:
                case AuthStatus.NoNetwork:
                case AuthStatus.LimitedNetwork:
                case AuthStatus.ServiceError:
                case AuthStatus.AccessDenied:
                case AuthStatus.SslError:
                case AuthStatus.AgeRestricted:
                    // These failures go to the overridable handler, which subclasses can use to
                    // fall back to another sign-in.
                    return await HandleSsoSignInFailure(result, requirement);

                // These results are returned unchanged and leave the account untouched.
                case AuthStatus.External:
                case AuthStatus.Cancelled:
                    return result;

                default:
                    // Any status not listed above, such as Disallowed, throws.
                    throw new InvalidOperationException("Unknown AuthStatus");
            }
        }
    }
}
