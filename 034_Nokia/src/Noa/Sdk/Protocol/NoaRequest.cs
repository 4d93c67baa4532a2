/*
 * Builds outgoing requests for the account service. The abstract base holds the HTTP method,
 * target URI, body and header, and can turn a data contract into an XML string. OAuth10Request
 * serializes an optional object into a form-encoded body and then signs it into an OAuth header
 * with the client credentials and optional token. OAuth20Request takes a prepared body and leaves
 * the header empty.
 */
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;

using System;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Nokia.Noa.Sdk.Protocol
{
    abstract class NoaRequest
    {
        protected string _httpMethod;
        /// <summary>
        /// Starts empty so that an OAuth 1.0 request without a body signs an empty string rather
        /// than null.
        /// </summary>
        protected string _requestData = string.Empty;
        protected Uri _restUri;
        protected string _header;
        protected OAuthHelper _oauthHelper = new OAuthHelper();

        internal Uri RestUri { get { return _restUri; } }
        internal string HttpMethod { get { return _httpMethod; } }
        internal string RequestData { get { return _requestData; } }
        internal string Header { get { return _header; } set { _header = value; } }

        protected NoaRequest(string httpMethod)
        {
            _httpMethod = httpMethod;
        }
        protected virtual void ComposeRequest()
        {
        }
        protected virtual void CreateRestUri()
        {
        }
        /// <summary>
        /// Serializes with the runtime type of obj, so a derived instance keeps its own contract.
        /// Any failure is logged and then thrown as its innermost exception.
        /// </summary>
        internal static string SerializeUsingDataSerializer<T>(T obj) where T : class
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                DataContractSerializer ser = new DataContractSerializer(obj.GetType());
                // The writer is disposed before the bytes are read, which flushes its buffered
                // output into the stream.
                using (XmlWriter writer = XmlWriter.Create(memoryStream))
                {
                    ser.WriteObject(writer, obj);
                }
                return Encoding.UTF8.GetString(memoryStream.ToArray(), 0, memoryStream.ToArray().Length);
            }
            catch (Exception ex)
            {
                Logger.Log(typeof(NoaRequest), "DataContractSerializer fails to parse");
                Logger.Log(typeof(NoaRequest), "Exception: " + ex.Message);
                Logger.Log(typeof(NoaRequest), ex.StackTrace);
                throw ex.GetBaseException();
            }
        }
    }

    class OAuth10Request : NoaRequest
    {
        internal string _token;
        internal string _tokenSecret = string.Empty;

        /// <summary>
        /// Without tokenInfo the token stays null and the secret stays empty, so only the client
        /// credentials go into the signature.
        /// </summary>
        internal OAuth10Request(string httpMethod, string restUri, TokenInformation tokenInfo = null)
            : base(httpMethod)
        {
            _restUri = new Uri(restUri);
            if (tokenInfo != null)
            {
                _token = tokenInfo.OAuth10Token;
                _tokenSecret = tokenInfo.OAuth10TokenSecret;
            }
        }
        private void CreateOAuthHeader()
        {
            _header = _oauthHelper.GenerateOAuthHeader(_restUri, ClientConfiguration.ClientKey, ClientConfiguration.ClientSecret, _token, _tokenSecret, _httpMethod, _requestData, null, null);
        }
        /// <summary>
        /// The body must be set before the header, because the OAuth header is generated from the
        /// current request data.
        /// </summary>
        internal void CreateRequest<T>(T obj = null) where T : class
        {
            if (obj != null)
            {
                this.SetRequestData<T>(obj);
            }

            CreateOAuthHeader();
        }
		
        private void SetRequestData<T>(T obj) where T : class
        {
            var postdata = new StringBuilder(OAuth10Request.SerializeUsingDataSerializer<T>(obj)).ToString();
            // Strips the XML schema instance namespace declaration only where a space follows it.
            // Any other occurrence is kept.
            if (postdata.Contains("xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" "))
            {
                postdata = postdata.Replace("xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" ", string.Empty);
                
            }
            // Produces a single form field, such as XMLContent=<encoded xml>&, with a trailing
            // ampersand.
            _requestData = _oauthHelper.UrlEncode("XMLContent") + "=" + _oauthHelper.UrlEncode(postdata) + "&";
        }
    }

    class OAuth20Request : NoaRequest
    {
        /// <summary>
        /// Unlike the base default, leaving out requestContent sets the body to null.
        /// </summary>
        internal OAuth20Request(string httpMethod, string restUri, string requestContent = null)
            : base(httpMethod)
        {
            _header = string.Empty;
            _restUri = new Uri(restUri);
            _requestData = requestContent;
        }
    }
}
