using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// BaseRequest class for constructng all REST HTTP(S) request.
    /// </summary>
    /// <typeparam name="T">Generic parameter to accept request object</typeparam>
    internal class RequestBuilder<T> where T : class
    {
        #region Public Properties

        internal string _token = string.Empty;
        internal string _tokenSecret = string.Empty;

        internal string _requestContent;
        internal string _httpMethod;
        internal string _oauthHeader;
        internal Uri _restUri;
        internal string _consumerKey;
        internal string _consumerSecret;

        internal OAuthHelper m_AuthHelper = new OAuthHelper();

        internal string OAuthHeader
        {
            get { return _oauthHeader; }
            set { _oauthHeader = value; }
        }

        internal Uri RestUriP
        {
            get { return _restUri; }
            set { _restUri = value; }
        }

        internal string HttpMethodP
        {
            get { return _httpMethod; }
            set { _httpMethod = value; }
        }

        internal string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        internal string TokenSecret
        {
            get { return _tokenSecret; }
            set { _tokenSecret = value; }
        }

        internal string RequestContent
        {
            get { return _requestContent; }
            set { _requestContent = value; }
        }
        #endregion

        #region Ctor.

        /// <summary>
        /// To perform a normal RequestBuilder.
        /// Call to this constructor generates OAuth header for the REST request object.
        /// </summary>
        /// <param name="httpMethod">Http method to use (e.g. GET)</param>
        /// <param name="restUri">Uri to perform the request to</param>
        /// <param name="obj">Request object</param>
        /// <param name="token">Token provided after authentication (if available, else null)</param>
        /// <param name="tokenSecret">TokenSecret provided after authentication (if available, else null)</param>
        /// <param name="consumerKey">Consumer key for OAuth header generation(if client doesnt want default)</param>
        /// <param name="consumerSecret">Consumer secret for OAuth header generation(if client doesnt want default)</param>
        /// <param name="isOAuthHeaderRequired">To check if OAuthHeader required for the request(only for withOAuth flow)</param>
        internal RequestBuilder(string httpMethod, string restUri, T obj = null, string token = null, string tokenSecret = null, string consumerKey = null, string consumerSecret = null, bool isOAuthHeaderRequired = true)
        {
            HttpMethodP = httpMethod;
            // An invalid or relative URI string throws here, before anything is logged.
            RestUriP = new Uri(restUri);
            Token = token;
            TokenSecret = tokenSecret;

            // An empty or null consumer key or secret falls back to the ClientConfig values. Token
            // and tokenSecret have no fallback and are passed to the signer unchanged, even when
            // null.
            _consumerKey = String.IsNullOrEmpty(consumerKey) ? ClientConfig.ConsumerKey : consumerKey;
            _consumerSecret = String.IsNullOrEmpty(consumerSecret) ? ClientConfig.ConsumerSecret : consumerSecret;

            Logger.Log(this, "Creating new request");
            Logger.Log(this, "Http Method: " + HttpMethodP);
            Logger.Log(this, "Rest URI: " + RestUriP);

            // The content must be set before the header is generated, because the signature is
            // computed over RequestContent. With no object, RequestContent stays null and the
            // signature has no body.
            if (null != obj)
            {
                SetRequestContent(obj);
            }

            if (!string.IsNullOrEmpty(RequestContent))
            {
                Logger.Log(this, "Request Content: " + RequestContent);
            }
            // When this flag is false, OAuthHeader stays null, and the log line below then reports
            // false.
            if (isOAuthHeaderRequired)
            {
                OAuthHeader = m_AuthHelper.GenerateOAuthHeader(_restUri, _consumerKey, _consumerSecret,
                    token, tokenSecret, _httpMethod, ClientConfig.OAuthRealm, RequestContent);
            }
            
            Logger.Log(this, "OAuth Header set: " + !string.IsNullOrEmpty(OAuthHeader));
        }

        /// <summary>
        /// To perform a request decribing content.
        /// Specifically for Access Token and Request Token requests.
        /// Which also does not generates OAuth header and hence is WithoutOAuth request.
        /// </summary>
        /// <param name="httpMethod">Http method to use (e.g. POST)</param>
        /// <param name="restUri">Uri to perform the request to</param>
        /// <param name="reqContent">Request content holding oauth_token and oauth_verifier</param>
        internal RequestBuilder(string httpMethod, string restUri, string reqContent)
        {
            // This overload never builds an OAuth header and never applies the consumer key
            // fallback, so those fields stay null. The reqContent string is sent exactly as given.
            HttpMethodP = httpMethod;
            RestUriP = new Uri(restUri);
            RequestContent = reqContent;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Serializes the object and sets it as url encoded form content.
        /// </summary>
        private void SetRequestContent<P>(P obj) where P : class
        {
            var sb = new StringBuilder(SerializeUsingDataSerializer<P>(obj));
            string message = sb.ToString();
            // The XMLSchema-instance namespace declaration, together with its trailing space, is
            // dropped from the serialized XML. The removal only matches that exact text, so output
            // with different spacing or attribute order is sent unchanged.
            if (message.Contains("xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" "))
            {
                message = message.Replace("xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" ", String.Empty);
            }
            Logger.Log(this, "Request Content before url Encode: " + message);
            // The body is sent as a single form field named XMLContent whose value is the
            // URL-encoded XML, with a trailing ampersand kept after it. It is built before the
            // OAuth header, so the signature covers this exact string; any change to its shape
            // changes the signature.
            RequestContent = m_AuthHelper.UrlEncode("XMLContent") + "=" + m_AuthHelper.UrlEncode(message) + "&";
        }

        /// <summary>
        /// To serialize the given type to string content.
        /// </summary>
        private static string SerializeUsingDataSerializer<Q>(Q obj) where Q : class
        {
            try
            {
                var memStream = new MemoryStream();
                // The serializer uses the runtime type of the object rather than P. A derived
                // instance is therefore written with its own contract, and a null object fails
                // here and goes to the catch block.
                var dataContractSerializer = new DataContractSerializer(obj.GetType());

                using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memStream))
                {
                    dataContractSerializer.WriteObject(
                    xmlWriter,
                    obj);
                }

                // The XmlWriter is disposed before the buffer is read, so everything it wrote has
                // been flushed into the stream. The bytes are decoded as UTF-8, so any byte order
                // mark at the start is carried into the string.
                return Encoding.UTF8.GetString(memStream.ToArray(), 0, memStream.ToArray().Length);
            }
            catch (Exception ex)
            {
                Logger.Log(typeof(RequestBuilder<Data.SerializationClasses.DataClass>), "DataContractSerializer fails to parse");
                Logger.Log(typeof(RequestBuilder<Data.SerializationClasses.DataClass>), "Exception: " + ex.Message);
                Logger.Log(typeof(RequestBuilder<Data.SerializationClasses.DataClass>), ex.StackTrace);
                NoaUtility.SendSystemErrorNacEvent(ex);
                // Only the message is rethrown in a new exception, so the original type and stack
                // trace are lost to the caller. They survive only in the log lines above.
                throw new Exception(ex.Message);
            }
        }
        #endregion Private Methods
    }
}
