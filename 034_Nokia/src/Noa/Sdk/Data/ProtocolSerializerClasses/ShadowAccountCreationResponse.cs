/*
 * Data contract for the shadow account creation response; it carries the AccountData sections
 * under its own element name.
 */
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    [DataContract(Name = "shadowAccountCreationResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class ShadowAccountCreationResponse : AccountData
    {
    }
}
