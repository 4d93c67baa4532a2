/*
 * Creates the four sign-in states and wires each one with the same shared services plus the
 * account it acts on. Each Build method maps an account state to a concrete class: anonymous,
 * cached user, SSO signed-in, and signed out. The states take their dependencies through settable
 * properties, so InitialiseState is what makes a new state usable.
 */
using System;

using GarvaTo.Features.Account.Anon;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using Nokia.Music.Types;
using Nokia.Music;

namespace GarvaTo.Features.Account.SignInStates.Builder
{
    public sealed class SignInStateBuilder : ISignInStateBuilder
    {
        /// <summary>
        /// Shared by every state this builder creates; the same instances go to each state.
        /// </summary>
        private readonly IAnonAccountModel _anonAccountModel;
        private readonly IAuthenticationEngine _authenticationEngine;
        private readonly IDeviceDetails _deviceDetails;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly IMusicClient _musicClient;
        private readonly IUserConfig _userConfig;
        private readonly IClientSettings _clientSettings;
        private readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// Stored without null checks, so a missing service only surfaces when a state uses it.
        /// </summary>
        public SignInStateBuilder(IMusicClient musicClient,
                                  IAnonAccountModel anonAccountModel,
                                  IAuthenticationEngine authenticationEngine,
                                  IDeviceDetails deviceDetails,
                                  ICurrentStoreConfiguration storeConfiguration,
                                  IUserConfig userConfig,
                                  IClientSettings clientSettings, 
                                  IApplicationSettings applicationSettings)
        {
            _musicClient = musicClient;
            _anonAccountModel = anonAccountModel;
            _authenticationEngine = authenticationEngine;
            _deviceDetails = deviceDetails;
            _storeConfiguration = storeConfiguration;
            _userConfig = userConfig;
            _clientSettings = clientSettings;
            _applicationSettings = applicationSettings;
        }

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

        /// <summary>
        /// Signed-out maps to NullSignInState, whose AccountState is None.
        /// </summary>
        public ISignInState BuildSignedOutState(ISetAccount account)
        {
            return InitialiseState(account, new NullSignInState());
        }

        /// <summary>
        /// Rejects a null account or state, fills all nine dependency properties, and returns the
        /// same instance it was given.
        /// </summary>
        private ISignInState InitialiseState(ISetAccount account, BaseSignInState state)
        {
            if (account == null)
            {
                throw new ArgumentNullException("account");
            }
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            state.MusicClient = _musicClient;
            state.Account = account;
            state.AuthenticationEngine = _authenticationEngine;
            state.AnonAccountModel = _anonAccountModel;
            state.DeviceDetails = _deviceDetails;
            state.StoreConfiguration = _storeConfiguration;
            state.UserConfig = _userConfig;
            state.ClientSettings = _clientSettings;
            state.ApplicationSettings = _applicationSettings;

            return state;
        }
    }
}
