using System;
using System.Collections.Generic;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Interface;
using Nokia.Service.Media;
using Nokia.Utilities;
using Nokia.Utilities.Network;
using Nokia.Utilities.Serialisation;
using Nokia.Media.MusicClient.DependencyInjection;

namespace Nokia.Media.MusicClient.Models.Environment
{
    /// <summary>
    /// Wraps the account sign-in SDK: initialises it once, forwards its sign-in, sign-out and token
    /// events, and syncs server time.
    /// </summary>
    [CoverageExclude]
    public sealed class NokiaAccountProxy : INokiaAccountProxy
    {
        private static string oAuth2Token;

	    private readonly object _noaInitialisation = new object();
        private readonly INoaInterface noaInterface;
        private readonly INokiaAccountSettings nokiaAccountSettings;
        private bool isInitialised;
        private bool serverTimeSynched;

        /// <summary>
        /// Initializes a new instance of the <see cref="NokiaAccountProxy" /> class.
        /// </summary>
        /// <param name="nokiaAccountSettings">The account settings.</param>
        /// <param name="noaInterface">The noa interface.</param>
        public NokiaAccountProxy(INokiaAccountSettings nokiaAccountSettings, INoaInterface noaInterface)
        {
            this.nokiaAccountSettings = nokiaAccountSettings;
            this.noaInterface = noaInterface;
            this.noaInterface.TokenStateChangeEvent += this.TokenStateChanged;
            // The SDK events are forwarded to this class's events, so subscribers never attach to
            // the SDK directly.
            this.noaInterface.SignInResponseEvent += (ErrorStatus error, IAccount account) =>
            {
                if (SigningIn != null)
                {
                    SigningIn(error);
                }
            };
            this.noaInterface.SignOutResponseEvent += (ErrorStatus error) =>
            {
                if (SigningOut != null)
                {
                    SigningOut();
                }
            };
        }


        /// <summary>
        /// Occurs when [signing in].
        /// </summary>
        public event ErrorStatusDelegate SigningIn;

        /// <summary>
        /// Occurs when [signing out].
        /// </summary>
        public event VoidDelegate SigningOut;

        /// <summary>
        /// Occurs when token expired.
        /// </summary>
        public event EventHandler TokenExpired;

		/// <summary>
		/// Gets or sets the client music logger.
		/// </summary>
		/// <value>
		/// The client music logger.
		/// </value>
		[Inject]
		public IMusicClientLogger ClientLogger { protected get; set; }

        /// <summary>
        /// Gets or sets the HTTP web request factory.
        /// </summary>
        /// <value>
        /// The HTTP web request factory.
        /// </value>
        [Inject]
        public IHttpWebRequestFactory HttpWebRequestFactory { private get; set; }
        
		/// <summary>
		/// Gets or sets the serialiser.
		/// </summary>
		/// <value>
		/// The serialiser.
		/// </value>
		[Inject]
		public ISerialiser Serialiser { private get; set; }

		/// <summary>
		/// Gets the consumer secret.
		/// </summary>
		/// <value>
		/// The consumer secret.
		/// </value>
        public string ConsumerSecret
        {
            get { return this.nokiaAccountSettings.ConsumerSecret; }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public Guid Id
        {
            get
            {
                Guid id;
                
                var account = this.noaInterface.Account;

                if ((account != null) && Guid.TryParse(account.AccountId, out id))
                {
                    return id;
                }
                
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has account.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is account present; otherwise, <c>false</c>.
        /// </value>
        public bool IsAccountPresent
        {
            get
            {
                var account = this.noaInterface.Account;

                if (account != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is authenticated.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is authenticated; otherwise, <c>false</c>.
        /// </value>
        public bool IsAuthenticatedSession
        {
            get
            {
                try
                {
                    // The SDK is called only after initialisation; its exceptions are logged and
                    // reported as not authenticated.
                    return isInitialised && this.noaInterface.IsSignedIn();
                }
                catch (InvalidOperationException e)
                {
                    ClientLogger.LogAsync(e, ClientLogCategory.Error);
                    return false;
                }
                catch (Nokia.Dormevo.Sdk.Interface.DormeVoInvalidAuthenticationSessionException ex)
                {
                    ClientLogger.LogAsync(ex, ClientLogCategory.Error);
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is logged in and authenticated.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is logged in; otherwise, <c>false</c>.
        /// </value>
        public bool IsSignedIn
        {
            // Unlike IsAuthenticatedSession, exceptions from the SDK are not caught here.
            get { return isInitialised && this.noaInterface.IsSignedIn(); }
        }

        /// <summary>
        /// Gets the o auth2 token.
        /// </summary>
        /// <value>
        /// The o auth2 token.
        /// </value>
        public string OAuth2Token
        {
            get { return this.noaInterface.Account != null ? this.noaInterface.Account.SecondaryToken : null; }
        }

        /// <summary>
        /// Gets or sets the server UTC time.
        /// </summary>
        /// <value>
        /// The server UTC time.
        /// </value>
        public System.DateTime ServerUtcTime
        {
            get { return this.noaInterface.ServerUtcTime; }
            set
            {
                this.noaInterface.ServerUtcTime = value;
                // After the first successful set, EnsureServerTimeSynched sends no further
                // requests.
                serverTimeSynched = true;
            }
        }

        /// <summary>
        /// Gets the territory.
        /// </summary>
        /// <value>
        /// The territory.
        /// </value>
        public string Territory
        {
            get
            {
                var account = this.noaInterface.Account;

                return account != null ? account.Country : null;
            }
        }

        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName
        {
            get
            {
                string userName = null;
                var account = this.noaInterface.Account;

                if (account != null)
                {
                    userName = !string.IsNullOrEmpty(account.UserName) ? account.UserName : account.EmailAddress;
                }

                return userName;
            }
        }

        /// <summary>
        /// Ensures the server time synched.
        /// </summary>
        /// <param name="callback">The callback method to use once the server time is synched.</param>
        public void EnsureServerTimeSynched(Action callback)
        {
            // A HEAD request is enough because only the response headers are read for the server
            // time.
            if (this.serverTimeSynched == false)
            {
                var request = this.HttpWebRequestFactory.Create();
                request.Method = "HEAD";

                // The order matters: SyncServerTimeCompleted reads the request at index 0 and the
                // callback at index 1.
                var parameters = new List<object> { request, callback };
                
                request.BeginGetResponse(new Uri(this.nokiaAccountSettings.Realm), this.SyncServerTimeCompleted, parameters);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public void Initialise(bool forceInitialisation = false)
        {
            this.DoInitialisation(forceInitialisation);
            // Passing null means no callback when the sync finishes.
            this.EnsureServerTimeSynched(null);
        }

        /// <summary>
        /// Launches the sign in UI.
        /// </summary>
        public void LaunchSignInUi()
        {
            this.noaInterface.LaunchUI(NoAUIType.UISignIn);
        }

        /// <summary>
        /// Signs in.
        /// </summary>
        public void SignIn()
        {
            try
            {
                this.noaInterface.SignIn(false);
            }
            catch
            {
                // Any SDK exception is reported to subscribers as an invalid session instead of
                // being thrown.
                var handler = this.SigningIn;

                if (handler != null)
                {
                    handler(ErrorStatus.E_UNKNOWN_ERROR);
                }
            }
        }

        /// <summary>
        /// Signs in with credentials test only.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        public void SignInWithCredentialsTestOnly(string username, string password)
        {
            if(!this.isInitialised)
            {
                this.Initialise();
            }

            this.noaInterface.SignInWithCredentialsTestOnly(username, password);
        }

        /// <summary>
        /// Signs out.
        /// </summary>
        public void SignOut()
        {
            this.noaInterface.SignOut();
        }

        private void DoInitialisation(bool forceInitialisation = false)
        {
            ServerUrl serverUrl;

            lock (_noaInitialisation)
            {
                // The lock makes concurrent calls initialise at most once unless forced.
                if (!forceInitialisation && isInitialised)
                {
                    return;
                }

                try
                {
                    // The environment setting is mapped to a ServerUrl member named "Server" plus
                    // that value.
                    serverUrl = EnumExtensions.Parse<ServerUrl>("Server" + this.nokiaAccountSettings.Environment);
                    this.noaInterface.Initialize(
                        nokiaAccountSettings.ConsumerKey,
                        nokiaAccountSettings.ConsumerSecret,
                        serverUrl,
                        nokiaAccountSettings.NoaServiceId,
                        new Dictionary<string, string>());
                    // If initialisation throws InvalidOperationException, isInitialised stays
                    // false and the next call tries again.
                    isInitialised = true;
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        /// <summary>
        /// Syncs the server time completed.
        /// </summary>
        /// <param name="result">The result.</param>
        private void SyncServerTimeCompleted(IAsyncResult result)
        {
            var parameters = result.AsyncState as List<object>;

            if (parameters != null)
            {
                var request = parameters[0] as IHttpWebRequest;

                if (request != null)
                {
                    var response = request.EndGetResponse(result) as IHttpWebResponse;

                    if ((response != null) && (response.StatusCode == System.Net.HttpStatusCode.OK))
                    {
                        // The callback runs only when a 200 response carries a server time;
                        // otherwise it is never called and serverTimeSynched stays false, so the
                        // next call retries.
                        DateTime? utcTime = response.ExtractUtcServerTime();

                        if (utcTime.HasValue)
                        {
                            this.ServerUtcTime = utcTime.Value;

                            var callback = parameters[1] as Action;

                            if (callback != null)
                            {
                                callback();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the TokenStateChangeEvent event of the NoaInterface control.
        /// </summary>
        /// <param name="state">The state.</param>
        private void TokenStateChanged(TokenState state)
        {
            // An expired token is handled as a sign-out first and then raised as TokenExpired.
            if (state == TokenState.Expired)
            {
                if (this.SigningOut != null)
                {
                    this.SigningOut();
                }

                if (this.TokenExpired != null)
                {
                    this.TokenExpired(this, null);
                }
            }
        }
    }
}
