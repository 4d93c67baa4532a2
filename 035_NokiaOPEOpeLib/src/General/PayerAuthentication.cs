/*
 * Whether payer authentication is Required, Optional or NotSupported, sent as that string.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PayerAuthentication", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PayerAuthentication
	{
		[EnumMember(Value = "Required")]
		Required,
		[EnumMember(Value = "Optional")]
		Optional,
		[EnumMember(Value = "NotSupported")]
		NotSupported,
	}
}
