/*
 * Empty common base. Its KnownType attributes register the listed request and terms types, so the
 * data contract serializer can handle them wherever a BaseSerializer is declared.
 */
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    [KnownType(typeof(TermsUpdateRequest))]
    [KnownType(typeof(ConsentQueryData))]
    [KnownType(typeof(TermsInfo))]
    [KnownType(typeof(ExternalSignInRequestData))]
    [KnownType(typeof(TermsQueryResponse))]
    [KnownType(typeof(AccountLinkingRequestData))]
    [KnownType(typeof(DeviceInfoUpdateData))]
    [KnownType(typeof(ShadowAccountCreationData))]
    [DataContract(Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class BaseSerializer
    {
    }
}
