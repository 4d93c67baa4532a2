/*
 * How an operator WAP payment is made, sent as Direct or Online.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "OperatorWapPaymentMethod", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum OperatorWapPaymentMethod
	{
		[EnumMember(Value = "Direct")]
		Direct,
		[EnumMember(Value = "Online")]
		Online,
	}
}
