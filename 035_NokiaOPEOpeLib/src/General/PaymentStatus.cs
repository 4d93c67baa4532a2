/*
 * Lifecycle states of a payment, numbered 0 to 9 in the order declared and sent as their
 * EnumMember strings.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentStatus", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentStatus
	{
		/// <summary>
		/// There is no neutral member, so Authorized, at value 0, is what an unset PaymentStatus
		/// reads as.
		/// </summary>
		[EnumMember(Value = "Authorized")]
		Authorized,
		[EnumMember(Value = "Captured")]
		Captured,
		[EnumMember(Value = "Refunded")]
		Refunded,
		[EnumMember(Value = "Canceled")]
		Canceled,
		[EnumMember(Value = "Waiting")]
		Waiting,
		[EnumMember(Value = "Failed")]
		Failed,
		[EnumMember(Value = "ConfirmationFailed")]
		ConfirmationFailed,
		[EnumMember(Value = "SentForCapture")]
		SentForCapture,
		[EnumMember(Value = "PartiallyCaptured")]
		PartiallyCaptured,
		[EnumMember(Value = "Redeemed")]
		Redeemed,
	}
}
