/*
 * Builds a dotted type label for a ClientType by joining two fixed prefixes with the lowercased
 * enum name.
 */
using System;
using System.Linq;
using System.Text;

namespace Nokia.Analytics.Internal.Utilities
{
    internal static class ClientTypeUtils
    {
        public static string ToString(ClientType type)
        {
            StringBuilder clientType = new StringBuilder();
            clientType.Append("aac.");
            clientType.Append("domain.type.");
            // For example, ClientType.Application yields "aac.domain.type.application".
            clientType.Append(type.ToString().ToLower());
            
            return clientType.ToString();
        }
    }
}
