using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Authentication;
using Nokia.Music.Features.Account.SignInStates;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.PhoneAccounts
{
    /// <summary>
    /// The feature layer's sign-in engine on the phone: signing in is the phone's single sign-on (the sign-in
    /// manager, through the account SDK), so each call goes to the client account proxy.
    /// </summary>
    public sealed class ClientProxyAuthenticationEngine : IAuthenticationEngine
    {
        private readonly IClientAccountProxy _proxy;

        public ClientProxyAuthenticationEngine(IClientAccountProxy proxy)
        {
            if (proxy == null)
            {
                throw new ArgumentNullException("proxy");
            }

            _proxy = proxy;
        }

        public event Action AuthenticationStarting;

        public event Action<AuthStatus> AuthenticationFinished;

        public string Id
        {
            get { return _proxy.Id; }
        }

        public string Territory
        {
            get { return _proxy.Territory; }
        }

        public OAuthToken Token
        {
            get { return _proxy.Token; }
        }

        /// <summary>Where a web sign-in would start; the phone signs in through the account SDK's own screens.</summary>
        public AuthenticationStartPoint WebFlowStartPoint { private get; set; }

        public async Task<AuthResult> AuthenticateAsync(bool silent)
        {
            var starting = this.AuthenticationStarting;
            if (starting != null)
            {
                starting();
            }

            SignInResult result = await _proxy.SignInAsync(silent).ConfigureAwait(false);
            var status = ToStatus(result);
            var finished = this.AuthenticationFinished;
            if (finished != null)
            {
                finished(status);
            }

            return new AuthResult(status, status == AuthStatus.Ok ? null : result.ToString());
        }

        public async Task<AuthResult> CheckTokenRefreshAsync()
        {
            TokenRefreshResult result = await _proxy.CheckTokenRefresh().ConfigureAwait(false);
            return new AuthResult(result == TokenRefreshResult.Failed ? AuthStatus.Fail : AuthStatus.Ok);
        }

        public async Task<AuthResult> SignOutAsync()
        {
            bool signedOut = await _proxy.SignOutAsync().ConfigureAwait(false);
            return new AuthResult(signedOut ? AuthStatus.Ok : AuthStatus.Fail);
        }

        private static AuthStatus ToStatus(SignInResult result)
        {
            switch (result)
            {
                case SignInResult.SignedIn:
                    return AuthStatus.Ok;
                case SignInResult.SignedOut:
                    return AuthStatus.Cancelled;
                default:
                    return AuthStatus.Fail;
            }
        }
    }
}
