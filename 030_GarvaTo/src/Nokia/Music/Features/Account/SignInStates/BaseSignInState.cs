namespace Nokia.Music.Features.Account.SignInStates
{
    using Anon;
    using Authentication;
    using ClientSpecific;
    using Environment;
    using Subscriptions;
    using System;
    using System.Threading.Tasks;
    using Nokia.Music.Private.Types.AnonAccount;
    using Utilities;
    using Utilities.Logging;

    /// <summary>
    /// Base sign-in state required to transition to another state.
    /// </summary>
    internal abstract class BaseSignInState : ISignInState
    {
        /// <inheritdoc />
        public ISetAccount Account { get; set; }

        /// <inheritdoc />
        public IAnonAccountModel AnonAccountModel { get; set; }

        /// <inheritdoc />
        public IAuthenticationEngine AuthenticationEngine { get; set; }

        /// <inheritdoc />
        public IDeviceDetails DeviceDetails { get; set; }

        /// <inheritdoc />
        public abstract AccountState AccountState { get; }

        /// <inheritdoc />
        public IMusicClient MusicClient { get; set; }

        /// <inheritdoc />
        public IUserSubscriptions UserSubscriptions { get; set; }

        /// <inheritdoc />
        public ICurrentStoreConfiguration StoreConfiguration { get; set; }

        /// <inheritdoc />
        public IUserConfig UserConfig { get; set; }

        /// <inheritdoc />
        public virtual Task OnSwitchedFromAsync(ISignInState nextState)
        {
            // The base implementation does nothing on leaving this state; derived states override
            // it to release or persist state.
            return TaskUtility.NoOperation();
        }

        /// <inheritdoc />
        public virtual Task OnSwitchedToAsync(ISignInState previousState)
        {
            // The base implementation does nothing on entering this state.
            return TaskUtility.NoOperation();
        }

        /// <inheritdoc />
        public async Task<AuthResult> ToStateAsync(AccountStateRequirement requirement)
        {
            // Check if current state meets the requirement
            if (this.CanCurrentStateFulfill(requirement))
            {
                // Even when this state already meets the requirement, derived states get a chance
                // to refresh an expiring token; the base version always reports Ok with no further
                // work.
                return await this.RefreshTokenIfNecessary(requirement);
            }

            // Move to a different sign-in state
            return await this.MoveToState(requirement);
        }

        /// <summary>
        /// Determines whether this implementation can fulfill <paramref name="requirement"/>.
        /// </summary>
        /// <param name="requirement">The account state requirement.</param>
        /// <returns>True if this implementation can fulfill <paramref name="requirement"/>, false otherwise.</returns>
        protected abstract bool CanCurrentStateFulfill(AccountStateRequirement requirement);

        /// <summary>
        /// Get a state which fulfils the requirement.
        /// </summary>
        /// <param name="requirement">The account state requirement.</param>
        /// <returns>The result of moving to a different sign-in state.</returns>
        protected abstract Task<AuthResult> MoveToState(AccountStateRequirement requirement);

        /// <summary>
        /// Handles when SSO sign-in has failed.
        /// </summary>
        /// <param name="result">The authentication result.</param>
        /// <param name="requirement">The account state requirement.</param>
        /// <returns>The sign in result.</returns>
        protected virtual Task<AuthResult> HandleSsoSignInFailure(AuthResult result, AccountStateRequirement requirement)
        {
            // The base handler only logs and passes the original result through, so the failure
            // status reaches the caller.
            Logger.Warning(this, "Sign in failed");
            return Task.FromResult(result);
        }

        /// <summary>
        /// If applicable, refreshes the sign-in token.
        /// </summary>
        /// <param name="requirement">The account state requirement.</param>
        /// <returns>An awaitable task that returns true if refreshing the token succeeds, false otherwise.</returns>
        protected virtual Task<AuthResult> RefreshTokenIfNecessary(AccountStateRequirement requirement)
        {
            return Task.FromResult(new AuthResult(AuthStatus.Ok, null));
        }

        /// <summary>
        /// Sets the account feature's territory based on the user subscriptions' subscription territory.
        /// </summary>
        /// <returns>True if the territory was set, false otherwise.</returns>
        protected async Task<bool> SetTerritoryFromSubscriptionsAsync()
        {
            var successfullyGotSubscriptions = await this.UserSubscriptions.FetchUserSubscriptions(this.AuthenticationEngine.Id, this.DeviceDetails.Imei);
            // The fetch result alone decides the return value; a successful fetch with no
            // territory still returns true but leaves the current territory unchanged.

            if (successfullyGotSubscriptions)
            {
                string subscriptionTerritory = this.UserSubscriptions.SubscriptionTerritory;

                Logger.Info(this, "Subscription territory is: {0}", string.IsNullOrEmpty(subscriptionTerritory) ? "undefined" : subscriptionTerritory);

                // An empty or null territory is only logged, so an existing territory is never
                // cleared by this method.
                if (!string.IsNullOrEmpty(subscriptionTerritory))
                {
                    this.Account.ConfigureTerritory(subscriptionTerritory);
                }
            }

            return successfullyGotSubscriptions;
        }

        /// <summary>
        /// Sign-in using anonymous authentication.
        /// </summary>
        /// <returns>An awaitable task that returns true if sign-in completed successfully, false otherwise.</returns>
        protected async Task<bool> SignInAnonAsync()
        {
            // This is checked before device initialisation so a blocked device makes no network or
            // device calls.
            if (this.AnonAccountModel.AnonymousUsageBlocked)
            {
                Logger.Debug(this, "Anonymous usage disabled, aborting SignInAnonAsync()");
                return false;
            }

            // Device details must be initialised before they are turned into request parameters,
            // or those parameters would be incomplete.
            await this.DeviceDetails.InitialiseAsync();

            AnonUserRequestParameters userParams = this.DeviceDetails.ToAnonAccountParams();
            // A null result is the only failure signal this method checks; the account is left
            // untouched in that case.
            IAccountInfo userDetails = await this.AnonAccountModel.GetAnonUserDetailsAsync(userParams, false);

            if (userDetails == null)
            {
                Logger.Warning(this, "Anon account sign-in failed");
                return false;
            }

            Logger.Info(this, "Anon account sign-in succeeded");
            this.Account.ConfigureUser(userDetails.Id, userDetails.Token);

            // Set territory for anonymous search
            this.Account.ConfigureTerritory(userDetails.Territory);

            // Load the user config - without it language and region settings get reset after app gets killed then re-launched
            await this.UserConfig.LoadConfigAsync();

            // The switch to anonymous comes last, once user, territory and config are in place, so
            // anything reacting to the switch sees a fully configured account.
            await this.Account.SwitchToAnonAsync();

            return true;
        }

        /// <summary>
        /// Sign-in using SSO
        /// </summary>
        /// <param name="requirement">Authentication requirement.</param>
        /// <returns>Authentication result.</returns>
        protected async Task<AuthResult> SignInSsoAsync(AccountStateRequirement requirement)
        {
            // Only an explicit SignIn requirement may show interactive UI; every other requirement
            // tries a silent sign-in, which can fail without prompting the user.
            var isSilentSign = requirement != AccountStateRequirement.SignIn;
            Logger.Debug(this, "Signing in sso, isSilentSign = {0}", isSilentSign);

            AuthResult signInResult = await this.AuthenticationEngine.AuthenticateAsync(isSilentSign);

            switch (signInResult.Status)
            {
                case AuthStatus.Ok:
                    Logger.Info(this, "Sign in succeeded");
                    // The user has to be configured on the account before the config load and
                    // state switch below, since those steps act on the signed-in user.
                    this.Account.ConfigureUser(this.AuthenticationEngine.Id, this.AuthenticationEngine.Token);

                    // Load the user config - without it language and region settings get reset after app gets killed then re-launched
                    await this.UserConfig.LoadConfigAsync();

                    // This is possibly only required for MoveFromSignedOut but no harm elsewhere
                    await this.Account.SwitchToSignedInAsync();
                    break;
                case AuthStatus.Fail:
                case AuthStatus.NoNetwork:
                case AuthStatus.LimitedNetwork:
                case AuthStatus.SslError:
                case AuthStatus.ServiceError:
                case AuthStatus.AccessDenied:
                case AuthStatus.AgeRestricted:
                    // Derived states may override the failure handler to retry or fall back, so
                    // the value returned here can differ from what the engine reported.
                    signInResult = await this.HandleSsoSignInFailure(signInResult, requirement);
                    break;
                // External and Cancelled return the engine's result unchanged, skipping both the
                // success setup and the failure handler.
                case AuthStatus.External:
                case AuthStatus.Cancelled:
                    break;
                default:
                    // Any AuthStatus not listed above ends up here, so adding a new status value
                    // means adding a case for it or every SSO sign-in returning it will throw.
                    throw new InvalidOperationException("Unknown AuthStatus");
            }

            return signInResult;
        }
    }
}
