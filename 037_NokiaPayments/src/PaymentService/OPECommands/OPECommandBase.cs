/*
 * Base for OPE service calls that send a serialized XML request as a form-encoded POST and parse
 * the XML reply. BuildRequestBody serializes the request, fixes the declared encoding,
 * percent-encodes the result and wraps it in content and content-type form fields. HandleResponse
 * later deserializes either the success body or the error body into OPEResponse. Subclasses supply
 * only FullRequestUri, built from ServiceDomain.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Nokia.Music;
using Nokia.Music.Private;
using Nokia.Music.Private.Commands.Custom;
using Nokia.Music.Private.Types.Acquire;
using Nokia.Payments.Logging;
using Nokia.Payments.PaymentService.OPECommands.Extensions;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService.OPECommands
{
    /// <summary>
    /// BaseRequest for OPE based calls
    /// </summary>
    public abstract class OPECommandBase<TRequest, TResponse> : ExternalRequestBase
    {
        /// <summary>
        /// Paired with UrlEncodedStringsArray by index, so both arrays must keep the same length
        /// and order. Carriage return, line feed and tab map to empty strings and are dropped.
        /// </summary>
        private static readonly char[] UrlDecodedCharactersArray = new[] { '!', '"', '#', '$', '&', '\'', '(', ')', '*', '+', ',', '/', '?', '=', ';', ':', '@', '\r', '\n', '\t', '<', '>' };
        private static readonly string[] UrlEncodedStringsArray = new[] { "%21", "%22", "%23", "%24", "%26", "%27", "%28", "%29", "%2A", "%2B", "%2C", "%2F", "%3F", "%3D", "%3B", "%3A", "%40", string.Empty, string.Empty, string.Empty, "%3C", "%3E" };

        private const string Contentype = "application/x-www-form-urlencoded";

        private readonly TRequest _request;

        private readonly IPaymentSettings _settings;

        protected OPECommandBase(TRequest request, IPaymentSettings settings)
        {
            _request = request;
            _settings = settings;
        }

        internal string ServiceDomain { get { return _settings.ServiceDomain; } }

        /// <summary>
        /// Always POST, whatever method query parameter a subclass puts in its URI.
        /// </summary>
        public override string HttpMethod
        {
            get { return "POST"; }
        }

        public override string ContentType
        {
            get { return Contentype; }
        }

        public override bool IsOAuth2
        {
            get { return true; }
        }

        /// <summary>
        /// Holds default(TResponse) until HandleResponse parses a body. It is also default after a
        /// reply that fails to deserialize.
        /// </summary>
        public TResponse OPEResponse { get; private set; }

        /// <summary>
        /// The body has the shape content=&lt;encoded XML&gt;&amp;content-type=application/xml&amp;
        /// with a trailing ampersand. Only the XML passes through CustomUrlEncode.
        /// </summary>
        public override string BuildRequestBody()
        {
            string urlEncodedContent = CustomUrlEncode(GenerateRequestXML(_request));
            const string contenttype = "application/xml";
            return string.Format("content={0}&content-type={1}&", urlEncodedContent, contenttype);
        }

        /// <summary>
        /// The success body takes priority, and the error body is parsed only when Result is empty.
        /// If both are empty, OPEResponse keeps its previous value.
        /// </summary>
        protected override void HandleResponse(Response<string> response)
        {
            if (!string.IsNullOrEmpty(response.Result))
            {
                OPEResponse = GenerateResponseObject(response.Result);
            }
            else if (!string.IsNullOrEmpty(ErrorResponseBody))
            {
                OPEResponse = GenerateResponseObject(ErrorResponseBody);
            }
        }

        private string GenerateRequestXML(TRequest request)
        {
            var output = new StringBuilder();
            var ns = new XmlSerializerNamespaces();
            ns.Add("nps", "http://billing.example/nps");
            ns.Add("ci", "http://billing.example/ope");
            
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "\t",
                Encoding = Encoding.UTF8
            };

            var serializer = new XmlSerializer(typeof (TRequest));
            // An XmlWriter over a StringBuilder declares utf-16 whatever the Encoding setting
            // says. The declaration is therefore rewritten to utf-8 afterwards, limited to the
            // first 56 characters so later document text is untouched.
            using (var xmlWriter = XmlWriter.Create(output, settings))
            {
                serializer.Serialize(xmlWriter, request, ns);
            }

            // This is most probably a bug in OPE, you have to replace the unicode with UTF8 WebName, otherwise the XML will be 
            // returned improperly encoded in the response...
            output.Replace(Encoding.Unicode.WebName, Encoding.UTF8.WebName, 0, 56);

            return output.ToString();
        }

        /// <summary>
        /// Logs and returns default(TResponse) when the text is not valid XML for TResponse. DTDs
        /// are prohibited, so a document with a DOCTYPE fails in the same way.
        /// </summary>
        private TResponse GenerateResponseObject(string response)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(TResponse));
                using (var responseReader = new StringReader(response))
                using (var xmlReader = XmlReader.Create(responseReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                {
                    return (TResponse)serializer.Deserialize(xmlReader);
                }
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception in GenerateResponseObject: {0}", e);
                return default(TResponse);
            }
        }

        /// <summary>
        /// Looks up each character in the table and appends its replacement, or the character
        /// itself when it is absent. For example, "a=b&amp;c" becomes "a%3Db%26c", while letters,
        /// digits, spaces and % pass through unchanged.
        /// </summary>
        internal static string CustomUrlEncode(string value)
        {
            var encodedValue = new StringBuilder();
            foreach (var characterInString in value)
            {
                var characterFound = false;
                for (var j = 0; j < UrlDecodedCharactersArray.Length; j++)
                {
                    if (characterInString == UrlDecodedCharactersArray[j])
                    {
                        encodedValue.Append(UrlEncodedStringsArray[j]);
                        characterFound = true;
                        break;
                    }
                }

                if (!characterFound)
                {
                    encodedValue.Append(characterInString);
                }
            }

            return encodedValue.ToString();
        }

    }
}
