/*
 * Turns an autoDetectionResponse document into PreAccountData carrying the punycode-decoded
 * username. Null or empty input throws ArgumentNullException and malformed XML throws
 * ArgumentException. A different root element or a missing username element returns null rather
 * than throwing. An empty username element produces an object with an empty user name.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using System.Xml.Linq;
    using Nokia.Dormevo.Sdk.Core;
    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;
    using PreAccountData = Nokia.Noa.Sdk.Data.PreAccountData;

    internal class AccountOrPreAccountAutoDetectionResponseParser : ResponseParser
    {
        protected readonly XNamespace NameSpace = "http://account.example/schemas/rest/v1_0";

        internal override object Parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("Registration Response Xml cannot be empty;");
            }

            PreAccountData preAccountData = null;
            XDocument document = null;
            try
            {
                document = XDocument.Parse(xml);
            }
            catch
            {
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            // The root is looked up in the schema namespace, so a root with the same local name
            // but no namespace is not found.
            var autoDetectionResponseElement = document.Element(NameSpace + "autoDetectionResponse");
            if (autoDetectionResponseElement != null)
            {
                var userNameElement = autoDetectionResponseElement.Element(NameSpace + "username");
                if (userNameElement != null)
                {
                    preAccountData = new PreAccountData();
                    // Set to empty first so an empty username element still yields a non-null
                    // name.
                    preAccountData.UserName = string.Empty;

                    if (!string.IsNullOrEmpty(userNameElement.Value))
                    {
                        preAccountData.UserName = Punycode.ConvertPunycode(userNameElement.Value, 
                            PunyCodeConverter.Decode);
                    }
                }
            }

            return preAccountData;
        }
    }
}
