/*
 * The kind of identifier that names an operator, serialized as the string IMSI or ASID.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "OperatorId", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum OperatorId
	{
		[EnumMember(Value = "IMSI")]
		IMSI,
		[EnumMember(Value = "ASID")]
		ASID,
	}
}
