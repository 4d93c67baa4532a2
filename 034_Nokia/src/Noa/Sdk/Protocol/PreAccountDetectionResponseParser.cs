/*
 * Reads the autodetection response and returns a PreAccountData carrying the username it names.
 * Null or empty input throws ArgumentNullException, and malformed XML throws ArgumentException.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    class PreAccountDetectionResponseParser : ResponseParser
    {
        protected readonly XNamespace _ns = "http://account-service.example/schemas/rest/v1_0";
        internal override object Parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new System.ArgumentNullException("Registration Response Xml cannot be empty;");
            }

            PreAccountData preAccountData = null;

            XDocument XmlResponse = null;
            try
            {
                XmlResponse = XDocument.Parse(xml);
            }
            catch
            {
                throw new System.ArgumentException("Invalid Xml Input.", "xml");
            }

            // Only a root named autoDetectionResponse in the _ns namespace is recognised.
            XElement autoDetectionResponse = XmlResponse.Element(_ns + "autoDetectionResponse");
            if (autoDetectionResponse != null)
            {
                XElement username = autoDetectionResponse.Element(_ns + "username");
                // A username element that is present but empty still yields an object, with
                // UserName set to string.Empty rather than null. Only a missing root or username
                // element gives null.
                if (username != null)
                {
                    preAccountData = new PreAccountData();
                    preAccountData.UserName = string.Empty;
                    if (!string.IsNullOrEmpty(username.Value))
                    {
                        preAccountData.UserName = username.Value;
                    }
                }
            }

            return preAccountData;
        }
    }
}
