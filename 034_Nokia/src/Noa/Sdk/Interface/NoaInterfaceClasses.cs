using Microsoft.Phone.Info;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities.NAC;
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;


namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// These enum defines the test urls we can use
    /// </summary>
    public enum ServerUrl
    {
        /// <summary>
        /// Selects which server the SDK talks to; ServerProduction is the first member and
        /// therefore the default value.
        /// </summary>
        ServerProduction,
        ServerStaging,
        ServerTestNabbi,
        ServerTestEfsun
    }


    /// <summary>
    /// Indicates the consumer that the tokens have been refreshed.
    /// If the consumer application wants to store tokens in its database for faster
    /// access during next sign in, then it should listen to this event, retrieve the
    /// new tokens from NoA interface by calling <see cref="IAccount"/> property on
    /// INoaInterface and save it.
    /// 
    /// During next sign in operation, the saved tokens have to be passed back to NoA in
    /// <see cref="INoaInterface.Initialize"/> method.
    /// </summary>
    public enum TokenState
    {
        /// <summary>
        /// Account tokens are refreshed.
        /// </summary>
        TokenRefreshed,

        /// <summary>
        /// If the consumer wants to ask user to sign in again, this state can be used to indicate the intention.
        ///
        /// When this event is notified , consumer might have either the tokens already expired or is on the way
        /// to expiry. Also the refresh account token might have been expired.
        /// </summary>
        TokenExpired,

        // The names NoaInterface raises the states with, and the name clients test for expiry.
        Updated = TokenRefreshed,
        Removed = TokenExpired,
        Expired = TokenExpired
    }


    /// <summary>
    /// Chooses whether the terms and policy addresses come back as plain text or as HTML.
    /// </summary>
    public enum URLFormat
    {
        URLText,

        URLHtml
    }


    [DataContract]
    public enum TokenType
    {
        [EnumMember]
        OAUTH10,

        [EnumMember]
        OAUTH20
    }


    public enum HttpMethod
    {
        HttpOAuthPost,
        HttpOAuthPut,
        HttpOAuthDelete,
        HttpOAuthGet
    }


    /// <summary>
    /// The screens a client can open through LaunchUI; UIWeCare opens the data care screen.
    /// </summary>
    public enum NoAUIType
    {
        UISignIn,
        UIConfirmPassword,
        UIAccountMgmt,
        UIWeCare
    }


    /// <summary>
    /// Read-only view of the signed-in account; Token and TokenExpiry are what a client saves
    /// between sessions.
    /// </summary>
    public partial interface IAccount
    {
        string Token { get; }

        string SecondaryToken { get; }

        DateTime TokenExpiry { get; }

        string UserName { get; }

        string SignedInUserName { get; }

        string AccountId { get; }

        string MobilePhoneNumber { get; }

        string EmailAddress { get; }

        string EmailVerified { get; }

        string MobileVerified { get; }

        string FirstName { get; }

        string LastName { get; }

        string Country { get; }

        string Language { get; }
    }


    /// <summary>
    /// Public entry point of the SDK. Initialize must be called before sign-in, and results come
    /// back through the events, not return values.
    /// </summary>
    public partial interface INoaInterface
    {
        event SignInResponseHandler SignInResponseEvent;

        event SignOutResponseHandler SignOutResponseEvent;

        event RetrieveNokiaUrlsResponseHandler RetrieveNokiaUrlsResponseEvent;

        event TokenStateChangeResponseHandler TokenStateChangeEvent;

        event UserProfileResponseHandler UserProfileInfoUpdated;

        IAccount Account { get; }

        DateTime ServerUtcTime { get; set; }

        string PostSignOutNotificationUrl { get; set; }

        void Initialize(string consumerkey, string consumersecret, ServerUrl url, string servicename, Dictionary<string, string> connectiondetail);

        void SignIn(bool invalidateToken = false);

        bool IsSignedIn();

        bool SignOut();

        string CreateSignature(string basestring);

        string CreateOauthHeader(Uri baseUrl, HttpMethod httpMethod, string oauthrealm, bool useAccountToken, KeyValuePair<string, string>[] postVals);

        /// <summary>
        /// Completes through RetrieveNokiaUrlsResponseEvent.
        /// </summary>
        void RetrieveNokiaUrls(string country, string language, URLFormat tosPPFormat);

        void LaunchUI(NoAUIType uiType);

        DateTime LastManualSignInTimestamp();

        void Close();

        void SetServerTimestamp(DateTime serverUtcTimestamp);

        /// <summary>
        /// Signs in with the given credentials directly, without the sign-in screen, as the name
        /// indicates for test use.
        /// </summary>
        void SignInWithCredentialsTestOnly(string userId, string password);
    }


    /// <summary>
    /// Delegate for notifying sign in response to client
    /// </summary>
    public delegate void SignInResponseHandler(ErrorStatus status, IAccount responsedata);


    /// <summary>
    /// Delegate for notifying token state change event to client
    /// </summary>
    public delegate void TokenStateChangeResponseHandler(TokenState state);


    /// <summary>
    /// Delegate for notifying sign out response to client
    /// </summary>
    public delegate void SignOutResponseHandler(ErrorStatus status);


    public delegate void RetrieveNokiaUrlsResponseHandler(ErrorStatus status, NokiaUrls tosUrls);

    public delegate void UserProfileResponseHandler();
}
