using System;
using System.Collections.Generic;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// The Windows Phone build's members of INoaInterface (Initialize, the result events, OAuth 1.0
    /// signing, ...) are not part of the Windows build: NoaManager is set up by its constructor and
    /// answers through the tasks of SignIn(bool, bool), SignInTestOnly and ConfirmUser.
    /// </summary>
    public sealed partial class NoaManager
    {
        event SignInResponseHandler INoaInterface.SignInResponseEvent
        {
            add { throw PhoneBuildOnly("SignInResponseEvent"); }
            remove { throw PhoneBuildOnly("SignInResponseEvent"); }
        }

        event SignOutResponseHandler INoaInterface.SignOutResponseEvent
        {
            add { throw PhoneBuildOnly("SignOutResponseEvent"); }
            remove { throw PhoneBuildOnly("SignOutResponseEvent"); }
        }

        event RetrieveNokiaUrlsResponseHandler INoaInterface.RetrieveNokiaUrlsResponseEvent
        {
            add { throw PhoneBuildOnly("RetrieveNokiaUrlsResponseEvent"); }
            remove { throw PhoneBuildOnly("RetrieveNokiaUrlsResponseEvent"); }
        }

        event TokenStateChangeResponseHandler INoaInterface.TokenStateChangeEvent
        {
            add { throw PhoneBuildOnly("TokenStateChangeEvent"); }
            remove { throw PhoneBuildOnly("TokenStateChangeEvent"); }
        }

        event UserProfileResponseHandler INoaInterface.UserProfileInfoUpdated
        {
            add { throw PhoneBuildOnly("UserProfileInfoUpdated"); }
            remove { throw PhoneBuildOnly("UserProfileInfoUpdated"); }
        }

        DateTime INoaInterface.ServerUtcTime
        {
            get { throw PhoneBuildOnly("ServerUtcTime"); }
            set { throw PhoneBuildOnly("ServerUtcTime"); }
        }

        string INoaInterface.PostSignOutNotificationUrl
        {
            get { throw PhoneBuildOnly("PostSignOutNotificationUrl"); }
            set { throw PhoneBuildOnly("PostSignOutNotificationUrl"); }
        }

        void INoaInterface.Initialize(string consumerkey, string consumersecret, ServerUrl url, string servicename, Dictionary<string, string> connectiondetail)
        {
            throw PhoneBuildOnly("Initialize");
        }

        void INoaInterface.SignIn(bool invalidateToken)
        {
            throw PhoneBuildOnly("SignIn");
        }

        bool INoaInterface.IsSignedIn()
        {
            throw PhoneBuildOnly("IsSignedIn");
        }

        string INoaInterface.CreateSignature(string basestring)
        {
            throw PhoneBuildOnly("CreateSignature");
        }

        string INoaInterface.CreateOauthHeader(Uri baseUrl, HttpMethod httpMethod, string oauthrealm, bool useAccountToken, KeyValuePair<string, string>[] postVals)
        {
            throw PhoneBuildOnly("CreateOauthHeader");
        }

        void INoaInterface.RetrieveNokiaUrls(string country, string language, URLFormat tosPPFormat)
        {
            throw PhoneBuildOnly("RetrieveNokiaUrls");
        }

        void INoaInterface.LaunchUI(NoAUIType uiType)
        {
            throw PhoneBuildOnly("LaunchUI");
        }

        DateTime INoaInterface.LastManualSignInTimestamp()
        {
            throw PhoneBuildOnly("LastManualSignInTimestamp");
        }

        void INoaInterface.Close()
        {
            throw PhoneBuildOnly("Close");
        }

        void INoaInterface.SetServerTimestamp(DateTime serverUtcTimestamp)
        {
            throw PhoneBuildOnly("SetServerTimestamp");
        }

        void INoaInterface.SignInWithCredentialsTestOnly(string userId, string password)
        {
            throw PhoneBuildOnly("SignInWithCredentialsTestOnly");
        }

        private static PlatformNotSupportedException PhoneBuildOnly(string member)
        {
            return new PlatformNotSupportedException(
                "INoaInterface." + member + " belongs to the SDK's Windows Phone build (NoaInterface); NoaManager answers through SignIn(bool, bool).");
        }
    }
}
