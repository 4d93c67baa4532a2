/*
 * A NoaRequest whose target is parsed from the given string; a relative or malformed string makes
 * the Uri constructor throw.
 */
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using System;
using System.Xml.Serialization;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ProvisioningDataRequest : NoaRequest
    {
        internal ProvisioningDataRequest(string httpMethod, string requestUri) : base(httpMethod) 
        {
            _restUri = new Uri(requestUri);
        }
    }
}
