using System;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Core;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Windows.UI.Xaml.Controls;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Noa.Sdk.Interface
{
    public sealed partial class NoaManager : INoaInterface
    {
        private bool _isSigninInProcess;
        private TaskCompletionSource<NoaError> _signInTask;
        private ProvisioningDataHandler _provisioningDataHandler;
        
        /// <summary>
        /// If user is login, this property would return the associated account object.
        /// If user hasn't signed in, this property would be null.
        /// </summary>
        IAccount INoaInterface.Account
        {
            get { return ClientSession.Account; }
        }
        /// <summary>
        /// Root Grid property to the Parent Grid.
        /// </summary>
        Grid INoaInterface.ParentGrid
        {
            get { return ClientSession.ParentGrid; }
            set { ClientSession.ParentGrid = value; }
        }

        /// <summary>
        /// NoaManager constructor
        /// </summary>
        /// <param name="clientKey">Non null client key</param>
        /// <param name="clientSecret">non null client secret</param>
        /// <param name="serverUrl">1. ServerProduction 2. ServerStaging</param>
        /// <param name="serviceId">Service Id</param>
        /// <param name="serviceName">Service Name</param>
        public NoaManager(string clientKey, string clientSecret, NoaServer serverUrl, string serviceId, string serviceName = "")
        {
            // No root grid here, so sign-in with UI stays rejected until ParentGrid is set through
            // the interface.
            SetClientConfiguration(clientKey, clientSecret, serverUrl, serviceId, null, serviceName);
            // Provisioning download starts as soon as configuration is stored, so configuration
            // must be complete before this call.
            DownloadProvisioningData();
        }

        /// <summary>
        /// NoaManager constructor
        /// </summary>
        /// <param name="clientKey">Non null client key</param>
        /// <param name="clientSecret">non null client secret</param>
        /// <param name="serverUrl">1. ServerProduction 2. ServerStaging</param>
        /// <param name="serviceId">Service Id</param>
        /// <param name="rootGrid">Not null root grid associated with the app</param>
        /// <param name="serviceName">Service Name</param>
        public NoaManager(string clientKey, string clientSecret, NoaServer serverUrl, string serviceId, Grid rootGrid, string serviceName = "")
        {
            // Checked before any configuration is written, so a null grid leaves the earlier
            // client settings untouched.
            if (rootGrid == null)
            {
                throw new NoaException(NoaError.InvalidClientDetails, "Parent Grid");
            }
            
            SetClientConfiguration(clientKey, clientSecret, serverUrl, serviceId, rootGrid, serviceName);
            DownloadProvisioningData();
        }
        /// <summary>
        /// Parameter Validation and assignment to client configuration storage area
        /// </summary>
        /// <param name="clientKey">Non null client key</param>
        /// <param name="clientSecret">non null client secret</param>
        /// <param name="serverUrl">1. ServerProduction 2. ServerStaging</param>
        /// <param name="serviceId">Service Id</param>
        /// <param name="rootGrid">Not null root grid associated with the app</param>
        /// <param name="serviceName">Service Name</param>
        private void SetClientConfiguration(string clientKey, string clientSecret, NoaServer serverUrl, string serviceId, Grid rootGrid, string serviceName)
        {
            // Each value is stored before it is verified, so a failed check leaves the earlier
            // fields already overwritten.
            ClientConfiguration.ClientKey = clientKey;
            VerifyStringArgument(clientKey, "Client Key");

            ClientConfiguration.ClientSecret = clientSecret;
            VerifyStringArgument(clientSecret, "Client Secret");

            ClientConfiguration.ServiceId = serviceId;
            VerifyStringArgument(serviceId, "Service Id");

            // Only these three enum values index into Constants.ServerUrls; any other cast integer
            // is rejected rather than indexing out of range.
            if (serverUrl == NoaServer.ServerProduction || serverUrl == NoaServer.ServerStaging || serverUrl == NoaServer.ServerEfsun)
            {
                ClientConfiguration.ServerUrl = Constants.ServerUrls[(int)serverUrl];
            }
            else
            {
                throw new NoaException(NoaError.InvalidClientDetails, "Server URL");
            }

            ClientConfiguration.ServiceName = serviceName;
            ClientSession.ParentGrid = rootGrid;
        }

        /// <summary>
        /// This method initiates the sign in process. User has to type correct email and password. Access token retrieved can be used to access third party data.
        /// NOTE: Rootgrid should be initialized before calling this API. 
        /// </summary>
        /// <param name="allowUiLaunch">Flag which represents whether to invoke UI. Invoking UI is must for first time sign in. If true, ParentGrid should be non null</param>
        /// <param name="invalidateToken">This flag should be made true to get a new access token.</param>
        /// <returns>NoaError</returns>
        Task<NoaError> INoaInterface.SignIn(bool allowUiLaunch, bool invalidateToken)
        {
            // One sign-in at a time: the shared completion source would be replaced if a second
            // call went through.
            if (_isSigninInProcess)
            {
                throw new NoaException(NoaError.SignInAlreadyInProgress);
            }
            // UI sign-in needs a grid to host its screen; a silent sign-in may proceed without
            // one.
            if (allowUiLaunch && ClientSession.ParentGrid == null)
            {
                throw new NoaException(NoaError.InvalidClientDetails, "ParentGrid");
            }

            // Flag is cleared only in the continuation, so it stays set until the authenticator
            // task finishes.
            _isSigninInProcess = true;
            _signInTask = new TaskCompletionSource<NoaError>();
            Authenticator authenticatior = new Authenticator();

            Task<NoaErrorPrivate> res = authenticatior.SignIn(allowUiLaunch, invalidateToken);
            // The continuation runs on a thread-pool thread; the caller's await resumes once
            // SetResult is called.
            res.ContinueWith(task =>
            {
                _isSigninInProcess = false;
                // task.Result rethrows if the authenticator task faulted, and then SetResult is
                // never reached.
                _signInTask.SetResult(NoaUtility.MapInternalErrorToNoaError(task.Result));
            });

            return _signInTask.Task;
        }
        /// <summary>
        /// SignOut call.
        /// </summary>
        /// <returns></returns>
        bool INoaInterface.SignOut()
        {
            // Signing out while a sign-in is pending is refused with the same error as a
            // concurrent sign-in.
            if (_isSigninInProcess)
            {
                throw new NoaException(NoaError.SignInAlreadyInProgress);
            }

            if (ClientSession.Account == null)
            {
                throw new NoaException(NoaError.NotSignedIn);
            }

            Authenticator authenticatior = new Authenticator();
            bool res = authenticatior.SignOut();

            return res;
        }

        /// <summary>
        /// Func to download provisioning data during app start-up
        /// </summary>
        void DownloadProvisioningData()
        {
            _provisioningDataHandler = new ProvisioningDataHandler();            
            // Called from the constructor, so provisioning may run with UI allowed even when no
            // grid was supplied.
            _provisioningDataHandler.TryProvisioningDataRead(allowUiLauch:true);
        }

        /// <summary>
        /// A function to verify string arguments and throw error code accordingly
        /// </summary>
        /// <param name="argument"></param>
        void VerifyStringArgument(string argument, string argumentName)
        {
            // Null and empty strings are treated alike; whitespace-only strings pass.
            if (string.IsNullOrEmpty(argument))
            {
                throw new NoaException(NoaError.InvalidClientDetails, argumentName);
            }
        }

        /// <summary>
        /// This method initiates the sign in process. User has to give valid email and password. 
        /// Access token retrieved can be used to access third party data.
        ///
        /// Password will be sent over the wire. Make sure the environment it is used is secure.
        /// </summary>
        /// <param name="emailOrUserName">nokia account email or username</param>
        /// <param name="password">password</param>
        /// <returns></returns>
        Task<NoaError> INoaInterface.SignInTestOnly(string emailOrUserName, string password)
        {
            if (_isSigninInProcess)
            {
                throw new NoaException(NoaError.SignInAlreadyInProgress);
            }
            if (string.IsNullOrEmpty(emailOrUserName) || string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("Invalid Argument(s)");
            }
            // Refused on any server URL containing the production address, so the password path
            // works only against non-production servers.
            if (ClientConfiguration.ServerUrl.Contains("https://account.nokia.com"))
            {
                throw new InvalidOperationException("This API doesn't work against production server.");
            }

            // Same single-flight rule as the interactive sign-in: the flag is released only by the
            // continuation.
            _isSigninInProcess = true;
            _signInTask = new TaskCompletionSource<NoaError>();
            Authenticator authenticatior = new Authenticator();

            Task<NoaErrorPrivate> res = authenticatior.SignIn(emailOrUserName, password);
            res.ContinueWith(task =>
            {
                _isSigninInProcess = false;
                _signInTask.SetResult(NoaUtility.MapInternalErrorToNoaError(task.Result));
            }
            );

            return _signInTask.Task;
        }
        /// <summary>
        /// Confirming opening user
        /// </summary>
        /// <returns></returns>
        Task<NoaError> INoaInterface.ConfirmUser()
        {
            // ConfirmUser sets the in-process flag too, so it cannot overlap another sign-in or
            // ConfirmUser and replace _signInTask.
            if (_isSigninInProcess)
            {
                throw new NoaException(NoaError.SignInAlreadyInProgress);
            }

            _isSigninInProcess = true;
            _signInTask = new TaskCompletionSource<NoaError>();
            Authenticator authenticatior = new Authenticator();

            Task<NoaErrorPrivate> res = authenticatior.ConfirmUser();
            res.ContinueWith(task =>
            {
                _isSigninInProcess = false;
                _signInTask.SetResult(NoaUtility.MapInternalErrorToNoaError(task.Result));
            }
            );

            return _signInTask.Task;
        }
    }
}
