using System;
using System.Text;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics.Internal.Utilities
{
    internal static class ClientTypeUtils
    {
        /// <summary>
        /// We use string identifiers for enum value ClientType to provide better serialization.
        /// </summary>
        /// <param name="type">Client type</param>
        /// <returns>Product type in a string that can be used to interact with JSON data</returns>
        public static string ToString(ClientType type)
        {
            // Builds "aac." + "domain.type." + the lower-cased enum name, so ClientType.Middleware
            // gives "aac.domain.type.middleware". Renaming an enum member changes this serialized
            // string.
            StringBuilder sb = new StringBuilder();
            sb.Append(StandardCustomParameters.AAC_PREFIX);
            sb.Append(StandardCustomParameters.AAC_DOMAIN_TYPE);
            sb.Append(type.ToString().ToLower());
            return sb.ToString();
        }
    }
}
