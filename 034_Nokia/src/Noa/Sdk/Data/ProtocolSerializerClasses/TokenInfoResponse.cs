/*
 * Data contract for the token info response, mapping the AccountData sections under the
 * tokenInfoResponse element.
 */
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    [DataContract(Name = "tokenInfoResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class TokenInfoResponse : AccountData
    {
    }
}
