/*
 * Implementations return an HttpTransport for one request, built from its URI, method,
 * authorization header and POST key-value pairs.
 */
using System;
using System.Collections.Generic;

namespace Nokia.OPE.OpeLib.Utilities
{
    public interface IHttpTransportFactory
    {
        HttpTransport GetHttpTransport(Uri requestUri, string method, string authHeader, KeyValuePair<string, string>[] postValues);
    }
}
