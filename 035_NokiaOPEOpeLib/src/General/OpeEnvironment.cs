/*
 * Deployment environments as data contract values. They are numbered 0 to 5 in the order declared,
 * so DEVINT is the default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "OpeEnvironment", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum OpeEnvironment
	{
		[EnumMember(Value = "DEVINT")]
		DEVINT,
		[EnumMember(Value = "IT")]
		IT,
		[EnumMember(Value = "STG")]
		STG,
		[EnumMember(Value = "PI2")]
		PI2,
		[EnumMember(Value = "PI3")]
		PI3,
		[EnumMember(Value = "PROD")]
		PROD,
	}
}
