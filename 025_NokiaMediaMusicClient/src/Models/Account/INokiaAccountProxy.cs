using System;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// Holds the state of the current account for information only. Operations that need sign-in go
    /// through the sign-in manager instead.
    /// </summary>
    public interface INokiaAccountProxy
    {
        /// <summary>
        /// Fired at the start of any sign-in (or initialisation) attempt, can indicate if initialisation - which may not take very long - is
        /// about to occur, or a full sign-in or a silent sign-in, with user prompt being possible for initialisation.
        /// </summary>
        event ErrorStatusDelegate SigningIn;

        /// <summary>
        /// Fired at the start of a sign-out operation.
        /// Applications using the operations that throw AccountNotReadyException shall subscribe to this
        /// to avoid using the proxy while resetting the account state.
        /// </summary>
        event VoidDelegate SigningOut;

        /// <summary>
        /// Fired when the service reports a 401 macaroon expired error for any requests that use the macaroon header.
        /// </summary>
        /// <remarks>
        /// If an event handler subscribes to this, it must perform a relevant action on the macaroon - for example wither refresh it or sign-out, so
        /// as not to cause a stack overflow (since an invalid macaroon will be in place)
        /// </remarks> 
        event EventHandler TokenExpired;

        /// <summary>
        /// Consumer secret to authenticate against Nokia API calls
        /// </summary>
        string ConsumerSecret { get; }

        /// <summary>
        /// Identifier of the account
        /// </summary>
        Guid Id { get; }
        
        /// <summary>
        /// Test to see if there is an account already defined.  This is needed because we purposely withhold initiating a sign-in
        /// if there is no existing account data.
        /// </summary>
        bool IsAccountPresent { get; }
        
        /// <summary>
        /// Whether sign-in has occurred.
        /// </summary>
        bool IsAuthenticatedSession { get; }

        /// <summary>
        /// Whether call and text credits are alllowed.
        /// </summary>
        bool IsSignedIn { get; }

        /// <summary>
        /// Token representing the authenticated session
        /// </summary>
        string OAuth2Token { get; }

        /// <summary>
        /// The server time, based on the last known (HTTP) Date header when a request was serviced.  If this is reset then a server sync request is required.
        /// </summary>
        DateTime ServerUtcTime { get; set; }
        
        /// <summary>
        /// The overridden (by NIU accounts) territory value
        /// </summary>
        string Territory { get; }        
        
        /// <summary>
        /// Username for the present account
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Ensures that the server time has been synchronised and performs a sign-in if required to acquire the server time, then calls the given callback.
        /// </summary>
        /// <param name="callback">Callback to invoke afterwards</param>
        void EnsureServerTimeSynched(Action callback);
        
        /// <summary>
        /// Initialises the proxy so that it caches provisioned parameters such as consumer key.  The process is very quick
        /// and is only performed once in the lifetime of the app; it must be performed prior to attempting a sign in.
        /// </summary>
        /// <param name="forceInitialisation"><para>Whether or not to forcibly initialise the proxy - initialisation is usually only performed once during the lifetime of the app.</para></param>
        void Initialise(bool forceInitialisation = false);
        
        /// <summary>
        /// Initiates a the launch of the user interface to allow the user to enter new credentials.
        /// </summary>
        void LaunchSignInUi();
        
        /// <summary>
        /// Tries to sign-in a user.  This may initiate user interface to allow for the user to provide credentials if the need arises.
        /// Otherwise perform a silent sign-in, including asynchronous credit balance information.
        /// </summary>
        void SignIn();

        /// <summary>
        /// Signs-in with the given username and password credentials.  Note that this should only be used via our SSO test pages and no
        /// other circumstances.
        /// </summary>
        /// <param name="username">Email address</param>
        /// <param name="password">Password in plain-text</param>
        void SignInWithCredentialsTestOnly(string username, string password);

        /// <summary>
        /// Sign the user out of the current session.
        /// </summary>
        void SignOut();
    }
}
