/*
 * Which remembered payment method is meant, Preferred or LastUsed, sent as that string.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentMethodContext", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentMethodContext
	{
		[EnumMember(Value = "Preferred")]
		Preferred,
		[EnumMember(Value = "LastUsed")]
		LastUsed,
	}
}
