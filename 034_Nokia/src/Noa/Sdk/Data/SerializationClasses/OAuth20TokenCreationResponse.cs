using System;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Token creation Response</para>
    /// </summary>
    internal class OAuth20TokenCreationResponse
    {
        /// <summary>
        /// <para> Access Token is used to make authenticated calls to the account service.</para>
        /// </summary>
        public string access_token { internal get; set; }

        /// <summary>
        /// <para>time to live for the access token</para>
        /// </summary>
        public string expires_in { internal get; set; }

        /// <summary>
        /// <para> Refresh Token is used to obtain new Access Token</para>
        /// </summary>
        public string refresh_token { internal get; set; }

        /// <summary>
        /// <para>
        /// Represents if accepted Terms and Conditions
        /// </para>
        /// </summary>
        public string tosAccepted { internal get; set; }
        /// <summary>
        /// <para>
        /// Represents if accepted Privacy Policy
        /// </para>
        /// </summary>
        public string ppAccepted { internal get; set; }
        /// <summary>
        /// <para>
        /// Represents if accepted Third party legal requirements
        /// </para>
        /// </summary>
        public string ssTosAccepted { internal get; set; }

        /// <summary>
        /// <para>Access token</para>
        /// </summary>
        internal string Access_token
        {
            // The token arrives URL-encoded and is decoded on every read. The raw access_token
            // stays encoded.
            get {return   UrlEncoderDecoder.CustomUrlDecode(access_token); }           
        }

        /// <summary>
        /// <para>time to live for the access token</para>
        /// </summary>
        internal int TimeToLive
        {
            // expires_in is text. Null yields 0, and non-numeric text throws FormatException.
            // Example: "3600" gives 3600.
            get { return Convert.ToInt32(expires_in); }
        }

        /// <summary>
        /// <para>Refresh token</para>
        /// </summary>
        internal string Refresh_token
        {
            // Decoded the same way as Access_token.
            get { return UrlEncoderDecoder.CustomUrlDecode(refresh_token); }
        }
    }
}
