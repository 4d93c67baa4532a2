/*
 * Outcome codes for a payment operation, sent as their EnumMember strings.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "Fail")]
		Fail,
		[EnumMember(Value = "Unauthorized")]
		Unauthorized,
		/// <summary>
		/// UnknownTransactionId and UnknownGlobalTransactionId are distinct codes for the two kinds
		/// of identifier.
		/// </summary>
		[EnumMember(Value = "UnknownTransactionId")]
		UnknownTransactionId,
		[EnumMember(Value = "UnknownGlobalTransactionId")]
		UnknownGlobalTransactionId,
	}
}
