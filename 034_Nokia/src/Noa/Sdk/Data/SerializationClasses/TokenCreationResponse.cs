/*
 * Two response roots, tokenCreationResponse and shadowAccountCreationResponse, reuse every
 * AccountData member and differ only in their element name.
 */
using System.Runtime.Serialization;
namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Name = "tokenCreationResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class TokenCreationResponse : AccountData
    {
    }

    [DataContract(Name = "shadowAccountCreationResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class ShadowAccountCreationResponse : AccountData
    {
    }

}
