using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;
using IUserId = Nokia.Music.Features.Account.IUserId;
using OAuthToken = Nokia.Music.Features.Account.OAuthToken;

namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// The tablet app's account (the account the DependencyInjection kernel builds). Every user
    /// starts with an anonymous account the music service issues for this device; signing in
    /// (through the client account proxy, i.e. the sign-in component) makes it the user's full
    /// account, and signing out goes back to the anonymous one. The account (id, token,
    /// territory, whether it is the signed-in user) is stored and restored on the next start.
    /// </summary>
    internal sealed class Account : IAccount, IAccountInfo, IUserId, Nokia.Music.Features.Platform.IUserId, Nokia.Music.Features.Platform.ICulture, Nokia.Music.Features.Utilities.IInitialisable
    {
        internal const string StoreFileName = "TabletAccount.json";

        private readonly IDispatcher _dispatcher;
        private readonly IMusicClientFactory _musicClientFactory;
        private readonly ISerialiser _serialiser;
        private readonly IClientAccountProxy _clientAccountProxy;
        private readonly string _systemTerritory;
        private readonly IDevice _device;
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private StoredAccount _stored;
        private AccountState _accountState = AccountState.None;
        private IMusicClient _musicClient;

        public Account(IDispatcher dispatcher, IMusicClientFactory musicClientFactory, ISerialiser serialiser, IClientAccountProxy clientAccountProxy, string systemTerritory, IDevice device, IUserSubscriptions userSubscriptions)
        {
            _dispatcher = dispatcher;
            _musicClientFactory = musicClientFactory;
            _serialiser = serialiser;
            _clientAccountProxy = clientAccountProxy;
            _systemTerritory = systemTerritory;
            _device = device;
            UserSubscriptions = userSubscriptions;
        }

        public event Action<IAccountInfo> UserAccountUpdated;

        public event Action UserTerritoryChanged;

        public AccountState AccountState
        {
            get { return _accountState; }
        }

        public IUserSubscriptions UserSubscriptions { get; private set; }

        public bool IsInitialised { get; private set; }

        public string Id
        {
            get { return _stored != null ? _stored.UserId : null; }
        }

        public OAuthToken Token
        {
            get
            {
                if (_stored == null || string.IsNullOrEmpty(_stored.AccessToken))
                {
                    return null;
                }

                return new OAuthToken { BearerToken = _stored.AccessToken, RefreshToken = _stored.RefreshToken, Expiry = _stored.Expiry };
            }
        }

        /// <summary>
        /// The territory the service gave the account, else the system's region (lower case).
        /// </summary>
        public string Territory
        {
            get
            {
                var territory = _stored != null && !string.IsNullOrEmpty(_stored.Territory) ? _stored.Territory : _systemTerritory;
                return string.IsNullOrEmpty(territory) ? null : territory.ToLowerInvariant();
            }
        }

        public string Language
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }
        }

        private IMusicClient MusicClient
        {
            get { return _musicClient ?? (_musicClient = _musicClientFactory.Create()); }
        }

        /// <summary>
        /// Restores the stored account, or gets an anonymous one from the service.
        /// </summary>
        public async Task<bool> InitialiseAsync()
        {
            if (IsInitialised)
            {
                return true;
            }

            await _lock.WaitAsync();
            try
            {
                if (IsInitialised)
                {
                    return true;
                }

                _stored = await LoadAsync();
                if (_stored != null && !string.IsNullOrEmpty(_stored.UserId))
                {
                    SetState(_stored.IsSignedIn ? AccountState.FullAccount : AccountState.Anonymous);
                }
                else
                {
                    await CreateAnonymousAccountAsync();
                }

                IsInitialised = true;
                return true;
            }
            finally
            {
                _lock.Release();
            }
        }

        Task IAccount.InitialiseAsync()
        {
            return InitialiseAsync();
        }

        /// <summary>
        /// Brings the account to the state asked for: any working account, a signed-in user
        /// (signing in when needed; silently when asked), or signed out.
        /// </summary>
        public async Task<AuthResult> ToStateAsync(AccountStateRequirement stateRequirement)
        {
            await InitialiseAsync();
            switch (stateRequirement)
            {
                case AccountStateRequirement.MustBeNokiaUser:
                case AccountStateRequirement.SignIn:
                    return await SignInAsync(false);
                case AccountStateRequirement.SilentSignIn:
                    return await SignInAsync(true);
                case AccountStateRequirement.SignedOut:
                    return await SignOutAsync();
                default:
                    if (string.IsNullOrEmpty(Id))
                    {
                        await _lock.WaitAsync();
                        try
                        {
                            await CreateAnonymousAccountAsync();
                        }
                        finally
                        {
                            _lock.Release();
                        }
                    }

                    return new AuthResult(string.IsNullOrEmpty(Id) ? AuthStatus.Fail : AuthStatus.Ok);
            }
        }

        /// <summary>
        /// Signs out (when signed in) and starts again with a new anonymous account.
        /// </summary>
        public async Task ResetAsync()
        {
            await SignOutAsync();
        }

        private async Task<AuthResult> SignInAsync(bool silent)
        {
            if (_accountState == AccountState.FullAccount)
            {
                return new AuthResult(AuthStatus.Ok);
            }

            var result = await _clientAccountProxy.SignInAsync(silent);
            if (result != Nokia.Music.Features.Account.SignInStates.SignInResult.SignedIn || string.IsNullOrEmpty(_clientAccountProxy.Id))
            {
                Logger.Info(this, "Sign in {0}: {1}", silent ? "(silent)" : string.Empty, result);
                return new AuthResult(silent ? AuthStatus.Fail : AuthStatus.Cancelled);
            }

            var token = _clientAccountProxy.Token;
            _stored = new StoredAccount
            {
                UserId = _clientAccountProxy.Id,
                AccessToken = token != null ? token.BearerToken : null,
                RefreshToken = token != null ? token.RefreshToken : null,
                Expiry = token != null ? token.Expiry : DateTime.MinValue,
                Territory = string.IsNullOrEmpty(_clientAccountProxy.Territory) ? Territory : _clientAccountProxy.Territory,
                IsSignedIn = true
            };
            await SaveAsync();
            SetState(AccountState.FullAccount);
            RaiseUpdated();
            return new AuthResult(AuthStatus.Ok);
        }

        private async Task<AuthResult> SignOutAsync()
        {
            if (_accountState == AccountState.FullAccount)
            {
                bool signedOut = await _clientAccountProxy.SignOutAsync();
                if (!signedOut)
                {
                    return new AuthResult(AuthStatus.Cancelled);
                }
            }

            await _lock.WaitAsync();
            try
            {
                _stored = null;
                await CreateAnonymousAccountAsync();
            }
            finally
            {
                _lock.Release();
            }

            RaiseUpdated();
            return new AuthResult(AuthStatus.Ok);
        }

        /// <summary>
        /// Asks the service for an anonymous account for this device. Without an answer (no
        /// network, service down) the account stays without an id until the next request.
        /// </summary>
        private async Task CreateAnonymousAccountAsync()
        {
            try
            {
                var parameters = _clientAccountProxy.GetAnonAccountParams();
                var response = await MusicClient.GetAnonAccountAsync(Scope.ReadUserPlayHistory | Scope.WriteUserHistory | Scope.PlayMix, parameters);
                if (response == null || !response.Succeeded || response.Result == null)
                {
                    Logger.Warning(this, "No anonymous account: {0}", response != null ? response.StatusCode.ToString() : "no response");
                    SetState(AccountState.None);
                    return;
                }

                string oldTerritory = Territory;
                var token = response.Result;
                _stored = new StoredAccount
                {
                    UserId = token.UserId.ToString(),
                    AccessToken = token.AccessToken,
                    RefreshToken = token.RefreshToken,
                    Expiry = token.ExpiresUtc,
                    Territory = token.Territory,
                    IsSignedIn = false
                };
                await SaveAsync();
                SetState(AccountState.Anonymous);
                if (!string.Equals(oldTerritory, Territory, StringComparison.OrdinalIgnoreCase))
                {
                    var handler = UserTerritoryChanged;
                    if (handler != null)
                    {
                        handler();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Warning(this, "No anonymous account: {0}", e.Message);
                SetState(AccountState.None);
            }
        }

        private void SetState(AccountState state)
        {
            _accountState = state;
            Logger.Info(this, "Account: {0} {1}", state, Id);
        }

        private void RaiseUpdated()
        {
            var handler = UserAccountUpdated;
            if (handler != null)
            {
                handler(this);
            }
        }

        private async Task<StoredAccount> LoadAsync()
        {
            try
            {
                var text = await _serialiser.LoadAsync<string>(StoreFileName);
                return string.IsNullOrEmpty(text) ? null : JsonConvert.DeserializeObject<StoredAccount>(text);
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Stored account not read: {0}", e.Message);
                return null;
            }
        }

        private async Task SaveAsync()
        {
            try
            {
                await _serialiser.SaveAsync(StoreFileName, JsonConvert.SerializeObject(_stored));
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Account not stored: {0}", e.Message);
            }
        }

        /// <summary>
        /// What is stored of the account between runs.
        /// </summary>
        private sealed class StoredAccount
        {
            public string UserId { get; set; }

            public string AccessToken { get; set; }

            public string RefreshToken { get; set; }

            public DateTime Expiry { get; set; }

            public string Territory { get; set; }

            public bool IsSignedIn { get; set; }
        }
    }
}
