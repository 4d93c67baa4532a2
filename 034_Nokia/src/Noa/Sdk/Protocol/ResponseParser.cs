using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// Provides an interface to parse DCS/CS serialized responses
    /// </summary>
    class ResponseParser
    {
        /// <summary>
        /// Parses a response body into the parser's result object. A parser without its own
        /// format answers the body as an XML document.
        /// </summary>
        internal virtual object Parse(string xml)
        {
            return XDocument.Parse(xml);
        }

        /// <summary>The element's text, or an empty string when the element is missing.</summary>
        protected string SafeElementParseString(XElement element)
        {
            return element == null ? string.Empty : element.Value;
        }

        /// <summary>The attribute's value, or an empty string when the attribute is missing.</summary>
        protected string SafeAttributeParseString(XAttribute attribute)
        {
            return attribute == null ? string.Empty : attribute.Value;
        }

        /// <summary>
        /// To parse Nokia SDK REST response serialized using DataContractSerializer. 
        /// </summary>
        internal static T ParseDCS<T>(string xml) where T : class
        {
            try
            {
                // A null xml string makes StringReader throw. That exception is caught below, and
                // the method returns null like any other parse failure.
                using (var xmlReader = XmlReader.Create(new StringReader(xml)))
                {
                    var serializer = new DataContractSerializer(typeof(T));
                    // The "as" cast returns null when the root element deserializes to an
                    // unrelated type, so callers cannot tell a type mismatch from a parse error.
                    return serializer.ReadObject(xmlReader) as T;
                }                
            }           
            catch (Exception ex)
            {
                NoaUtility.SendSystemErrorNacEvent(ex);
            }
            // Every failure is reported and then swallowed, so callers always receive null rather
            // than an exception.
            return null;
        }

        /// <summary>
        /// To parse Nokia SDK REST response serialized using XmlSerializer. 
        /// </summary>
        internal static T ParseXS<T>(string xml) where T : class
        {
            try
            {
                using (var xmlReader = XmlReader.Create(new StringReader(xml)))
                {                    
                    var serializer = new XmlSerializer(typeof(T));
                    // XmlSerializer matches elements by name rather than by DataContract rules, so
                    // a response must go through the parser that matches how the service
                    // serialized it.
                    return serializer.Deserialize(xmlReader) as T;
                }                
            }
            catch (Exception ex)
            {
                Logger.Log(typeof(ResponseParser), "XmlSerializer fails to parse");
                Logger.Log(typeof(ResponseParser), "Exception: " + ex.Message);
                Logger.Log(typeof(ResponseParser), ex.StackTrace);
                NoaUtility.SendSystemErrorNacEvent(ex);
            }
            return null;
        }
    }
}
