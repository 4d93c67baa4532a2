#region

using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.RequestInfo;

#endregion

namespace Nokia.OPE.OpeLib.RequestBuilders
{
    /// <summary>
    /// Shared base for request builders: serializes a model to XML, picks the endpoint URI and
    /// signs it through the session's sign-in integration.
    /// </summary>
    internal abstract class RequestBuilder
    {
        protected const string LogCategory = "OpeLib/RequestBuilders-> ";

        public RequestBuilder(SessionData sessionData)
        {
            // The session is shared, and subclasses write customer information back into it.
            SessionData = sessionData;
        }

        protected SessionData SessionData { get; set; }

        public abstract Utilities.HttpTransport PrepareRequest(RequestParams reqParams);

        /// <summary>
        ///   Generates the authentication header for a given Uri, HTTP method, and post values.
        /// </summary>
        /// <param name = "requestUri">A Uri used for identifying the request domain and paths.</param>
        /// <param name = "httpMethod">The HTTP method, typically "POST" or "GET".</param>
        /// <param name = "postValues">
        ///   An array of POST values. This can be an empty
        ///   array or null if there aren't any post values.
        /// </param>
        /// <returns>The string of the OAuth Authorization header for the request.</returns>
        protected string GenerateAuthHeader(Uri requestUri, string httpMethod, KeyValuePair<string, string>[] postValues)
        {
            // The realm is fixed as "OVIPurchase", and the consumer credentials are left to the
            // integration.
            return SessionData.SsoIntegration.CreateOAuthHeader(requestUri, httpMethod, "OVIPurchase",
                                                                postValues);
        }

        protected string GenerateAuthHeader(Uri requestUri, string httpMethod, KeyValuePair<string, string>[] postValues,
                                            string consumerKey, string consumerSecret)
        {
            // Same signing, but with explicit consumer credentials passed through.
            return SessionData.SsoIntegration.CreateOAuthHeader(requestUri, httpMethod, "OVIPurchase",
                                                                postValues, consumerKey, consumerSecret);
        }

        /// <summary>
        ///   Generates the Uri request for a given environment and request.
        /// </summary>
        /// <param name = "opeEnvironment">The OPE environment to use for the request.</param>
        /// <param name = "requestType">The request type of the request to generate.</param>
        /// <returns>A Uri that is to be used for the request.</returns>
        protected Uri GenerateRequestURI(OpeEnvironment opeEnvironment, RequestType requestType,
                                         bool isSubscription = false)
        {
            string servername = null;
            string request = null;
            const string commerceApiPath = "/dcommacapi/1.0/";        
            const string opeRestApiPath = "/operest/1.1/";
            // Only CardContext and AddCard use the commerce API path; every other request type
            // uses the REST path.
            string requestPath = ((requestType == RequestType.CardContext) || (requestType == RequestType.AddCard)
                                      ? commerceApiPath
                                      : opeRestApiPath);

            // An unknown environment throws OpeException before any request is built.
            switch (opeEnvironment)
            {
                case OpeEnvironment.DEVINT:
                    servername = "https://payment.devint.shop.example";
                    break;
                case OpeEnvironment.IT:
                    servername = "https://payment.it.shop.example";
                    break;
                case OpeEnvironment.PI2:
                    servername = "https://payment.pi2.shop.example";
                    break;
                case OpeEnvironment.PI3:
                    servername = "https://payment.pi3.shop.example";
                    break;
                case OpeEnvironment.PROD:
                    servername = "https://payment.shop.example";
                    break;
                case OpeEnvironment.STG:
                    servername = "https://payment.st.shop.example";
                    break;
                default:
                    throw new OpeException("Unsupported OpeEnvironment: " + opeEnvironment);
            }
            // Most endpoints carry the HTTP verb as a method query value, while the request itself
            // is always sent as POST. DeleteCard has no such value.
            switch (requestType)
            {
                case RequestType.AddCard:
                    request = "customer/addcard?method=PUT";
                   break;
                case RequestType.CardContext:
                    request = "customer/cardcontext?method=GET";
                    break;
                case RequestType.DeleteCard:  
                    request = "customer/payment/instruments/delete";
                    break;
                case RequestType.PurchaseInformation:
                    request = "purchase?method=GET";
                    break;
                case RequestType.PurchaseAuthorization:
                    request = "customer/purchases/authorize?method=POST";
                    break;
                case RequestType.Purchase:
                    // isSubscription matters only here and for PaymentStatus; every other type
                    // ignores it.
                    request = isSubscription
                                  ? "customer/purchases/subscription?method=POST"
                                  : "customer/purchases?method=POST";
                    break;
                case RequestType.PurchaseCancel:
                    request = "customer/purchases/cancel?method=POST";
                    break;
                case RequestType.PurchaseHistory:
                    request = "customer/payment/history?method=GET";
                    break;
                case RequestType.PaymentStatus:
                    request = isSubscription
                                  ? "customer/payment/subscription?method=GET"
                                  : "customer/payment?method=GET";
                    break;
                case RequestType.SendDeliveryNotification:
                    request = "customer/purchases/delivery?method=PUT";
                    break;
                // Request types without an endpoint here throw OpeException.
                default:
                    throw new OpeException("Unsupported RequestType: " + requestType);
            }
            return new Uri((OpeServiceEndpoint.BaseUrl ?? servername) + requestPath + request);
        }

        /// <summary>
        ///   Generates the serialized XML string from a request model object based on the RequestType.
        /// </summary>
        /// <param name = "requestData">The request model object.</param>
        /// <param name = "serializerType">The serializer type used to serialize the requestData.</param>
        /// <returns>
        ///   An array of KeyValuePairs that mimic the Request Content and Request Headers and can be passed into a
        ///   HttpTransport object.
        /// </returns>
        protected KeyValuePair<string, string>[] GenerateRequestXml(object requestData, Type serializerType)
        {
            // The result always has exactly two entries, content then content type, and callers
            // index them by position.
            var requestParameters = new KeyValuePair<string, string>[2];

            // the string that will hold the XML
            var sb = new StringBuilder();
            // tell the XmlWriter to use indentation   
            var settings = new XmlWriterSettings
                           {
                               Indent = true,
                               IndentChars = "\t",
                               Encoding = Encoding.UTF8
                           };

            // The fixed nps and ci prefixes are declared on the root element, so nested elements
            // reuse them.
            var ns = new XmlSerializerNamespaces();
            ns.Add("nps", "http://payment.shop.example/nps");
            ns.Add("ci", "http://payment.shop.example/catalog");
           
            // A new serializer is created on every call, for the given type.
            var serializer = new XmlSerializer(serializerType);
            using (var xmlWriter = XmlWriter.Create(sb, settings))
            {
                // The writer is disposed before the buffer is read, so all output is flushed into
                // sb.
                serializer.Serialize(xmlWriter, requestData, ns);
            }
            // writing to a StringBuilder declares the unicode encoding,
            // so declare utf-8 in the XML declaration instead
            sb.Replace(Encoding.Unicode.WebName, Encoding.UTF8.WebName, 0, 56);
            // The content is the XML string, in the order the transport expects: content first.
            requestParameters[0] = new KeyValuePair<string, string>("content", sb.ToString());
            requestParameters[1] = new KeyValuePair<string, string>("content-type", "application/xml");
            return requestParameters;
        }
    }
}
