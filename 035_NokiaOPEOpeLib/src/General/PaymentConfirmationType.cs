/*
 * The channel through which a payment is confirmed, sent as Internal, Sms or HttpCall.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentConfirmationType", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentConfirmationType
	{
		[EnumMember(Value = "Internal")]
		Internal,
		[EnumMember(Value = "Sms")]
		Sms,
		[EnumMember(Value = "HttpCall")]
		HttpCall,
	}
}
