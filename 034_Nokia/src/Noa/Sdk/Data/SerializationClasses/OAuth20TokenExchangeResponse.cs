using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>DataClass for OAuth20 Token Exchange</para>
    /// </summary>  
   [DataContract(Name = "oauth20AccessTokenResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class OAuth20TokenExchangeResponse
    {
        /// <summary>
        /// <para>Access Token</para>
        /// </summary>
        [DataMember(Name = "accessToken", Order = 1)]
        internal string AccessToken { get; set; }

        /// <summary>
        /// <para>Extensions</para>
        /// </summary>
        [DataMember(Name = "extensions", Order = 2)]
        internal Extensions Extension { get; set; }

        /// <summary>
        /// <para>Refresh Token</para>
        /// </summary>
        internal string RefreshToken
        {
            // When the extensions element is missing, this returns an empty string instead of
            // null, so callers can test with IsNullOrEmpty.
            get { return Extension == null ? string.Empty : Extension.RefreshToken; }
        }

        /// <summary>
        /// <para>Class that holds extension information in the response </para>
        /// </summary>
        [DataContract(Name = "extensions", Namespace = "http://account.example/schemas/rest/v1_0")]
        internal class Extensions
        {

            /// <summary>
            /// <para>Refresh Toke</para>
            /// </summary>
            [DataMember(Name = "refreshToken", Order = 1)]
            internal string RefreshToken { get; set; }
        }

    }
}
