/*
 * Tracks the app's sign-in state and user identity by holding one swappable sign-in state object
 * and passing account data through to a shared account-info store. Callers move between states
 * through the SwitchTo methods or ResetAsync, and ask the current state to satisfy a requirement
 * through ToStateAsync; each state is built with this instance passed in. Whenever the state
 * object is replaced, the token-refresh handler moves from the old object to the new, so only the
 * current state's failures surface as TokenRefreshFailed. User changes are announced through
 * UserAccountUpdated, either right after a switch or later through FireStateChangedEvent.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account.SignInStates;
using GarvaTo.Features.Account.SignInStates.Builder;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types;

namespace GarvaTo.Features.Account
{
    public sealed class Account : ISetAccount
    {
        private readonly ISetAccountInfo _accountInfo;
        private readonly IClientSettings _clientSettings;
        private readonly ISignInStateBuilder _signInStateBuilder;
        private readonly IXamarinInsights _xamarinInsights;
        /// <summary>
        /// Answers AccountState and ToStateAsync; whichever object is held here is the one with
        /// TokenRefreshStatusChanged subscribed.
        /// </summary>
        private ISignInState _currentSignInState;
        /// <summary>
        /// Last territory applied, lowercased when set by ConfigureTerritory; null until the first
        /// ConfigureTerritory or ToStateAsync call, which lets ToStateAsync seed it once from
        /// client settings.
        /// </summary>
        private string _previousTerritory;
        /// <summary>
        /// Pending user-change flag: null means nothing recorded since the last
        /// FireStateChangedEvent; once true it stays true until that call clears it.
        /// </summary>
        private bool? _userHasChanged;

        /// <summary>
        /// Static, so one lock is shared by every Account instance; ResetAsync and ToStateAsync
        /// take it, the SwitchTo methods do not.
        /// </summary>
        private static readonly SemaphoreSlim StateSwitchSemaphore = new SemaphoreSlim(1);

        public Account(ISignInStateBuilder signInStateBuilder, IClientSettings clientSettings, ISetAccountInfo accountInfo, IXamarinInsights xamarinInsights)
        {
            _signInStateBuilder = signInStateBuilder;
            _clientSettings = clientSettings;
            _accountInfo = accountInfo;
            _xamarinInsights = xamarinInsights;
            // Starts signed out and subscribes at once, so refresh failures are forwarded from the
            // first state onward.
            _currentSignInState = _signInStateBuilder.BuildSignedOutState(this);

            _currentSignInState.TokenRefreshStatusChanged += TokenRefreshStatusChanged;
        }

        public event EventHandler TokenRefreshFailed;
        public event Action<IAccountInfo> UserAccountUpdated;
        public event Action UserTerritoryChanged;

        public AccountState AccountState
        {
            get { return _currentSignInState.AccountState; }
        }

        public string Id
        {
            get { return _accountInfo.Id; }
        }

        public string Language
        {
            get { return _accountInfo.Language; }
        }

        public string Territory
        {
            get { return _accountInfo.Territory; }
        }

        public OAuthToken Token
        {
            get { return _accountInfo.Token; }
        }

        /// <summary>
        /// Ignores null or empty input and repeats of the current value, so listeners hear
        /// UserTerritoryChanged only on a real change; for example "GB" after "gb" is lowercased
        /// first and then does nothing.
        /// </summary>
        public void ConfigureTerritory(string territory)
        {
            if (string.IsNullOrEmpty(territory))
            {
                Logger.Debug(this, "ConfigureTerritory: No territory returned, leaving at existing {0}", _accountInfo.Territory);
                return;
            }

            territory = territory.ToLowerInvariant();

            if (_previousTerritory != territory)
            {
                Logger.Critical(this, "ConfigureTerritory: _previousTerritory={0} -> territory={1}", _previousTerritory, territory);

                // Stores the new territory, so a repeat call with the same value does nothing.
                _previousTerritory = territory;
                _accountInfo.UpdateTerritory(territory);

                if (UserTerritoryChanged != null)
                {
                    UserTerritoryChanged();
                }
            }
        }

        public void ConfigureUser(string id, OAuthToken token)
        {
            Logger.Critical(this, "ConfigureUser: {0}", id);

            // Compared before UpdateUser stores the new Id. Example: with stored Id "a",
            // ConfigureUser("a") leaves the flag false, ConfigureUser("b") sets it true, and a
            // later ConfigureUser("b") keeps it true through the OR with the earlier value.
            _userHasChanged = (_userHasChanged ?? false) || _accountInfo.Id != id;

            _accountInfo.UpdateUser(id, token);
        }

        /// <summary>
        /// Raises UserAccountUpdated and identifies the user to the insights service only when
        /// ConfigureUser saw a new Id since the last call, then clears the flag either way.
        /// </summary>
        public void FireStateChangedEvent()
        {
            if (_userHasChanged ?? false)
            {
                UserStateChanged();
                _xamarinInsights.Identify(_accountInfo.Id);
            }

            _userHasChanged = null;
        }

        public async Task ResetAsync()
        {
            await StateSwitchSemaphore.WaitAsync();
            try
            {
                Logger.Info(this, "ResetAsync called - switching back to NullSignInState");

                // Detaches the outgoing state so it can no longer raise TokenRefreshFailed through
                // this instance; unlike SwitchToAsync, no switched-from or switched-to hooks run
                // here.
                _currentSignInState.TokenRefreshStatusChanged -= TokenRefreshStatusChanged;

                _currentSignInState = _signInStateBuilder.BuildSignedOutState(this);

                _currentSignInState.TokenRefreshStatusChanged += TokenRefreshStatusChanged;
            }
            finally
            {
                StateSwitchSemaphore.Release();
            }
        }

        public Task SwitchToAnonAsync()
        {
            return SwitchToAsync(_signInStateBuilder.BuildAnonState(this));
        }

        public Task SwitchToCachedUserAsync()
        {
            return SwitchToAsync(_signInStateBuilder.BuildCachedUserState(this));
        }

        public Task SwitchToSignedInAsync()
        {
            return SwitchToAsync(_signInStateBuilder.BuildSignedInState(this));
        }

        public Task SwitchToSignedOutAsync()
        {
            return SwitchToAsync(_signInStateBuilder.BuildSignedOutState(this));
        }

        public async Task<AuthResult> ToStateAsync(AccountStateRequirement stateRequirement)
        {
            await StateSwitchSemaphore.WaitAsync();
            try
            {
                // On the first call, if no territory has been configured yet, the client's country
                // code becomes the initial territory.
                if (_previousTerritory == null)
                {
                    _previousTerritory = _clientSettings.CountryCode;
                    _accountInfo.UpdateTerritory(_clientSettings.CountryCode);
                }

                // Awaited inside the try so the lock is held until the state has finished.
                return await _currentSignInState.ToStateAsync(stateRequirement);
            }
            finally
            {
                StateSwitchSemaphore.Release();
            }
        }

        private void RaiseUserAccountUpdated(IAccountInfo accountInfo)
        {
            if (UserAccountUpdated != null)
            {
                Logger.Debug(this, "Firing user account updated event: Id: {0}, Territory: {1}", accountInfo.Id, accountInfo.Territory);
                UserAccountUpdated(accountInfo);
            }
        }

        private async Task SwitchToAsync(ISignInState newAccountState)
        {
            // Captured before the switch so OnSwitchedToAsync receives the previous state and the
            // final Id comparison sees the pre-switch user.
            ISignInState initialState = _currentSignInState;

            string initialId = _accountInfo.Id;

            if (initialState != null)
            {
                Logger.Info(this, "Switching sign in state from {0} to {1}", initialState.GetType().Name, newAccountState.GetType().Name);
                // The outgoing state is told first, before the handler is moved and the field
                // replaced.
                await initialState.OnSwitchedFromAsync(newAccountState);
            }

            _currentSignInState.TokenRefreshStatusChanged -= TokenRefreshStatusChanged;

            _currentSignInState = newAccountState;

            _currentSignInState.TokenRefreshStatusChanged += TokenRefreshStatusChanged;

            Logger.Critical(this, "New sign-in state: {0}", newAccountState.GetType().Name);


            // Runs after the field points at the new state, so anything it reads through this
            // instance already sees the new AccountState.
            await newAccountState.OnSwitchedToAsync(initialState);

            // Announces a user change only when the Id differs from the captured one, e.g. an
            // anonymous Id replaced by a signed-in Id; a switch that keeps the same Id raises
            // nothing.
            if (_accountInfo.Id != initialId)
            {
                UserStateChanged();
            }
        }

        private void TokenRefreshStatusChanged(object sender, AuthResult authResult)
        {
            // Only Fail is forwarded; other statuses are dropped. The handler is copied to a local
            // so it cannot turn null between the check and the call.
            if (authResult.Status == AuthStatus.Fail)
            {
                EventHandler handler = TokenRefreshFailed;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        private void UserStateChanged()
        {
            RaiseUserAccountUpdated(_accountInfo);
        }
    }
}
