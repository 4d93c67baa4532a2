// Stand-in for the sign-in service's reply documents (the XML and form bodies the SDK parses).
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace SignInService
{
    /// <summary>
    /// The bodies of the service's answers, in the element order the SDK's data contracts read them:
    /// token creation/refresh/info responses, the OAuth 2.0 exchange, profile, service (terms URLs), provisioning
    /// and errors.
    /// </summary>
    public static class Replies
    {
        /// <summary>Namespace of account, token and profile documents.</summary>
        public static readonly XNamespace Rest = "http://account.nokia.com/schemas/rest/v1_0";

        /// <summary>Namespace of errors, the OAuth 2.0 exchange and the profile query response.</summary>
        public static readonly XNamespace RestV2 = "http://account.example/schemas/rest/v1_0";

        /// <summary>Namespace of the profile answered to OAuth 2.0 (bearer) clients.</summary>
        public static readonly XNamespace RestV3 = "http://account.nokia.example/schemas/rest/v1_0";

        public static readonly XNamespace Provisioning = "http://account.nokia.com/schemas/provisioning/v1_0";

        public static string TokenCreation(SignInAccount account, TokenGrant grant, string secret)
        {
            return Document(Rest + "tokenCreationResponse", TokenInfo(grant, secret), UserInfo(account), TermsInfo(account));
        }

        public static string TokenRefresh(TokenGrant grant, string secret)
        {
            return Document(Rest + "tokenRefreshResponse", TokenInfo(grant, secret));
        }

        public static string TokenInfoResponse(SignInAccount account, TokenGrant grant, string secret)
        {
            return Document(Rest + "tokenInfoResponse", TokenInfo(grant, secret), UserInfo(account), TermsInfo(account));
        }

        public static string OAuth20Exchange(TokenGrant accessToken, TokenGrant refreshToken)
        {
            return Document(RestV2 + "oauth20AccessTokenResponse",
                new XElement(RestV2 + "accessToken", accessToken.Token),
                new XElement(RestV2 + "extensions", new XElement(RestV2 + "refreshToken", refreshToken.Token)));
        }

        /// <summary>The form answer of oauth2/access_token.</summary>
        public static string OAuth20Token(SignInAccount account, TokenGrant accessToken, TokenGrant refreshToken)
        {
            return "access_token=" + Uri.EscapeDataString(accessToken.Token)
                   + "&token_type=bearer"
                   + "&expires_in=" + accessToken.TimeToLiveSeconds.ToString(CultureInfo.InvariantCulture)
                   + "&refresh_token=" + Uri.EscapeDataString(refreshToken.Token)
                   + "&tosAccepted=" + Flag(account.HasAcceptedTos)
                   + "&ppAccepted=" + Flag(account.HasAcceptedPrivacyPolicy)
                   + "&ssTosAccepted=" + Flag(account.HasAcceptedServiceSpecificTos);
        }

        /// <summary>The form error of oauth2/access_token, e.g. "invalid credentials provided".</summary>
        public static string OAuth20Error(string error, string description)
        {
            return "error=" + error + "&error_description=" + description.Replace(' ', '+');
        }

        public static string Profile(SignInAccount account)
        {
            return Document(RestV2 + "profileQueryResponse",
                new XElement(RestV2 + "profile",
                    new XElement(Rest + "language", account.Language ?? string.Empty),
                    new XElement(Rest + "country", account.Country ?? string.Empty),
                    new XElement(Rest + "firstName", account.FirstName ?? string.Empty),
                    new XElement(Rest + "lastName", account.LastName ?? string.Empty)));
        }

        /// <summary>The profile with the user's account details, as OAuth 2.0 clients read it.</summary>
        public static string ProfileWithUser(SignInAccount account)
        {
            XNamespace n = RestV3;
            return Document(n + "profileQueryResponse",
                new XElement(n + "profile",
                    new XElement(n + "accountId", account.AccountId),
                    new XElement(n + "mobile", account.Mobile ?? string.Empty),
                    new XElement(n + "username", account.Username ?? string.Empty),
                    new XElement(n + "email", account.Email ?? string.Empty),
                    new XElement(n + "mobileVerified", Flag(!string.IsNullOrEmpty(account.Mobile))),
                    new XElement(n + "emailVerified", Flag(!string.IsNullOrEmpty(account.Email))),
                    new XElement(n + "language", account.Language ?? string.Empty),
                    new XElement(n + "country", account.Country ?? string.Empty),
                    new XElement(n + "firstName", account.FirstName ?? string.Empty),
                    new XElement(n + "lastName", account.LastName ?? string.Empty),
                    new XElement(n + "extensions", new XElement(n + "accountType", string.IsNullOrEmpty(account.AccountType) ? "normal" : account.AccountType))));
        }

        public static string Service(string baseAddress, string serviceName, string language, string country, string format)
        {
            string query = "?service=" + Uri.EscapeDataString(serviceName ?? string.Empty) + "&lang=" + Uri.EscapeDataString(language ?? string.Empty)
                           + "&country=" + Uri.EscapeDataString(country ?? string.Empty) + "&format=" + Uri.EscapeDataString(format ?? "text");
            return Document(Rest + "serviceQueryResponse",
                new XElement(Rest + "tosUrl", baseAddress + "legal/terms" + query),
                new XElement(Rest + "extensions", new XElement(Rest + "privacyPolicyUrl", baseAddress + "legal/privacy" + query)));
        }

        /// <summary>Provisioning data with no partner identity providers.</summary>
        public static string ProvisioningData(string version)
        {
            return Document(Provisioning + "provisioning", new XAttribute("version", version));
        }

        public static string Error(string code, string text)
        {
            return Document(RestV2 + "error", new XElement(RestV2 + "errorCode", code), new XElement(RestV2 + "errorText", text ?? string.Empty));
        }

        private static XElement TokenInfo(TokenGrant grant, string secret)
        {
            return new XElement(Rest + "tokenInfo",
                new XElement(Rest + "token", grant.Token),
                new XElement(Rest + "tokenSecret", secret),
                new XElement(Rest + "conditions",
                    new XElement(Rest + "ttl", grant.TimeToLiveSeconds.ToString(CultureInfo.InvariantCulture)),
                    new XElement(Rest + "expires", XmlConvert.ToString(grant.Expires, XmlDateTimeSerializationMode.Utc))));
        }

        private static XElement UserInfo(SignInAccount account)
        {
            return new XElement(Rest + "userInfo",
                new XElement(Rest + "accountId", account.AccountId),
                new XElement(Rest + "username", account.Username ?? string.Empty),
                new XElement(Rest + "mobile", account.Mobile ?? string.Empty),
                new XElement(Rest + "email", account.Email ?? string.Empty),
                new XElement(Rest + "mobileVerified", Flag(!string.IsNullOrEmpty(account.Mobile))),
                new XElement(Rest + "emailVerified", Flag(!string.IsNullOrEmpty(account.Email))),
                new XElement(Rest + "extensions", new XElement(Rest + "accountType", string.IsNullOrEmpty(account.AccountType) ? "normal" : account.AccountType)));
        }

        private static XElement TermsInfo(SignInAccount account)
        {
            return new XElement(Rest + "termsInfo",
                new XElement(Rest + "hasAcceptedTos", Flag(account.HasAcceptedTos)),
                new XElement(Rest + "hasAcceptedServiceSpecificTos", Flag(account.HasAcceptedServiceSpecificTos)),
                new XElement(Rest + "hasAcceptedPrivacyPolicy", Flag(account.HasAcceptedPrivacyPolicy)));
        }

        private static string Flag(bool value)
        {
            return value ? "true" : "false";
        }

        private static string Document(XName root, params object[] content)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + new XElement(root, content).ToString(SaveOptions.DisableFormatting);
        }
    }
}
