namespace Nokia.Music.Features.Account
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Account.SignInStates;
    using Nokia.Music.Features.Account.SignInStates.Builder;
    using Nokia.Music.Features.Account.Subscriptions;
    using Nokia.Music.Features.Environment;
    using Nokia.Music.Features.Utilities.Logging;

    /// <summary>
    ///     User account model that exposes the user's account status and sign-in/out state.
    /// </summary>
    public sealed class Account :
        ISetAccount
    {
        #region Static fields and constants

        /// <summary>
        /// The semaphore is static, so state transitions are serialised across every Account
        /// instance in the process, not just this one; a count of one makes it a mutual-exclusion
        /// lock that can be awaited.
        /// </summary>
        private static readonly SemaphoreSlim StateSwitchSemaphore = new SemaphoreSlim(1);

        #endregion Static fields and constants

        #region Fields

        private readonly ISignInStateBuilder _signInStateBuilder;
        private readonly IClientSettings _clientSettings;

        private ISignInState _currentSignInState;
        private string _previousTerritory;

        /// <summary>
        /// The account information backing this model.
        /// </summary>
        private ISetAccountInfo _accountInfo;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="Account"/> class.
        /// </summary>
        /// <param name="signInStateBuilder">The sign in state builder.</param>
        /// <param name="userSubscriptions">The user subscriptions.</param>
        /// <param name="clientSettings">The client settings.</param>
        /// <param name="accountInfo">The account information.</param>
        public Account(
            ISignInStateBuilder signInStateBuilder,
            IUserSubscriptions userSubscriptions,
            IClientSettings clientSettings,
            ISetAccountInfo accountInfo)
        {
            this._signInStateBuilder = signInStateBuilder;
            this._clientSettings = clientSettings;
            this._accountInfo = accountInfo;

            this.UserSubscriptions = userSubscriptions;

            // Starting in the signed-out state guarantees _currentSignInState is never null once
            // constructed, so AccountState and ToStateAsync can dereference it without checks.
            this._currentSignInState = this._signInStateBuilder.BuildSignedOutState(this);
        }

        #region Events

        /// <summary>
        /// Notifies the subscriber when a user signs-in
        /// </summary>
        public event Action<IAccountInfo> UserAccountUpdated;

        /// <summary>
        /// Notifies the subscriber when the user territory is updated
        /// </summary>
        public event Action UserTerritoryChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the account state.
        /// </summary>
        /// <value>
        /// The account state.
        /// </value>
        public AccountState AccountState
        {
            get { return this._currentSignInState.AccountState; }
        }

        /// <summary>
        /// Gets the user subscriptions.
        /// </summary>
        /// <value>
        /// The user subscriptions.
        /// </value>
        public IUserSubscriptions UserSubscriptions { get; private set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Configures the territory.
        /// </summary>
        /// <param name="territory">The territory.</param>
        public void ConfigureTerritory(string territory)
        {
            // A null or empty territory leaves both the stored territory and _previousTerritory
            // untouched, and no event is raised.
            if (string.IsNullOrEmpty(territory))
            {
                Logger.Debug(this, "ConfigureTerritory: No territory returned, leaving at existing {0}", this._accountInfo.Territory);
                return;
            }

            // Assume that the territory sent over is lower case but coerce it to
            // make sure we're apple to apple when comparing it.
            territory = territory.ToLowerInvariant();

            // If the territory returned differs from the current one in the model, then
            // we need to update our local cache and raise the event for anyone interested.
            if (this._previousTerritory != territory)
            {
                Logger.Critical(this, "ConfigureTerritory: _previousTerritory={0} -> territory={1}", this._previousTerritory, territory);
                // _previousTerritory takes the new value, so a later call with the same territory
                // does nothing.
                this._previousTerritory = territory;
                this._accountInfo.UpdateTerritory(territory);
                if (this.UserTerritoryChanged != null)
                {
                    this.UserTerritoryChanged();
                }
            }
        }

        /// <summary>
        /// Gets the id of the user account.
        /// </summary>
        public string Id
        {
            get { return this._accountInfo.Id; }
        }

        /// <summary>
        /// Gets the user's <see cref="OAuthToken"/>.
        /// </summary>
        public OAuthToken Token
        {
            get { return this._accountInfo.Token; }
        }

        /// <summary>
        /// Gets the territory of the user account.
        /// </summary>
        public string Territory
        {
            get { return this._accountInfo.Territory; }
        }

        /// <summary>
        /// Gets the language of the user account.
        /// </summary>
        public string Language
        {
            get { return this._accountInfo.Language; }
        }

        /// <summary>
        /// Configures the user.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="token">The token.</param>
        public void ConfigureUser(string id, OAuthToken token)
        {
            Logger.Critical(this, "ConfigureUser: {0}", id);
            // The comparison must happen before UpdateUser overwrites the id, otherwise it would
            // always see them as equal.
            bool idIsDifferent = this._accountInfo.Id != id;

            this._accountInfo.UpdateUser(id, token);

            // When the id changes, we notify the subscriptions of the change,
            // this will cause the state of the subscription to also be reseted.
            if (idIsDifferent)
            {
                // Subscriptions are reset and listeners notified only when the id actually
                // changes; calling again with the same id but a new token updates the token
                // silently.
                this.UserSubscriptions.Reset();
                this.UserStateChanged();
            }
        }

        /// <summary>
        /// Switches to anon asynchronous.
        /// </summary>
        /// <returns>Awaitable <see cref="Task"/>.</returns>
        public Task SwitchToAnonAsync()
        {
            return this.SwitchToAsync(this._signInStateBuilder.BuildAnonState(this));
        }

        /// <summary>
        /// Switches to cached user asynchronous.
        /// </summary>
        /// <returns>Awaitable <see cref="Task"/>.</returns>
        public Task SwitchToCachedUserAsync()
        {
            return this.SwitchToAsync(this._signInStateBuilder.BuildCachedUserState(this));
        }

        /// <summary>
        /// Switches to signed in asynchronous.
        /// </summary>
        /// <returns>Awaitable <see cref="Task"/>.</returns>
        public Task SwitchToSignedInAsync()
        {
            return this.SwitchToAsync(this._signInStateBuilder.BuildSignedInState(this));
        }

        /// <summary>
        /// Switches to signed out asynchronous.
        /// </summary>
        /// <returns>Awaitable <see cref="Task"/>.</returns>
        public Task SwitchToSignedOutAsync()
        {
            // Reset the territory to the country code from the client settings
            this.ConfigureUser(null, null);
            // ConfigureUser runs first, so clearing the id resets subscriptions and raises
            // UserAccountUpdated before the territory changes; if the stored id was already null,
            // that step does nothing.
            this.ConfigureTerritory(this._clientSettings.CountryCode);

            // Reset the user's subscriptions
            this.UserSubscriptions.Reset();

            // Switch to signed-out sign-in state
            return this.SwitchToAsync(this._signInStateBuilder.BuildSignedOutState(this));
        }

        /// <summary>
        /// Moves the account through the state machine until it reaches a state matching the required state.
        /// </summary>
        /// <param name="stateRequirement">The state requirement.</param>
        /// <returns>
        /// Awaitable <see cref="Task" />.
        /// </returns>
        public async Task<AuthResult> ToStateAsync(AccountStateRequirement stateRequirement)
        {
            // Only ToStateAsync and ResetAsync take the semaphore; the SwitchTo methods do not, so
            // a state reached from inside _currentSignInState.ToStateAsync can call them without
            // deadlocking on this non-reentrant lock.
            await StateSwitchSemaphore.WaitAsync();
            try
            {
                // This is needed because the signedout state will leave the 
                // territory where the user last logged in and this breaks the
                // anonymous flow.
                if (this._previousTerritory == null)
                {
                    this._previousTerritory = this._clientSettings.CountryCode;
                    this._accountInfo.UpdateTerritory(this._clientSettings.CountryCode);
                }

                return await this._currentSignInState.ToStateAsync(stateRequirement);
            }
            finally
            {
                StateSwitchSemaphore.Release();
            }
        }

        /// <summary>
        /// Leaves the signed-out starting state for an anonymous account (a cached user is
        /// restored by the state switches as they run).
        /// </summary>
        public Task InitialiseAsync()
        {
            return this.ToStateAsync(AccountStateRequirement.Anonymous);
        }

        /// <summary>
        /// Resets the sign in state to signed out.
        /// </summary>
        public async Task ResetAsync()
        {
            await StateSwitchSemaphore.WaitAsync();
            try
            {
                Logger.Info(this, "ResetAsync called - switching back to NullSignInState");
                // This replaces the state directly without calling OnSwitchedFromAsync or
                // OnSwitchedToAsync and without raising UserAccountUpdated, unlike SwitchToAsync.
                this._currentSignInState = this._signInStateBuilder.BuildSignedOutState(this);
            }
            finally
            {
                StateSwitchSemaphore.Release();
            }
        }

        #endregion Public Methods

        #region Helpers

        /// <summary>
        /// Raises the <see cref="UserAccountUpdated"/>  event.
        /// </summary>
        /// <param name="accountInfo">The account information.</param>
        private void RaiseUserAccountUpdated(IAccountInfo accountInfo)
        {
            // Nobody subscribed means nothing is logged or raised.
            if (this.UserAccountUpdated != null)
            {
                Logger.Debug(this, "Firing user account updated event: Id: {0}, Territory: {1}", accountInfo.Id, accountInfo.Territory);
                this.UserAccountUpdated(accountInfo);
            }
        }

        /// <summary>
        /// Switches to the account sign-in state model specified.
        /// </summary>
        /// <param name="newAccountState">The new account state.</param>
        /// <returns>Awaitable <see cref="Task"/>.</returns>
        private async Task SwitchToAsync(ISignInState newAccountState)
        {
            // Call Switch from on the current client state
            var oldSignInState = this._currentSignInState;
            if (oldSignInState != null)
            {
                Logger.Info(this, "Switching sign in state from {0} to {1}", oldSignInState.GetType().Name, newAccountState.GetType().Name);
                // The old state is told about the switch before _currentSignInState changes, so
                // during this await the account still reports the old state.
                await oldSignInState.OnSwitchedFromAsync(newAccountState);
            }

            // Set the current client state and switch to to event on the new state
            this._currentSignInState = newAccountState;

            Logger.Critical(this, "New sign-in state: {0}", newAccountState.GetType().Name);
            // The new state becomes current before its OnSwitchedToAsync runs, so code it calls
            // sees the new AccountState; UserAccountUpdated fires only after both hooks finish.
            await newAccountState.OnSwitchedToAsync(oldSignInState);
            this.UserStateChanged();
        }

        private void UserStateChanged()
        {
            this.RaiseUserAccountUpdated(this._accountInfo);
        }

        #endregion Helpers
    }
}
