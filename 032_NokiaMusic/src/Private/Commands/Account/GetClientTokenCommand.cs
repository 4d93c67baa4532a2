using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Commands.Account
{
    /// <summary>
    /// A token for the client itself (no user) with the given scopes: a client-credentials
    /// grant signed with the consumer key like the anonymous grant.
    /// </summary>
    internal sealed class GetClientTokenCommand : GetAuthTokenCommand
    {
        internal const string GrantTypeClientCredentials = "client_credentials";

        internal string ConsumerKey { get; set; }

        internal Scope Scopes { get; set; }

        internal override string GrantType
        {
            get { return GrantTypeClientCredentials; }
        }

        internal override string BuildParams(bool forHeader)
        {
            var fields = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", GrantTypeClientCredentials),
                new KeyValuePair<string, string>("nonce", this.Nonce),
                new KeyValuePair<string, string>("scope", this.Scopes.AsStringParam())
            };
            return this.ConvertParamsToString(fields, forHeader);
        }

        internal override string ConstructAuthHeader()
        {
            if (string.IsNullOrEmpty(this.ConsumerKey))
            {
                throw new ApiCredentialsRequiredException();
            }

            var authParams = this.ConsumerKey + ":" + OAuth2.HashForTokenAuthentication(this.BuildParams(true));
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(authParams));
        }
    }
}
