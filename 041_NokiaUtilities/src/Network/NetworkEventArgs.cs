/*
 * Carries a network operation's outcome as event data (error flag, status code, error text,
 * exception, response body), and ToString flattens them into one labelled line ending in a
 * newline.
 */
using System;
using System.Net;
using System.Text;

namespace Nokia.Utilities.Network
{
    [CoverageExcludeAttribute]
    public class NetworkEventArgs : EventArgs
    {
        public Exception Error { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsError { get; set; }
        public string Response { get; set; }
        public HttpStatusCode StatusCode { get; set; }

        public override string ToString()
        {
            var buf = new StringBuilder();
            // A null Error or Response prints as empty text after its label.
            buf.AppendFormat("IsError: {0}", IsError);
            buf.AppendFormat(" StatusCode: {0}", StatusCode);
            buf.AppendFormat(" ErrorMessage: {0}", ErrorMessage);
            buf.AppendFormat(" Error: {0}", Error);
            buf.AppendFormat(" Response: {0}", Response);
            buf.AppendLine();
            return buf.ToString();
        }
    }
}
