/*
 * Builds the four sign-in states: anonymous, cached user, SSO signed-in and signed-out. It creates
 * a new state object on each call and wires it, through property assignment, to the one shared set
 * of services held by the builder and to the given account. States therefore share these services
 * but not their own fields.
 */
using System;
using Nokia.Music.Features.Account.Anon;
using Nokia.Music.Features.Account.Authentication;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Environment;

namespace Nokia.Music.Features.Account.SignInStates.Builder
{
    public sealed class SignInStateBuilder : ISignInStateBuilder
    {
        private readonly IAnonAccountModel _anonAccountModel;
        private readonly IAuthenticationEngine _authenticationEngine;
        private readonly IDeviceDetails _deviceDetails;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly IMusicClient _musicClient;
        private readonly IUserSubscriptions _userSubscriptions;
        private readonly IUserConfig _userConfig;

        /// <summary>
        /// The services are stored without null checks, so a null service only shows up when a
        /// state later uses it.
        /// </summary>
        public SignInStateBuilder(IMusicClient musicClient, IAnonAccountModel anonAccountModel, IAuthenticationEngine authenticationEngine, IUserSubscriptions userSubscriptions, IDeviceDetails deviceDetails, ICurrentStoreConfiguration storeConfiguration, IUserConfig userConfig)
        {
            _musicClient = musicClient;
            _anonAccountModel = anonAccountModel;
            _authenticationEngine = authenticationEngine;
            _userSubscriptions = userSubscriptions;
            _deviceDetails = deviceDetails;
            _storeConfiguration = storeConfiguration;
            _userConfig = userConfig;
        }

        /// <summary>
        /// Each call returns a fresh instance, so per-state data such as the anon snapshot is never
        /// carried between builds.
        /// </summary>
        public ISignInState BuildAnonState(ISetAccount account)
        {
            return InitialiseState(account, new AnonSignInState());
        }

        public ISignInState BuildCachedUserState(ISetAccount account)
        {
            return InitialiseState(account, new CachedUserSignInState());
        }

        public ISignInState BuildSignedInState(ISetAccount account)
        {
            return InitialiseState(account, new SsoSignInState());
        }

        public ISignInState BuildSignedOutState(ISetAccount account)
        {
            return InitialiseState(account, new NullSignInState());
        }

        private ISignInState InitialiseState(ISetAccount account, BaseSignInState state)
        {
            // A null account throws before any property is assigned, so no half-wired state is
            // ever returned.
            if (account == null)
            {
                throw new ArgumentNullException("account");
            }

            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            // States reach their services only through these properties, for example
            // AnonSignInState uses MusicClient, AnonAccountModel and DeviceDetails. Any property
            // not assigned here is still null when a state uses it.
            state.MusicClient = _musicClient;
            state.Account = account;
            state.AuthenticationEngine = _authenticationEngine;
            state.AnonAccountModel = _anonAccountModel;
            state.UserSubscriptions = _userSubscriptions;
            state.DeviceDetails = _deviceDetails;
            state.StoreConfiguration = _storeConfiguration;
            state.UserConfig = _userConfig;

            return state;
        }
    }
}
