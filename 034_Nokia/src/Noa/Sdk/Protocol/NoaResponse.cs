/*
 * Base for parsing service responses, with two helpers that deserialize an XML string into T, one
 * through XmlSerializer and one through DataContractSerializer. Both log any failure and return
 * null instead of throwing.
 */
using Nokia.Noa.Sdk.Utilities;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Nokia.Noa.Sdk.Protocol
{
    // Base for responses
    abstract class NoaResponse
    {
        /// <summary>
        /// Same namespace as the data contracts, kept as an XNamespace for derived parsers.
        /// </summary>
        protected XNamespace _namespace = (XNamespace)"http://account.nokia.com/schemas/rest/v1_0";

        internal abstract object Parse(string response);

        /// <summary>
        /// Creates the serializer inside the try, so a type that XmlSerializer rejects is also
        /// logged and turned into null.
        /// </summary>
        internal static T ParseXS<T>(string xml) where T : class
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(T));

                    return ser.Deserialize(reader) as T;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(typeof(NoaResponse), "XmlSerializer fails to parse");
                Logger.Log(typeof(NoaResponse), "Exception: " + ex.Message);
                Logger.Log(typeof(NoaResponse), ex.StackTrace);
            }
            // Reached only after a caught exception. Null tells the caller that parsing failed.
            return default(T);
        }

        internal static T ParseDCS<T>(string xml) where T : class
        {
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xml)))
                {
                    DataContractSerializer ser = new DataContractSerializer(typeof(T));

                    return ser.ReadObject(reader) as T;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(typeof(NoaResponse), "DataContractSerializer fails to parse");
                Logger.Log(typeof(NoaResponse), "Exception: " + ex.Message);
                Logger.Log(typeof(NoaResponse), ex.StackTrace);
            }
            // Same fallback as ParseXS: null after a logged failure.
            return default(T);
        }
    }
}
