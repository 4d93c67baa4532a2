/*
 * Data contract for a profile query reply whose single profile element is deserialized straight
 * into a ProfileInformation object.
 */
using Nokia.Noa.Sdk.Interface;
using System.Runtime.Serialization;
using Nokia.Dormevo.Sdk.Interface;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Name = "profileQueryResponse", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class ProfileRetreivalResponse
	{
		[DataMember(Name = "profile")]
		internal ProfileInformation ProfileData
		{
			get;
			set;
		}
	}
}
