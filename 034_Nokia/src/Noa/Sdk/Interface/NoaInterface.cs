using System;
using System.Collections.Generic;
using System.Windows;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Noa.Sdk.Data.SerializationClasses;
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.Interface
{
    using System.Threading.Tasks;
    using System.Linq;
    using Nokia.Dormevo.Sdk.Interface;

    public class NoaInterface : INoaInterface
    {
        private bool isSignOutInProcess;
        private bool isSigninInProcess;
        private bool isInitialized;

        /// <summary>
        /// The order of this array must match the numeric values of ServerUrl, because Initialize
        /// indexes it with (int)url. Reordering either one silently points the SDK at a different
        /// server.
        /// </summary>
        private readonly string[] serverUrls = new[]
                                                   {
                                                       "https://account.example/", "https://staging-account.example/", "https://test-a.example/", "https://test-b.example/"
                                                   };

        private ResponseTimeCalculator _responseTimeCalculator = null;
        public NoaInterface()
        {
            _responseTimeCalculator = new ResponseTimeCalculator();

            //initialize NAC details.
            Task.Run(() =>
            {
                NacLogger.InitializeNokiaAnalytics();
                NacLogger.StartSession();
            });
        }
        /// <summary>
        /// This is an optional API, can be skipped if POST sign-out notification to server 
        /// is not needed.
        /// </summary>
         string INoaInterface.PostSignOutNotificationUrl
        {
            get
            {
                // The URL is loaded lazily from the store on first read and then cached in
                // ClientConfig.
                if (string.IsNullOrEmpty(ClientConfig.SignOutNotificationUrl))
                {
                    ClientConfig.SignOutNotificationUrl = NoaEngine.Instance.FetchSignoutNotificationUrlFromStore();
                }
                NacLogger.Log("api_psnu", null);
                return ClientConfig.SignOutNotificationUrl;
            }
            set
            {
                NacLogger.Log("api_psnu", null);
                if (IsNoaInitialized())
                {                    
                    Uri uriResult = null;
                    try
                    {

                        // new Uri throws UriFormatException on malformed input. That exception and
                        // the non-https case below both surface as the same "Invalid URL input"
                        // message. A null value throws ArgumentNullException, which is not caught
                        // here.
                        if ((uriResult = new Uri(value)) != null)
                        {
                            //Only https allowed
                            if (value.Contains(@"https"))
                            {
                                ClientConfig.SignOutNotificationUrl = value;
                                // The new URL is stored in ClientConfig before it is persisted, so
                                // it stays in effect for this session even if a disk exception is
                                // thrown below.
                                var errorData = NoaEngine.Instance.UpdateSignoutNotificationUrlStore(false);
                                if (null != errorData && errorData.IsIOError())
                                {
                                    if (errorData.ErrorCode == "Device out of memory")
                                        throw new DormevoInsufficientDiskSpaceException();
                                    if (errorData.ErrorCode == "Disc access denied")
                                        throw new DormevoDiskAccessDeniedException();
                                    if (errorData.ErrorCode == "Disc general error")
                                        throw new DormeVoGenericDiskIOException();
                                }
                            }
                            else
                            {
                                throw new UriFormatException("Invalid URL input");
                            }
                        }
                    }
                    catch (UriFormatException)
                    {
                        throw new UriFormatException("Invalid URL input");
                    }
                }
                else
                {
                    throw new InvalidOperationException("NoA SDK not initialized.");
                }
            }
        }

        /// <summary>
        /// Initializes the NoA SDK client. Should be executed before any other API.
        /// </summary>
        /// <param name="consumerkey">
        /// The consumer key which identifies a service provider to NoA.
        /// NoA requires self-registration of consumer key/secret pair with NAQ.
        /// </param>         
        /// <param name="consumersecret">
        /// The consumer secret which identifies a service provider to NoA.
        /// NoA requires self-registration of consumer key/secret pair with NAQ.
        /// </param>        
        /// <param name="url">
        /// The enum url : The server url which will be used for communication. Values can be ServerProduction and ServerStaging.
        /// </param>
        /// <param name="servicename">
        /// Application's service name. It will be displayed during sign-in.
        /// </param>
        /// <param name="connectiondetail">
        /// Connection details of the application, e.g. the token type.
        /// </param>
        void INoaInterface.Initialize(string consumerkey, string consumersecret, ServerUrl url, string servicename,
                                      Dictionary<string, string> connectiondetail)
        {

            Dictionary<string, string> logDetails = new Dictionary<string, string>();
            logDetails.Add("api_init_ck", consumerkey);

            if (IsNoaInitialized())
            {
                throw new InvalidOperationException("NoA SDK is already initialized.");
            }

            if (!this.isInitialized)
            {
                string tempConsumerKey = consumerkey;
                ClientConfig.ConsumerKey = tempConsumerKey;
                VerifyStringArgument(tempConsumerKey, "Consumer Key");

                string tempConsumerSecret = consumersecret;
                ClientConfig.ConsumerSecret = tempConsumerSecret;
                VerifyStringArgument(tempConsumerSecret, "Consumer Secret");

                string tempServiceName = servicename;
                ClientConfig.SerivceName = tempServiceName;
                VerifyStringArgument(tempServiceName, "Service Name");

                if (url == ServerUrl.ServerProduction || url == ServerUrl.ServerStaging || url == ServerUrl.ServerTestEfsun || url == ServerUrl.ServerTestNabbi)
                {
                    // API calls use the base address plus the REST path. Provisioning uses the
                    // bare base address.
                    ClientConfig.ServerUrl = ClientConfig.ServerAddress(serverUrls[(int)url]) + Constants.RestUrl;
                    Constants.ProvisioningServerUrl = ClientConfig.ServerAddress(serverUrls[(int)url]);
                }

                else
                {
                    throw new ArgumentException("Invalid Server URL.");
                }

                ClientConfig.ConnectionDetail = connectiondetail;
                // Only the exact value "OAUTH2.0" under "TOKENTYPE" selects OAuth 2.0. A missing
                // key or any other value falls back to OAuth 1.0.
                if (ClientConfig.ConnectionDetail.ContainsKey("TOKENTYPE") && ClientConfig.ConnectionDetail["TOKENTYPE"] == "OAUTH2.0")
                {
                    ClientConfig.TokenType = TokenType.OAUTH20;
                    logDetails.Add("api_init_tt", "2");
                }
                else
                {
                    ClientConfig.TokenType = TokenType.OAUTH10;
                    logDetails.Add("api_init_tt", "1");
                }

                NacLogger.Log("api_init", logDetails);

                // Initializing the store can fail on disk I/O. Only the three known error codes
                // are turned into exceptions; any other code lets initialization continue.
                var storeError = NoaEngine.Instance.UpdateSignoutNotificationUrlStore(true);
                if (null != storeError && storeError.IsIOError())
                {
                    if (storeError.ErrorCode == "Device out of memory")
                        throw new DormevoInsufficientDiskSpaceException();
                    if (storeError.ErrorCode == "Disc access denied")
                        throw new DormevoDiskAccessDeniedException();
                    if (storeError.ErrorCode == "Disc general error")
                        throw new DormeVoGenericDiskIOException();
                }

                // Set only now that the arguments are verified and the store is ready, so an
                // Initialize that threw is retried in full, handlers included.
                isInitialized = true;
                NoaEngine.Instance.LogInCompleted += (errorData, account) =>
                                                      {
                                                          // The in-process flag is cleared before the
                                                          // subscriber check, so a completion with no listener
                                                          // still unblocks the next SignIn, SignOut or
                                                          // LaunchUI call.
                                                          this.isSigninInProcess = false;
                                                          if (null != SignInResponseEvent)
                                                          {
                                                              // A null errorData means success. Any other value is
                                                              // mapped to the client-facing ErrorStatus.
                                                              ErrorStatus error = (null == errorData) ? ErrorStatus.E_OK : errorData.ClientErrorCode();
                                                              if (error == ErrorStatus.E_OK)
                                                              {
                                                                 
                                                                  NacLogger.Log("api_sis", null);
                                                              }
                                                              else
                                                              {
                                                                  // On failure the account is replaced with null, so
                                                                  // subscribers never receive an account alongside an
                                                                  // error code.
                                                                  account = null;
                                                                  var loginLogDetails = new Dictionary<string, string>();
                                                                  loginLogDetails.Add("api_sif_err", error.ToString());
                                                                  NacLogger.Log("api_sif", loginLogDetails);
                                                              }
                                                              // The elapsed time is read before the event is
                                                              // raised, so time spent in subscriber code is not
                                                              // counted in the sign-in timing.
                                                              var timeDiffSignIn = _responseTimeCalculator.GetTimeDifference(ResponseTimeCalculator.ApiType.SignIn);
                                                              SignInResponseEvent(error, account);
                                                              Logger.Log(
                                                                  this,
                                                                  "Finish : Signin : " + error);
                                                             
                                                                  NacLogger.Log("api_notsi", null);
                                                                  Dictionary<string, string> details = new Dictionary<string, string>();
                                                                  details.Add("api_tmsi_time", timeDiffSignIn);
                                                                  NacLogger.Log("api_tmsi", details);                                                                 

                                                          }
                                                      };
                NoaEngine.Instance.SignOutCompleted += errorData =>
                                                         {
                                                             // This mirrors the sign-in handler: the flag is
                                                             // cleared whether or not anyone listens, so a later
                                                             // operation is not rejected as already in process.
                                                             this.isSignOutInProcess = false;
                                                             if (null != SignOutResponseEvent)
                                                             {
                                                                 ErrorStatus error = (null == errorData) ? ErrorStatus.E_OK : errorData.ClientErrorCode();
                                                                 var timeDiffSignOut = _responseTimeCalculator.GetTimeDifference(ResponseTimeCalculator.ApiType.SignOut);
                                                                 SignOutResponseEvent(error);

                                                                 
                                                                 NacLogger.Log("api_notso", null);
                                                                 Dictionary<string, string> details = new Dictionary<string, string>();
                                                                 details.Add("api_tmso_time", timeDiffSignOut);
                                                                 NacLogger.Log("api_tmso", details);
                                                             }
                                                         };
                NoaEngine.Instance.TosUrlRetreivalCompleted += (errorData, tosUrls) =>
                {
                    if (null != RetrieveNokiaUrlsResponseEvent)
                    {
                                                                    ErrorStatus error = (null == errorData) ? ErrorStatus.E_OK : errorData.ClientErrorCode();
                                                                    var timeDiffRetrieve = _responseTimeCalculator.GetTimeDifference(ResponseTimeCalculator.ApiType.RetrieveNokiaUrls);
                                                                    RetrieveNokiaUrlsResponseEvent(error, tosUrls);
                        
                        NacLogger.Log("api_rnue", null);
                        Dictionary<string, string> details = new Dictionary<string, string>();
                        details.Add("api_tmrn_time", timeDiffRetrieve);
                        NacLogger.Log("api_tmrn", details);
                    }
                };
                NoaEngine.Instance.TokenStateUpdated += (errorData, account) =>
                {
                    if (null != TokenStateChangeEvent)
                    {
                        // Any error reported with a token update is treated as the token being
                        // removed. Only a null error counts as Updated.
                        TokenState tokenState = (null == errorData) ? TokenState.Updated : TokenState.Removed;
                        TokenStateChangeEvent(tokenState);

                        NacLogger.Log("api_notts", null);
                    }
                };
                // This path also ends a sign-in attempt, so it clears the same flag as
                // LogInCompleted.
                NoaEngine.Instance.PreAccountRetreivalCompleted += (errorData, account) =>
                                                                   {
                                                                       this.isSigninInProcess = false;
                                                                       if (null != SignInResponseEvent)
                                                                       {
                                                                           // This path always reports failure. A null errorData
                                                                           // still yields E_NOT_SIGNED_IN, and only
                                                                           // E_S_NETWORK_UNAVAILABLE is passed through
                                                                           // unchanged. Every other error is collapsed to
                                                                           // E_NOT_SIGNED_IN so callers can tell "offline"
                                                                           // apart from "no account".
                                                                           ErrorStatus error = ErrorStatus.E_NOT_SIGNED_IN;
                                                                           if (null != errorData)
                                                                           {
                                                                               error = errorData.ClientErrorCode();
                                                                               if (error != ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                                                                               {
                                                                                   error = ErrorStatus.E_NOT_SIGNED_IN;
                                                                               }
                                                                           }

                                                                           SignInResponseEvent(error, null);
                                                                       }
                                                                   };


                //End of pre-acc data retreival

                //Profile-Info Data retrieval
                NoaEngine.Instance.ProfileInfoRetrievalCompleted += (error) =>
                                                                  {
                                                                      if (null != UserProfileInfoUpdated)
                                                                      {
                                                                          // Profile completion is timed against the SignIn
                                                                          // request time, so this measures time from the
                                                                          // sign-in (or LaunchUI) request until profile data
                                                                          // arrives.
                                                                          var timeDiffSignIn = _responseTimeCalculator.GetTimeDifference(ResponseTimeCalculator.ApiType.SignIn);
                                                                          UserProfileInfoUpdated();

                                                                          NacLogger.Log("api_notpr", null);
                                                                          Dictionary<string, string> details = new Dictionary<string, string>();
                                                                          details.Add("api_tmpr_time", timeDiffSignIn);
                                                                          NacLogger.Log("api_tmpr", details);
                                                                      }
                                                                  };
                //End of Profile-Info data retrieval
            }
            // This runs on every Initialize call, including the branch where handler wiring was
            // skipped.
            NoaEngine.Instance.Initialize();
            // Provisioning data is read later on the UI thread, so it may not be loaded yet when
            // Initialize returns.
            CheckProvisioningData();

        }

        /// <summary>
        /// Perform sign-in for user using NoA.
        /// </summary>
        /// <param name="invalidateToken"> Usually true to invalidate the already obtained account token and user is forced to login. If invalidateToken = false and valid account token is already there then account info is returned.
        /// </param>
        void INoaInterface.SignIn(bool invalidateToken)
        {
            //Initialise  Response time
            _responseTimeCalculator.SetRequestTime(ResponseTimeCalculator.ApiType.SignIn);
            if (invalidateToken)
            {
                NacLogger.Log("api_sift", null);
            }

            Logger.Log(this, "Start : Use case : Client called Signin");
            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("NoA SDK not initialized.");
            }

            // Only one sign-in or sign-out may run at a time. The flags are cleared only by the
            // engine's completion handlers, so a request that never completes keeps blocking both
            // operations.
            if (this.isSignOutInProcess || this.isSigninInProcess)
            {
                throw new InvalidOperationException("Cannot perform operation.");
            }
            this.isSigninInProcess = true;
            NoaEngine.Instance.SignIn(invalidateToken);
        }

        /// <summary>
        /// Returns true if a valid account is available. Otherwise, false is returned. 
        /// This is only true when the account has signed in along with valid account and token secrets 
        /// and token type
        /// </summary>
        bool INoaInterface.IsSignedIn()
        {
            NacLogger.Log("api_isgn", null);
            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("NoA SDK not initialized.");
            }
            if (NoaEngine.Instance.IsValidTokenAvailableInSharedStore())
            {
                // Signed-in requires both a valid token in the shared store and a valid local
                // session. Either one alone returns false.
                return PersistentDataHandler.Instance.Session.HasValidSession();
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Performs sign-out for the user using NoA. Returns true once the sign-out has started; the result comes with SignOutResponseEvent.
        /// </summary>
        bool INoaInterface.SignOut()
        {
            //Signout-Request time
            _responseTimeCalculator.SetRequestTime(ResponseTimeCalculator.ApiType.SignOut);
            NacLogger.Log("api_so", null);
            // Sign-out requires a signed-in user name as well as initialization.
            if (!IsNoaInitialized() || string.IsNullOrEmpty(NoaEngine.Instance.SignedInUser))
            {
                throw new InvalidOperationException("NoA SDK is not initialized or User has not signed in.");
            }
            if (this.isSignOutInProcess || this.isSigninInProcess)
            {
                throw new InvalidOperationException("Cannot perform operation.");
            }

            this.isSignOutInProcess = true;
            NoaEngine.Instance.SignOut(true);
            return true;
        }

        /// <summary>
        /// Calculate HMAC-SHA1 hash of the base string using Consumer Secret
        /// and Account Token Secret. Returns the Base64Encoded Signature.
        /// </summary>
        /// <param name="basestring">
        /// Base String of HTTP Method, Url and parameters used for calculating HMAC-Sha1 Signature.
        /// </param>
        string INoaInterface.CreateSignature(string basestring)
        {
            NacLogger.Log("api_sign", null);
            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("NoA SDK not initialized.");
            }
            VerifyStringArgument(basestring, "Base string");

            // Without an account the token secret is empty, so the signature is keyed by the
            // consumer secret alone.
            string accTokenSecret = string.Empty;
            if (PersistentDataHandler.Instance.Session.Account != null)
            {
                accTokenSecret = PersistentDataHandler.Instance.Session.Account.TokenSecret;
            }

            string Signature = new OAuthHelper().GenerateSignature(basestring, ClientConfig.ConsumerSecret,
                                                                   accTokenSecret);
            return Signature;
        }


        /// <summary>
        /// Returns OAuth Header string for the given Url, Http method, 
        /// realm and user's OAuth token.
        /// OAuth Header returned here has Consumer key, secret, account token and account
        /// token secret (if authenticated), Http method, Url, realm and time stamp, Nonce 
        /// as per the OAuth protocol. This output can be used to make Http method call to authenticated websites.
        /// This API has to be called when Http method call to NoA is needed.
        /// </summary>
        /// <param name="baseUrl">Provides URL to which calling the Http method</param>
        /// <param name="httpMethod">Dictates what HTTP method is to be called, it could be POST, GET, PUT or DELETE</param>
        /// <param name="oauthrealm">Realm parameter for OAuth varies per website. This is what will be passed through.</param>
        /// <param name="useAccountToken">Whether token and account token secret (if authenticated) is to be used for OAuth header generation.</param>
        /// <param name="postVals">list of values of the query parameters which are to be included in the OAuth header</param>
        string INoaInterface.CreateOauthHeader(Uri baseUrl, HttpMethod httpMethod, string oauthrealm, bool useAccountToken, KeyValuePair<String, String>[] postVals)
        {
            NacLogger.Log("api_sign", null);
            var accToken = string.Empty;
            var accTokenSecret = string.Empty;

            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("NoA SDK not initialized.");
            }
            // OAuth headers are only built for OAuth 1.0 configurations. With OAuth 2.0 this API
            // is rejected.
            if (ClientConfig.TokenType == TokenType.OAUTH20)
            {
                throw new InvalidOperationException("Invalid access to API");
            }

            // This is a pure null check, so an empty realm is accepted and passed through.
            if (oauthrealm == null)
            {
                throw new ArgumentNullException("Oauth Realm parameter is Null");
            }

            // This check guarantees GetHttpMethod never returns null for the value passed below.
            if (httpMethod != HttpMethod.HttpOAuthDelete && httpMethod != HttpMethod.HttpOAuthGet
                && httpMethod != HttpMethod.HttpOAuthPost && httpMethod != HttpMethod.HttpOAuthPut)
            {
                throw new ArgumentException("Unsupported Http method passed.");
            }

            // Token and token secret are included only when the caller asks for them and an
            // account exists. Otherwise both stay empty and the header is consumer-only.
            if (PersistentDataHandler.Instance.Session.Account != null && useAccountToken)
            {
                accTokenSecret = PersistentDataHandler.Instance.Session.Account.TokenSecret;
                accToken = PersistentDataHandler.Instance.Session.Account.Token;
            }

            OAuthHelper helper = new OAuthHelper();

            // The timestamp is shifted by the server offset so that requests from a device with a
            // skewed clock still fall within the server's time window.
            return helper.GenerateOAuthHeader(baseUrl, ClientConfig.ConsumerKey, ClientConfig.ConsumerSecret, accToken, accTokenSecret, GetHttpMethod(httpMethod), helper.GenerateTimeStamp(ClientConfig.ServerTimeOffset), helper.GenerateNonce(), oauthrealm, postVals);

        }

        /// <summary>
        /// Gets the terms of use and privacy policy URLs and the user's consent status asynchronously. Device language and country defaults to server side
        /// default. Use the GetClientLanguage() and GetClientCountry() to specify the language and country explicitly.
        /// </summary>
        /// <param name="country">
        /// Optional, provide the country code of the user to localize the TOS and PP URLs.
        /// Should be device country (current active country) and not the SIM country.
        /// </param>
        /// <param name="language">
        /// Optional, provide the language code of the user to localize the TOS and PP URLs.
        ///  Use 2-letter codes e.g. en,it,id.http://www.oasis-open.org/cover/rfc3066a.html#unilat
        /// Should be device language (current active language) and not the SIM Language.
        /// </param>
        /// <param name="tosPPFormat">
        /// Optional,Retrieves TOS and PP urls in specified format .
        /// HTML: Retrieves ToS and PP urls with format=html.
        /// ANDROID: Retrieves ToS and PP urls with format=android.
        /// </param>
        void INoaInterface.RetrieveNokiaUrls(string country, string language, URLFormat tosPPFormat)
        {
            //Retrieve Nokia Url response time
            _responseTimeCalculator.SetRequestTime(ResponseTimeCalculator.ApiType.RetrieveNokiaUrls);
            NacLogger.Log("api_rnu", null);
            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("SDK not initialized.");
            }
            // Both country and language must be non-null and non-empty here, despite being
            // described as optional.
            VerifyStringArgument(country, "Country code");

            VerifyStringArgument(language, "Language");

            NoaEngine.Instance.RetrieveTermsAndPolicyUrl(country, language, tosPPFormat);
        }

        /// <summary>
        /// Launches full sign-in or sign-out or edit-profile application UI as per request. This is based on blocking call so please use with care.
        /// This API is supported only in Windows app and cannot be used with Silverlight app.
        /// </summary>
        /// <param name="uiType">
        /// Type of UI, it has to be either Edit-UI or Sign-in UI or Sign-out UI.
        /// </param>
        void INoaInterface.LaunchUI(NoAUIType uiType)
        {
            //Use sign-in response time
            _responseTimeCalculator.SetRequestTime(ResponseTimeCalculator.ApiType.SignIn);

            var logDetails = new Dictionary<string, string>();
            logDetails.Add("api_lu_option", uiType.ToString());
            NacLogger.Log("api_lu", logDetails);

            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("NOA SDK not initialized.");
            }

            // LaunchUI refuses to start while sign-in or sign-out is pending, but it does not set
            // either flag itself.
            if (this.isSignOutInProcess || this.isSigninInProcess)
            {
                throw new InvalidOperationException("Cannot perform operation.");
            }

            NoaEngine.Instance.LaunchUi(uiType);
        }

        /// <summary>
        /// Returns the timestamp (in UTC) of the last manual sign-in/sign-out in the UI.
        /// </summary>
        DateTime INoaInterface.LastManualSignInTimestamp()
        {
            NacLogger.Log("api_lmst", null);
            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("NoA SDK not initialized.");
            }
            return NoaEngine.Instance.LastManualSignInTimestamp();
        }

        /// <summary>
        /// This is a static API which is provided for trusted app so that server timestamp offset can be 
        /// set before first signin because NoA SDK computes and registers this as part of signin itself.
        /// The offset is calculated using an out-of-band communication with server  
        /// (such as API from trusted application itself to get UTC timestamp) and this should be 
        /// UTC representation of current timestamp. User local time changes will not affect the UTC.
        /// </summary>
        /// <param name="serverUtcTimestamp">
        /// UTC time retrieved out of band from server.
        /// </param>
        void INoaInterface.SetServerTimestamp(DateTime serverUtcTimestamp)
        {
            NacLogger.Log("api_toff", null);
            // The offset is server time minus local UTC. For example, a server time of 12:00:05
            // with a local time of 12:00:00 stores +5 s, and ServerUtcTime adds that back to the
            // current time.
            ClientConfig.ServerTimeOffset = (serverUtcTimestamp - System.DateTime.UtcNow);
        }


        /// <summary>
        /// Calculates and returns the server UTC time based on the offset set.
        /// System Timezone has no effect on this.
        /// </summary>
        DateTime INoaInterface.ServerUtcTime
        {
            get
            {
                // Both sides are UTC, so the device time zone and local clock display settings
                // have no effect.
                return DateTime.UtcNow + ClientConfig.ServerTimeOffset;
            }
            set
            {
                //Calculate difference from server
                ClientConfig.ServerTimeOffset = (value - System.DateTime.UtcNow);
            }
        }       

        void INoaInterface.Close()
        {
            NacLogger.Log("api_close", null);
            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("NoA SDK not initialized.First initialize and then try for close");
            }

            // The engine is shut down before the config is cleared. Once the consumer key is
            // emptied, IsNoaInitialized returns false for every API.
            NoaEngine.Instance.DeInitialize();
            ClientConfig.Empty();
            this.isInitialized = false;
        }

        /// <summary>
        /// Test API to authenticate a Nokia Account using userid and password.
        /// </summary>
        /// <param name="userId">
        /// Username of the Nokia Account to be logged in with.
        /// </param>
        /// <param name="password">
        /// Password of the Nokia Account.
        /// </param>
        void INoaInterface.SignInWithCredentialsTestOnly(string userId, string password)
        {
            if (!IsNoaInitialized())
            {
                throw new InvalidOperationException("NoA SDK not initialized.");
            }

            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("Invalid Argument(s)");
            }
            // This is a substring match against the production host, so any server URL containing
            // it is refused.
            if (ClientConfig.ServerUrl.Contains("https://account.example"))
            {
                throw new InvalidOperationException("This API doesn't work against production server.");
            }
            NoaEngine.Instance.SignIn(userId, password);
        }


        internal void VerifyStringArgument(string argument, string exceptionMessage)
        {
            // Null and empty are distinguished so callers get ArgumentNullException for null and
            // ArgumentException for "".
            if (argument == null)
            {
                throw new ArgumentNullException(exceptionMessage + " parameter is Null");
            }

            if (string.IsNullOrEmpty(argument))
            {
                throw new ArgumentException(exceptionMessage + " parameter is Empty");
            }
        }

        internal bool IsNoaInitialized()
        {
            // All three conditions must hold: credentials present, this instance initialized, and
            // the engine initialized. Clearing any one of them makes every guarded API throw.
            return (!string.IsNullOrEmpty(ClientConfig.ConsumerKey) && !string.IsNullOrEmpty(ClientConfig.ConsumerSecret)) &&
                   (this.isInitialized) && (NoaEngine.Instance.IsInitialized);
        }


        private String GetHttpMethod(HttpMethod method)
        {
            String stringMethod = null;
            // Methods outside these four cases leave the result null. The only caller validates
            // the method first.
            switch (method)
            {
                case HttpMethod.HttpOAuthPut:
                    stringMethod = "PUT";
                    break;

                case HttpMethod.HttpOAuthPost:
                    stringMethod = "POST";
                    break;

                case HttpMethod.HttpOAuthGet:
                    stringMethod = "GET";
                    break;

                case HttpMethod.HttpOAuthDelete:
                    stringMethod = "DELETE";
                    break;
            }

            return stringMethod;
        }

        /// <summary>
        /// Reads the provisioning data on the UI thread.
        /// </summary>
        private void CheckProvisioningData()
        {

            // BeginInvoke queues the read on the UI thread and returns immediately.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                var provisiondataObj = new ProvisioningDataHandler();
                provisiondataObj.ReadProvisioningData();
            });
           

        }

        #region Events
        /// <summary>
        /// Raised when SignIn API is completed. The user is signed in if this event is raised with an error code ErrorStatus.E_OK.
        /// </summary>
        event SignInResponseHandler INoaInterface.SignInResponseEvent
        {
            add { SignInResponseEvent += value; }
            remove { SignInResponseEvent -= value; }
        }

        /// <summary>
        /// Raised when SignOut API is completed. The user is signed out if this event is raised with an error code ErrorStatus.E_OK.
        /// </summary>
        event SignOutResponseHandler INoaInterface.SignOutResponseEvent
        {
            add { SignOutResponseEvent += value; }
            remove { SignOutResponseEvent -= value; }
        }

        /// <summary>
        /// Raised when RetrieveTermsAndPolicyUrl API is completed.
        /// </summary>
        event RetrieveNokiaUrlsResponseHandler INoaInterface.RetrieveNokiaUrlsResponseEvent
        {
            add { RetrieveNokiaUrlsResponseEvent += value; }
            remove { RetrieveNokiaUrlsResponseEvent -= value; }
        }

        /// <summary>
        ///  Event occurs when there is a change in the Token State which is caused by APIs(i.e. token is updated or removed).
        /// </summary>
        event TokenStateChangeResponseHandler INoaInterface.TokenStateChangeEvent
        {
            add { TokenStateChangeEvent += value; }
            remove { TokenStateChangeEvent -= value; }
        }

        /// <summary>
        ///  Raised whenever account data is updated because of user profile info completion status.
        /// </summary>
        event UserProfileResponseHandler INoaInterface.UserProfileInfoUpdated
        {
            add { UserProfileInfoUpdated += value; }
            remove { UserProfileInfoUpdated -= value; }
        }

        event SignInResponseHandler SignInResponseEvent;
        event SignOutResponseHandler SignOutResponseEvent;
        event RetrieveNokiaUrlsResponseHandler RetrieveNokiaUrlsResponseEvent;
        event TokenStateChangeResponseHandler TokenStateChangeEvent;
        event UserProfileResponseHandler UserProfileInfoUpdated;
        #endregion
        #region Properties

        /// <summary>
        /// Returns the Account object representing the signed in Nokia Account. The Account object is initialized only when there is a signed-in user.
        /// It contains the account information of the user.
        /// </summary>
        IAccount INoaInterface.Account
        {
            get
            {
                // Before initialization this returns null rather than throwing, unlike the other
                // APIs.
                if (IsNoaInitialized())
                    return PersistentDataHandler.Instance.Session.Account;
                else
                    return null;

            }
        }

        #endregion
    }
}
