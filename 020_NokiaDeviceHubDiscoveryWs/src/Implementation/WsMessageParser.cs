/*
 * Turns SOAP reply text from discovery into message objects. Each public method parses the string
 * with XDocument and passes the tree to a private worker. Any exception, from malformed XML or
 * from a missing required element, is swallowed and reported as null. Parse dispatches on the
 * header's Action through the parsers table built in the constructor. XChild and XChildValue let
 * the LINQ queries step over absent elements, yielding null or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Nokia.DeviceHub.Discovery.Ws;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Ws.Messages;

namespace Nokia.DeviceHub.Discovery.Ws.Implementation
{
    public class WsMessageParser : IWsMessageParser
    {
        public WsMessageParser(ILogger inLogger)
        {
            logger = inLogger;

            // Maps an Action URI to its body parser, and the header's Action text must match a key
            // exactly. Any other Action falls back to a plain WsMessage in ParseMessage.
            this.parsers = new Dictionary<string, Func<XDocument, WsMessage>>
		    {
			    { "http://schemas.xmlsoap.org/ws/2005/04/discovery/Hello", ParseHelloBody },
                { "http://schemas.xmlsoap.org/ws/2005/04/discovery/Bye",  ParseByeBody },
		    };
        }

        /// <summary>
        /// Returns null instead of throwing when the text is not XML or has no SOAP Envelope, so
        /// callers must check for null.
        /// </summary>
        public WsProbeResponse ParseProbeResponse(string responseStr)
        {
            try
            {
                XDocument doc = XDocument.Parse(responseStr);
                return ParseProbeResponse(doc);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Same null-on-failure contract, which also applies when the reply lacks either the model
        /// or the relationship metadata section.
        /// </summary>
        public WsMetadataResponse ParseGetMetadataResponse(string responseStr)
        {
            try
            {
                XDocument doc = XDocument.Parse(responseStr);
                return ParseGetMetadataResponse(doc);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Null only for failures; valid XML with an unknown or missing Action still yields a bare
        /// WsMessage carrying just the header.
        /// </summary>
        public WsMessage Parse(string responseStr)
        {
            try
            {
                XDocument doc = XDocument.Parse(responseStr);
                return ParseMessage(doc);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Lookups match elements by namespace URI, not prefix, so a device that uses different
        /// prefixes still parses.
        /// </summary>
        private static readonly XNamespace SOAP = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace WSA = "http://schemas.xmlsoap.org/ws/2004/08/addressing";
        private static readonly XNamespace WSD = "http://schemas.xmlsoap.org/ws/2005/04/discovery";
        private static readonly XNamespace WSDP = "http://schemas.xmlsoap.org/ws/2006/02/devprof";
        private static readonly XNamespace PUB = "http://schemas.microsoft.com/windows/pub/2005/07";
        private static readonly XNamespace WSX = "http://schemas.xmlsoap.org/ws/2004/09/mex";
        private static readonly XNamespace UN0 = "http://schemas.microsoft.com/windows/pnpx/2005/10";
        private static readonly XNamespace DialectModel = "http://schemas.xmlsoap.org/ws/2006/02/devprof/ThisModel";
        private static readonly XNamespace DialectRelationship = "http://schemas.xmlsoap.org/ws/2006/02/devprof/Relationship";

        private ILogger logger;
        private IDictionary<string, Func<XDocument, WsMessage>> parsers;

        private WsMessage ParseMessage(XDocument doc)
        {
            WsResponseHeader header = ParseHeader(doc);
            // A missing Action reads as an empty string through XChildValue, which is not a key,
            // so such messages also take this branch.
            if (!parsers.ContainsKey(header.Action))
            {
                return new WsMessage(DateTime.Now)
                {
                    Header = header
                };
            }
            WsMessage message = parsers[header.Action](doc);
            message.Header = header;
            return message;
        }

        /// <summary>
        /// Uses the first wsd:Hello anywhere in the document. If there is none, First throws and
        /// Parse returns null.
        /// </summary>
        private WsHelloMessage ParseHelloBody(XDocument doc)
        {
            var helloVal = from query in doc.Descendants(WSD + "Hello")
                            let endpointReference = query.Element(WSA + "EndpointReference")
                            select new WsHelloMessage(DateTime.Now)
                            {
                                // required field according to standard
                                // EndpointReferenceAddress is the ONLY reliable way to determine that request message corresponds to response messages
                                EndPointReference = XChildValue(endpointReference, WSA + "Address")
                            };
            return helloVal.First();
        }

        /// <summary>
        /// Same first-match rule as ParseHelloBody, applied to wsd:Bye.
        /// </summary>
        private WsByeMessage ParseByeBody(XDocument doc)
        {
            var byeVal = from query in doc.Descendants(WSD + "Bye")
                            let endpointReference = query.Element(WSA + "EndpointReference")
                            select new WsByeMessage(DateTime.Now)
                            {
                                // required field according to standard
                                // EndpointReferenceAddress is the ONLY reliable way to determine that request message corresponds to response messages
                                EndPointReference = XChildValue(endpointReference, WSA + "Address")
                            };
            return byeVal.First();
        }

        /// <summary>
        /// Collects every wsd:ProbeMatch at any depth, in document order. Zero matches gives an
        /// empty Probes list, not null.
        /// </summary>
        private WsProbeResponse ParseProbeResponse(XDocument doc)
        {
            WsProbeResponse response = new WsProbeResponse();
            response.Header = ParseHeader(doc);
            response.Probes = new List<WsResponseProbe>();

            var probeMatches = from query in doc.Descendants(WSD + "ProbeMatch")
                                       let endpointReference = query.Element(WSA + "EndpointReference")
                                       select new WsResponseProbe()
                                       {
                                           // EndpointReference is dereferenced directly here. A
                                           // ProbeMatch without one throws during the foreach
                                           // below, and the whole reply then comes back as null.
                                           EndpointReferenceAddress = (string)endpointReference.Element(WSA + "Address") ?? string.Empty,
                                           EndpointTypes = (string)query.Element(WSD + "Types") ?? string.Empty,
                                           XAddress = (string)query.Element(WSD + "XAddrs") ?? string.Empty,
                                           MetadataVersion = (string)query.Element(WSD + "MetadataVersion") ?? string.Empty
                                       };
            foreach (var p in probeMatches)
            {
                response.Probes.Add(p);
            }
            return response;
        }

        private WsMetadataResponse ParseGetMetadataResponse(XDocument doc)
        {
            WsMetadataResponse response = new WsMetadataResponse();

            // Keeps only sections whose unqualified Dialect attribute equals the ThisModel URI
            // exactly. A missing Dialect compares as empty and is skipped.
            var models = from query in doc.Descendants(WSX + "MetadataSection").Where(query => ((string)query.Attribute("Dialect") ?? string.Empty) == DialectModel.ToString())
                      let model = XChild(query, WSDP + "ThisModel")
                      select new WsMetadataResponse()
                      {
                          ModelName = XChildValue(model, WSDP + "ModelName"),
                          ModelNumber = XChildValue(model, WSDP + "ModelNumber"),
                          Manufacturer = XChildValue(model, WSDP + "Manufacturer"),
                          ManufacturerUrl = XChildValue(model, WSDP + "ManufacturerUrl"),
                          PresentationUrl = XChildValue(model, WSDP + "PresentationUrl"),
                          DeviceGategory = XChildValue(model, UN0 + "DeviceCategory"),
                          ModelUrl = XChildValue(model, WSDP + "ModelUrl")
                      };

            // Walks Relationship, then Host, then EndpointReference, tolerating any missing level
            // so that name and workgroup end up as empty strings.
            var hosts = from query in doc.Descendants(WSX + "MetadataSection").Where(query => ((string)query.Attribute("Dialect") ?? string.Empty) == DialectRelationship.ToString())
                       let relationship = XChild(query, WSDP + "Relationship")
                       let host = XChild(relationship, WSDP + "Host")
                       let endpointReference = XChild(host, WSA + "EndpointReference")
                       select new
                       {
                           name = XChildValue(endpointReference, WSA + "Address"),
                           workgroup = XChildValue(host, PUB + "Computer")
                       };

            // Only the first section of each kind is used. If either query is empty, First throws
            // and the public method returns null.
            response = models.First();
            var nameAndworkgroup = hosts.First();
            string computerName,
                   workgroupName,
                   workgroupType;
            ParseComputerNameWorkgroupToken(nameAndworkgroup.name, out computerName, out workgroupName, out workgroupType);
            response.RawName = nameAndworkgroup.name;
            response.Name = computerName;
            response.Workgroup = workgroupName;
            response.WorkgroupType = workgroupType;
            response.Header = ParseHeader(doc);
            return response;
        }

        /// <summary>
        /// Splits a token of the form name/type:group. For "HOST/Workgroup:HOME" this gives
        /// computerName "HOST", workgroupType "Workgroup" and workgroupName "HOME". For
        /// "HOST/Domain" the type is "Domain" and the name is empty. Text after a second slash or
        /// colon is ignored.
        /// </summary>
        private bool ParseComputerNameWorkgroupToken(string token, out string computerName, out string workgroupName, out string workgroupType)
        {
            computerName = string.Empty;
            workgroupType = string.Empty;
            workgroupName = string.Empty;
            try
            {
                var tokens = token.Split('/');
                computerName = tokens[0];
                // With no slash, tokens[1] throws and the method returns false. computerName
                // already holds the whole token at that point, and the other two values stay
                // empty.
                if (tokens[1].Contains(':'))
                {
                    workgroupType = tokens[1].Split(':')[0];
                    workgroupName = tokens[1].Split(':')[1];
                }
                else
                {
                    workgroupName = string.Empty;
                    workgroupType = tokens[1];
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Reads the header of the first soap:Envelope, giving an empty string for each absent
        /// field. A document without an Envelope makes First throw.
        /// </summary>
        private WsResponseHeader ParseHeader(XDocument doc)
        {
            var result = from query in doc.Descendants(SOAP + "Envelope")
                         let header = XChild(query, SOAP + "Header")
                         select new WsResponseHeader()
                         {
                             MessageId = XChildValue(header, WSA + "MessageID"),
                             RelatesTo = XChildValue(header, WSA + "RelatesTo"),
                             To = XChildValue(header, WSA + "To"),
                             Action = XChildValue(header, WSA + "Action")
                         };
            return result.First();
        }

        /// <summary>
        /// Casting to string returns the element's full text content. A null parent or a missing
        /// child gives an empty string, never null.
        /// </summary>
        private string XChildValue(XElement x, XName childName)
        {
            if (x == null)
            {
                return string.Empty;
            }
            return (string)x.Element(childName) ?? string.Empty;
        }

        private XElement XChild(XElement x, XName childName)
        {
            if (x == null)
            {
                return null;
            }
            return x.Element(childName);
        }
    }
}
