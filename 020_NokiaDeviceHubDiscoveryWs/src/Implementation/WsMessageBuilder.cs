/*
 * Builds SOAP 1.2 request envelopes as plain strings for WS-Discovery and WS-Transfer, using the
 * 2004/08 addressing namespace throughout. Caller values are concatenated into the markup as
 * given, with no escaping, so they must already be valid XML text. Each message starts with a
 * UTF-8 XML declaration and ends its lines with \n, and the caller must encode the string to bytes
 * to match that declaration.
 */
using System;
using System.Linq;
using Nokia.DeviceHub.Discovery.Ws;

namespace Nokia.DeviceHub.Discovery.Ws.Implementation
{
    public class WsMessageBuilder : IWsMessageBuilder
    {
        /// <summary>
        /// Builds a WS-Transfer Get with an empty body, sent to the address in to. Both id and from
        /// are prefixed with urn:uuid:, so callers pass bare UUID text; for example, id "1234"
        /// becomes urn:uuid:1234. The anonymous ReplyTo address asks for the reply on the same
        /// connection.
        /// </summary>
        public string GetMetadataMessage(string to, string id, string from)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<soap:Envelope\n" +
                "xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"\n" +
                "xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\">\n" +
                "<soap:Header>\n" +
                "<wsa:To>" + to + "</wsa:To>\n" +
                "<wsa:Action>http://schemas.xmlsoap.org/ws/2004/09/transfer/Get</wsa:Action>\n" +
                "<wsa:MessageID>urn:uuid:" + id + "</wsa:MessageID>\n" +
                "<wsa:ReplyTo><wsa:Address>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</wsa:Address></wsa:ReplyTo>\n" +
                "<wsa:From>\n" +
                "<wsa:Address>urn:uuid:" + from + "</wsa:Address></wsa:From>\n" +
                "</soap:Header>\n" +
                "<soap:Body>\n" +
                "</soap:Body>\n" +
                "</soap:Envelope>\n";

        }

        /// <summary>
        /// Probes for printers, with Types fixed to wsdp:Device wprt:PrintDeviceType and
        /// MetadataVersion to 0. messageId is inserted without any prefix, unlike the other two
        /// builders, so it must already be a complete URI. The scan and distributed-scan prefixes
        /// are declared but not used in the body.
        /// </summary>
        public string GetPrinterProbeMessage(string messageId)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<soap:Envelope\n" +
                "xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"\n" +
                "xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\"\n" +
                "xmlns:wsd=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\"\n" +
                "xmlns:wsdp=\"http://schemas.xmlsoap.org/ws/2006/02/devprof\"\n" +
                "xmlns:wprt=\"http://schemas.microsoft.com/windows/2006/08/wdp/print\"\n" +
                "xmlns:wscn=\"http://schemas.microsoft.com/windows/2006/08/wdp/scan\"\n" +
                "xmlns:dsd=\"http://schemas.microsoft.com/windows/2008/12/wdp/distributedscan/device\"\n" +
                "xmlns:dsp=\"http://schemas.microsoft.com/windows/2008/12/wdp/distributedscan/processing\">\n" +
                "<soap:Header>\n" +
                "<wsa:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</wsa:Action>\n" +
                "<wsa:MessageID>" + messageId + "</wsa:MessageID>\n" +
                "<wsa:To>urn:schemas-xmlsoap-org:ws:2005:04:discovery</wsa:To>\n" +
                "</soap:Header>\n" +
                "<soap:Body>\n" +
                "<wsd:Probe>\n" +
                "<wsd:Types>wsdp:Device wprt:PrintDeviceType</wsd:Types>\n" +
                "<wsd:MetadataVersion>0</wsd:MetadataVersion>\n" +
                "</wsd:Probe>\n" +
                "</soap:Body>\n" +
                "</soap:Envelope>\n";
        }

        /// <summary>
        /// Generic probe addressed to the WS-Discovery well-known URN, where id gets a uuid: prefix
        /// rather than urn:uuid:. types goes verbatim into wsd:Types as space-separated qualified
        /// names, and only the wsd and wsdp prefixes are declared here. A value such as wsdp:Device
        /// therefore works, while wprt:PrintDeviceType would use an undeclared prefix.
        /// </summary>
        public string GetProbeMessage(string id, string types)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                           "<soap:Envelope\n" +
                           "xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"\n" +
                           "xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\"\n" +
                           "xmlns:wsd=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\"\n" +
                           "xmlns:wsdp=\"http://schemas.xmlsoap.org/ws/2006/02/devprof\">\n" +
                           "<soap:Header>\n" +
                               "<wsa:To>urn:schemas-xmlsoap-org:ws:2005:04:discovery</wsa:To>\n" +
                               "<wsa:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</wsa:Action>\n" +
                               "<wsa:MessageID>uuid:" + id + "</wsa:MessageID>\n" +
                           "</soap:Header>\n" +
                           "<soap:Body>\n" +
                               "<wsd:Probe>\n" +
                               "<wsd:Types>" + types + "</wsd:Types>\n" +
                               "</wsd:Probe>\n" +
                           "</soap:Body>\n" +
                           "</soap:Envelope>\n";
        }
    }
}
