/*
 * Outcome codes for a payment status query, sent as their EnumMember strings. OK is value 0 and is
 * the default.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentStatusResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentStatusResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "Fail")]
		Fail,
		[EnumMember(Value = "Unauthorized")]
		Unauthorized,
		[EnumMember(Value = "UnknownTransactionId")]
		UnknownTransactionId,
		[EnumMember(Value = "Timeout")]
		Timeout,
		/// <summary>
		/// TimeoutDelivered is a separate wire string from Timeout, so code that handles Timeout
		/// does not receive it.
		/// </summary>
		[EnumMember(Value = "TimeoutDelivered")]
		TimeoutDelivered,
		[EnumMember(Value = "UnknownService")]
		UnknownService,
		[EnumMember(Value = "CustomerInformationFailed")]
		CustomerInformationFailed,
		[EnumMember(Value = "NotifyUser")]
		NotifyUser,
		[EnumMember(Value = "PurchaseSessionFailed")]
		PurchaseSessionFailed,
	}
}
