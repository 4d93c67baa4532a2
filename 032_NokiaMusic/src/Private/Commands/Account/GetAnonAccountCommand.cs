using System.Collections.Generic;
using Nokia.Music.Private.Types.AnonAccount;
using System.Text;
using Nokia.Music.Commands;
using Nokia.Music.Types;
using System;

namespace Nokia.Music.Private.Commands.Account
{
    /// <summary>
    /// Get Authentication Token AND Create a new User
    /// 
    /// Submits the User Id, Consumer Key and, optionally, Last Known User Token to the service which in
    /// returns will either create a new anonymous user (if too few parameters valid parameters were
    /// supplied) or returns a Nokia.Music.Types.Account.AuthenticationToken token and a
    /// Nokia.Music.Types.Account.AuthenticationTokenSignature signature. Both of which are required
    /// for authenticated requests.
    /// </summary>
    internal sealed class GetAnonAccountCommand : GetAuthTokenCommand
    {
        internal string ConsumerKey { get; set; }

        internal AnonUserRequestParameters Parameters { get; set; }

        internal Scope Scopes { get; set; }

        internal bool? AllowPostMergeUsage { get; set; }

        /// <summary>
        /// With a refresh token at hand, ask only for a refresh and leave the scopes out.
        /// </summary>
        internal bool IgnoreScopesForRefresh { get; set; }

        internal override string GrantType
        {
            get
            {
                return "urn:nokia:ent:oauth:grant-type:anonid";
            }
        }

        internal override string BuildParams(bool forHeader)
        {
            List<KeyValuePair<string, string>> fields;

            // With no scope only a refresh grant is built, carrying the grant type and refresh
            // token and none of the device parameters.
            if (Scopes == Scope.None || (IgnoreScopesForRefresh && !string.IsNullOrEmpty(RefreshToken)))
            {
                fields = new List<KeyValuePair<string, string>>
                    {
                       this.CreateGrantTypeParam(true), 
                        this.CreateRefreshTokenParam()
                    };
            }
            else
            {
                // Parameters must be set when a scope is given; its fields are read without a null
                // check.
                fields = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("deviceid", Parameters.DeviceId),
                        CreateGrantTypeParam(false),
                        new KeyValuePair<string, string>("hardwareid", Parameters.HardwareId),
                        new KeyValuePair<string, string>("imsihash", Parameters.ImsiHash),
                        new KeyValuePair<string, string>("mcc", Parameters.Mcc),
                        new KeyValuePair<string, string>("method", "post"),
                        new KeyValuePair<string, string>("nonce", Nonce),
                        new KeyValuePair<string, string>("scope", Scopes.AsStringParam()),
                        new KeyValuePair<string, string>("useropaqueid", Parameters.UserOpaqueId),
                        new KeyValuePair<string, string>("wpappid", Parameters.WindowsPhoneProductId)
                    };

                if (!string.IsNullOrEmpty(RefreshToken))
                {
                    fields.Add(CreateRefreshTokenParam());
                }

                if (AllowPostMergeUsage != null)
                {
                    // Boolean.ToString gives "True" or "False", lowercased here to "true" or
                    // "false".
                    fields.Add(new KeyValuePair<string, string>("anonpostmerge", AllowPostMergeUsage.Value.ToString().ToLowerInvariant()));
                }
            }
            return this.ConvertParamsToString(fields, forHeader);
        }

        internal override string ConstructAuthHeader()
        {
            // The consumer key is paired with a hash of the header form of the parameters, then
            // sent as Basic credentials, for example "Basic " plus Base64 of "key:hash".
            var authParams = ConsumerKey + ":" + OAuth2.HashForTokenAuthentication(BuildParams(true));
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(authParams));
        }

        private KeyValuePair<string, string> CreateRefreshTokenParam()
        {
            return new KeyValuePair<string, string>(GrantTypeRefreshToken, RefreshToken);
        }

        private KeyValuePair<string, string> CreateGrantTypeParam(bool isRefresh)
        {
            // The refresh case uses the refresh token grant name; otherwise the anonymous id grant
            // type is used.
            return new KeyValuePair<string, string>("grant_type", isRefresh ? GrantTypeRefreshToken : GrantType);
        }
    }
}
