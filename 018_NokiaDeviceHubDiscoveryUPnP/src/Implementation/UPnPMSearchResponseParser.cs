/*
 * Turns the raw text of an SSDP M-SEARCH reply into an IMSearchResponse. TryParse wraps Parse, so
 * any exception becomes a false result with a null response. Parse keeps only the header block
 * before the first blank line and requires an HTTP/1.1 200 OK status line. It then collects each
 * "name: value" line through ParseLine into a dictionary keyed by lowercase name. It succeeds only
 * when VerifyFieldsExist finds st, location, usn and server.
 */
using Nokia.DeviceHub.Discovery.UPnP;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    public class UPnPMSearchResponseParser : IMSearchResponseParser
    {
        // Required header fields on M-Search response
        private readonly List<string> requiredFields;
        private readonly char[] httpHeaderSplitter;
        private readonly string httpLineEnd;
        private readonly string messageEnd;

        public UPnPMSearchResponseParser()
        {
            // Names are lowercase because ParseLine lowercases every header name before storing
            // it, and Parse reads each of these keys back by the same spelling.
            requiredFields = new List<string>() { "st", "location", "usn", "server" };
            httpHeaderSplitter = new char[] { ':' };
            httpLineEnd = "\r\n";
            messageEnd = "\r\n\r\n";
        }

        public bool TryParse(string msearchResponseString, out IMSearchResponse response)
        {
            // Any exception from Parse, such as one raised by malformed input, is swallowed and
            // reported as a failed parse with a null response.
            try
            {
                return Parse(msearchResponseString, out response);
            }
            catch
            {
            }

            response = null;
            return false;
        }

        private bool Parse(string msearchResponseString, out IMSearchResponse response)
        {
            response = null;

            if (string.IsNullOrWhiteSpace(msearchResponseString))
            {
                return false;
            }

            // The head must end with an empty line, so a reply cut off before it is rejected.
            if (!msearchResponseString.Contains(messageEnd))
            {
                return false;
            }

            // Only use the head up end, ignore data sent in data field
            string headStringOnly = msearchResponseString.Substring(0, msearchResponseString.IndexOf(messageEnd));

            var responseHeaderReader = new StringReader(headStringOnly);
            var responseFields = new Dictionary<string, string>();

            // Read the first line
            string fullLine = responseHeaderReader.ReadLine();

            // Verify first line is Status Line: HTTP/1.1 200 OK
            if (fullLine == null || fullLine.Replace(httpLineEnd, string.Empty).ToLower() != "http/1.1 200 ok")
            {
                return false;
            }

            // Read all fields into dictionary
            while ((fullLine = responseHeaderReader.ReadLine()) != null)
            {
                string field;
                string value;
                if (ParseLine(fullLine, out field, out value))
                {
                    // A repeated header overwrites the earlier one, so the last occurrence wins,
                    // and lines that ParseLine rejects are skipped.
                    responseFields[field] = value;
                }
            }

            // Verify all required fields exists
            if (!VerifyFieldsExist(requiredFields, responseFields))
            {
                return false;
            }

            // Create response data object
            response = new UPnPMSearchResponse()
            {
                HttpStatusSuccess = true,
                ST = responseFields["st"],
                Location = responseFields["location"],
                USN = responseFields["usn"],
                Server = responseFields["server"]
            };

            return true;
        }

        /// <summary>
        /// Returns false at the first name missing from the header, and an empty name list passes.
        /// </summary>
        private bool VerifyFieldsExist(IList<string> fields, Dictionary<string, string> header)
        {
            foreach (var f in fields)
            {
                if (!header.ContainsKey(f))
                {
                    return false;
                }
            }

            return true;
        }

        private bool ParseLine(string line, out string field, out string value)
        {
            // Blank lines carry no header and are reported as not parsed.
            if (string.IsNullOrWhiteSpace(line) || line == httpLineEnd)
            {
                field = string.Empty;
                value = string.Empty;
                return false;
            }

            try
            {
                string[] fields;
                fields = line.Trim().Split(httpHeaderSplitter, 2);
                field = fields[0].ToLower();

                value = fields[1].Replace(httpLineEnd, string.Empty).Trim();
                return true;
            }
            catch
            {
                field = string.Empty;
                value = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Returns the trimmed rest of the first line whose lowercased text starts with field, so
        /// field must be lowercase to match. With field 'st:', the line 'ST: upnp:rootdevice' gives
        /// 'upnp:rootdevice'.
        /// </summary>
        private string GetFieldValue(List<string> lines, string field)
        {
            var line = lines.Where((lin) => { return lin.ToLower().StartsWith(field); }).FirstOrDefault();

            if (line != null)
            {
                return line.Remove(0, field.Length).Trim().Replace(httpLineEnd, string.Empty);
            }

            // Don't return null because failures are expected
            return string.Empty;
        }

    }
}
