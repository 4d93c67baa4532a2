/*
 * Outcome codes for a payment response, serialized as their EnumMember strings.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentResponseResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentResponseResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "Fail")]
		Fail,
		/// <summary>
		/// Timeout is value 2 here, 4 in PaymentStatusResult and 11 in PurchaseAuthorizationResult,
		/// so convert between them by name.
		/// </summary>
		[EnumMember(Value = "Timeout")]
		Timeout,
		[EnumMember(Value = "UnknownService")]
		UnknownService,
		[EnumMember(Value = "CustomerInformationFailed")]
		CustomerInformationFailed,
		[EnumMember(Value = "Unauthorized")]
		Unauthorized,
	}
}
