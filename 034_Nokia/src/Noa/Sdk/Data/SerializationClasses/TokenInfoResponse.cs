/*
 * Three more AccountData response roots, for token info, registration and token refresh. Each adds
 * nothing but its element name, so all three parse into the same members.
 */
using System.Runtime.Serialization;
namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Name = "tokenInfoResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class TokenInfoResponse : AccountData
    {
    }

    [DataContract(Name = "registrationResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class RegistrationResponse : AccountData
    {
    }

    [DataContract(Name = "tokenRefreshResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class TokenRefreshResponse : AccountData
    {
    }
}
